/*
 * Describes printer-settings parts, which hold opaque binary data. Load copies the entire part
 * stream into a BinaryData, and Save writes a BinaryData's buffer back unchanged, so the bytes are
 * never interpreted. Only Excel gets a part name. The relationship type depends on conformance,
 * and parts are numbered because a package can hold several.
 */
using System;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal abstract class PrinterSettingsPartManager : XmlPartManagerBase
    {
        public const string ContentTypeValueInExcel = "application/vnd.openxmlformats-officedocument.spreadsheetml.printerSettings";
        public const string ContentTypeValueInWord  = "application/vnd.openxmlformats-officedocument.wordprocessingml.printerSettings";

        private const string BasePartName                       = "/printerSettings/printerSettings.bin";
        private const string RelationshipTypeValueTransitional   = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/printerSettings";
        private const string RelationshipTypeValueStrict         = "http://purl.oclc.org/ooxml/officeDocument/relationships/printerSettings";

        /// <summary>
        /// Only Excel has a location here, /xl/printerSettings/printerSettings.bin. Word and every
        /// other application get null, even though a Word content-type constant exists.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application)
        {
            switch (application)
            {
                case OfficeApplication.Excel :
                    return "/xl/printerSettings/printerSettings.bin";
                default :
                    return null;
            }
        }

        public sealed override string GetRelationshipType( ST_ConformanceClass conformance )
        {
            switch ( conformance )
            {
                case ST_ConformanceClass.transitional :
                    return PrinterSettingsPartManager.RelationshipTypeValueTransitional;
                case ST_ConformanceClass.strict :
                    return PrinterSettingsPartManager.RelationshipTypeValueStrict;
                default :
                    return PrinterSettingsPartManager.RelationshipTypeValueTransitional;
            }
        }

        public sealed override bool IsNumbered
        {
            get { return true; }
        }

        /// <summary>
        /// The whole stream is read into memory, so a large printer-settings part is held as one
        /// byte array.
        /// </summary>
        public override WorkItem<object> Load()
        {
            // Read the printer settings.
            //
            return WorkItem.FromResult( (object)new BinaryData( this.PartStream.StreamToArray() ) );
        }

        /// <summary>
        /// Any context other than BinaryData, including null, writes nothing and returns null. On
        /// success the method also returns null, because the write is done synchronously.
        /// </summary>
        public override WorkItem Save( object context )
        {
            BinaryData bData = context as BinaryData;

            if ( bData == null )
                return null;

            // Save the printer settings.
            //
            this.PartStream.Write( bData.Buffer, 0, bData.Buffer.Length );

            return null;
        }

		/// <summary>
		/// Save is overridden without calling SaveCore, so this throws if anything reaches it.
		/// </summary>
		protected override WorkItem SaveCore(object context)
		{
			throw new InvalidOperationException();
		}
	}
}
