using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace SoldaNex.Library.XmlModels {

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
 [System.SerializableAttribute()]
 [System.Diagnostics.DebuggerStepThroughAttribute()]
 [System.ComponentModel.DesignerCategoryAttribute("code")]
 [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
 [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
 public class CONFIG {
        
    private string nICKField;
    
    private string aLTField;
    
    private string eMAILField;
    
    private string pREVSERVField;

    private string pREVPORTField;
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string NICK {
        get {
            return this.nICKField;
        }
        set {
            this.nICKField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ALT {
        get {
            return this.aLTField;
        }
        set {
            this.aLTField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string EMAIL {
        get {
            return this.eMAILField;
        }
        set {
            this.eMAILField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string PREVSERV {
        get {
            return this.pREVSERVField;
        }
        set {
            this.pREVSERVField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string PREVPORT {
        get {
            return this.pREVPORTField;
        }
        set {
            this.pREVPORTField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "3.5.20706.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class NewDataSet {
    
    private CONFIG[] itemsField;
    
    [System.Xml.Serialization.XmlElementAttribute("CONFIG")]
    public CONFIG[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
}
}
