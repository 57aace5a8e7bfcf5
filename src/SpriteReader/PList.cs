using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework;

namespace SpriteReader
{
    /// <summary>
    /// An Apple property list as read from the sprite-sheet XML files: a dict becomes a PList,
    /// a string a string, true and false a bool.
    /// </summary>
    public class PList : Dictionary<string, object>
    {
        /// <summary>
        /// A bare file name is one of the sheets in Content/XML_Files; a name with a folder is a
        /// path from the game's folder, written with either separator.
        /// </summary>
        public void Load(string file)
        {
            file = file.Replace('\\', '/');
            if (!file.Contains('/'))
            {
                file = "Content/XML_Files/" + file;
            }
            using (Stream stream = TitleContainer.OpenStream(file))
            {
                Read(XDocument.Load(stream).Root.Element("dict"));
            }
        }

        /// <summary>
        /// A dict holds its keys and values as alternating sibling elements.
        /// </summary>
        private void Read(XElement dict)
        {
            List<XElement> elements = dict.Elements().ToList();
            for (int i = 0; i < elements.Count; i += 2)
            {
                this[elements[i].Value] = Value(elements[i + 1]);
            }
        }

        private static object Value(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "dict":
                    PList dict = new PList();
                    dict.Read(element);
                    return dict;
                case "true":
                    return true;
                case "false":
                    return false;
                default:
                    return element.Value;
            }
        }
    }
}
