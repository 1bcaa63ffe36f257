namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;

using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Core;

#pragma warning disable 1591

///<summary>
///Provides part serialization for the VBA project that is part of a Macro-enabled XLSX document.
///</summary>
internal sealed class ObjectModelVbaProjectPartManager : VbaProjectPartManager
{
    ///<summary>
    ///Constructor; prevents a default instance of the <see cref="ObjectModelVbaProjectPartManager"/> class from being created.
    ///</summary>
    private ObjectModelVbaProjectPartManager()
    {
    }

    /// <summary>
    /// Loads XLSX data that was read from the input stream.
    /// </summary>
    /// <returns>A WorkItem object that represents the work that will be executed in a background thread.</returns>
    public override WorkItem<object> Load()
    {
        // Store the (unparsed) VBA data.
        var workbook = this.ExcelDocumentManager.Workbook;
        // The VBA project is kept as opaque bytes and never parsed; the same bytes are written
        // back by Save.
        workbook.VBAData2007 = new BinaryData(Utilities.StreamToArray(this.PartStream));

        // The load completes synchronously, and its result is the stored binary data.
        return WorkItem.FromResult<object>(workbook.VBAData2007);
    }

    /// <summary>
    /// Saves data to the XLSX package stream.
    /// </summary>
    /// <param name="context">An optional context object.</param>
    /// <returns>A WorkItem object that represents the work that will be executed in a background thread.</returns>
    public override WorkItem Save(object context)
    {
        // Save relies on Load having run first; VBAData2007 is set only there.
        var workbook = this.ExcelDocumentManager.Workbook;

        // Write out the previously loaded .vba stream.
        this.PartStream.Write(workbook.VBAData2007.Buffer, 0, workbook.VBAData2007.Buffer.Length);

        return null;
    }

    /// <summary>
    /// Returns a pre-initialized (read-only) instance of this class.
    /// </summary>
    public static readonly ObjectModelVbaProjectPartManager Instance = new ObjectModelVbaProjectPartManager();

    ///<summary>
    ///Returns the <see cref="ObjectModelExcelDocumentManager"/>.
    ///</summary>
    public ObjectModelExcelDocumentManager ExcelDocumentManager
    {
        get { return GetExcelDocumentManager(this); }
    }

    /// <summary>
    /// Casts the WorkbookDocumentManager
    /// </summary>
    /// <param name="partManager">PartManager</param>
    /// <returns>ObjectModelExcelDocumentManager</returns>
    private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
    {
        // This cast throws if the document manager is not an ObjectModelExcelDocumentManager.
        return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
    }
}
