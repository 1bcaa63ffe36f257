/*
 * Forms the root of every part manager. Each concrete manager exists once as a prototype that
 * supplies a part's name, content type, relationship type and numbering. For actual reading or
 * writing, CloneForSerialization makes a memberwise copy bound to a document manager and a part
 * stream. Load and Save on that copy then work against the bound stream. The remaining virtual
 * hooks default to no-ops or null and let subclasses take part in load ordering and manager
 * selection.
 */
using System.Collections.Generic;
using System.IO;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class PartManagerBase
    {
        private OfficeDocumentManager _documentManager;
        private Stream _partStream;

        protected PartManagerBase()
        {
        }

        /// <summary>
        /// The prototype itself is left untouched. Only the copy gets the stream and the document
        /// manager, which is how a shared static Instance can serve many parts.
        /// </summary>
        public PartManagerBase CloneForSerialization( OfficeDocumentManager documentManager, Stream partStream )
        {
            // MemberwiseClone is shallow: reference fields in the clone still point at the
            // prototype's objects. Subclasses needing fresh state create it in
            // InitializeForSerialization, which runs after the stream and manager are set.
            PartManagerBase clone = (PartManagerBase)this.MemberwiseClone();
            clone._partStream      = partStream;
            clone._documentManager = documentManager;
            clone.InitializeForSerialization();

            return clone;
        }

        public virtual Dictionary<PartManagerBase, int> CreateTargetLoadPriorityDictionary()
        {
            return null;
        }

        /// <summary>
        /// Null means this manager does not choose the manager used for the given related part.
        /// </summary>
        internal virtual PartManagerBase GetPreferredPartManager(IPackagePart part,IPackageRelationship relationship)
        {
            return null;
        }

        protected virtual void InitializeForSerialization()
        {
        }


        public virtual void OnPartAndRelationshipsLoaded()
        {
        }

        public virtual bool ShouldBeLoadedBeforeTarget( PartManagerBase targetPartManagerPrototype )
        {
            return false;
        }


        public OfficeDocumentManager DocumentManager
        {
            get { return this._documentManager; }
        }

        public abstract WorkItem<object> Load();

        public virtual bool NumberedPartsConsiderExtensionWhenDeterminingUniqueness
        {
            get { return true; }
        }


        /// <summary>
        /// Stays null on the prototype and is set by CloneForSerialization, so Load and Save only
        /// work on a clone. Subclasses may also replace it through the protected setter.
        /// </summary>
        public Stream PartStream
        {
            get { return this._partStream; }
            protected set 
            {
                this._partStream = value;
            }
        }

        public abstract WorkItem Save(object context);

        public abstract string GetPartName( OfficeApplication application );
        public abstract string GetRelationshipType( ST_ConformanceClass conformance );

        public abstract string ContentType { get; }
        public abstract bool IsNumbered { get; }
    }
}
