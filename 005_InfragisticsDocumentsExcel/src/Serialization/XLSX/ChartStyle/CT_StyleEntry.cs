/*
 * Represents one chart style entry: its modifiers, the line, fill, effect and font references to
 * the theme, and the shape, text and body properties. During loading, child values arrive through
 * SetProperty, keyed by ElementPropertyIds. Read and Write handle only the mods attribute, and
 * Write leaves the element open. Once the references are set, InitializeFromThemePartInfo resolves
 * their indexes against the theme's format scheme and font collections. It fills Fill or
 * BackgroundFill, Effect, LineProperties and the private Fonts.
 */
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;
using DISAR = Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
using WbMgr = Infragistics.Documents.Excel.Serialization.WorkbookLoadManagerExcel2007;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
  internal class CT_StyleEntry : ISupportSetProperty
  {
    #region Constructor

    public CT_StyleEntry()
    {
    }

    #endregion // Constructor

    #region Properties
    #region Public Properties

    public ST_StyleEntryModifierList Mods { get { return this._mods; } set { this._mods = value; } }
    public CT_StyleReference LnRef { get { return this._lnRef; } set { this._lnRef = value; } }
    /// <summary>
    /// This is a plain double, so it stays 0 until it is assigned directly or through SetProperty.
    /// </summary>
    public double LineWidthScale { get { return this._lineWidthScale; } set { this._lineWidthScale = value; } }
    public CT_StyleReference FillRef { get { return this._fillRef; } set { this._fillRef = value; } }
    public CT_StyleReference EffectRef { get { return this._effectRef; } set { this._effectRef = value; } }
    public CT_FontReference_ChartStyle FontRef { get { return this._fontRef; } set { this._fontRef = value; } }
    public CT_ShapeProperties_DML SpPr { get { return this._spPr; } set { this._spPr = value; } }
    public CT_TextCharacterProperties_DML DefRPr { get { return this._defRPr; } set { this._defRPr = value; } }
    public CT_TextBodyProperties_DML BodyPr { get { return this._bodyPr; } set { this._bodyPr = value; } }
    public CT_OfficeArtExtensionList ExtLst { get { return this._extLst; } set { this._extLst = value; } }
    #endregion // Public Properties
    #endregion // Properties

    #region Member Variables

    private ST_StyleEntryModifierList _mods;
    private CT_StyleReference _lnRef;
    private double _lineWidthScale;
    private CT_StyleReference _fillRef;
    private CT_StyleReference _effectRef;
    private CT_FontReference_ChartStyle _fontRef;
    private CT_ShapeProperties_DML _spPr;
    private CT_TextCharacterProperties_DML _defRPr;
    private CT_TextBodyProperties_DML _bodyPr;
    private CT_OfficeArtExtensionList _extLst;
    #endregion // Member Variables

    #region readers/writers

    /// <summary>
    /// Only the mods attribute is read; mods stays null when that attribute is absent.
    /// </summary>
    internal static void Read(XmlPartManagerBase partManager, out ST_StyleEntryModifierList mods)
    {
      mods = null;
      foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
      {
        switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
        {
          case "mods":
            mods = ST_StyleEntryModifierList.Parse(attr.Value);
            break;
        }
      }
    }

    /// <summary>
    /// Only the mods attribute is written here; child elements and the closing tag are left to the
    /// caller.
    /// </summary>
    internal static void Write(XmlPartManagerBase partManager, string elementName, ST_StyleEntryModifierList mods = null)
    {
      partManager.XmlWriteManager.WriteStartElement(elementName, "cs");

      if (mods != null)
      {
        partManager.XmlWriteManager.WriteAttribute("mods", mods.ToXLSX());
      }
    }

    #endregion // readers/writers

    #region ISupportSetProperty Members

    /// <summary>
    /// Each reference-type value is stored with an as cast, so a value of the wrong type stores
    /// null rather than throwing. LineWidthScale instead unboxes, so its value must be a boxed
    /// double.
    /// </summary>
    public void SetProperty(ElementPropertyIds propId, object value)
    {
      switch(propId)
      {
        case ElementPropertyIds.LnRef:
          this.LnRef = value as CT_StyleReference;
          break;

        case ElementPropertyIds.LineWidthScale:
          this.LineWidthScale = (double)value;
          break;

        case ElementPropertyIds.FillRef:
          this.FillRef = value as CT_StyleReference;
          break;

        case ElementPropertyIds.EffectRef:
          this.EffectRef = value as CT_StyleReference;
          break;

        case ElementPropertyIds.FontRef:
          this.FontRef = value as CT_FontReference_ChartStyle;
          break;

        case ElementPropertyIds.SpPr:
          this.SpPr = value as CT_ShapeProperties_DML;
          break;

        case ElementPropertyIds.DefRPr:
          this.DefRPr = value as CT_TextCharacterProperties_DML;
          break;

        case ElementPropertyIds.BodyPr:
          this.BodyPr = value as CT_TextBodyProperties_DML;
          break;

        case ElementPropertyIds.ExtLst:
          this.ExtLst = value as CT_OfficeArtExtensionList;
          break;

        // Ids not listed here are ignored; Mods is not set through this method.
        default:
          break;
      }
    }

    #endregion // ISupportSetProperty Members

    #region Override Methods

    public override string ToString() { Type type = this.GetType(); return type != null ? type.Name : base.ToString(); }

    #endregion // Override Methods

    #region Theme Info properties

    /// <summary>
    /// These four properties and Fonts are filled only by InitializeFromThemePartInfo from the
    /// theme's format scheme and fonts.
    /// </summary>
    public ISaveToXLSX Fill { get; set; }
    public ISaveToXLSX BackgroundFill { get; set; }
    public CT_EffectStyleItem Effect { get; set; }
    public CT_LineProperties_DML LineProperties { get; set; }

    /// <summary>
    /// Holds either the major or the minor theme font collection, chosen by FontRef.Idx.
    /// </summary>
    private WbMgr.FontCollection Fonts { get; set; }

    #endregion // Theme Info properties

    #region Internal Methods

    public void InitializeFromThemePartInfo(DISAR.ThemePartInfo themePartInfo)
    {
      // With no theme, every resolved property keeps its current value.
      if (themePartInfo == null)
        return;

      var fmtScheme = themePartInfo.FormatScheme;
      int idx = 0;

      // fill
      if (fmtScheme != null && this.FillRef != null && this.FillRef.Idx > 0)
      {
        bool isBackgroundFill;
        // AdjustIndex turns the reference index into a list position and reports whether it
        // belongs to the background fill list. That position is then used directly.
        idx = CT_FillStyleList.AdjustIndex(this.FillRef.Idx, out isBackgroundFill);

        var fill = isBackgroundFill ? fmtScheme.BgFillStyleLst.List[idx] : fmtScheme.FillStyleLst.List[idx];

        // Only one of BackgroundFill and Fill is assigned; the other keeps whatever value it
        // already had.
        if (isBackgroundFill)
          this.BackgroundFill = fill;
        else
          this.Fill = fill;
      }

      // effect
      if (fmtScheme != null && this.EffectRef != null && this.EffectRef.Idx > 0)
      {
        // Effect and line indexes are one-based, so one is subtracted from Idx; fill indexes are
        // adjusted by AdjustIndex instead.
        idx = (int)this.EffectRef.Idx - 1;
        // For example, EffectRef.Idx 1 selects EffectStyle[0].
        this.Effect = fmtScheme.EffectStyleLst.EffectStyle[idx];
      }

      // line
      if (fmtScheme != null && this.LnRef != null && this.LnRef.Idx > 0)
      {
        idx = (int)this.LnRef.Idx - 1;
        // For example, LnRef.Idx 3 selects Ln[2]; a zero index skips this block and leaves
        // LineProperties unchanged.
        this.LineProperties = fmtScheme.LnStyleLst.Ln[idx];
      }

      // font
      if (this.FontRef != null)
      {
        // major selects MajorFonts, _minor selects MinorFonts, and any other index sets Fonts to
        // null. When FontRef is null, Fonts keeps its prior value.
        this.Fonts = this.FontRef.Idx == ST_FontCollectionIndex.major ? themePartInfo.MajorFonts
                                                           : this.FontRef.Idx == ST_FontCollectionIndex._minor ? themePartInfo.MinorFonts
                                                           : null;
      }
    }

    #endregion // Internal Methods
  }
}
