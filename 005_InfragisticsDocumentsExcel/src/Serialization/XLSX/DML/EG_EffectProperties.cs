namespace Infragistics.Documents.Excel.Serialization.XLSX.DML;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

/// <summary>
/// Effects
/// </summary>
/// <remarks>
/// <para class="body">
/// Defines a collection of effect options for different types of shapes. This is defined as a choice between a list of intrinsic graphical effects and a custom effect container.
/// </para>
/// </remarks>
/// <externalLink>
/// 	<modelName>EG_EffectProperties</modelName>
///     <location>
///         <sectionName>DrawingML</sectionName>
///         <groupName>Shape Properties</groupName>
///         <partName>Text</partName>
///     </location>
/// </externalLink>
internal class EG_EffectProperties
{
    /// <summary>
    /// A list of rendering effects that are to be part of the DrawingML object.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// This element specifies all visual effects that are present on this DrawingML shape.Formatting associated with the specified shape is applied to the shape according to the properties specified.If this element is omitted or has no child element specified when the parent shape references a theme then the shape inherits the effect specified by the theme.
    /// </para>
    /// </remarks>
    public CT_EffectContainer EffectDag { get; set; }

    /// <summary>
    /// A list of rendering effects that are to be part of the DrawingML object.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// This element specifies all visual effects that are present on this DrawingML shape.Formatting associated with the specified shape is applied to the shape according to the properties specified.If this element is omitted or has no child element specified when the parent shape references a theme then the shape inherits the effect specified by the theme.
    /// </para>
    /// </remarks>
    public CT_EffectList EffectLst { get; set; }

    #region Save

    /// <summary>
    /// elementName is not used. Each child chooses its own element name.
    /// </summary>
    public void Save(XmlPartManagerBase partManager
                     , WorkbookSaveManagerExcel2007 saveManager
                     , XmlWriteManager writer
                     , string elementName)
    {
        // The effect container is written before the effect list. Both are written if both are
        // set.
        if (this.EffectDag != null)
        {
            DMLExtensions.Save(this.EffectDag
                                , partManager
                                , saveManager
                                , writer
                                , "http://purl.oclc.org/ooxml/drawingml/main/effectDag");
        }

        if (this.EffectLst != null)
        {
            DMLExtensions.Save(this.EffectLst
                                , partManager
                                , saveManager
                                , writer
                                , "http://purl.oclc.org/ooxml/drawingml/main/effectLst");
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
            // A value of the wrong type clears the property through the as cast.
            case ElementPropertyIds.EffectDag:
                this.EffectDag = value as CT_EffectContainer;
                break;

            case ElementPropertyIds.EffectLst:
                this.EffectLst = value as CT_EffectList;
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
        // Returns true for every supported id even when its value is null. It reports which
        // properties this type handles, not whether a value is set.
        switch ( propId )
        {
            case ElementPropertyIds.EffectDag:
            case ElementPropertyIds.EffectLst:
                return true;

        }

        return false;
    }

    #endregion // HasProperty
}
