namespace Infragistics.Documents.Excel.Serialization.XLSX.DML;

using Infragistics.Documents.OfficeOpenXml.Core;

/// <summary>
/// Text Line Break.
/// </summary>
/// <remarks>
/// <para class="body">
/// This element specifies that a vertical line break occurs within a paragraph of text.
/// When displayed by the rendering engine, the break is considered to be one character in the string.
/// </para>
/// </remarks>
/// <externalLink>
/// 	<modelName>CT_TextLineBreak</modelName>
///     <location>
///         <sectionName>DrawingML</sectionName>
///         <groupName>Text Properties</groupName>
///         <partName>Text</partName>
///     </location>
/// </externalLink>
internal class CT_TextLineBreak
    : ISupportSetProperty
{
    /// <remarks/>
    CT_TextCharacterProperties_DML rPrField;

    /// <summary>
    /// RPr stays null until a character-properties child is applied through SetProperty.
    /// </summary>
    public CT_TextLineBreak()
    {
    }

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
            case ElementPropertyIds.RPr:
                // A value of the wrong type sets RPr to null through the as cast.
                this.RPr = value as CT_TextCharacterProperties_DML;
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
