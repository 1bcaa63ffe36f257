namespace Infragistics.Documents.Excel.Serialization.XLSX.DML;

using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

using System.Xml.Serialization;
using System.Globalization;

#region CT_TextTabStop

/// <summary>
/// A single Tab Stop in a Paragraph.
/// </summary>
/// <remarks>
/// <para class="body">
/// This element specifies an individual tab stop within a Text Body. The attributes within this tab stop properties represent how the text body control tabs.
/// For example, if there are five tab stops specified in the Text body, pressing the tab key five times moves past the five defined tab stops.
/// </para>
/// </remarks>
/// <externalLink>
/// 	<modelName>CT_TextTabStop</modelName>
///     <location>
///         <sectionName>DrawingML</sectionName>
///         <groupName>Text Properties</groupName>
///         <partName>Text</partName>
///     </location>
/// </externalLink>
internal class CT_TextTabStop
{
    #region Pos

    /// <summary>
    /// Null means the tab stop has no pos attribute. That is kept distinct from a position of 0.
    /// </summary>
    private int? posField;

    /// <remarks/>
    public int? Pos
    {
        get
        {
            return this.posField;
        }
        set
        {
            this.posField = value;
        }
    }

    #endregion // Pos
    #region Algn

    /// <summary>
    /// Null means no algn attribute was present.
    /// </summary>
    private ST_TextTabAlignType? algnField;

    /// <remarks/>
    public ST_TextTabAlignType? Algn
    {
        get
        {
            return this.algnField;
        }
        set
        {
            this.algnField = value;
        }
    }

    #endregion // Algn

    #region Read
		/// <summary>
		/// Reads CT_TextTabStop
		/// </summary>
        internal static void Read(XmlPartManagerBase partManager, out int? pos, out ST_TextTabAlignType? algn)
        {pos = null;algn = null;
            // Both outputs start as null, so an absent attribute stays absent when the element is
            // written again.
            foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeName;
                var attributeQualifiedName = attribute.AttributeName;
                attributeName = attributeQualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    #region Case 'pos'

                    case DMLAttributes.pos:
                    {pos = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
                            break;
                        }

                    #endregion
                    #region Case 'algn'

                    case DMLAttributes.algn:
                    {
// ST_TextTabAlignType.l is passed as the fallback for the parse.
algn = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextTabAlignType>(attribute.Value, ST_TextTabAlignType.l);
                            break;
                        }

                    #endregion
                }
            }
        }

    #endregion // Read

    #region Write
		/// <summary>
		/// Write CT_TextTabStop
		/// </summary>
  		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_TextTabAlignType? algn = null, int? pos = null)
    {

            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string attrValue = null;
            string attrName = null;
            // Write emits algn before pos. A null argument omits that attribute entirely.
            if ( algn != null ) 
            {
                attrName = DMLAttributes.algn;
                attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TextTabAlignType>( algn.Value );
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            if ( pos != null ) 
            {
                attrName = DMLAttributes.pos;
                // Uses the invariant culture, so a negative or large position is written without
                // locale separators.
                attrValue = pos.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }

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

#endregion // CT_TextTabStop
