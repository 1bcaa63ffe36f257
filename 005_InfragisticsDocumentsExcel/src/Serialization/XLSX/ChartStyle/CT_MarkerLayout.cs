/*
 * Holds a marker layout's optional symbol and size and moves them to and from the attributes of a
 * chart style element. Read scans the current element's attributes into out parameters. Write
 * opens an element in the "cs" namespace and writes only the attributes that have values. Write
 * leaves the element open, so the caller writes any children and ends it.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
  internal class CT_MarkerLayout
  {
    #region Member Variables

    private ST_MarkerStyle? symbolField;
    private byte? sizeField;

    #endregion // Member Variables

    #region Properties
    #region Public Properties

    public ST_MarkerStyle? Symbol { get { return this.symbolField; } set { this.symbolField = value; } }
    public byte? Size { get { return this.sizeField; } set { this.sizeField = value; } }

    #endregion // Public Properties
    #endregion // Properties

    #region readers/writers

    internal static void Read(XmlPartManagerBase partManager, out ST_MarkerStyle? symbol, out byte? size)
    {
      // Both outputs start as null, so an attribute missing from the element stays null for the
      // caller.
      symbol = null;
      size = null;
      foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
      {
        switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
        {
          case "symbol":
            symbol = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_MarkerStyle>(attr.Value, ST_MarkerStyle.none);
            break;
          case "size":
            // byte.Parse throws on text that is not a whole number in 0..255; for example "300"
            // raises OverflowException and "abc" raises FormatException.
            size = byte.Parse(attr.Value, CultureInfo.InvariantCulture);
            break;
          // Attributes other than symbol and size are skipped.
          default:
            break;
        }
      }
    }

    internal static void Write(XmlPartManagerBase partManager, string elementName, byte? size = null, ST_MarkerStyle? symbol = null)
    {
      partManager.XmlWriteManager.WriteStartElement(elementName, "cs");

      // Size is written before symbol, and a null argument leaves its attribute out.
      if (size != null)
      {
        partManager.XmlWriteManager.WriteAttribute("size", size.Value.ToString(CultureInfo.InvariantCulture));
      }

      if (symbol != null)
      {
        partManager.XmlWriteManager.WriteAttribute("symbol", XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_MarkerStyle>(symbol.Value));
      }
    }

    #endregion // readers/writers

    #region Override Methods

    public override string ToString() { Type type = this.GetType(); return type != null ? type.Name : base.ToString(); }

    #endregion // Override Methods
  }
}
