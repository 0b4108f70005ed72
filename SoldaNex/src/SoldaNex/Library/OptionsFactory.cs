/*
 * Reads and writes a CONFIG object as XML at a fixed path. The file is read again on every get. A
 * missing or unparsable file is overwritten with built-in defaults through the setter, and those
 * defaults are returned.
 */
using System;
using System.Diagnostics.Contracts;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SoldaNex.Library;
using SoldaNex.Library.XmlModels;

namespace SoldaNex.Library
{
    internal class OptionsFactory
    {
        public readonly String OptionFilePath;

        /// <summary>
        /// A new CONFIG is built on each read, so a caller can change the returned object without
        /// altering later defaults.
        /// </summary>
        private SoldaNex.Library.XmlModels.CONFIG HardenedConfig
        {
            get
            {
                SoldaNex.Library.XmlModels.CONFIG cfg = new SoldaNex.Library.XmlModels.CONFIG();
                cfg.ALT = "SoldaNex-Alt";
                cfg.EMAIL = "SoldanexMail@mail.example";
                cfg.NICK = "SoldaNex-Nick";
                cfg.PREVSERV = "irc.librenet.net";
                cfg.PREVPORT = "6667";
                return cfg;
            }
        }

        public OptionsFactory()
        {
            // Defaults to options.xml in the roaming application-data folder, joined with a
            // backslash.
            this.OptionFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\options.xml";
        }

        public OptionsFactory(String FilePath)
        {
            this.OptionFilePath = FilePath;
        }

        public SoldaNex.Library.XmlModels.CONFIG CurrentConfig
        {
            get
            {
                XmlSerializer xmlOptions = new XmlSerializer(typeof(SoldaNex.Library.XmlModels.CONFIG));
                XmlReader reader = null;
                try
                {
                    reader = new XmlTextReader(new FileStream(this.OptionFilePath, FileMode.Open));
                    SoldaNex.Library.XmlModels.CONFIG conf = (SoldaNex.Library.XmlModels.CONFIG)xmlOptions.Deserialize(reader);
                    reader.Close();
                    return conf;
                }
                catch (InvalidOperationException)
                {
                    // XmlSerializer reports malformed or mismatched XML as
                    // InvalidOperationException. The file is then rewritten with the defaults, and
                    // a new default CONFIG is returned.
                    reader.Close();
                    this.CurrentConfig = this.HardenedConfig;
                    return this.HardenedConfig;
                }
                catch (FileNotFoundException)
                {
                    // Creating File with HardenedConfig settings
                    this.CurrentConfig = this.HardenedConfig;
                    return this.HardenedConfig;
                }

            }
            set
            {
                XmlSerializer xmlOptions = new XmlSerializer(typeof(SoldaNex.Library.XmlModels.CONFIG));
                // Creates or truncates the file and writes the whole CONFIG in its place.
                XmlTextWriter writer = new XmlTextWriter(this.OptionFilePath, Encoding.UTF8);
                xmlOptions.Serialize(writer, value);
                writer.Close();
            }
        }
    }
}
