/*
 * Describes the chart color style part: its content type, its base part name in the charts folder
 * and its relationship type. The transitional and strict relationship constants hold the same
 * string, so GetRelationshipType gives one answer whatever the conformance. The class is abstract
 * and its members are sealed, so subclasses cannot change these values.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
  internal abstract class ChartColorStylePartManager : XmlPartManagerBase
  {
    #region Constants
    /// <summary>
    /// "/xl/charts/colors.xml"
    /// </summary>
    public const string BasePartName = "/xl/charts/colors.xml";

    /// <summary>
    /// "application/vnd.ms-office.chartcolorstyle+xml"
    /// </summary>
    public const string ContentTypeValue = "application/vnd.ms-office.chartcolorstyle+xml";

    /// <summary>
    /// http://schemas.microsoft.com/office/2011/relationships/chartColorStyle
    /// </summary>
    public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2011/relationships/chartColorStyle";

    /// <summary>
    /// http://schemas.microsoft.com/office/2011/relationships/chartColorStyle
    /// </summary>
    public const string RelationshipTypeValueStrict = "http://schemas.microsoft.com/office/2011/relationships/chartColorStyle";
    #endregion

    #region Methods

    /// <summary>
    /// Sealed, so every subclass writes this content type.
    /// </summary>
    public sealed override string ContentType
    {
      get { return ChartColorStylePartManager.ContentTypeValue; }
    }

    /// <summary>
    /// Returns the base name only for Excel and null for any other application.
    /// </summary>
    public sealed override string GetPartName(OfficeApplication application)
    {
      return application == OfficeApplication.Excel ? ChartColorStylePartManager.BasePartName : null;
    }

    /// <summary>
    /// A conformance value outside the two listed takes the default branch and gets the
    /// transitional constant.
    /// </summary>
    public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
    {
      switch (conformance)
      {
        case ST_ConformanceClass.transitional:
          return ChartColorStylePartManager.RelationshipTypeValueTransitional;
        case ST_ConformanceClass.strict:
          return ChartColorStylePartManager.RelationshipTypeValueStrict;
        default:
          return ChartColorStylePartManager.RelationshipTypeValueTransitional;
      }
    }
	#endregion  // Methods

	#region Properties

    /// <summary>
    /// Reports true, like the other chart-related managers here.
    /// </summary>
    public sealed override bool IsNumbered { get { return true; } }

	#endregion  // Properties
  }
}
