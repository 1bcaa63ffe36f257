/*
 * Specialises the Office document manager for spreadsheets by reporting Excel as the application,
 * choosing the conformance class and supplying spreadsheet namespaces and image part managers.
 * GetConformance returns transitional for new documents. When loading, it reads the package's root
 * relationships to detect strict files. Initialize runs the base setup first and then adds the
 * Excel namespaces and the image prototypes. The two relationship-type getters read Conformance
 * and return the strict or transitional string to match.
 */
using System.IO;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
  // ExcelDocumentManager
  internal abstract class ExcelDocumentManager : OfficeDocumentManager
  {
		#region RelationshipType

		/// <summary>
		/// Transitional and strict forms of the same relationship types; the getters below pick one
		/// according to Conformance.
		/// </summary>
		private const string ExternalLinkPathRelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLinkPath";

		private const string ExternalLinkPathRelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/externalLinkPath";

		private const string OleObjectRelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject";

		private const string OleObjectRelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/oleObject";

		#endregion RelationshipType

		#region Constructors

		/// <summary>
		/// Protected, so only subclasses construct it; every argument, including the optional
		/// conformance, goes straight to the base constructor.
		/// </summary>
		protected ExcelDocumentManager(IPackageFactory packageFactory, Stream stream, bool isLoading, ST_ConformanceClass? conformance)
			: base(packageFactory, stream, isLoading, conformance)
		{
		}

    #endregion  // Constructors

    #region Inherited Constants

    /// <summary>
    /// Sealed, so every subclass reports Excel; the part managers in this namespace return their
    /// part names only for this value.
    /// </summary>
    public sealed override OfficeApplication Application { get { return OfficeApplication.Excel; } }

    #endregion //Inherited Constants

    #region Base Overrides

    protected override ST_ConformanceClass GetConformance()
    {
      // New documents are always written as transitional.
      if (!this.IsLoading)
      {
        return ST_ConformanceClass.transitional;
      }

      // Scans the package-level relationships in order and stops at the first officeDocument
      // relationship, whose namespace form decides the class. A strict officeDocument type gives
      // strict, and a package with neither type falls back to transitional.
      foreach (IPackageRelationship relationship in this.ZipPackage.GetRelationships())
      {
        switch (relationship.RelationshipType)
        {
          case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument":
            return ST_ConformanceClass.transitional;
          case "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument":
            return ST_ConformanceClass.strict;
        }
      }
      return ST_ConformanceClass.transitional;
    }

    public override void Initialize()
    {
      // The base registrations run first; the spreadsheet namespaces and the seven image-format
      // prototypes are then added on top.
      base.Initialize();
      this.RegisterNamespace(DrawingMLSpreadsheetDrawing.Instance);
      this.RegisterNamespace(ExcelNamespace.Instance);
      this.RegisterNamespace(Excel2006Main.Instance);
      this.RegisterNamespace(SpreadsheetMLMain.Instance);
      this.RegisterNamespace(SpreadsheetML2009Main.Instance);

      this.RegisterPartManagerPrototype(BmpPartManager.BmpInstance, true);
      this.RegisterPartManagerPrototype(EmfPartManager.Instance, true);
      this.RegisterPartManagerPrototype(GifPartManager.Instance, true);
      this.RegisterPartManagerPrototype(JpegPartManager.Instance, true);
      this.RegisterPartManagerPrototype(PngPartManager.Instance, true);
      this.RegisterPartManagerPrototype(TiffPartManager.Instance, true);
      this.RegisterPartManagerPrototype(WmfPartManager.Instance, true);
    }
    /// <summary>
    /// The same instance that Initialize registers.
    /// </summary>
    public override DrawingNamespaceDefinitionBase DrawingPropertiesNamespace { get { return DrawingMLSpreadsheetDrawing.Instance; } }

    #endregion  // Base Overrides

    #region Methods

		#region Relationship Types

		/// <summary>
		/// Any conformance value other than the two listed falls back to the transitional string,
		/// as it does in GetOleObjectRelationshipType.
		/// </summary>
		public string GetExternalLinkPathRelationshipType()
		{
			switch (this.Conformance)
			{
				case ST_ConformanceClass.transitional:
					return ExternalLinkPathRelationshipTypeValueTransitional;
				case ST_ConformanceClass.strict:
					return ExternalLinkPathRelationshipTypeValueStrict;
				default:
					return ExternalLinkPathRelationshipTypeValueTransitional;
			}
		}

		public string GetOleObjectRelationshipType()
		{
			switch (this.Conformance)
			{
				case ST_ConformanceClass.transitional:
					return OleObjectRelationshipTypeValueTransitional;
				case ST_ConformanceClass.strict:
					return OleObjectRelationshipTypeValueStrict;
				default:
					return OleObjectRelationshipTypeValueTransitional;
			}
		}

		#endregion Relationship Types

		#endregion  // Methods
	}
}
