/*
 * Records a name together with the local time the instance was created. Both are set once in the
 * constructor and can only be read afterwards.
 */
using System;
using System.Diagnostics.Contracts;

namespace SoldaNex.Library
{
    internal class PrivateChildArguments : ChildArguments
    {
        private DateTime datestartField;
        private string nameField;

        public PrivateChildArguments(string _name)
        {
            this.nameField = _name;
            this.datestartField = DateTime.Now;
        }

        public string Name
        {
            get { return this.nameField; }
        }

        public DateTime DateStart
        {
            get { return this.datestartField; }
        }


    }
}
