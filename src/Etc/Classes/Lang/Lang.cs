/*
 * Reads an XML text asset from Resources and keeps the children of one language element as a
 * name-to-text table; getString returns an entry's text, or an empty string for an unknown name.
 */
using System.Collections;
using System.Xml;
using UnityEngine;

namespace Etc.Classes.Lang
{
    public class Lang
    {
        private Hashtable Strings;

        public Lang(string path, string language)
        {
            setLanguage(path, language);
        }

        public void setLanguage(string file_name, string language)
        {
            TextAsset langFile = Resources.Load<TextAsset>(file_name);
			
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(langFile.text);
			
			Strings = new Hashtable();

            XmlElement elmRoot = doc.DocumentElement;
            // Only the first element with the language's tag, found at any depth under the root,
            // is read; each child's element name becomes a key.
            XmlNodeList xmlLang = elmRoot.GetElementsByTagName(language)[0].ChildNodes;
            foreach (XmlNode node in xmlLang)
            {
                Strings.Add(node.Name, node.InnerText);
            }
        }

        public string getString(string name)
        {
            if (!Strings.ContainsKey(name))
            {
                return string.Empty;
            }

            return Strings[name].ToString();

        }
    }
}
