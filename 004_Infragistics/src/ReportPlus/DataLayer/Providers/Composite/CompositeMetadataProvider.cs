/*
 * Describes composite data sources to the metadata layer: it supplies the "COMPOSITE" provider id
 * and that id's localized name. Resource lookups are not supported.
 */
using System;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite
{
    public class CompositeMetadataProvider : BaseFileMetadataProvider
    {
        public static readonly String CompositeDataSourceId = "__COMPOSITE";
        public static readonly String CompositeProviderId = "COMPOSITE";

        override protected String GetProviderId()
        {
            return CompositeProviderId;
        }

        override public MetadataItem GetFromResource(IDataLayerContext context, MetadataProviderResourceRequest request, DataLayerErrorBlock errorHandler)
        {
            // Callers get null after errorHandler has been called with the error.
            errorHandler(new ReportPlusError("not implemented"));
            return null;
        }

        protected override string GetProviderLocalizedName()
        {
            return NativeDataLayerLocalizeUtil.Localize(GetProviderId());
        }
    }
}
