using System;
using System.Xml;

namespace Infragistics
{
    /// <summary>
    /// Wraps an XmlElement for lookups by name. Any other object leaves _element null, and every
    /// method except the constructor would then throw.
    /// </summary>
    public class NativeXmlElementProxy
    {
        private XmlElement _element;

        public NativeXmlElementProxy(object element)
        {
            if (element is XmlElement)
            {
                _element = (XmlElement) element;
            }
        }

        /// <summary>
        /// Returns null rather than an empty string when the attribute is absent, so callers can
        /// tell a missing attribute from an empty one.
        /// </summary>
        public string GetElementAttribute(string name)
        {
            if (!_element.HasAttribute(name))
            {
                return null;
            }

            return _element.Attributes[name].Value;
        }

        public string GetElementText()
        {
            return _element.InnerText;
        }

        /* returns a collection containing NativeXmlElementProxy's */
        public CPList FindElementsByName(string name)
        {
            CPList res = new CPList();
            // A name without a prefix matches direct child elements only, by local name, in any
            // namespace. A prefixed name searches all descendants by qualified name.
            if (!name.Contains(":"))
            {
                // fix for requests.net.
                // In CoreNative, XmlDocument::getElementsByTagName will
                // treat namespaces in the tag name as part of the
                // tag name iteslf (so no namespaces resolution)
                // It seems that in Android, it does resolve namespaces
                // so tag can contain namespaces, as well.
                // Requests are not namespace aware, so the effect
                // on CoreNative is finding anything (as had no namespaces)
                // On Android, it resolved namespaces (default namespace
                // for no namespace prefix) looking for child nodes
                // starting with this default namespace.

                // In .NET we check only the direct children 
                //      if the child contains a namespace or not 
                //      if the requested tag contains a namespace or not 

                int childNodesCount = _element.ChildNodes.Count;
                for (int i = 0; i < childNodesCount; i++)
                {
                    if (_element.ChildNodes[i] is XmlElement)
                    {
                        XmlElement childElement = (XmlElement)_element.ChildNodes[i];
                        if (childElement.LocalName.Equals(name))
                        {
                            res.Add(new NativeXmlElementProxy(childElement));
                        }

                    }
                }
            }
            else
            {
                // GetElementsByTagName matches the qualified name literally, with no prefix-to-URI
                // resolution, so "gml:a" and "xsd:a" never match each other.
                XmlNodeList list = _element.GetElementsByTagName(name);
                for (int i = 0; i < list.Count; i++)
                {
                    res.Add(new NativeXmlElementProxy(list[i]));
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the first matching direct child element in document order, using the same prefix
        /// rules as MatchNodeByName, or null if none match.
        /// </summary>
        public NativeXmlElementProxy FindFirstChildByName(string name)
        {
            int childNodesCount = _element.ChildNodes.Count;
            for (int i = 0; i < childNodesCount; i++)
            {
                if (_element.ChildNodes[i] is XmlElement)
                {
                    XmlElement childElement = (XmlElement)_element.ChildNodes[i];
                    if (MatchNodeByName(childElement, name))
                    {
                        return new NativeXmlElementProxy(childElement);
                    }
                }
            }
            return null;
        }

        private bool MatchNodeByName(XmlElement node, string name)
        {
            if (name.Contains(":"))
            {
                // fix for requests.net
                // in CoreNative, XmlDocument::getElementsByTagName treats
                // namespaces in the name as non resolved namespaces = string
                // So "gml:a" tag be different than "xsd:a" tag (based on namespaces prefixes).
                // In Android, "gml:a" is different than "xsd:a" only if the namespace prefixes
                // are mapped to different namespaces' uris. In case "gml" points to same namespace
                // uri as "xsd" then the tags are considered the same.
                // This is a resolution of namespace right away and is not desired since in this
                // context we don't have any mapping from prefix to uri so "gml:a" does not equal
                // "xsd:a" since the first "a" part is considered part of a different namespace
                // (it might even point to a different namespace uri even if it has different prefix).

                // basically in CoreNative, we compare the "Name" which includes the
                // the namespace prefix (so qualified name of te tag).
                return node.Name.Equals(name);
            }
            else
            {
                // fix for requests.net
                // in CoreNative, XmlDocument::getElementsByTagName and FindFirstChildByName does not treat
                // namespacing whitespaces as part of the node name;
                // so in CoreNative "gml:a" will be equal "a" and "xsd:a" will be equal "a", all being equal.
                // In Android, the default behavior when not having a namespace prefix is to map it from
                // a thread local namespace provider (during parsing), which is the element's defaul
                // namespace where the tag is defined.

                // basically in CoreNative, we compare the local tag name and the default namespace will get matched as long as the
                // the local name is the same.
                return (node.LocalName.Equals(name));
            }
        }

        /// <summary>
        /// Every child node is wrapped, including text and comments. Wrappers for non-element nodes
        /// hold no element, so calling their other methods throws.
        /// </summary>
        public CPList GetChildNodes()
        {
            CPList res = new CPList();
            XmlNodeList children = _element.ChildNodes;
            for (int i = 0; i < children.Count; i++)
            {
                res.Add(new NativeXmlElementProxy(children.Item(i)));
            }

            return res;
        }

        public string GetElementName()
        {
            return _element.Name;
        }

        /** Find the prefix of the given namespace defined on this element. */
        public string ResolvePrefixForNamespace(string namespaceURI)
        {
            return _element.GetPrefixOfNamespace(namespaceURI);
        }
    }
}
