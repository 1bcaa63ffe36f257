/*
 * Describes the calculation chain part of a workbook: its content type, its single fixed part name
 * and its relationship type for each conformance class. The class is abstract and every member
 * here is sealed, so subclasses inherit these values unchanged. Both methods read only their
 * arguments and no instance state, so their results never vary between instances.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
  internal abstract class CalcChainPartManager : XmlPartManagerBase
  {
    #region Constants
    /// <summary>
    /// "application/vnd.openxmlformats-officedocument.spreadsheetml.calcChain+xml"
    /// </summary>
    public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.calcChain+xml";

    /// <summary>
    /// "/xl/calcChain.xml"
    /// </summary>
    public const string DefaultPartName = "/xl/calcChain.xml";

    /// <summary>
    /// http://schemas.openxmlformats.org/officeDocument/2006/relationships/calcChain
    /// </summary>
    public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/calcChain";

    /// <summary>
    /// http://purl.oclc.org/ooxml/officeDocument/relationships/calcChain
    /// </summary>
    public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/calcChain";
    #endregion

    #region Methods

    /// <summary>
    /// Sealed, so no subclass can change the content type.
    /// </summary>
    public sealed override string ContentType
    {
      get { return CalcChainPartManager.ContentTypeValue; }
    }

    /// <summary>
    /// Only Excel gets a name; any other application yields null, so callers must be ready for a
    /// missing name.
    /// </summary>
    public sealed override string GetPartName(OfficeApplication application)
    {
      return application == OfficeApplication.Excel ? CalcChainPartManager.DefaultPartName : null;
    }

    /// <summary>
    /// Strict gets the strict namespace form; transitional and any value not listed get the
    /// transitional form, never null.
    /// </summary>
    public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
    {
      switch (conformance)
      {
        case ST_ConformanceClass.transitional:
          return CalcChainPartManager.RelationshipTypeValueTransitional;
        case ST_ConformanceClass.strict:
          return CalcChainPartManager.RelationshipTypeValueStrict;
        default:
          return CalcChainPartManager.RelationshipTypeValueTransitional;
      }
    }
	#endregion  // Methods

	#region Properties

    /// <summary>
    /// Reports false, unlike the chart managers in this namespace.
    /// </summary>
    public sealed override bool IsNumbered { get { return false; } }
	#endregion  // Properties
  }
}
