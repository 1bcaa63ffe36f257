/*
 * Describes the extended chart part: a content type, a charts folder root, a base part name inside
 * that folder and relationship types for both conformance classes. BasePartRoot is the folder
 * prefix of BasePartName. GetPartName returns the base name for Excel and null for other
 * applications. GetRelationshipType maps strict to its own form and anything else to the
 * transitional form.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
  internal abstract class ChartExPartManager : XmlPartManagerBase
  {
    #region Constants
    /// <summary>
    /// "/xl/charts/"
    /// </summary>
    public const string BasePartRoot = "/xl/charts/";

    /// <summary>
    /// "/xl/charts/chartEx.xml"
    /// </summary>
    public const string BasePartName = "/xl/charts/chartEx.xml";

    /// <summary>
    /// "application/vnd.ms-office.chartex+xml"
    /// </summary>
    public const string ContentTypeValue = "application/vnd.ms-office.chartex+xml";

    /// <summary>
    /// http://schemas.microsoft.com/office/2014/relationships/chartEx
    /// </summary>
    public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2014/relationships/chartEx";

    /// <summary>
    /// http://purl.oclc.org/ooxml/office/2014/relationships/chartEx
    /// </summary>
    public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/office/2014/relationships/chartEx";
    #endregion

    #region Methods

    /// <summary>
    /// Sealed, so subclasses cannot swap the content type.
    /// </summary>
    public sealed override string ContentType
    {
      get { return ChartExPartManager.ContentTypeValue; }
    }

    /// <summary>
    /// Returns the same base name on every call for Excel.
    /// </summary>
    public sealed override string GetPartName(OfficeApplication application)
    {
      return application == OfficeApplication.Excel ? ChartExPartManager.BasePartName : null;
    }

    /// <summary>
    /// An enum value outside the two listed cases gets the transitional string rather than null.
    /// </summary>
    public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
    {
      switch (conformance)
      {
        case ST_ConformanceClass.transitional:
          return ChartExPartManager.RelationshipTypeValueTransitional;
        case ST_ConformanceClass.strict:
          return ChartExPartManager.RelationshipTypeValueStrict;
        default:
          return ChartExPartManager.RelationshipTypeValueTransitional;
      }
    }
	#endregion  // Methods

	#region Properties

    /// <summary>
    /// Constant true for every subclass.
    /// </summary>
    public sealed override bool IsNumbered { get { return true; } }

	#endregion  // Properties
  }
}
