/*
 * Keeps up to four DrawingML fill choices (gradient, none, pattern and solid) as independent
 * nullable properties, set by identifier through SetProperty and written by Save in a fixed order.
 * HasFill reports whether any of them is set, and ClearAllFills and SetNoFill reset them. Save,
 * SetProperty, HasProperty, HasFill and ClearAllFills are virtual, so a derived class can add
 * fills of its own.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

/// <summary>
/// Fill.
/// </summary>
/// <remarks>
/// <para class="body">
/// Defines the gradient, no, pattern and solid fills that are shared by all fill collections.
/// </para>
/// </remarks>
/// <externalLink>
/// 	<modelName>EG_FillPropertiesBase</modelName>
///     <location>
///         <sectionName>DrawingML</sectionName>
///         <groupName>Shape Properties</groupName>
///         <partName>Text</partName>
///     </location>
/// </externalLink>
internal class EG_FillPropertiesBase
{
    /// <remarks/>
    public CT_GradientFillProperties GradFill { get; set; }

    /// <remarks/>
    public CT_NoFillProperties NoFill { get; set; }

    /// <remarks/>
    public CT_PatternFillProperties PattFill { get; set; }

    /// <remarks/>
    public CT_SolidColorFillProperties SolidFill { get; set; }

    #region Save

    public virtual void Save(XmlPartManagerBase partManager
                             , WorkbookSaveManagerExcel2007 saveManager
                             , XmlWriteManager writer
                             , string elementName = null)
    {
        // Every non-null fill is written, in the order gradFill, noFill, pattFill, solidFill.
        // Nothing here limits the output to one fill, so if both GradFill and SolidFill are set,
        // two fill elements are emitted. Each element name is passed as the full namespace URI
        // joined with the local name.
        if (this.GradFill != null) {
            this.GradFill.Save(partManager
                               , saveManager
                               , writer
                               , "http://purl.oclc.org/ooxml/drawingml/main/gradFill");
        }

        if (this.NoFill != null) {
            // NoFill is written through DMLExtensions.Save, whereas the other three fills use
            // their own instance Save.
            DMLExtensions.Save(this.NoFill
                             , partManager
                             , saveManager
                             , writer
                             , "http://purl.oclc.org/ooxml/drawingml/main/noFill");
        }

        if (this.PattFill != null) {
            this.PattFill.Save(partManager
                               , saveManager
                               , writer
                               , "http://purl.oclc.org/ooxml/drawingml/main/pattFill");
        }

        if (this.SolidFill != null) {
            this.SolidFill.Save(partManager
                                , saveManager
                                , writer
                                , "http://purl.oclc.org/ooxml/drawingml/main/solidFill");
        }
    }

    #endregion // Save
    #region ISupportSetProperty

    /// <summary>
    /// Sets the property for the identifier to a value.
    /// </summary>
    /// <param name="propId"></param>
    /// <param name="value"></param>
    public virtual void SetProperty( ElementPropertyIds propId, object value )
    {
        // Unknown identifiers are ignored, so a derived override can pass anything it does not
        // handle down to this method. The as casts turn a value of the wrong type into null, which
        // clears that fill.
        switch ( propId )
        {
            case ElementPropertyIds.GradFill:
                this.GradFill = value as CT_GradientFillProperties;
                break;

            case ElementPropertyIds.NoFill:
                this.NoFill = value as CT_NoFillProperties;
                break;

            case ElementPropertyIds.SolidFill:
                this.SolidFill = value as CT_SolidColorFillProperties;
                break;

            case ElementPropertyIds.PattFill:
                this.PattFill = value as CT_PatternFillProperties;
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
    public virtual bool HasProperty( ElementPropertyIds propId )
    {
        // Answers whether this group handles the identifier, not whether a value is stored: the
        // four fill ids return true even while their property is null.
        switch ( propId )
        {
            case ElementPropertyIds.GradFill:
            case ElementPropertyIds.NoFill:
            case ElementPropertyIds.SolidFill:
            case ElementPropertyIds.PattFill:
                return true;

        }

        return false;
    }

    #endregion // HasProperty
    #region HasFill

    internal virtual bool HasFill { get { return this.GradFill != null || this.NoFill != null || this.PattFill != null || this.SolidFill != null; } }

    #endregion //HasFill
    #region SetNoFill
    /// <summary>
    /// Clears all fill properties and adds a NoFill prop.
    /// </summary>
    public void SetNoFill()
    {
        // Clearing must come first, because ClearAllFills also sets NoFill to null and reversing
        // the two lines would leave no fill at all. Because ClearAllFills is virtual, an override
        // that clears extra fills runs here too. Afterwards HasFill is true through NoFill alone.
        this.ClearAllFills();
        this.NoFill = new CT_NoFillProperties();
    }
    #endregion //SetNoFill

    #region ClearAllFills
    /// <summary>
    /// Clears all fill properties.
    /// </summary>
    public virtual void ClearAllFills()
    {
        this.GradFill = null;
        this.NoFill = null;
        this.PattFill = null;
        this.SolidFill = null;
    }
    #endregion //ClearAllFills
}
