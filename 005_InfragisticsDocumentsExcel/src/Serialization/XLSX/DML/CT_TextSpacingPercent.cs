namespace Infragistics.Documents.Excel.Serialization.XLSX.DML;

using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

using System.Xml.Serialization;
using System.Globalization;

#region CT_TextSpacingPercent

/// <summary>
/// Sets the Character or Line Spacing to be a Percentage of the Largest Character on the Line.
/// </summary>
/// <remarks>
/// <para class="body">
/// This element specifies a percent spacing value between lines or characters within a body of text. This percentage is calculated using the largest character on the particular line of text.
/// Specifying a percent greater than 100% increases spacing, but specifying a percent less than 100% decreases spacing.
/// </para>
/// </remarks>
/// <externalLink>
/// 	<modelName>CT_TextSpacingPercent</modelName>
///     <location>
///         <sectionName>DrawingML</sectionName>
///         <groupName>Text Properties</groupName>
///         <partName>Text</partName>
///     </location>
/// </externalLink>
internal class CT_TextSpacingPercent
{
    /// <summary>
    /// Holds the spacing percentage. Read and Write below take and return a plain int and never
    /// touch this field.
    /// </summary>
    private int valField;

    /// <remarks/>
    public int Val
    {
        get
        {
            return this.valField;
        }
        set
        {
            this.valField = value;
        }
    }

    #region Read
		/// <summary>
		/// Reads CT_TextSpacingPercent
		/// </summary>
        internal static void Read(XmlPartManagerBase partManager, out int val)
        {val = 0;
            // val starts at 0, so an element with no val attribute reads as 0 rather than failing.
            foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeName;
                var attributeQualifiedName = attribute.AttributeName;
                // Attributes are matched by their strict qualified name, so prefixed and
                // unprefixed forms resolve to the same DMLAttributes constant.
                attributeName = attributeQualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    #region Case 'val'

                    // Parsing uses the invariant culture. Non-numeric or out-of-range text throws
                    // FormatException or OverflowException instead of being skipped.
                    case DMLAttributes.val:
                    {val = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
                            break;
                        }

                    #endregion
                }
            }
        }

    #endregion // Read

    #region Write
		/// <summary>
		/// Write CT_TextSpacingPercent
		/// </summary>
  		internal static void Write(XmlPartManagerBase partManager, string elementName, int val)
    {

            // This method writes only the start tag and the val attribute. It does not close the
            // element.
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string attrValue = null;
            string attrName = null;
                attrName = DMLAttributes.val;
                // val is always written, including 0, so a value of 0 read back from an element
                // without val comes out as an explicit val="0".
                attrValue = val.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
   

        }

    #endregion // Write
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

#endregion // CT_TextSpacingPercent
