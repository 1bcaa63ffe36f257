/*
 * Describes the chartsheet part of a workbook: its content type, a base part name in the
 * chartsheets folder and one relationship type for each conformance class. The class is abstract
 * and each override is sealed, so subclasses share these constants and cannot alter them.
 * GetPartName and GetRelationshipType read only their arguments and no instance state.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
  internal abstract class ChartsheetPartManager : XmlPartManagerBase
  {
    #region Constants
    /// <summary>
    /// "/xl/chartsheets/sheet.xml"
    /// </summary>
    public const string BasePartName = "/xl/chartsheets/sheet.xml";

    /// <summary>
    /// "application/vnd.openxmlformats-officedocument.spreadsheetml.chartsheet+xml"
    /// </summary>
    public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.chartsheet+xml";

    /// <summary>
    /// http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartsheet
    /// </summary>
    public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartsheet";

    /// <summary>
    /// http://purl.oclc.org/ooxml/officeDocument/relationships/chartsheet
    /// </summary>
    public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/chartsheet";
    #endregion

    #region Methods

    /// <summary>
    /// The same content type for every chartsheet part.
    /// </summary>
    public sealed override string ContentType
    {
      get { return ChartsheetPartManager.ContentTypeValue; }
    }

    /// <summary>
    /// Excel yields the base name; any other application yields null.
    /// </summary>
    public sealed override string GetPartName(OfficeApplication application)
    {
      return application == OfficeApplication.Excel ? ChartsheetPartManager.BasePartName : null;
    }

    /// <summary>
    /// Strict gets its own form; transitional and unlisted values get the transitional form.
    /// </summary>
    public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
    {
      switch (conformance)
      {
        case ST_ConformanceClass.transitional:
          return ChartsheetPartManager.RelationshipTypeValueTransitional;
        case ST_ConformanceClass.strict:
          return ChartsheetPartManager.RelationshipTypeValueStrict;
        default:
          return ChartsheetPartManager.RelationshipTypeValueTransitional;
      }
    }
	#endregion  // Methods

	#region Properties

    /// <summary>
    /// Sealed constant true, as for the chart managers.
    /// </summary>
    public sealed override bool IsNumbered { get { return true; } }

	#endregion  // Properties
  }
}
