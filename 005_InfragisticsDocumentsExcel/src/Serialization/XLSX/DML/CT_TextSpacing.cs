namespace Infragistics.Documents.Excel.Serialization.XLSX.DML;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

using System.Xml.Serialization;

#region CT_TextSpacing

/// <summary>
/// Line/Character Spacing.
/// </summary>
/// <remarks>
/// <para class="body">
/// This element specifies the spacing between characters within a body of text. It also specifies the spacing between lines of text.
/// The spacing may be either a percentage relative to the font size or an explicit point value.
/// </para>
/// </remarks>
/// <externalLink>
/// 	<modelName>CT_TextSpacing</modelName>
///     <location>
///         <sectionName>DrawingML</sectionName>
///         <groupName>Text Properties</groupName>
///         <partName>Text</partName>
///     </location>
/// </externalLink>
internal class CT_TextSpacing : ISupportSetProperty
{
    /// <summary>
    /// Item is not read or written by SetProperty or Save.
    /// </summary>
    object itemField;

    /// <remarks/>
    public object Item
    {
        get
        {
            return this.itemField;
        }
        set
        {
            this.itemField = value;
        }
    }


    #region ToString

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
        var type = GetType();
        return type == null ? base.ToString() : type.Name;
    }

    #endregion // ToString
    #region SpcPct
    /// <remarks/>
    public CT_TextSpacingPercent SpcPct { get; set; }
    #endregion //SpcPct

    #region SpcPts
    /// <remarks/>
    public CT_TextSpacingPoint SpcPts { get; set; }
    #endregion //SpcPts

    /// <summary>
    /// SpcPct and SpcPts are stored independently, so both can end up set.
    /// </summary>
    void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
    {
        switch (propId)
        {
            case ElementPropertyIds.SpcPct:
                // A value of another type leaves the property null.
                this.SpcPct = value as CT_TextSpacingPercent;
                break;

            case ElementPropertyIds.SpcPts:
                this.SpcPts = value as CT_TextSpacingPoint;
                break;

        }
    }

    public void Save(XmlPartManagerBase partManager
    , WorkbookSaveManagerExcel2007 saveManager
    , XmlWriteManager writer
    , string elementName)
    {
        // Save emits the element with no attributes and no children. SpcPct and SpcPts are not
        // written by it.
        writer.WriteStartElement(elementName, "a");
        writer.WriteEndElement();
    }
}

#endregion // CT_TextSpacing
