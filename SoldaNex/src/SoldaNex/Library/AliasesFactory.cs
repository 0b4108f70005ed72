/*
 * Keeps a table of command aliases, stored under upper-cased names and seeded with an internal
 * SERVER entry. AliasToRFC turns an alias and its arguments into a command string by filling the
 * $1, $2 … placeholders. The table can be saved to XML with XmlSerializer and loaded back. Loading
 * swaps in the whole dictionary, so earlier entries, including SERVER, remain only if the file
 * holds them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Text;
using SoldaNex.Library.Extensions;
using System.Xml.Serialization;
using System.Xml;

namespace SoldaNex.Library
{
    internal class AliasesFactory
    {
        private SerializableDictionary<string, AliasDesc> AliasDictionnary;

        public AliasesFactory()
        {
            this.AliasDictionnary = new SerializableDictionary<string, AliasDesc>();
            // Added through AddToDictionnary so that this key follows the same upper-casing rule
            // as the aliases users add.
            AliasDesc internalServerCommand = default(AliasDesc);
            internalServerCommand.Type = AliasType.Internal;
            this.AddToDictionnary("SERVER", internalServerCommand);
        }

        /// <summary>
        /// Saving Aliases Dictionnary to the XML file.
        /// </summary>
        /// <param name="path">File path to write the serialized content.</param>
        public bool SaveToXML(string path)
        {
            if (path == String.Empty) throw new ArgumentException("File Path cannot be empty.", "path");
            XmlSerializer writer = new XmlSerializer(typeof(SerializableDictionary<string, AliasDesc>));
            // Only IOException turns into false. Other failures, such as
            // UnauthorizedAccessException for a protected path, reach the caller.
            try
            {
                using (XmlTextWriter textWriter = new XmlTextWriter(path, Encoding.UTF8))
                {
                    textWriter.Indentation = 4;
                    textWriter.Formatting = Formatting.Indented;
                    writer.Serialize(textWriter, this.AliasDictionnary);
                }
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            return true;
        }

        public void LoadFromXML(string path)
        {
            
            XmlSerializer reader = new XmlSerializer(this.AliasDictionnary.GetType());
            SerializableDictionary<string, AliasDesc> AliasToLoad;
            using (XmlTextReader textReader = new XmlTextReader(path))
                AliasToLoad = reader.Deserialize(textReader) as SerializableDictionary<string, AliasDesc>;
            // The old dictionary is dropped here rather than merged with the loaded one.
            this.AliasDictionnary = AliasToLoad;

        }

        public bool IsAlias(string cmd, out AliasDesc Description)
        {
            // AddToDictionnary stores keys upper-cased, but cmd is used unchanged, so callers must
            // pass the upper-case form to get a match.
            return this.AliasDictionnary.TryGetValue(cmd, out Description);
        }

        public void AddToDictionnary(string key, AliasDesc value)
        {
            // Both the key and the expression are upper-cased, so "say" with "privmsg $1 $2" is
            // stored as "SAY" with "PRIVMSG $1 $2". The placeholders are unchanged because '$' and
            // digits have no case.
            key = key.ToUpper();
            if (value.Expression != null)
                value.Expression = value.Expression.ToUpper();
            // If Add throws, typically on a duplicate key, the old entry is removed and the new
            // one added, so a later add replaces the earlier alias.
            try
            {
                this.AliasDictionnary.Add(key, value);
            }
            catch (Exception)
            {
                this.AliasDictionnary.Remove(key);
                this.AliasDictionnary.Add(key, value);
            }
        }

        public bool RemoveFromDictionnary(string key)
        {
            // Matched against the stored key exactly as given, with no upper-casing.
            return this.AliasDictionnary.Remove(key);
        }

        public string AliasToRFC(string command, string[] arguments)
        {
            AliasDesc AliasDescription;
            if(AliasDictionnary.TryGetValue(command, out AliasDescription))
            {
                // Empty cells are removed first, so blanks left over from splitting are not
                // counted as arguments.
                arguments = StringTools.DeleteEmptyCells(arguments);
                // Each '$' counted by StringTools.CountChars stands for one expected argument.
                // "PRIVMSG $1 $2" needs exactly two, and one or three arguments give an empty
                // string.
                int NbArgsExpected = StringTools.CountChars(AliasDescription.Expression, '$');
                if (NbArgsExpected != arguments.Length)
                {
                    // ERROR - Number of args don't match ;(
                    return String.Empty;
                }
                string RFCGenerated = AliasDescription.Expression;
                // "PRIVMSG $1 $2" with {"#soldanex", "hi"} gives "PRIVMSG #soldanex hi". The last
                // placeholder goes first, so $1 never rewrites the start of $10.
                for (int c = arguments.Length - 1; c >= 0; c--)
                {
                     RFCGenerated = RFCGenerated.Replace("$" + (c + 1).ToString(), arguments[c]);
                }

                return RFCGenerated;
            }
            else
            {
                return String.Empty;
            }
        }
    }
}
