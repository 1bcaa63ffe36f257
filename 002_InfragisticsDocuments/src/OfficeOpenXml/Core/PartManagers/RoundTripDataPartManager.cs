/*
 * Moves parts through a load and save as raw bytes. As an instance, it is built per related part
 * with that part's own content type, path and relationship type, and it loads and saves BinaryData
 * without parsing it. Its static Load collects the active part's bytes together with every
 * internal related part that loaded as BinaryData. Its static Save recreates those related parts
 * first, then writes the main part's bytes. The extensibility managers rely on this pairing to
 * carry customUI parts through untouched.
 */
using System;
using System.IO;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal class RoundTripDataPartManager : PartManagerBase
    {
        private readonly string _contentType;
        private readonly string _partName;
        private readonly string _relationType;
        /// <summary>
        /// A separate field from the base class's document manager. It is set by the constructor,
        /// so GetRelationshipType works on an instance that has not been cloned for serialization.
        /// </summary>
        private OfficeDocumentManager _documentManager;

        internal RoundTripDataPartManager( string contentType, string partName, string relationType, OfficeDocumentManager documentManager )
        {
            this._contentType = contentType;
            this._partName    = partName;
            this._relationType = relationType;
            this._documentManager = documentManager;
        }

        public override WorkItem<object> Load()
        {
            return WorkItem.FromResult((object)new BinaryData(this.PartStream.StreamToArray()));
        }

        public override WorkItem Save(object context)
        {
            BinaryData bData = context as BinaryData;

            if (bData == null)
                return null;

            this.PartStream.Write(bData.Buffer, 0, bData.Buffer.Length);
            return null;
        }

        public override string GetPartName(OfficeApplication application)
        {
            return this._partName;
        }

        public override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            // The stored relationship type is first mapped for the requested conformance. When the
            // manager has no mapping, it returns null and the original string is used unchanged.
            return this._documentManager.GetTargetRelationshipType(conformance, this._relationType) ?? this._relationType;
        }

        #region ContentType

        public override string ContentType
        {
            get { return this._contentType; }
        }

        #endregion //ContentType

        public override bool IsNumbered
        {
            get { return false; }
        }

        /// <summary>
        /// Must be called while the part being read is manager.ActivePart: both its URI and its
        /// relationships come from there. The stream is read in full into the RoundTripControlData.
        /// </summary>
        public static RoundTripControlData Load( OfficeDocumentManager manager, Stream contentTypeStream, string contentType )
        {
            RoundTripControlData custUiPartData = new RoundTripControlData( contentType, manager.ActivePart.Uri.ToString(), contentTypeStream.StreamToArray() );

            // Save the custom part and its relationships to the package.  Since there can be potentially any
            // of the following, there's no good way to tell when we reach the end of the package.
            //
            //    1) Image parts in customUI folder.
            //    2) Links to other parts.
            //    3) Hyperlinks for the custom UI parts.
            //
            foreach (IPackageRelationship partRelationship in manager.ActivePart.GetRelationships())
            {
                // External targets point outside the package, so there is no part data to copy for
                // them.
                if (partRelationship.TargetMode == RelationshipTargetMode.External)
                    continue;

                // Related parts that loaded as anything other than BinaryData, or loaded nothing,
                // are left out. With the managers that OfficeExtensibilityPartManagerBase
                // supplies, related parts arrive as BinaryData.
                BinaryData bData = manager.GetPartData(partRelationship) as BinaryData;
                if (bData == null)
                    continue;

                Uri partPath = PackageUtilities.GetTargetPartPath(partRelationship);
                IPackagePart relationshipPart = manager.GetPart(partPath);

                // The relationship id is kept so that the part recreated on save can use the same
                // id, and references to it inside the saved XML still resolve.
                custUiPartData.Relationships.Add(new RoundTripPartData()
                {
                    ContentType = relationshipPart.ContentType,
                    RelationshipId = partRelationship.Id,
                    Data = bData,
                    RelationshipType = partRelationship.RelationshipType,
                    PartPath = partPath.ToString()
                });
            }

            return custUiPartData;
        }

        /// <summary>
        /// The default of false creates related parts directly from their content type and path.
        /// With true, each gets a RoundTripDataPartManager so its relationship type can be remapped
        /// for the target conformance.
        /// </summary>
        public static WorkItem Save( RoundTripControlData data, OfficeDocumentManager manager, Stream contentTypeStream,
                                     bool useRoundTripPartManager = false)
        {
            // Related parts are created one after another by the ForEach. The main XML bytes are
            // written to contentTypeStream only after all of them finish, and an empty
            // Relationships list goes straight to that write.
            return Async.ForEach(data.Relationships,
                         (RoundTripPartData partData) =>
                         {
                             // The stored type is mapped for manager.Conformance. If no mapping
                             // exists, the stored type is kept, the same fallback the instance
                             // GetRelationshipType uses.
                             if (useRoundTripPartManager)
                             {
                                 var relationshipType = manager.GetTargetRelationshipType(manager.Conformance, partData.RelationshipType) ?? partData.RelationshipType;
                                 var partManager = new RoundTripDataPartManager(partData.ContentType, partData.PartPath, relationshipType, manager);
                                 return manager.CreatePart(partManager, partData.Data, partData.RelationshipId);
                             }
                             else
                             {
                                 // This overload takes content type and path directly. The empty
                                 // Then discards its result so both branches hand ForEach a plain
                                 // WorkItem.
                                 return manager.CreatePart(partData.ContentType, partData.PartPath,
                                                           partData.Data, partData.RelationshipId)
                                               .Then(t => { });
                             }
                         })
                .Then(() => contentTypeStream.Write(data.XmlData, 0, data.XmlData.Length));
        }
    }
}
