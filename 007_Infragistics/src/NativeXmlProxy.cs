/*
 * Wraps an XmlDocument loaded from a string and answers name-based lookups on it, returning
 * matches as NativeXmlElementProxy objects, inner texts or attribute values in CPList collections.
 * Lookups compare qualified names, so a prefixed tag like gml:a is found only by that exact name.
 */
using System;
using System.Xml;

namespace Infragistics
{
    public class NativeXmlProxy
    {
        private XmlDocument _doc;

        public NativeXmlProxy(string xml)
        {
            _doc = new XmlDocument();
            // Text that starts with a DOCTYPE declaration is never loaded, so the document stays
            // empty: lookups find nothing and ResolvePrefixForNamespace returns null.
            if (!NativeStringUtility.StartsWith(xml, "<!DOCTYPE"))
            {
                _doc.LoadXml(xml);
            }
        }

        public CPList FindElementsByName(string name)
        {
            CPList res = new CPList();
            
            XmlNodeList list = _doc.GetElementsByTagName(name);
            for (int i = 0; i < list.Count; i++)
            {
                res.Add(new NativeXmlElementProxy(list[i]));
            }

            return res;
        }

        public NativeXmlElementProxy FindFirstElementByName(string name)
        {
            XmlNode node = null;
            // Walks every element in document order and stops at the first one whose qualified
            // name equals name.
            foreach (XmlNode candidate in _doc.SelectNodes("//*"))
            {
                if (candidate.Name == name)
                {
                    node = candidate;
                    break;
                }
            }
            if (node != null)
            {
                return new NativeXmlElementProxy(node);
            }

            return null;
        }

        public CPList FindElementTextByName(string name)
        {
            CPList res = new CPList();
            XmlNodeList list = _doc.GetElementsByTagName(name);
            for (int i = 0; i < list.Count; i++)
            {
                // InnerText joins the text of all descendants, not just the element's own text.
                res.Add(list[i].InnerText);
            }

            return res;
        }

        public CPList GetValueForAttributeName(CPList elements, string name)
        {
            CPList res = new CPList();
            for (int i = 0; i < elements.Count; i++)
            {
                // Items must be raw XmlNode objects rather than NativeXmlElementProxy wrappers.
                XmlNode node = elements[i] as XmlNode;
                if (node.Attributes[name] == null)
                {
                    // A missing attribute adds an empty string, which keeps the result
                    // index-aligned with elements.
                    res.Add("");
                }
                else
                {
                    res.Add(node.Attributes[name].Value);
                }
            }

            return res;
        }

        public object GetXmlRoot()
        {
            return _doc;
        }

        public NativeXmlElementProxy GetXmlRootElement()
        {
            return new NativeXmlElementProxy(_doc.DocumentElement);
        }

        /** Find the prefix of the given namespace defined on this element. */
        public string ResolvePrefixForNamespace(string namespaceURI)
        {
            if (_doc.DocumentElement != null)
            {
                return _doc.DocumentElement.GetPrefixOfNamespace(namespaceURI);
            }
            return null;
        }
    }
}
