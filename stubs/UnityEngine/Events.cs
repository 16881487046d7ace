// Stand-in for the Unity engine (UnityEngine.Events, Mono.Xml): UnityAction delegates and Mono's SecurityParser.
using System.Security;
using System.Xml;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace Mono.Xml
{
    /// <summary>
    /// Parses XML text into a SecurityElement tree.
    /// </summary>
    public class SecurityParser
    {
        SecurityElement root;

        public void LoadXml(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            root = Convert(doc.DocumentElement);
        }

        public SecurityElement ToXml() { return root; }

        static SecurityElement Convert(XmlElement e)
        {
            var s = new SecurityElement(e.Name);
            foreach (XmlAttribute a in e.Attributes) s.AddAttribute(a.Name, SecurityElement.Escape(a.Value));
            string text = null;
            foreach (XmlNode n in e.ChildNodes)
            {
                if (n is XmlElement c) s.AddChild(Convert(c));
                else if (n is XmlText || n is XmlCDataSection) text += n.Value;
            }
            if (text != null) s.Text = SecurityElement.Escape(text);
            return s;
        }
    }
}
