/*
 * Describes the DrawingML chart part for spreadsheets: its content type, the charts folder, a base
 * part name and one relationship type for each conformance class. BasePartRoot and BasePartName
 * share the same folder. Every member is sealed, so concrete subclasses reuse these answers and
 * add only what the base leaves abstract.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
  internal abstract class ChartPartManager : XmlPartManagerBase
  {
    #region Constants
    /// <summary>
    /// "/xl/charts/"
    /// </summary>
    public const string BasePartRoot = "/xl/charts/";

    /// <summary>
    /// "/xl/charts/chart.xml"
    /// </summary>
    public const string BasePartName = "/xl/charts/chart.xml";

    /// <summary>
    /// "application/vnd.openxmlformats-officedocument.drawingml.chart+xml"
    /// </summary>
    public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.drawingml.chart+xml";

    /// <summary>
    /// http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart
    /// </summary>
    public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart";

    /// <summary>
    /// http://purl.oclc.org/ooxml/officeDocument/relationships/chart
    /// </summary>
    public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/chart";
    #endregion

    #region Methods

    /// <summary>
    /// The same string for every chart part, whatever the part's name.
    /// </summary>
    public sealed override string ContentType
    {
      get { return ChartPartManager.ContentTypeValue; }
    }

    /// <summary>
    /// Non-Excel applications get null rather than a chart part name.
    /// </summary>
    public sealed override string GetPartName(OfficeApplication application)
    {
      return application == OfficeApplication.Excel ? ChartPartManager.BasePartName : null;
    }

    /// <summary>
    /// Strict maps to the strict namespace form; transitional and any other value map to the
    /// transitional form, so the result is never null.
    /// </summary>
    public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
    {
      switch (conformance)
      {
        case ST_ConformanceClass.transitional:
          return ChartPartManager.RelationshipTypeValueTransitional;
        case ST_ConformanceClass.strict:
          return ChartPartManager.RelationshipTypeValueStrict;
        default:
          return ChartPartManager.RelationshipTypeValueTransitional;
      }
    }
    #endregion  // Methods

    #region Properties

    /// <summary>
    /// Sealed constant true, shared with the other chart managers here.
    /// </summary>
    public sealed override bool IsNumbered { get { return true; } }

    #endregion  // Properties
  }
}
