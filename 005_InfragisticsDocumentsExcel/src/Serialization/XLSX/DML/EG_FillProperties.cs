namespace Infragistics.Documents.Excel.Serialization.XLSX.DML;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

/// <summary>
/// Fill.
/// </summary>
/// <remarks>
/// <para class="body">
/// Defines a collection of fills that adds blip and group fills to the base fills.
/// </para>
/// </remarks>
/// <externalLink>
/// 	<modelName>EG_FillProperties</modelName>
///     <location>
///         <sectionName>DrawingML</sectionName>
///         <groupName>Shape Properties</groupName>
///         <partName>Text</partName>
///     </location>
/// </externalLink>
internal class EG_FillProperties : EG_FillPropertiesBase
{
    /// <remarks/>
    public CT_BlipFillProperties_DML BlipFill { get; set; }

    /// <remarks/>
    public CT_GroupFillProperties GrpFill { get; set; }

    #region Save

    public override void Save(XmlPartManagerBase partManager
                              , WorkbookSaveManagerExcel2007 saveManager
                              , XmlWriteManager writer
                              , string elementName)
    {
        // The base fills are written first, then blip, then group.
        base.Save(partManager
                  , saveManager
                  , writer
                  , elementName);

        if (this.BlipFill != null) {
            this.BlipFill.Save(partManager
                               , saveManager
                               , writer
                               , "http://purl.oclc.org/ooxml/drawingml/main/blipFill");
        }

        if (this.GrpFill != null) {
            DMLExtensions.Save(this.GrpFill
                              , partManager
                              , saveManager
                              , writer
                              , "http://purl.oclc.org/ooxml/drawingml/main/grpFill");
        }
    }

    #endregion // Save
    #region ISupportSetProperty

    /// <summary>
    /// Sets the property for the identifier to a value.
    /// </summary>
    /// <param name="propId"></param>
    /// <param name="value"></param>
    public override void SetProperty( ElementPropertyIds propId, object value )
    {
        switch ( propId )
        {
            case ElementPropertyIds.BlipFill:
                this.BlipFill = value as CT_BlipFillProperties_DML;
                break;

            case ElementPropertyIds.GrpFill:
                this.GrpFill = value as CT_GroupFillProperties;
                break;

            // Ids not handled here fall through to the base so the base fills are still set.
            default :
                base.SetProperty ( propId, value );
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
    public override bool HasProperty( ElementPropertyIds propId )
    {
        switch ( propId )
        {
            case ElementPropertyIds.BlipFill:
            case ElementPropertyIds.GrpFill:
                return true;
        }

        // Unknown ids are deferred to the base, which covers the base fills.
        return base.HasProperty ( propId );
    }

    #endregion // HasProperty
    #region HasFill

    /// <summary>
    /// Extends the base check, so a blip or group fill alone also counts as having a fill.
    /// </summary>
    internal override bool HasFill { get { return base.HasFill || this.GrpFill != null || this.BlipFill != null; } }

    #endregion //HasFill
    #region ClearAllFills
    /// <summary>
    /// Clears all fill properties.
    /// </summary>
    public override void ClearAllFills()
    {
        // The base fills are cleared first, then the blip and group fills, so SetNoFill leaves
        // only NoFill set.
        base.ClearAllFills();
        this.BlipFill = null;
        this.GrpFill = null;
    }
    #endregion //ClearAllFills

}
