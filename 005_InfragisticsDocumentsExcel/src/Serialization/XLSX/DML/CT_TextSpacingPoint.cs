namespace Infragistics.Documents.Excel.Serialization.XLSX.DML;

using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

using System.Xml.Serialization;
using System.Globalization;

#region CT_TextSpacingPoint

/// <summary>
/// Sets the Character or Line Spacing to be a Explicit Point Size.
/// </summary>
/// <remarks>
/// <para class="body">
/// This element specifies a point sizing value between lines or characters within a body of text.
/// The value is in hundredths of a point. This is calculated by specifying the desired value in points multiplied by 100. For example, a value of 60 pt would be specified as 6000 (which is 60 * 100).
/// </para>
/// </remarks>
/// <externalLink>
/// 	<modelName>CT_TextSpacingPoint</modelName>
///     <location>
///         <sectionName>DrawingML</sectionName>
///         <groupName>Text Properties</groupName>
///         <partName>Text</partName>
///     </location>
/// </externalLink>
internal class CT_TextSpacingPoint
{
    /// <summary>
    /// Holds the spacing in hundredths of a point, for example 1200 for 12 pt. Read and Write below
    /// use a plain int, not this field.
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
		/// Reads CT_TextSpacingPoint
		/// </summary>
        internal static void Read(XmlPartManagerBase partManager, out int val)
        {val = 0;
            // val defaults to 0 when the attribute is absent.
            foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeName;
                var attributeQualifiedName = attribute.AttributeName;
                // Names are compared after strict qualification, so the prefix used in the source
                // file does not matter.
                attributeName = attributeQualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    #region Case 'val'

                    // Parsed with the invariant culture. Bad or overflowing text throws rather
                    // than falling back to 0.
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
		/// Write CT_TextSpacingPoint
		/// </summary>
  		internal static void Write(XmlPartManagerBase partManager, string elementName, int val)
    {

            // Only the start tag and val are written here. Closing the element is left to the code
            // that follows.
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string attrValue = null;
            string attrName = null;
                attrName = DMLAttributes.val;
                // Always written, even when 0.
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

#endregion // CT_TextSpacingPoint
