/*
 * Loads and saves the workbook theme part. On load, CreateXmlReader copies the whole part into the
 * workbook's ThemeFileCache and records a conformance byte. The element callbacks registered in
 * the constructor then fill theme colors and fonts through the shared context stack. Color slot
 * elements such as dk1, lt1 and accent1 push a WorkbookThemeColorType, and the srgbClr and sysClr
 * callbacks read it back to choose the ThemeColors entry. majorFont and minorFont push a font
 * collection, which the latin and font callbacks then fill. On save, the cached bytes, or an
 * embedded default theme, are written back out, with the DrawingML namespace URI rewritten when
 * the source and target conformance differ.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;

using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Xml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

#pragma warning disable 1591

///<summary>
///Provides part serialization for the theme part that stores information for the Transitional conformance class.
///</summary>
internal sealed class ObjectModelThemePartManager : ThemePartManager
{
    /// <summary>
    /// Constructor; prevents a default instance of the <see cref="ObjectModelThemePartManager"/> class from being created.
    /// </summary>
    private ObjectModelThemePartManager(bool isForThemeManager)
        : base(isForThemeManager)
    {
        // The six accent, dk1/dk2, lt1/lt2, hlink and folHlink callbacks all do the same thing.
        // Each pushes the color slot that the nested srgbClr or sysClr callback later retrieves
        // with ContextStack.Get.
        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_Accent1, LoadAccent1Element, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_Accent2, LoadAccent2Element, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_Accent3, LoadAccent3Element, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_Accent4, LoadAccent4Element, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_Accent5, LoadAccent5Element, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_Accent6, LoadAccent6Element, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_ClrScheme, LoadClrSchemeElement, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_Dk1, LoadDk1Element, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_Dk2, LoadDk2Element, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_FolHlink, LoadFolHlinkElement, true);

        // The font, latin, majorFont and minorFont callbacks work as a group. majorFont and
        // minorFont push a collection, and font and latin write into whichever collection is found
        // on the stack.
        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_Font, LoadFontElement, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_FontScheme, LoadFontSchemeElement, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_Hlink, LoadHlinkElement, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_Latin, LoadLatinElement, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_Lt1, LoadLt1Element, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_Lt2, LoadLt2Element, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_MajorFont, LoadMajorFontElement, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_MinorFont, LoadMinorFontElement, true);

        // The srgbClr and sysClr callbacks first offer the element to FormatSchemeDeserializer.
        // They only store a theme color when it declines.
        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_SrgbClr, LoadSrgbClrElement, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_SysClr, LoadSysClrElement, true);

        // The theme callback can raise the document conformance to Strict. It also retags the
        // cached bytes as Strict.
        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_Theme, LoadThemeElement, true);

        this.RegisterOnElementLoadedCallback(this.Namespace_DrawingMLMain.GetNamespaceUri(ST_ConformanceClass.transitional),
            DrawingMLMainNamespacePartManager.ElementName_ThemeElements, LoadThemeElementsElement, true);

        // Adds the format-scheme callbacks to the same part manager. These share the srgbClr and
        // sysClr elements through LoadSrgbClr and LoadSysClr.
        FormatSchemeDeserializer.RegisterElementCallbacks(this);
    }

    #region Base Class Overrides

    #region CreateXmlReader

    protected override XmlReader CreateXmlReader()
    {
        // The position is captured before StreamToArray consumes the stream, so a seekable stream
        // can be put back where parsing should start.
        bool isSeekable = this.PartStream.CanSeek;
        long partStreamPosition = isSeekable ? this.PartStream.Position : 0;

        // pre-load the stream since the default implementation sometimes complained it couldn't seek
        byte[] buffer = Core.Utilities.StreamToArray(this.PartStream);

        // A seekable stream is rewound to the saved position. A non-seekable one cannot be
        // rewound, so it is replaced by a MemoryStream over the bytes just read. Either way the
        // base reader sees the same content.
        if (isSeekable)
            this.PartStream.Position = partStreamPosition;
        else
            this.PartStream = new MemoryStream(buffer);

        // for now we are storing the raw theme stream so that we can get back the exact same format
        // For example, if we add the object model format elements and attributes then the save method will output these extensions
        // even when the original theme didn't have them. By storing the raw theme info we can just put it back when saving the pack

        var workbook = this.ExcelDocumentManager.Workbook;
        workbook.ThemeFileCache = buffer;
        // This records the conformance in effect before parsing; LoadThemeElement raises it to
        // Strict when the theme itself is in the Strict namespace.
        workbook.ThemeFileConformance = (byte)((OfficeDocumentManager)this.ExcelDocumentManager).Conformance;

        // base.CreateXmlReader reads from PartStream, so it must run after the stream has been
        // restored or replaced above.
        return base.CreateXmlReader();
    }
    #endregion // CreateXmlReader 

    #region Save

    /// <summary>
    /// Only used when no theme bytes were cached. Save treats this embedded theme as Transitional.
    /// </summary>
    private static Stream GetDefaultTheme()
    {
        return XlsxUtilities.GetEmbeddedResourceStream("DefaultTheme.xml");
    }

    /// <summary>
    /// Save ignores SaveCore and writes the theme bytes directly. Returning null means no follow-on
    /// work item.
    /// </summary>
    public override Core.WorkItem Save(object context)
    {
        Workbook workbook = this.ExcelDocumentManager.Workbook;

        // for now save the cached theme if we stored one when loading
        byte[] buf = workbook.ThemeFileCache;
        // CreateXmlReader sets this cache when a theme part is loaded, so a loaded theme is
        // written back byte for byte unless the namespace needs rewriting.
        if (buf != null)
        {
            using (var stream = new MemoryStream(buf))
            {
                // The conformance byte stored at load is cast back to ST_ConformanceClass. It is
                // Strict if LoadThemeElement saw the Strict namespace, otherwise it is the
                // conformance in effect when the reader was created.
                this.SaveTheme(stream, (ST_ConformanceClass)workbook.ThemeFileConformance);
            }
        }
        else
        {
            using (Stream stream = ObjectModelThemePartManager.GetDefaultTheme())
                this.SaveTheme(stream, ST_ConformanceClass.transitional);
        }

        return null;
    }

    /// <summary>
    /// Chooses between a raw copy and a text rewrite. When the target conformance matches the
    /// source, the bytes are copied unchanged. Otherwise the text is decoded, the DrawingML
    /// namespace URI is swapped, and the result is re-encoded. Example: a theme loaded as Strict
    /// and saved as Transitional has every Strict DrawingML URI replaced with the Transitional one.
    /// </summary>
    private void SaveTheme(Stream stream, ST_ConformanceClass sourceConformance)
    {
        if (this.DocumentManager.Conformance != sourceConformance)
        {
            // StreamReader detects the input encoding. The rewritten text is always written back
            // with Encoding.UTF8.GetBytes, which emits no byte order mark.
            using (var sr = new StreamReader(stream))
            {
                string content = sr.ReadToEnd();

                // This is a plain string substitution. Every occurrence of the source URI in the
                // text is changed, not only namespace declarations.
                content = content.Replace(this.Namespace_DrawingMLMain.GetNamespaceUri(sourceConformance), this.Namespace_DrawingMLMain.GetNamespaceUri(this.DocumentManager.Conformance));

                var buf = System.Text.Encoding.UTF8.GetBytes(content);

                this.PartStream.Write(buf, 0, buf.Length);
            }
        }
        else
        {
            // Copies in 1024-byte blocks and writes only bytesRead bytes each pass, so a short
            // final block is not padded. The loop ends when Read returns 0.
            const int count = 1024;
            var buffer = new byte[count];

            int bytesRead;

            while ((bytesRead = stream.Read(buffer, 0, count)) != 0)
            {
                this.PartStream.Write(buffer, 0, bytesRead);
            }

            this.PartStream.Flush();
        }
    }

    /// <summary>
    /// Returning null lets a package that was not loaded from a stream still open. Themes are never
    /// built from the object model.
    /// </summary>
    protected override Core.WorkItem SaveCore(object context)
    {
        // this method is only here to support opening up a pack stream that wasn't
        // loaded from a stream. We don't support saving themes from scratch, but don't want to fail opening up the pack.
        return null;
    }
    #endregion // Save

    #endregion Base Class Overrides

    #region Load Methods

    /// <summary>
    /// Maps accent1 to Accent1. The pushed value is what LoadSrgbClrElement and LoadSysClrElement
    /// fetch to pick the ThemeColors index.
    /// </summary>
    private static void LoadAccent1Element(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_Accent1);

        partManager.ContextStack.Push(WorkbookThemeColorType.Accent1);
    }

    private static void LoadAccent2Element(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_Accent2);

        partManager.ContextStack.Push(WorkbookThemeColorType.Accent2);
    }

    private static void LoadAccent3Element(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_Accent3);

        partManager.ContextStack.Push(WorkbookThemeColorType.Accent3);
    }

    private static void LoadAccent4Element(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_Accent4);

        partManager.ContextStack.Push(WorkbookThemeColorType.Accent4);
    }

    private static void LoadAccent5Element(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_Accent5);

        partManager.ContextStack.Push(WorkbookThemeColorType.Accent5);
    }

    private static void LoadAccent6Element(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_Accent6);

        partManager.ContextStack.Push(WorkbookThemeColorType.Accent6);
    }

    /// <summary>
    /// The color scheme name is read so the reader advances past it, and is then discarded. Colors
    /// arrive through the slot and color callbacks instead.
    /// </summary>
    private static void LoadClrSchemeElement(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_ClrScheme);

        string name;
        DrawingMLMain.ReadClrSchemeElement(partManager, out name);
    }

    /// <summary>
    /// Maps dk1 to Dark1. dk2, lt1 and lt2 map to Dark2, Light1 and Light2 in the same way.
    /// </summary>
    private static void LoadDk1Element(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_Dk1);

        partManager.ContextStack.Push(WorkbookThemeColorType.Dark1);
    }

    private static void LoadDk2Element(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_Dk2);

        partManager.ContextStack.Push(WorkbookThemeColorType.Dark2);
    }

    /// <summary>
    /// Maps folHlink to FollowedHyperlink. hlink maps to Hyperlink.
    /// </summary>
    private static void LoadFolHlinkElement(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_FolHlink);

        partManager.ContextStack.Push(WorkbookThemeColorType.FollowedHyperlink);
    }

    /// <summary>
    /// Adds a script-to-typeface entry to the collection pushed by majorFont or minorFont.
    /// </summary>
    private static void LoadFontElement(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_Font);

        var fonts = partManager.ContextStack.Get<WorkbookLoadManagerExcel2007.FontCollection>();

        // Get returns null when no FontCollection is on the stack, so a font element outside
        // majorFont or minorFont is ignored.
        if (fonts is null)
            return;

        string script, fontName;
        DrawingMLMain.ReadFontElement(partManager, out script, out fontName);

        // An entry is kept only when both the script and the typeface are present. An element
        // missing either one is skipped.
        if (script is null || fontName is null)
            return;

        fonts.AddFontScript(script, fontName);
    }

    /// <summary>
    /// The font scheme name is read and discarded. Its fonts are gathered through the majorFont,
    /// minorFont, latin and font callbacks.
    /// </summary>
    private static void LoadFontSchemeElement(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_FontScheme);

        string fontSchemeName;
        DrawingMLMain.ReadFontSchemeElement(partManager, out fontSchemeName);
    }

    private static void LoadHlinkElement(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_Hlink);

        partManager.ContextStack.Push(WorkbookThemeColorType.Hyperlink);
    }

    /// <summary>
    /// The latin typeface becomes DefaultFontName of whichever collection (major or minor) is on
    /// the stack. The panose, pitchFamily and charset values are read but not kept.
    /// </summary>
    private static void LoadLatinElement(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_Latin);

        var fonts = partManager.ContextStack.Get<WorkbookLoadManagerExcel2007.FontCollection>();

        if (fonts is null)
            return;

        string typeface;
        ST_Panose panose;
        sbyte? pitchFamily;
        sbyte charset;
        DrawingMLMain.ReadLatinElement(partManager, out typeface, out panose, out pitchFamily, out charset);

        fonts.DefaultFontName = typeface;
    }

    private static void LoadLt1Element(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_Lt1);

        partManager.ContextStack.Push(WorkbookThemeColorType.Light1);
    }

    private static void LoadLt2Element(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_Lt2);

        partManager.ContextStack.Push(WorkbookThemeColorType.Light2);
    }

    /// <summary>
    /// Pushes the document manager's MajorFonts, so the latin and font elements that follow fill
    /// the major collection. minorFont does the same with MinorFonts.
    /// </summary>
    private static void LoadMajorFontElement(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_MajorFont);

        partManager.ContextStack.Push(GetExcelDocumentManager(partManager).MajorFonts);
    }

    private static void LoadMinorFontElement(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_MinorFont);

        partManager.ContextStack.Push(GetExcelDocumentManager(partManager).MinorFonts);
    }

    private static void LoadSrgbClrElement(XmlPartManagerBase partManager)
    {
        // A true result means FormatSchemeDeserializer took the element, so no theme color is
        // stored for it.
        if (FormatSchemeDeserializer.LoadSrgbClr(partManager))
            return;

        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_SrgbClr);

        // A null result means no color slot element has pushed a type. The color then belongs to
        // no theme slot and is ignored.
        WorkbookThemeColorType? colorType = partManager.ContextStack.Get<WorkbookThemeColorType?>();

        if (colorType is null)
            return;

        ST_HexColorRGB colorVal;
        DrawingMLMain.ReadSrgbClrElement(partManager, out colorVal);

        // The slot's integer value indexes ThemeColors. For example, an srgbClr inside accent1
        // overwrites ThemeColors[(int)WorkbookThemeColorType.Accent1] with the parsed RGB
        // converted to storage form.
        GetExcelDocumentManager(partManager).Workbook.ThemeColors[(int)colorType] = Utilities.ToStorage(colorVal.Color);
    }

    private static void LoadSysClrElement(XmlPartManagerBase partManager)
    {
        // Follows the same order as srgbClr: the format-scheme handler gets first claim on the
        // element.
        if (FormatSchemeDeserializer.LoadSysClr(partManager))
            return;

        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_SysClr);

        WorkbookThemeColorType? colorType = partManager.ContextStack.Get<WorkbookThemeColorType?>();

        if (colorType is null)
            return;

        ST_SystemColorVal val;
        ST_HexColorRGB lastColor;
        DrawingMLMain.ReadSysClrElement(partManager, out val, out lastColor);

        // The stored color comes from the system color name through ToColor. The lastColor value
        // that was read is not used.
        GetExcelDocumentManager(partManager).Workbook.ThemeColors[(int)colorType] = Utilities.ToStorage(val.ToColor());
    }

    /// <summary>
    /// Reads the theme root element and discards its name. It then checks whether this element's
    /// namespace is Strict while the document is still Transitional.
    /// </summary>
    private static void LoadThemeElement(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_Theme);

        string name;
        DrawingMLMain.ReadThemeElement(partManager, out name);

        // if Strict schemas were specified use the Strict namespace for DrawingMLMain
        if (((PartManagerBase)partManager).DocumentManager.Conformance == ST_ConformanceClass.transitional
            && partManager.XmlReadManager.NamespaceUriRaw == DrawingMLMain.Instance.GetNamespaceUri(ST_ConformanceClass.strict))
        {
            ((PartManagerBase)partManager).DocumentManager.UpdateConformance(ST_ConformanceClass.strict);
            // The cached bytes are tagged Strict too, so that a Transitional save rewrites them.
            GetExcelDocumentManager(partManager).Workbook.ThemeFileConformance = (byte)ST_ConformanceClass.strict;
        }
    }

    /// <summary>
    /// Only checks the element name in debug builds. All theme content is handled by the nested
    /// element callbacks.
    /// </summary>
    private static void LoadThemeElementsElement(XmlPartManagerBase partManager)
    {
        Debug.Assert(partManager.XmlReadManager.CurrentElementName.LocalName == DrawingMLMainNamespacePartManager.ElementName_ThemeElements);

    }
    #endregion Load Methods

    #region Properties


    public ExcelWorkbookDocumentManager ExcelDocumentManager
    {
        get
        {
            return GetExcelDocumentManager(this);
        }
    }

    /// <summary>
    /// A direct cast, so a document manager that is not an ExcelWorkbookDocumentManager throws
    /// InvalidCastException.
    /// </summary>
    private static ExcelWorkbookDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
    {

        return (ExcelWorkbookDocumentManager)partManager.DocumentManager;
    }

    #endregion // Properties


    /// <summary>
    /// Returns a pre-initialized (read-only) instance of the ObjectModelThemePartManager that will accept and return an ExcelDocumentManager.
    /// </summary>
    public static readonly ObjectModelThemePartManager DocumentInstance = new ObjectModelThemePartManager(false);

    /// <summary>
    /// Built with isForThemeManager true. This is the instance that the theme-manager part's
    /// SaveCore passes to CreatePart. DocumentInstance is the false variant.
    /// </summary>
    public static readonly ObjectModelThemePartManager ThemeManagerInstance = new ObjectModelThemePartManager(true);
}

#pragma warning restore 1591
