/*
 * Holds an XML name as a prefix, namespace URI and local name, and turns it into a comparable
 * string of the form namespace + "/" + local name. GetStrictQualifiedName first lets an
 * OfficeDocumentManager resolve the namespace into its strict form when one is given.
 * ToCurrentConformance returns a copy carrying that resolved namespace. Built strings are cached
 * per thread by namespace and local name.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    internal struct QualifiedNameInfo
    {
        public static readonly QualifiedNameInfo Empty = default(QualifiedNameInfo);

        public readonly string Prefix;
        public readonly string NamespaceURI;
        public readonly string LocalName;

        /// <summary>
        /// ThreadStatic gives each thread its own dictionary, starting null on every thread, so it
        /// is created lazily in CreateQualifiedName and needs no locking.
        /// </summary>
        [System.ThreadStatic]
        private static Dictionary<(string, string), string> _cachedQualifiedNames;

        public QualifiedNameInfo(string prefix, string namespaceURI, string localName)
        {
            // An empty prefix is stored as null, so ToString omits the colon for both "" and null.
            if (prefix == string.Empty)
                prefix = null;

            this.Prefix = prefix;
            this.NamespaceURI = namespaceURI;
            this.LocalName = localName;
        }

        public override string ToString()
        {
            if (this.Prefix != null)
                return this.Prefix + ":" + this.LocalName;

            return this.LocalName;
        }

        private static string CreateQualifiedName(string namespaceUri, string localName)
        {
            // A null or empty namespace yields the bare local name, and nothing is cached.
            if (!string.IsNullOrEmpty(namespaceUri))
            {
                if (_cachedQualifiedNames == null)
                {
                    _cachedQualifiedNames = new Dictionary<(string, string), string>();
                }

                var key = (namespaceUri, localName);
                if (!_cachedQualifiedNames.TryGetValue(key, out var qualifiedName))
                {
                    // The key keeps the namespace as passed, so "ns" with "x" caches "ns/x", while
                    // "ns/" with "x" also gives "ns/x" without a doubled slash.
                    if (namespaceUri[namespaceUri.Length - 1] != '/')
                        namespaceUri += "/";

                    qualifiedName = namespaceUri + localName;
                    _cachedQualifiedNames[key] = qualifiedName;
                }

                return qualifiedName;
            }

            return localName;
        }

        /// <summary>
        /// When New Strict conformance class is used, this method returns the qualified name with proper
        /// strict namespace from the given <paramref name="documentManager"/>.
        /// </summary>
        public string GetStrictQualifiedName(OfficeDocumentManager documentManager)
        {
            // A null namespace returns the bare local name without consulting the manager.
            if (this.NamespaceURI == null)
            {
                return this.LocalName;
            }

            if (documentManager == null)
            {
                return CreateQualifiedName(this.NamespaceURI, this.LocalName);
            }

            return CreateQualifiedName(documentManager.ResolveStrictNamespaceUri(this.NamespaceURI), this.LocalName);
        }

        /// <summary>
        /// When New Strict conformance class is used, this method returns qualified name with proper strict
        /// namespace from the given <paramref name="documentManager"/>.
        /// </summary>
        public QualifiedNameInfo ToCurrentConformance(OfficeDocumentManager documentManager)
        {
            if (this.NamespaceURI == null)
            {
                return this;
            }

            if (documentManager == null)
            {
                return this;
            }

            // Only the namespace is resolved; the prefix and local name are kept as they are.
            return new QualifiedNameInfo(this.Prefix, documentManager.ResolveStrictNamespaceUri(this.NamespaceURI), this.LocalName);
        }

        /// <summary>
        /// Empty (the default value) has a null LocalName, which makes it report empty.
        /// </summary>
        public bool IsEmpty => this.LocalName == null;
    }
}
