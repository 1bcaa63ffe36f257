namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;

///<summary>
///Manages the part for a workbook template XLSX part.
///</summary>
internal sealed class ObjectModelTemplatePartManager : ObjectModelWorkbookPartManagerBase
{
    ///<summary>
    ///Constructor; prevents a default instance of the <see cref="ObjectModelTemplatePartManager"/> class from being created.
    ///</summary>
    private ObjectModelTemplatePartManager()
    { }

    ///<summary>
    ///Returns a read-only instance of the <see cref="ObjectModelTemplatePartManager"/> class.
    ///</summary>
    public static readonly ObjectModelTemplatePartManager Instance = new ObjectModelTemplatePartManager();

    ///<summary>
    ///Returns the Content Type value for the part.
    ///</summary>
    public override string ContentType
    {
        get
        {
            // This content type is what distinguishes a template workbook from an ordinary one;
            // the part is otherwise handled exactly as the base workbook part.
            return "application/vnd.openxmlformats-officedocument.spreadsheetml.template.main+xml";
        }
    }
}
