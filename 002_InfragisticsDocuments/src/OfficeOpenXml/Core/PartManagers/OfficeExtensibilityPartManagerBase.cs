/*
 * Carries customUI XML parts through a load and save without interpreting them. Load captures the
 * part's bytes and its internal related parts into RoundTripControlData and stores the result
 * through the abstract ExtensibilityInfo property. Save reads that property back and replays it
 * through RoundTripDataPartManager. Parts reached from a customUI part are given a
 * RoundTripDataPartManager, so they load as plain binary data.
 */
using System;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;


namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class OfficeExtensibilityPartManagerBase : XmlPartManagerBase
	{
        public const string ContentTypeValue = "application/xml";


        #region ContentType

		public sealed override string ContentType
		{
			get { return OfficeExtensibilityPartManagerBase.ContentTypeValue; }
		}

		#endregion //ContentType
		
		#region IsNumbered

		public sealed override bool IsNumbered
		{
			get { return false; }
		}

		#endregion //IsNumbered


        #region ExtensibilityInfo

        /// <summary>
        /// Each subclass maps this to its own slot on the document manager, so Load and Save
        /// exchange data through the manager, not through this instance.
        /// </summary>
        protected abstract RoundTripControlData ExtensibilityInfo { get; set; }
        #endregion //ExtensibilityInfo


        #region GetPreferredPartManager

        /// <summary>
        /// Every part related to a customUI part gets a new RoundTripDataPartManager holding its
        /// content type, target path and relationship type. As a result,
        /// RoundTripDataPartManager.Load later finds it as BinaryData.
        /// </summary>
        internal override PartManagerBase GetPreferredPartManager(IPackagePart part, IPackageRelationship relationship)
        {
            var partUri = PackageUtilities.GetTargetPartPath(relationship);

            return new RoundTripDataPartManager(part.ContentType, partUri.ToString(), relationship.RelationshipType, this.DocumentManager);
        }

        #endregion //GetPreferredPartManager



        #region Load

        /// <summary>
        /// ExtensibilityInfo is set before the result is returned, so a later Save finds the data
        /// even if the caller drops the returned value.
        /// </summary>
        public override WorkItem<object> Load()
        {
            RoundTripControlData data = RoundTripDataPartManager.Load(this.DocumentManager, this.PartStream, this.ContentType);
            this.ExtensibilityInfo = data;

            return WorkItem.FromResult<object>(data);
        }
        #endregion //Load


        #region Save

        /// <summary>
        /// The context argument is ignored. If nothing was loaded or assigned, the part is skipped
        /// and null is returned. Passing true makes related parts be recreated through
        /// RoundTripDataPartManager, with their relationship types mapped to the current
        /// conformance.
        /// </summary>
        public override WorkItem Save(object context)
        {
            RoundTripControlData custUiPartData = this.ExtensibilityInfo;
            if (custUiPartData == null)
                return null;

            return RoundTripDataPartManager.Save(custUiPartData, this.DocumentManager, this.PartStream, true);
        }

		/// <summary>
		/// Save is overridden here without calling SaveCore, so this throws if anything reaches it.
		/// </summary>
		protected override WorkItem SaveCore(object context)
		{
			throw new InvalidOperationException();
		}
		#endregion //Save
	}
}
