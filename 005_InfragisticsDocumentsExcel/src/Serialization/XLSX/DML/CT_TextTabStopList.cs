namespace Infragistics.Documents.Excel.Serialization.XLSX.DML;

using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;

/// <summary>
/// Custom Paragraph Tab Stops.
/// </summary>
/// <externalLink>
/// 	<modelName>CT_TextTabStopList</modelName>
///     <location>
///         <sectionName>DrawingML</sectionName>
///         <groupName>Text Properties</groupName>
///         <partName>Text</partName>
///     </location>
/// </externalLink>
internal class CT_TextTabStopList
    : ISupportSetProperty
{
    /// <remarks/>
    List<CT_TextTabStop> tabField;

    /// <remarks/>
    public List<CT_TextTabStop> Tab
    {
        // Tab is null on a new instance until it is assigned or the instance is created through
        // the implicit conversion.
        get
        {
            return this.tabField;
        }
        set
        {
            this.tabField = value;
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
            case ElementPropertyIds.Tab:
                // Each tab stop is appended, so tab stops keep their document order. A value that
                // is not a CT_TextTabStop is added as null.
                this.Tab.Add(value as CT_TextTabStop);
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

    #region Implicit Conversion Operators

    #region List<CT_TextTabStop> to CT_TextTabStopList
 
    /// <summary>
    /// Converts List&lt;CT_TextTabStop&gt; to CT_TextTabStopList.
    /// </summary>
    /// <param name="value">The List&lt;CT_TextTabStop&gt; value to convert.</param>
    /// <returns>The converted CT_TextTabStopList value.</returns>
    public static implicit operator CT_TextTabStopList(List<CT_TextTabStop> value)
    {
        CT_TextTabStopList instance = new CT_TextTabStopList();
        // Wraps the caller's list by reference, so later changes to either object show through the
        // other.
        instance.tabField = value; 

        return instance;
    }
    #endregion //List<CT_TextTabStop> to CT_TextTabStopList
	#region CT_TextTabStopList to List<CT_TextTabStop>

    /// <summary>
    /// Converts CT_TextTabStopList to List&lt;CT_TextTabStop&gt;.
    /// </summary>
    /// <param name="instance">The CT_TextTabStopList value to convert.</param>
    /// <returns>The converted List&lt;CT_TextTabStop&gt; value.</returns>
    public static implicit operator List<CT_TextTabStop>(CT_TextTabStopList instance)
    {
        // Converting a null instance yields null instead of throwing.
        if (instance == null) return null;
        return instance.Tab;
    }

    #endregion //CT_TextTabStopList to List<CT_TextTabStop>

    #endregion //Implicit Conversion Operators
}
