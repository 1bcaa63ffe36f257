using System;
using Infragistics.Documents.Excel.Filtering;
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    #region AUTOFILTERINFORecord

    // http://msdn.microsoft.com/en-us/library/dd906012.aspx

    internal class AUTOFILTERINFORecord : Biff8RecordBase
    {
        #region Type

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.AUTOFILTERINFO; }
        }

        #endregion Type

        #region Load/Save

        public override void Load(WorkbookLoadManagerExcel2003 loadmanager)
        {
            ushort cEntries = loadmanager.CurrentRecordStream.ReadUInt16();

            Worksheet worksheet = loadmanager.ContextStack.Get<Worksheet>();
            if ( worksheet != null )
            {
                CustomView curCustomView = loadmanager.ContextStack.Get<CustomView>( );
                if ( curCustomView == null )
                {
                    NamedReference namedReference = loadmanager.Workbook.GetNormalNamedItem( "_FilterDatabase", worksheet ) as NamedReference;
                    if ( namedReference != null )
                    {
                        worksheet.FilterSettings.SynchronizeWithNamedReference( namedReference, false );
                    }
                }
                else
                {
                    WorksheetFilterSettings filterSettings = curCustomView.GetFilterSettings( worksheet, false );
                }
            }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
            if ( worksheet == null )
                return;


            CustomView curCustomView = saveManager.ContextStack.Get<CustomView>( );
            WorksheetFilterSettings filterSettings = curCustomView != null ? curCustomView.GetFilterSettings( worksheet, true ) : worksheet.FilterSettings;

            if ( filterSettings.Region == null )
                return;

            // Currently, we just save off the number of columns in the filter region
            saveManager.CurrentRecordStream.Write( ( ushort )filterSettings.Region.Width );
        }

        #endregion Load/Save
    }

    #endregion AUTOFILTERINFORecord
}
