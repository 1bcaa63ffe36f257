namespace Infragistics.Documents.Excel.Serialization.XLSX.DML;

using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

/// <summary>
/// Extensions
/// </summary>
/// <externalLink>
/// 	<modelName>EG_OfficeArtExtensionList</modelName>
///     <location>
///         <sectionName>DrawingML</sectionName>
///         <groupName>Extensibility Points.</groupName>
///         <partName>Text</partName>
///     </location>
/// </externalLink>
internal class EG_OfficeArtExtensionList
{
    #region Construction
    /// <summary>
    /// Creates a new instance of a EG_OfficeArtExtensionList object.
    /// </summary>
    public EG_OfficeArtExtensionList()
    {
        // Ext is created here and has a private setter, so outside code cannot replace it with
        // null.
        this.Ext = new List<CT_OfficeArtExtension>();
    }
    #endregion // Construction

    public List<CT_OfficeArtExtension> Ext { get; private set; }

    /// <summary>
    /// Save EG_OfficeArtExtensionList
    /// </summary>
    public void Save(XmlPartManagerBase partManager
                     , WorkbookSaveManagerExcel2007 saveManager
                     , XmlWriteManager writer
                     , string elementName)
    {

        if (this.Ext != null) {
            // Extensions are written in the order they were added.
            foreach (var item in this.Ext) {
                var child = item;

                child.Save(partManager
                           , saveManager
                           , writer
                           , "http://purl.oclc.org/ooxml/drawingml/main/ext");
            }
        }
    }

    /// <summary>
    /// Sets a property.
    /// </summary>
    public void SetProperty(ElementPropertyIds propId, object value)
    {
        switch (propId) {
            case ElementPropertyIds.Ext:
                // Appends without checking for duplicates. A value of another type appends null.
                this.Ext.Add(value as CT_OfficeArtExtension);
                break;
        }
    }

    /// <summary>
    /// Checks whether the property has a value or not.
    /// </summary>
    public bool HasProperty(ElementPropertyIds propId)
    {
        switch (propId) {
            case ElementPropertyIds.Ext:
                // True means the id is supported, regardless of how many extensions are present.
                return true;
        }
        return false;
    }
}
