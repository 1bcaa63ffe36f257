/*
 * Reads and writes the WordprocessingML elements from u through wordWrap for this namespace
 * definition. Write methods open an element with the w prefix on the part manager's
 * XmlWriteManager and then add attributes; none of them writes an end element. The direct readers
 * take the val attribute, keep a default when it is missing and hand parsing to shared helpers.
 * Many members are one-line wrappers that pass an element name to a shared on/off, decimal-number
 * or table-width helper, so the element name is the only difference between them.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
  /// <summary>
  /// An &lt;see cref="XmlNamespaceDefinitionBase"/&gt; instance corresponding to the WordProcessingML namespace.
  /// Defines all of the elements and attributes and their corresponding reader/writer methods that are associated with this specific namespace.
  /// </summary>
  internal sealed partial class WordProcessingMLMain : XmlNamespaceDefinitionBase
  {
    #region Instance

    /// <summary>
    /// Single shared instance; the class is sealed and its members here are static.
    /// </summary>
    public static readonly WordProcessingMLMain Instance = new WordProcessingMLMain();

    #endregion

    #region Methods

    /// <summary>
    /// Each attribute is written only when its nullable argument has a value, so passing all nulls
    /// yields a bare u start element. The order of the writes fixes the order of the attributes in
    /// the output.
    /// </summary>
    public static void WriteUElement(XmlPartManagerBase partManager, ST_Underline? valValue, ST_HexColor? colorValue, ST_ThemeColor? themeColorValue, ST_UcharHexNumber? themeTintValue, ST_UcharHexNumber? themeShadeValue)
    {
      var xmlWriteManager = partManager.XmlWriteManager;
      xmlWriteManager.WriteStartElement(WordProcessingMLMain.u, "w");

      if (valValue != null)
      {
        // The underline value is unwrapped before it is converted from enum to text.
        string valString = GetEnumAttributeString(valValue.Value);
        xmlWriteManager.WriteAttribute(WordProcessingMLMain.val, valString);
      }
      if (colorValue != null)
      {
        // Nullable ToString yields the wrapped value's text here, because the null case is
        // excluded above.
        string colorString = colorValue.ToString();
        xmlWriteManager.WriteAttribute(WordProcessingMLMain.color, colorString);
      }
      if (themeColorValue != null)
      {
        string themeColorString = GetEnumAttributeString(themeColorValue);
        xmlWriteManager.WriteAttribute(WordProcessingMLMain.themeColor, themeColorString);
      }
      if (themeTintValue != null)
      {
        string themeTintString = themeTintValue.ToString();
        xmlWriteManager.WriteAttribute(WordProcessingMLMain.themeTint, themeTintString);
      }
      if (themeShadeValue != null)
      {
        string themeShadeString = themeShadeValue.ToString();
        xmlWriteManager.WriteAttribute(WordProcessingMLMain.themeShade, themeShadeString);
      }
    }
    /// <summary>
    /// Delegates to the shared decimal-number reader with the uiPriority element name.
    /// </summary>
    public static void ReadUIPriorityElement(XmlPartManagerBase partManager, out ST_DecimalNumber valValue)
    {
      ReadCT_DecimalNumberElement(partManager, uiPriority, out valValue);
    }
    /// <summary>
    /// Write counterpart that uses the same element name.
    /// </summary>
    public static void WriteUIPriorityElement(XmlPartManagerBase partManager, ST_DecimalNumber valValue)
    {
      WriteCT_DecimalNumberElement(partManager, uiPriority, valValue);
    }
    /// <summary>
    /// On/off wrapper; unhideWhenUsed is the only thing it adds.
    /// </summary>
    public static void ReadUnhideWhenUsedElement(XmlPartManagerBase partManager, out bool valValue)
    {
      ReadCT_OnOffElement(partManager, unhideWhenUsed, out valValue);
    }
    public static void WriteUnhideWhenUsedElement(XmlPartManagerBase partManager, bool valValue)
    {
      WriteCT_OnOffElement(partManager, unhideWhenUsed, valValue);
    }
    public static void ReadVAlignElement(XmlPartManagerBase partManager, out ST_VerticalJc valValue)
    {
      // With no val the result is center. A null from GetOnlyAttributeValue leaves that default;
      // otherwise the default is passed along as the parse fallback.
      valValue = ST_VerticalJc.center;
      string valString = partManager.GetOnlyAttributeValue(WordProcessingMLMain.val);
      if (valString != null)
        valValue = ParseAttributeEnumValue<ST_VerticalJc>(valString, valValue);
    }
    /// <summary>
    /// Opens vAlign and writes val; like the other writers, it leaves the element open.
    /// </summary>
    public static void WriteVAlignElement(XmlPartManagerBase partManager, ST_VerticalJc valValue)
    {
      partManager.XmlWriteManager.WriteStartElement(WordProcessingMLMain.vAlign, "w");
      string valString = GetEnumAttributeString(valValue);
      partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.val, valString);
    }
    /// <summary>
    /// On/off wrapper for vanish; the reader and writer share the element name.
    /// </summary>
    public static void ReadVanishElement(XmlPartManagerBase partManager, out bool valValue)
    {
      ReadCT_OnOffElement(partManager, vanish, out valValue);
    }
    public static void WriteVanishElement(XmlPartManagerBase partManager, bool valValue)
    {
      WriteCT_OnOffElement(partManager, vanish, valValue);
    }
    public static void ReadVertAlignElement(XmlPartManagerBase partManager, out ST_VerticalAlignRun valValue)
    {
      // A missing val reads as baseline.
      valValue = ST_VerticalAlignRun.baseline;
      string valString = partManager.GetOnlyAttributeValue(WordProcessingMLMain.val);
      if (valString != null)
        valValue = ParseAttributeEnumValue<ST_VerticalAlignRun>(valString, valValue);
    }
    /// <summary>
    /// Writes val with no default check, even when the value is baseline.
    /// </summary>
    public static void WriteVertAlignElement(XmlPartManagerBase partManager, ST_VerticalAlignRun valValue)
    {
      partManager.XmlWriteManager.WriteStartElement(WordProcessingMLMain.vertAlign, "w");
      string valString = GetEnumAttributeString(valValue);
      partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.val, valString);
    }
    public static void ReadVMergeElement(XmlPartManagerBase partManager, out ST_Merge valValue)
    {
      // A missing val reads as _continue, so a bare vMerge element means continue.
      valValue = ST_Merge._continue;
      string valString = partManager.GetOnlyAttributeValue(WordProcessingMLMain.val);
      if (valString != null)
        valValue = ParseAttributeEnumValue<ST_Merge>(valString, valValue);
    }
    /// <summary>
    /// Writes val even when it equals the read default, so the output always carries the attribute.
    /// </summary>
    public static void WriteVMergeElement(XmlPartManagerBase partManager, ST_Merge valValue)
    {
      partManager.XmlWriteManager.WriteStartElement(WordProcessingMLMain.vMerge, "w");
      string valString = GetEnumAttributeString(valValue);
      partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.val, valString);
    }
    /// <summary>
    /// Delegates to the shared table-width reader, which fills both the measurement and its type.
    /// </summary>
    public static void ReadWAfterElement(XmlPartManagerBase partManager, out ST_MeasurementOrPercent wValue, out ST_TblWidth typeValue)
    {
      ReadCT_TblWidthElement(partManager, wAfter, out wValue, out typeValue, true);
    }
    /// <summary>
    /// Write counterpart of ReadWAfterElement, using the same helper family.
    /// </summary>
    public static void WriteWAfterElement(XmlPartManagerBase partManager, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue)
    {
      WriteCT_TblWidthElement(partManager, wAfter, wValue, typeValue);
    }
    /// <summary>
    /// Same as ReadWAfterElement but with the wBefore element name.
    /// </summary>
    public static void ReadWBeforeElement(XmlPartManagerBase partManager, out ST_MeasurementOrPercent wValue, out ST_TblWidth typeValue)
    {
      ReadCT_TblWidthElement(partManager, wBefore, out wValue, out typeValue, true);
    }
    public static void WriteWBeforeElement(XmlPartManagerBase partManager, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue)
    {
      WriteCT_TblWidthElement(partManager, wBefore, wValue, typeValue);
    }
    /// <summary>
    /// On/off wrapper for webHidden.
    /// </summary>
    public static void ReadWebHiddenElement(XmlPartManagerBase partManager, out bool valValue)
    {
      ReadCT_OnOffElement(partManager, webHidden, out valValue);
    }
    public static void WriteWebHiddenElement(XmlPartManagerBase partManager, bool valValue)
    {
      WriteCT_OnOffElement(partManager, webHidden, valValue);
    }
    public static void ReadWElement(XmlPartManagerBase partManager, out ST_TextScale valValue)
    {
      string valString = partManager.GetOnlyAttributeValue(WordProcessingMLMain.val);
      // With no val the result is a default ST_TextScale; otherwise parsing depends on the
      // document's conformance class, as in WriteWElement.
      if (valString == null)
        valValue = new ST_TextScale();
      else
        valValue = ST_TextScale.Parse(valString, partManager.DocumentManager.Conformance);
    }
    /// <summary>
    /// Formats with the same conformance setting that ReadWElement uses, so reading and writing
    /// within one document manager agree on the text form.
    /// </summary>
    public static void WriteWElement(XmlPartManagerBase partManager, ST_TextScale valValue)
    {
      partManager.XmlWriteManager.WriteStartElement(WordProcessingMLMain.w, "w");
      string valString = valValue.ToString(partManager.DocumentManager.Conformance);
      partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.val, valString);
    }
    /// <summary>
    /// On/off wrapper for widowControl.
    /// </summary>
    public static void ReadWidowControlElement(XmlPartManagerBase partManager, out bool valValue)
    {
      ReadCT_OnOffElement(partManager, widowControl, out valValue);
    }
    public static void WriteWidowControlElement(XmlPartManagerBase partManager, bool valValue)
    {
      WriteCT_OnOffElement(partManager, widowControl, valValue);
    }
    /// <summary>
    /// On/off wrapper for wordWrap; its write counterpart follows.
    /// </summary>
    public static void ReadWordWrapElement(XmlPartManagerBase partManager, out bool valValue)
    {
      ReadCT_OnOffElement(partManager, wordWrap, out valValue);
    }
    public static void WriteWordWrapElement(XmlPartManagerBase partManager, bool valValue)
    {
      WriteCT_OnOffElement(partManager, wordWrap, valValue);
    }
    #endregion //Methods
  }
}
