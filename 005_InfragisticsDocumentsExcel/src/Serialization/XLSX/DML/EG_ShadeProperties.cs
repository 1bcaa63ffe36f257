namespace Infragistics.Documents.Excel.Serialization.XLSX.DML;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

/// <summary>
/// An element specifying the parameters used to define a gradient shade of a given gradient stop.
/// </summary>
/// <remarks>
/// <para class="body">
/// This element specifies how a gradient fill is shaded, either linearly or along a path.
/// </para>
/// </remarks>
/// <externalLink>
/// 	<modelName>EG_ShadeProperties</modelName>
///     <location>
///         <sectionName>DrawingML</sectionName>
///         <groupName>Shape Properties</groupName>
///         <partName>Text</partName>
///     </location>
/// </externalLink>
internal class EG_ShadeProperties
{
    /// <remarks/>
    public CT_LinearShadeProperties Lin { get; set; }

    /// <remarks/>
    public CT_PathShadeProperties Path { get; set; }

    #region Save

    public void Save(XmlPartManagerBase partManager
                     , WorkbookSaveManagerExcel2007 saveManager
                     , XmlWriteManager writer
                     , string elementName)
    {
        // Linear shading is written before path shading. Both are written if both are set.
        if (this.Lin != null) {
            this.Lin.Save(partManager
                          , saveManager
                          , writer
                          , "http://purl.oclc.org/ooxml/drawingml/main/lin");
        }

        if (this.Path != null) {
            this.Path.Save(partManager
                           , saveManager
                           , writer
                           , "http://purl.oclc.org/ooxml/drawingml/main/path");
        }
    }

    #endregion // Save
    #region ISupportSetProperty

    /// <summary>
    /// Sets the property for the identifier to a value.
    /// </summary>
    /// <param name="propId"></param>
    /// <param name="value"></param>
    public void SetProperty( ElementPropertyIds propId, object value )
    {
        switch ( propId )
        {
            // A value of the wrong type clears the property.
            case ElementPropertyIds.Lin:
                this.Lin = value as CT_LinearShadeProperties;
                break;

            case ElementPropertyIds.Path:
                this.Path = value as CT_PathShadeProperties;
                break;

        }
    }

    #endregion // ISupportSetProperty
    #region HasProperty

    /// <summary>
    /// Determines if the property with the specified identifier has a value.
    /// </summary>
    /// <param name="propId"></param>
    /// <returns></returns>
    public bool HasProperty( ElementPropertyIds propId )
    {
        // Returns true for Lin and Path whether or not they hold a value.
        switch ( propId )
        {
            case ElementPropertyIds.Lin:
            case ElementPropertyIds.Path:
                return true;

        }

        return false;
    }

    #endregion // HasProperty
}
