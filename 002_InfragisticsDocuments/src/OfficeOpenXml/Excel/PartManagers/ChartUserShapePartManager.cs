/*
 * Describes the chart user-shapes part: its content type, its base part name and relationship
 * types for both conformance classes. Unlike the sibling managers, it derives from
 * PartManagerBase, and its base part name sits in the drawings folder rather than the charts
 * folder. The strict relationship constant is joined from two literals at compile time, so it is
 * still a single constant string.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
  internal abstract class ChartUserShapePartManager : PartManagerBase
  {
    #region Constants
    /// <summary>
    /// "/xl/drawings/drawing.xml"
    /// </summary>
    public const string BasePartName = "/xl/drawings/drawing.xml";

    /// <summary>
    /// "application/vnd.openxmlformats-officedocument.drawingml.chartshapes+xml"
    /// </summary>
    public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.drawingml.chartshapes+xml";

    /// <summary>
    /// http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartUserShapes
    /// </summary>
    public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartUserShapes";

    /// <summary>
    /// http://purl.oclc.org/ooxml/officeDocument/relationships/chartUserShapes
    /// </summary>
    public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships" + "/chartUserShapes";
    #endregion

    #region Methods

    /// <summary>
    /// Sealed content type for every subclass.
    /// </summary>
    public sealed override string ContentType
    {
      get { return ChartUserShapePartManager.ContentTypeValue; }
    }

    /// <summary>
    /// Returns the drawings base name for Excel and null otherwise.
    /// </summary>
    public sealed override string GetPartName(OfficeApplication application)
    {
      return application == OfficeApplication.Excel ? ChartUserShapePartManager.BasePartName : null;
    }

    /// <summary>
    /// Any conformance value not listed falls back to the transitional string.
    /// </summary>
    public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
    {
      switch (conformance)
      {
        case ST_ConformanceClass.transitional:
          return ChartUserShapePartManager.RelationshipTypeValueTransitional;
        case ST_ConformanceClass.strict:
          return ChartUserShapePartManager.RelationshipTypeValueStrict;
        default:
          return ChartUserShapePartManager.RelationshipTypeValueTransitional;
      }
    }
	#endregion  // Methods

	#region Properties

    /// <summary>
    /// Reports true for every subclass.
    /// </summary>
    public sealed override bool IsNumbered { get { return true; } }
	#endregion  // Properties
  }
}
