/*
 * Holds an in-memory stream tagged with a type and an id, which are fixed at construction and
 * exposed read-only. ResourceCollection is a plain list of these resources.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace Infragistics.Documents.Reports.Report
{
    internal class ResourceCollection : List<Resource>
    {
        public ResourceCollection()
        {
        }
    }

    internal class Resource
    {
        private ResourceType _type;
        private int _id;
        private MemoryStream _stream;

        /// <summary>
        /// The stream reference is kept as given and not copied, so anything written through the
        /// caller's reference is also seen through Stream.
        /// </summary>
        public Resource(ResourceType type, int id, MemoryStream stream)
        {
            this._type = type;
            this._id = id;
            this._stream = stream;
        }

        public int Id
        {
            get
            {
                return _id;
            }
        }

        public MemoryStream Stream
        {
            get
            {
                return _stream;
            }
        }

        public ResourceType Type
        {
            get
            {
                return _type;
            }
        }
    }
}
