/*
 * Describes the chart style part: its content type, its base part name in the charts folder and
 * its relationship type. As with the color style manager, the transitional and strict constants
 * are identical, so the conformance class never changes the relationship string. All members are
 * sealed overrides and fixed for any subclass.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
  internal abstract class ChartStylePartManager : XmlPartManagerBase
  {
    #region Constants
    /// <summary>
    /// "/xl/charts/style.xml"
    /// </summary>
    public const string BasePartName = "/xl/charts/style.xml";

    /// <summary>
    /// "application/vnd.ms-office.chartstyle+xml"
    /// </summary>
    public const string ContentTypeValue = "application/vnd.ms-office.chartstyle+xml";

    /// <summary>
    /// http://schemas.microsoft.com/office/2011/relationships/chartStyle
    /// </summary>
    public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2011/relationships/chartStyle";

    /// <summary>
    /// http://schemas.microsoft.com/office/2011/relationships/chartStyle
    /// </summary>
    public const string RelationshipTypeValueStrict = "http://schemas.microsoft.com/office/2011/relationships/chartStyle";
    #endregion

    #region Methods

    /// <summary>
    /// Sealed, so subclasses cannot change the content type.
    /// </summary>
    public sealed override string ContentType
    {
      get { return ChartStylePartManager.ContentTypeValue; }
    }

    /// <summary>
    /// Only Excel gets the base name; other applications get null.
    /// </summary>
    public sealed override string GetPartName(OfficeApplication application)
    {
      return application == OfficeApplication.Excel ? ChartStylePartManager.BasePartName : null;
    }

    /// <summary>
    /// The default branch returns the transitional constant for any unlisted conformance value.
    /// </summary>
    public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
    {
      switch (conformance)
      {
        case ST_ConformanceClass.transitional:
          return ChartStylePartManager.RelationshipTypeValueTransitional;
        case ST_ConformanceClass.strict:
          return ChartStylePartManager.RelationshipTypeValueStrict;
        default:
          return ChartStylePartManager.RelationshipTypeValueTransitional;
      }
    }
	#endregion  // Methods

	#region Properties

    /// <summary>
    /// Constant true, sealed for every subclass.
    /// </summary>
    public sealed override bool IsNumbered { get { return true; } }

	#endregion  // Properties
  }
}
