namespace Infragistics.Documents.Excel.Serialization.XLSX.DML;

using Infragistics.Documents.OfficeOpenXml.Core;

/// <summary>
/// Text Run.
/// </summary>
/// <remarks>
/// <para class="body">
/// This element specifies the text run content within the DrawingML framework.
/// A text run specifies a run of text with common set of properties (refer to <rPr>) throughout this entire range specified.
/// A complete paragraph is represented with a collection of text runs (<r>), even if it contains only a single run of text.
/// </para>
/// <para class="note">
/// A common set of properties refers to contiguous text that has the same visual appearance, even if text properties were overridden by layering multiple properties, e.g. local formatting on top of a named style.
/// </para>
/// </remarks>
/// <externalLink>
/// 	<modelName>CT_RegularTextRun_DML</modelName>
///     <location>
///         <sectionName>DrawingML</sectionName>
///         <groupName>Text Properties</groupName>
///         <partName>Text</partName>
///     </location>
/// </externalLink>
internal class CT_RegularTextRun_DML : ISupportSetProperty
{
    /// <remarks/>
    CT_TextCharacterProperties_DML rPrField;

    /// <remarks/>
    public CT_TextCharacterProperties_DML RPr
    {
        get
        {
            return this.rPrField;
        }
        set
        {
            this.rPrField = value;
        }
    }

    /// <remarks/>
    string tField;

    /// <remarks/>
    public string T
    {
        get
        {
            return this.tField;
        }
        set
        {
            this.tField = value;
        }
    }

    #region ISupportSetProperty

    /// <summary>
    /// Sets the property for the identifier to a value.
    /// </summary>
    /// <param name="propId"></param>
    /// <param name="value"></param>
    public void SetProperty(ElementPropertyIds propId, object value)
    {
        switch (propId)
        {
            case ElementPropertyIds.RPr:
                // A value that is not CT_TextCharacterProperties_DML clears RPr.
                this.RPr = value as CT_TextCharacterProperties_DML;
                break;

            case ElementPropertyIds.T:
                // A non-string value sets T to null. Other property ids are ignored.
                this.T = value as string;
                break;
        }
    }

    #endregion // ISupportSetProperty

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
}
