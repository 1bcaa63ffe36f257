/*
 * Carries a cell's number format both as a format code and as an index into the workbook's format
 * collection, read from format data and written back into it.
 */
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal class SerializationNumberFormatInfo
    {
        #region Internal Properties 

        public string FormatCode
        {
            get;
            set;
        }

        public uint FormatId
        {
            get;
            set;
        }
        #endregion Internal Properties 

        #region Internal Methods 

        /// <summary>
        /// A non-empty FormatCode wins and FormatId is ignored; otherwise the id looks up the
        /// format string in the workbook's format collection.
        /// </summary>
        internal void ApplyTo( WorksheetCellFormatData formatData )
        {
            if ( !string.IsNullOrEmpty( this.FormatCode ) )
            {
                formatData.FormatString = this.FormatCode;
                return;						
            }
            
            if ( this.FormatId >= 0 )
            {
                formatData.FormatString =
                    formatData.Workbook.Formats[ ( int ) this.FormatId ];
            }
        }

        /// <summary>
        /// Both values come from the format's resolved index: the id is the index itself, and the
        /// code is what the workbook's formats return for saving that index.
        /// </summary>
        public static SerializationNumberFormatInfo
            CreateNumberFormatInfo( WorksheetCellFormatData formatData )
        {
            int formatId = formatData.FormatStringIndexResolved;
            return new SerializationNumberFormatInfo()
            {
                FormatCode = 
                    formatData.Workbook.Formats.GetFormatForSave( formatId ),
                FormatId = ( uint ) formatId,
            };
        }

        #endregion Internal Methods 
    }
}
