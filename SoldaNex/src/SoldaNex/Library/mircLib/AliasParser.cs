/*
 * Builds a dictionary of alias definitions, keyed by alias name, from lines read from a file or
 * supplied as text. Each read of Dictionnary reparses every line; a line that does not match the
 * alias pattern, or a name defined twice, ends parsing with a SyntaxEception naming the 1-based
 * line.
 */
using SoldaNex.Library.Extensions;
using System;
using System.Text.RegularExpressions;

// Classe qui gère le parsing des définitions d'alias.

namespace SoldaNex.Library.mircLib
{
    internal class AliasParserException : Exception
    {
        public AliasParserException()
        {
        }
    }

    internal class AliasParser
    {
        private readonly System.IO.TextFile AliasFile;
        private string[] lines;

        public AliasParser(string filepath)
        {
            AliasFile = new System.IO.TextFile(filepath);
            AliasFile.Open();
            lines = AliasFile.Lines;
            AliasFile.Close();
        }

        /// <summary>
        /// Leaves lines unset, so SetText must be called before Dictionnary is read.
        /// </summary>
        public AliasParser()
        {
        }

        public SerializableDictionary<string, AliasDesc> Dictionnary
        {
            get
            {
                return Parse();
            }
        }

        public void SetText(string Text)
        {
            // A trailing newline leaves a final empty line, which fails the pattern and throws.
            lines = Text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        }

        private SerializableDictionary<string, AliasDesc> Parse()
        {
            var dic = new SerializableDictionary<string, AliasDesc>();
            // Group 2 is the name and group 3 the expression: "/hi hello world" and "alias hi
            // hello world" both give name "hi" and expression "hello world".
            var regex = new Regex(@"^(alias\s|\/)([a-zA-Z0-9]+)\s+((.*\$\w)?[a-zA-Z0-9\s]*?)\s*$", RegexOptions.Singleline | RegexOptions.Compiled);
            for (int i = 0; i < lines.Length; i++) //LINE LOOP
            {
                string line = lines[i];
                Match m = regex.Match(line);
                if (m.Success == false) throw new SyntaxEception("Syntax error line " + (i + 1).ToString());
                string expression = m.Groups[3].Value;
                AliasDesc desc = default(AliasDesc);
                desc.Type = AliasType.RFC2812;
                desc.Expression = expression;
                try
                {
                    // An ArgumentException from Add is reported as a repeated definition of the
                    // same name.
                    dic.Add(m.Groups[2].Value, desc);
                }
                catch (ArgumentException)
                {
                    throw new SyntaxEception("Multiple definition on line:" + (i + 1).ToString());
                }
            }
            return dic;
        }
    }

    internal class SyntaxEception : Exception
    {
        public string Message;
        public SyntaxEception(string msg) : base(msg)
        {
            Message = msg;
        }
    }
}
