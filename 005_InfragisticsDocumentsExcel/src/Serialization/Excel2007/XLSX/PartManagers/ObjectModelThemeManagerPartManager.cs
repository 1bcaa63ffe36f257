/*
 * Reads and writes the theme-manager part. The constructor registers a load callback for the
 * themeManager element under the Transitional DrawingML namespace. An unknown structure is checked
 * for one attribute, and the document manager is told about unsupported content when that
 * attribute is missing or false. Saving writes and closes the themeManager element, then hands off
 * to the theme part that belongs to the theme manager.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;

using System.Diagnostics;
using System.Linq;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

#pragma warning disable 1591


///<summary>
///Provides part serialization for the theme part that stores information for the Transitional conformance class.
///</summary>
internal sealed class ObjectModelThemeManagerPartManager : ThemeManagerPartManager
{
    /// <summary>
    /// Constructor; prevents a default instance of the <see cref="ObjectModelThemeManagerPartManager"/> class from being created.
    /// </summary>
    private ObjectModelThemeManagerPartManager()
    { 
        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_ThemeManager, LoadThemeManagerElement, true);
    }

    public override void OnUnknownStructureLoaded(UnknownStructure unknownStructure)
    {
        // Picks the first attribute on the unknown root element whose strict qualified name,
        // resolved through the document manager, equals the fixed name in the string literal.
        var attribute = unknownStructure.RootElement.Attributes.FirstOrDefault(v => { var qualifiedName = v.AttributeName; return qualifiedName.GetStrictQualifiedName(this.DocumentManager) == "http://schemas.vendor.example/officeExtensions/isSupported"; });

        // Two cases report unsupported content: no matching attribute (null value), or a value
        // that ST_OnOff parses as false. A true value lets the structure pass silently.
        if ((attribute.Value == null) || !ST_OnOff.ParseBool(attribute.Value))
            this.DocumentManager.OnUnsupportedContentDetected();
    }

    #region Save Overrides

    /// <summary>
    /// WriteEndElement closes the themeManager element. Only then is the follow-on work item
    /// returned, which creates the theme part through ThemeManagerInstance.
    /// </summary>
    protected override Core.WorkItem SaveCore(object context)
    {
        DrawingMLMain.WriteThemeManagerElement(this);
        this.XmlWriteManager.WriteEndElement();

        return this.DocumentManager.CreatePart(ObjectModelThemePartManager.ThemeManagerInstance);
    }

    #endregion Save Overrides

    #region Load Methods

    private static void LoadThemeManagerElement(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_ThemeManager);
    }

    #endregion Load Methods

    /// <summary>
    /// Returns a pre-initialized (read-only) instance of this class.
    /// </summary>
    public static readonly ObjectModelThemeManagerPartManager Instance = new ObjectModelThemeManagerPartManager();

}
