/*
 * Reads and writes the SpreadsheetML styleSheet part of an XLSX workbook, converting number
 * formats, fonts, fills, borders, xfs, cell styles, dxfs, table styles and indexed colors into
 * workbook objects and back. On load, the callbacks registered in the constructor run element by
 * element. Each handler reads the element's attributes and builds an info object. It adds that
 * object to a load-manager list or to the enclosing object found with ContextStack.Get, and pushes
 * it so nested elements can attach to it. Work that needs the whole part waits for the styleSheet
 * children-loaded callback. Saving runs from SaveCore through SaveStyleSheetElement, writing each
 * element from save-manager lists and closing it with WriteEndElement.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal partial class ObjectModelStylesPartManager : StylesPartManager
	{
		#region Static Variables

		/// <summary>
		/// Shared instance for this part; the constructor is protected, so any other instance can
		/// only come from a derived class.
		/// </summary>
		public static readonly ObjectModelStylesPartManager Instance = new ObjectModelStylesPartManager();

		#endregion // Static Variables

		#region Constructor

		/// <summary>
		/// Maps each element of the strict SpreadsheetML main namespace to its handler.
		/// Element-loaded handlers usually push a context object. The children-loaded handlers
		/// registered for dxf, indexedColors, styleSheet and tableStyles then finish the work,
		/// using what the matching element-loaded handler pushed.
		/// </summary>
		protected ObjectModelStylesPartManager()
		{
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/alignment", LoadAlignmentElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/bgColor", LoadBgColorElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/border", LoadBorderElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/borders", LoadBordersElement, true);
			// Every border side shares LoadBorderSideElement; the lambda supplies that side's
			// reader and picks which BorderStyleInfo of the current BorderInfo receives the style.
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/bottom", p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadBottomElement, b => b.Bottom), true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/cellStyle", LoadCellStyleElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/cellStyles", LoadCellStylesElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/cellStyleXfs", LoadCellStyleXfsElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/cellXfs", LoadCellXfsElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/colors", LoadColorsElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/diagonal", p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadDiagonalElement, b => b.Diagonal), true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/dxf", LoadDxfElement, true);
			this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/dxf", LoadDxfEndElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/dxfs", LoadDxfsElement, true);
			// The strict end element and the transitional right element both fill
			// BorderInfo.Right, and start and left both fill Left, so either naming loads into the
			// same model; on save, SaveStartElementHelper and SaveEndElementHelper pick the name
			// again from the document's conformance.
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/end", p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadEndElement, b => b.Right, ST_ConformanceClass.strict), true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/fgColor", LoadFgColorElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/fill", LoadFillElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/fills", LoadFillsElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/font", LoadFontElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/fonts", LoadFontsElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/gradientFill", LoadGradientFillElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/horizontal", p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadHorizontalElement, b => b.Horizontal), true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/indexedColors", LoadIndexedColorsElement, true);
			this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/indexedColors", LoadIndexedColorsEndElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/left", p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadLeftElement, b => b.Left, ST_ConformanceClass.transitional), true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/numFmt", LoadNumFmtElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/numFmts", LoadNumFmtsElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/patternFill", LoadPatternFillElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/protection", LoadProtectionElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/rgbColor", LoadRgbColorElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/right", p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadRightElement, b => b.Right, ST_ConformanceClass.transitional), true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/start", p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadStartElement, b => b.Left, ST_ConformanceClass.strict), true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/stop", LoadStopElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/styleSheet", LoadStyleSheetElement, true);
			this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/styleSheet", LoadStyleSheetEndElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/tableStyle", LoadTableStyleElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/tableStyleElement", LoadTableStyleElementElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/tableStyles", LoadTableStylesElement, true);
			this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/tableStyles", LoadTableStylesEndElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/top", p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadTopElement, b => b.Top), true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/vertical", p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadVerticalElement, b => b.Vertical), true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/xf", LoadXfElement, true);
			// Registration of the font property elements is delegated to the shared helper, which
			// is given this namespace's name element URI and reader.
			ObjectModelCommonPartHelpers.RegisterFontPropertyElementCallbacks(this, "http://purl.oclc.org/ooxml/spreadsheetml/main/name", NamespaceDefinitions.SpreadsheetMLMain.ReadNameElement);
		}
		#endregion // Constructor

		#region Base class overrides

		#region SaveCore

		/// <summary>
		/// Writes the whole styleSheet in one pass from the save manager and returns null instead
		/// of a further work item.
		/// </summary>
		protected override WorkItem SaveCore(object context)
		{
			this.SaveStyleSheetElement(ExcelDocumentManager.SaveManager);

			return null;
		}

		#endregion SaveCore

		#endregion // Base class overrides

		#region Methods

		#region Private Methods

		#region Load Methods

		#region LoadAlignmentElement

		/// <summary>
		/// Alignment belongs either to an xf (a FormatInfo on the stack) or to a dxf (a DxfInfo);
		/// outside both it is ignored. One AlignmentInfo is built and assigned to whichever of the
		/// two was found, and if both were found they share the same instance.
		/// </summary>
		internal static void LoadAlignmentElement(XmlPartManagerBase partManager)
		{
			FormatInfo formatInfo = partManager.ContextStack.Get<FormatInfo>();
			DxfInfo dxfInfo = partManager.ContextStack.Get<DxfInfo>();
			if (formatInfo == null && dxfInfo == null)
				return;

			ST_HorizontalAlignment? horizontal;
			ST_VerticalAlignment? vertical;
			uint? textRotation;
			bool wrapText;
			uint? indent;
			int? relativeIndent;
			bool justifyLastLine;
			bool shrinkToFit;
			uint? readingOrder;
			NamespaceDefinitions.SpreadsheetMLMain.ReadAlignmentElement(partManager,
				out horizontal,
				out vertical,
				out textRotation,
				out wrapText,
				out indent,
				out relativeIndent,
				out justifyLastLine,
				out shrinkToFit,
				out readingOrder);

			// Absent attributes fall back to General horizontal and Bottom vertical alignment; on
			// save, SaveAlignmentElementHelper writes nothing when the info reports IsDefault.
			HorizontalCellAlignment h = !horizontal.HasValue ? HorizontalCellAlignment.General : XlsxUtilities.ToHorizontalCellAlignment(horizontal.Value);
			VerticalCellAlignment v = !vertical.HasValue ? VerticalCellAlignment.Bottom : XlsxUtilities.ToVerticalCellAlignment(vertical.Value);

			AlignmentInfo alignmentInfo = new AlignmentInfo()
			{
				Horizontal = h,
				Vertical = v,
				TextRotation = textRotation,
				WrapText = wrapText,
				Indent = indent,
				RelativeIndent = relativeIndent,
				JustifyLastLine = justifyLastLine,
				ShrinkToFit = shrinkToFit,
				ReadingOrder = readingOrder
			};

			if (formatInfo != null)
				formatInfo.Alignment = alignmentInfo;

			if (dxfInfo != null)
				dxfInfo.Alignment = alignmentInfo;
		}

		#endregion LoadAlignmentElement

		#region LoadBgColorElement

		/// <summary>
		/// Only acts inside a patternFill; the color is read through the shared color loader and
		/// stored as the pattern's background.
		/// </summary>
		internal static void LoadBgColorElement(XmlPartManagerBase partManager)
		{
			PatternFillInfo patternFillInfo = partManager.ContextStack.Get<PatternFillInfo>();
			if (patternFillInfo == null)
				return;

			patternFillInfo.BackgroundColor = ObjectModelCommonPartHelpers.LoadColorInfoInternal(partManager, NamespaceDefinitions.SpreadsheetMLMain.ReadBgColorElement);
		}

		#endregion LoadBgColorElement

		#region LoadBorderElement

		/// <summary>
		/// Each border element creates a BorderInfo and pushes it so its nested side elements can
		/// set their styles. Inside a dxf it becomes the dxf's border and is not added to Borders,
		/// so that list holds only the entries of the borders element, in file order.
		/// </summary>
		internal static void LoadBorderElement(XmlPartManagerBase partManager)
		{
			bool diagonalUp;
			bool diagonalDown;
			bool outline;
			NamespaceDefinitions.SpreadsheetMLMain.ReadBorderElement(partManager, out diagonalUp, out diagonalDown, out outline);

			BorderInfo borderInfo = new BorderInfo()
			{
				DiagonalUp = diagonalUp,
				DiagonalDown = diagonalDown,
				Outline = outline
			};

			ObjectModelExcelDocumentManager documentManager = GetExcelDocumentManager(partManager);

			DxfInfo dxfInfo = partManager.ContextStack.Get<DxfInfo>();
			if (dxfInfo != null)
				dxfInfo.Border = borderInfo;
			else if (documentManager.LoadManager.Borders.Count == 0)
			{
				// defaultBorderInfo refers to the same object as borderInfo, so the first border
				// of the list has every side reset to None before its side elements are read;
				// sides the element then describes overwrite that, and the rest stay None.
				BorderInfo defaultBorderInfo = borderInfo;
				defaultBorderInfo.Bottom.BorderStyle = CellBorderLineStyle.None;
				defaultBorderInfo.Diagonal.BorderStyle = CellBorderLineStyle.None;
				defaultBorderInfo.Left.BorderStyle = CellBorderLineStyle.None;
				defaultBorderInfo.Right.BorderStyle = CellBorderLineStyle.None;
				defaultBorderInfo.Top.BorderStyle = CellBorderLineStyle.None;
				documentManager.LoadManager.Borders.Add(defaultBorderInfo);
			}
			else
				documentManager.LoadManager.Borders.Add(borderInfo);

			// Pushed so LoadBorderSideElement can find it with ContextStack.Get while the border's
			// children load.
			partManager.ContextStack.Push(borderInfo);
		}

		#endregion LoadBorderElement

		#region LoadBordersElement

		/// <summary>
		/// Reads the borders element's attributes only; nothing is pushed, and each child border
		/// adds itself to Borders.
		/// </summary>
		private static void LoadBordersElement(XmlPartManagerBase partManager)
		{
			uint? count;
			NamespaceDefinitions.SpreadsheetMLMain.ReadBordersElement(partManager, out count);
		}

		#endregion LoadBordersElement

		#region LoadBorderSideElement

		/// <summary>
		/// Shape shared by the per-side readers, which report the side's style attribute through an
		/// out parameter.
		/// </summary>
		internal delegate void ReadCT_BorderElement(XmlPartManagerBase partManager, out ST_BorderStyle style);

		/// <summary>
		/// Handles every border side element and does nothing outside a border. It reads the style
		/// through readElement and converts it to a CellBorderLineStyle. That style is stored on
		/// the side chosen by getBorderStyleInfo; for example, a left element inside a border sets
		/// BorderInfo.Left. The side's ColorInfo is then pushed so the handler of a nested color
		/// element finds it on the stack.
		/// </summary>
		internal static void LoadBorderSideElement(XmlPartManagerBase partManager, ReadCT_BorderElement readElement, Func<BorderInfo, BorderStyleInfo> getBorderStyleInfo, ST_ConformanceClass? expectedConformance = null)
		{
			BorderInfo borderInfo = partManager.ContextStack.Get<BorderInfo>();
			if (borderInfo == null)
				return;

			ST_BorderStyle style;
			readElement(partManager, out style);

			BorderStyleInfo borderStyleInfo = getBorderStyleInfo(borderInfo);
			borderStyleInfo.BorderStyle = XlsxUtilities.ToCellBorderLineStyle(style);
			partManager.ContextStack.Push(borderStyleInfo.ColorInfo);
		}

		#endregion LoadBorderSideElement

		#region LoadCellStyleElement

		/// <summary>
		/// Only records the raw cellStyle attributes; the WorkbookStyle is built in
		/// LoadStyleSheetEndElement once the style xfs exist. The uint xf id is cast to int, so
		/// 4294967295 becomes -1 and is then rejected by the range check there.
		/// </summary>
		private static void LoadCellStyleElement(XmlPartManagerBase partManager)
		{
			uint cellStyleXfId;
			string name;
			uint? builtinId;
			uint? outlineStyle;
			bool hidden;
			bool customBuiltin;
			NamespaceDefinitions.SpreadsheetMLMain.ReadCellStyleElement(partManager, out cellStyleXfId, out name, out builtinId, out outlineStyle, out hidden, out customBuiltin);

			ObjectModelExcelDocumentManager documentManager = GetExcelDocumentManager(partManager);

			documentManager.LoadManager.CellStyles.Add(new StyleInfo()
			{
				CellStyleXfId = (int)cellStyleXfId,
				Name = name,
				BuiltinId = builtinId,
				OutlineStyle = outlineStyle,
				Hidden = hidden,
				CustomBuiltin = customBuiltin,
			});
		}

		#endregion LoadCellStyleElement

		#region LoadCellStylesElement

		/// <summary>
		/// Reads the attributes only; each cellStyle child adds its own StyleInfo to the load
		/// manager.
		/// </summary>
		private static void LoadCellStylesElement(XmlPartManagerBase partManager)
		{
			uint? count;
			NamespaceDefinitions.SpreadsheetMLMain.ReadCellStylesElement(partManager, out count);
		}

		#endregion LoadCellStylesElement

		#region LoadCellStyleXfsElement

		/// <summary>
		/// Pushes the load manager's CellStyleXfs list so each nested xf appends to it;
		/// LoadXfElement tells this list apart from CellXfs by reference.
		/// </summary>
		private static void LoadCellStyleXfsElement(XmlPartManagerBase partManager)
		{
			uint? count;
			NamespaceDefinitions.SpreadsheetMLMain.ReadCellStyleXfsElement(partManager, out count);

			ObjectModelExcelDocumentManager documentManager = GetExcelDocumentManager(partManager);
			partManager.ContextStack.Push(documentManager.LoadManager.CellStyleXfs);
		}

		#endregion LoadCellStyleXfsElement

		#region LoadCellXfsElement

		/// <summary>
		/// Same as for cellStyleXfs but with CellXfs, so nested xfs become cell formats and take
		/// the cell-xf defaults for applyAlignment and applyProtection.
		/// </summary>
		private static void LoadCellXfsElement(XmlPartManagerBase partManager)
		{
			uint? count;
			NamespaceDefinitions.SpreadsheetMLMain.ReadCellXfsElement(partManager, out count);

			ObjectModelExcelDocumentManager documentManager = GetExcelDocumentManager(partManager);
			partManager.ContextStack.Push(documentManager.LoadManager.CellXfs);
		}

		#endregion LoadCellXfsElement

		#region LoadColorsElement

		private static void LoadColorsElement(XmlPartManagerBase partManager)
		{
			// Do nothing, there's no attributes to read on the colors element
		}

		#endregion LoadColorsElement

		#region LoadDxfElement

		/// <summary>
		/// While this DxfInfo is on the stack, the font, fill, border, numFmt, alignment and
		/// protection handlers attach their results to it instead of the workbook-wide lists.
		/// </summary>
		private static void LoadDxfElement(XmlPartManagerBase partManager)
		{
			partManager.ContextStack.Push(new DxfInfo());
		}

		#region LoadDxfEndElement

		/// <summary>
		/// Converts the finished dxf to cell format data and appends it, so an entry's position in
		/// Dxfs is its dxf index; LoadTableStyleElementElement looks dxfs up by that position.
		/// </summary>
		private static void LoadDxfEndElement(XmlPartManagerBase partManager)
		{
			DxfInfo dxfInfo = partManager.ContextStack.Get<DxfInfo>();
			if (dxfInfo == null)
				return;

			ObjectModelExcelDocumentManager documentManager = GetExcelDocumentManager(partManager);
			documentManager.LoadManager.Dxfs.Add(dxfInfo.ToCellFormat(documentManager.LoadManager));
		}

		#endregion LoadDxfEndElement

		#endregion LoadDxfElement

		#region LoadDxfsElement

		/// <summary>
		/// Reads the attributes only; each dxf adds itself to Dxfs once its children are done.
		/// </summary>
		private static void LoadDxfsElement(XmlPartManagerBase partManager)
		{
			uint? count;
			NamespaceDefinitions.SpreadsheetMLMain.ReadDxfsElement(partManager, out count);
		}

		#endregion LoadDxfsElement

		#region LoadFgColorElement

		/// <summary>
		/// Like LoadBgColorElement, but stores the color as the pattern's foreground.
		/// </summary>
		internal static void LoadFgColorElement(XmlPartManagerBase partManager)
		{
			PatternFillInfo patternFillInfo = partManager.ContextStack.Get<PatternFillInfo>();
			if (patternFillInfo == null)
				return;

			patternFillInfo.ForegroundColor = ObjectModelCommonPartHelpers.LoadColorInfoInternal(partManager, NamespaceDefinitions.SpreadsheetMLMain.ReadFgColorElement);
		}

		#endregion LoadFgColorElement

		#region LoadFillElement

		/// <summary>
		/// Pushes the new FillInfo so a nested patternFill or gradientFill can attach to it. Inside
		/// a dxf it becomes the dxf's fill; otherwise it is appended to Fills, which therefore
		/// holds only the fills element's entries in file order.
		/// </summary>
		internal static void LoadFillElement(XmlPartManagerBase partManager)
		{
			FillInfo fillInfo = new FillInfo();
			partManager.ContextStack.Push(fillInfo);

			DxfInfo dxfInfo = partManager.ContextStack.Get<DxfInfo>();
			if (dxfInfo != null)
				dxfInfo.Fill = fillInfo;
			else
				GetExcelDocumentManager(partManager).LoadManager.Fills.Add(fillInfo);
		}

		#endregion LoadFillElement

		#region LoadFillsElement

		/// <summary>
		/// Reads the attributes only; each fill element adds itself.
		/// </summary>
		private static void LoadFillsElement(XmlPartManagerBase partManager)
		{
			uint? count;
			NamespaceDefinitions.SpreadsheetMLMain.ReadFillsElement(partManager, out count);
		}

		#endregion LoadFillsElement

		#region LoadFontElement

		/// <summary>
		/// Creates the font data and a ColorInfo tied to it, and pushes both so the font's child
		/// elements can fill them in. Inside a dxf the pair is attached to the dxf. Otherwise only
		/// the ColorInfo is queued in FontColorInfos. ParseFontInfos turns that queue into the
		/// workbook's fonts when the styleSheet ends, after any indexedColors element has already
		/// changed the palette.
		/// </summary>
		internal static void LoadFontElement(XmlPartManagerBase partManager)
		{
			ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(partManager);
			Workbook workbook = excelDocumentManager.Workbook;

			WorkbookFontData fontData = new WorkbookFontData(workbook);
			partManager.ContextStack.Push(fontData);

			ColorInfo colorInfo = new ColorInfo();
			colorInfo.FontDataObject = fontData;
			partManager.ContextStack.Push(colorInfo);

			DxfInfo dxfInfo = partManager.ContextStack.Get<DxfInfo>();
			if (dxfInfo != null)
			{
				dxfInfo.FontColorInfo = colorInfo;
				dxfInfo.Font = fontData;
			}
			else
			{
				excelDocumentManager.LoadManager.FontColorInfos.Add(colorInfo);
			}
		}

		#endregion LoadFontElement

		#region LoadFontsElement

		/// <summary>
		/// Reads the attributes only; fonts are queued one by one by LoadFontElement.
		/// </summary>
		private static void LoadFontsElement(XmlPartManagerBase partManager)
		{
			uint? count;
			NamespaceDefinitions.SpreadsheetMLMain.ReadFontsElement(partManager, out count);
		}

		#endregion LoadFontsElement

		#region LoadGradientFillElement

		/// <summary>
		/// Only acts inside a fill. The gradient's type, degree and left/right/top/bottom values
		/// are copied as read, and the info is pushed so each stop element can add to its Stops.
		/// </summary>
		internal static void LoadGradientFillElement(XmlPartManagerBase partManager)
		{
			FillInfo fillInfo = partManager.ContextStack.Get<FillInfo>();
			if (fillInfo == null)
				return;

			ST_GradientType type;
			double degree;
			double left;
			double right;
			double top;
			double bottom;
			NamespaceDefinitions.SpreadsheetMLMain.ReadGradientFillElement(partManager, out type, out degree, out left, out right, out top, out bottom);

			GradientFillInfo gradientFillInfo = new GradientFillInfo()
			{
				FillType = type,
				Degree = degree,
				Left = left,
				Right = right,
				Top = top,
				Bottom = bottom
			};

			fillInfo.GradientFill = gradientFillInfo;
			partManager.ContextStack.Push(gradientFillInfo);
		}

		#endregion LoadGradientFillElement

		#region LoadIndexedColorsElement

		/// <summary>
		/// Pushes an empty color list; each rgbColor child appends to it in file order, and
		/// LoadIndexedColorsEndElement copies it into the palette.
		/// </summary>
		private static void LoadIndexedColorsElement(XmlPartManagerBase partManager)
		{
			partManager.ContextStack.Push(new List<Color>());
		}

		#region LoadIndexedColorsEndElement

		/// <summary>
		/// Skips the first eight file entries and copies entry i into palette slot i - 8. With 64
		/// entries, entries 8 to 63 fill slots 0 to 55; with eight or fewer entries the palette is
		/// left unchanged.
		/// </summary>
		private static void LoadIndexedColorsEndElement(XmlPartManagerBase partManager)
		{
			List<Color> colorPairs = partManager.ContextStack.Get<List<Color>>();
			if (colorPairs == null)
				return;

			WorkbookColorPalette palette = GetExcelDocumentManager(partManager).Workbook.Palette;
			for (int i = 8; i < colorPairs.Count; i++)
				palette[i - 8] = colorPairs[i];
		}

		#endregion LoadIndexedColorsEndElement

		#endregion LoadIndexedColorsElement

		#region LoadNumFmtElement

		/// <summary>
		/// Reads a numFmt either from the numFmts list or from inside a dxf. In a dxf, the file id
		/// is first mapped with FromDxfIndex and the format is attached to the dxf; saving a dxf
		/// applies ToDxfIndex instead. In both cases the format is registered with the workbook's
		/// formats under the resulting id.
		/// </summary>
		internal static void LoadNumFmtElement(XmlPartManagerBase partManager)
		{
			uint numFmtId;
			string formatCode;
			NamespaceDefinitions.SpreadsheetMLMain.ReadNumFmtElement(partManager, out numFmtId, out formatCode);

			SerializationNumberFormatInfo numberFormatInfo = new SerializationNumberFormatInfo();
			DxfInfo dxfInfo = partManager.ContextStack.Get<DxfInfo>();
			if (dxfInfo != null)
			{
				dxfInfo.NumberFormat = numberFormatInfo;
				numFmtId = WorkbookFormatCollection.FromDxfIndex(numFmtId);
			}

			numberFormatInfo.FormatCode = formatCode;
			numberFormatInfo.FormatId = numFmtId;

			Workbook workbook = GetExcelDocumentManager(partManager).Workbook;
			workbook.Formats.AddLoadedFormat((int)numberFormatInfo.FormatId, numberFormatInfo.FormatCode);
		}

		#endregion LoadNumFmtElement

		#region LoadNumFmtsElement

		/// <summary>
		/// Reads the attributes only; each numFmt registers itself.
		/// </summary>
		private static void LoadNumFmtsElement(XmlPartManagerBase partManager)
		{
			uint? count;
			NamespaceDefinitions.SpreadsheetMLMain.ReadNumFmtsElement(partManager, out count);
		}

		#endregion LoadNumFmtsElement

		#region LoadPatternFillElement

		/// <summary>
		/// Only acts inside a fill. A missing patternType is passed on as null to
		/// ToFillPatternStyle, and the pattern info is pushed so fgColor and bgColor children can
		/// set its colors.
		/// </summary>
		internal static void LoadPatternFillElement(XmlPartManagerBase partManager)
		{
			FillInfo fillInfo = partManager.ContextStack.Get<FillInfo>();
			if (fillInfo == null)
				return;

			ST_PatternType? patternType;
			NamespaceDefinitions.SpreadsheetMLMain.ReadPatternFillElement(partManager, out patternType);
			PatternFillInfo patternFillInfo = new PatternFillInfo();
			patternFillInfo.PatternStyle = XlsxUtilities.ToFillPatternStyle(patternType);
			fillInfo.PatternFill = patternFillInfo;
			partManager.ContextStack.Push(patternFillInfo);
		}

		#endregion LoadPatternFillElement

		#region LoadProtectionElement

		/// <summary>
		/// Follows the same rule as LoadAlignmentElement: the result goes to the enclosing xf, the
		/// enclosing dxf, or both, and locked and hidden stay null when absent.
		/// </summary>
		internal static void LoadProtectionElement(XmlPartManagerBase partManager)
		{
			FormatInfo formatInfo = partManager.ContextStack.Get<FormatInfo>();
			DxfInfo dxfInfo = partManager.ContextStack.Get<DxfInfo>();
			if (formatInfo == null && dxfInfo == null)
				return;

			bool? locked;
			bool? hidden;
			NamespaceDefinitions.SpreadsheetMLMain.ReadProtectionElement(partManager, out locked, out hidden);
			ProtectionInfo protectionInfo = new ProtectionInfo()
			{
				Locked = locked,
				Hidden = hidden
			};
			if (formatInfo != null)
				formatInfo.Protection = protectionInfo;
			if (dxfInfo != null)
				dxfInfo.Protection = protectionInfo;
		}

		#endregion LoadProtectionElement

		#region LoadRgbColorElement

		/// <summary>
		/// Only acts inside indexedColors. The value is taken as RGB and the alpha byte is forced
		/// to 0xFF, so every palette color loads opaque; a missing rgb attribute gives 0, which
		/// becomes opaque black 0xFF000000. Any exception while building the color is caught, and
		/// nothing is added for that entry.
		/// </summary>
		private static void LoadRgbColorElement(XmlPartManagerBase partManager)
		{
			List<Color> colorPairs = partManager.ContextStack.Get<List<Color>>();
			if (colorPairs == null)
				return;

			ST_UnsignedIntHex? rgb;
			NamespaceDefinitions.SpreadsheetMLMain.ReadRgbColorElement(partManager, out rgb);
			try
			{
				uint argb = (uint)rgb.GetValueOrDefault();
				// Example: 0x00336699 | 0xFF000000 gives 0xFF336699; the following cast to int
				// only reinterprets the bits.
				argb |= 0xFF000000;
				colorPairs.Add(Utilities.ColorFromArgb((int)argb));
			}
			catch (Exception)
			{
			}
		}

		#endregion LoadRgbColorElement

		#region LoadStopElement

		/// <summary>
		/// Only acts inside a gradientFill; each stop gets a new ColorInfo that is pushed for its
		/// color child, and stops are appended in file order.
		/// </summary>
		private static void LoadStopElement(XmlPartManagerBase partManager)
		{
			GradientFillInfo gradientFillInfo = partManager.ContextStack.Get<GradientFillInfo>();
			if (gradientFillInfo == null)
				return;

			double position;
			NamespaceDefinitions.SpreadsheetMLMain.ReadStopElement(partManager, out position);
			StopInfo stopInfo = new StopInfo()
			{
				Position = position
			};
			stopInfo.ColorInfo = new ColorInfo();
			partManager.ContextStack.Push(stopInfo.ColorInfo);
			gradientFillInfo.Stops.Add(stopInfo);
		}

		#endregion LoadStopElement

		#region LoadStyleSheetStartElement

		/// <summary>
		/// A document still treated as transitional is switched to strict once its styleSheet
		/// element turns out to be in the strict namespace. Later saving follows the document's
		/// conformance, for example start/end versus left/right border names.
		/// </summary>
		private static void LoadStyleSheetElement(XmlPartManagerBase partManager)
		{
			if (partManager.DocumentManager.Conformance == ST_ConformanceClass.transitional &&
				partManager.XmlReadManager.NamespaceUriRaw == NamespaceDefinitions.SpreadsheetMLMain.Instance.GetNamespaceUri(ST_ConformanceClass.strict))
			{
				partManager.DocumentManager.UpdateConformance(ST_ConformanceClass.strict);
			}
		}

		#endregion LoadStyleSheetElement

		#region LoadStyleSheetEndElement

		/// <summary>
		/// Runs after the whole styleSheet has been read and turns the collected lists into
		/// workbook objects in a fixed order. Fonts come first, then style xfs, then the named
		/// styles, which take the parsed style xfs' FormatDataObject as their base format. Cell xfs
		/// are parsed last, once StylesByCellStyleXfId is complete.
		/// </summary>
		private static void LoadStyleSheetEndElement(XmlPartManagerBase partManager)
		{
			WorkbookLoadManagerExcel2007 loadManager = GetExcelDocumentManager(partManager).LoadManager;

			// A part with no cellStyle gets one default StyleInfo; in that case the first cell xf,
			// if any, is replaced by a blank FormatInfo, dropping whatever it carried.
			if (loadManager.CellStyles.Count == 0)
			{
				loadManager.CellStyles.Add(new StyleInfo());

				if (loadManager.CellXfs.Count != 0)
					loadManager.CellXfs[0] = new FormatInfo();
			}

			// Guarantees at least one style xf, so index 0 exists when ParseFormatInfos flags the
			// default style xf.
			if (loadManager.CellStyleXfs.Count == 0)
				loadManager.CellStyleXfs.Add(new FormatInfo());

			ParseFontInfos(loadManager);
			ParseFormatInfos(loadManager, loadManager.CellStyleXfs);

			foreach (StyleInfo styleInfo in loadManager.CellStyles)
			{
				// A style whose xf id lies outside the style xf list is skipped and gets no
				// WorkbookStyle; with three style xfs, only ids 0 to 2 are used.
				if (styleInfo.CellStyleXfId > -1 && styleInfo.CellStyleXfId < loadManager.CellStyleXfs.Count)
				{
					WorksheetCellFormatData baseFormat = loadManager.CellStyleXfs[styleInfo.CellStyleXfId].FormatDataObject;
					BuiltInStyleInfo style;
					// A style without builtinId whose name is listed in StyleTypesByName is
					// promoted to that built-in style, taking its type and outline level from the
					// table.
					if (styleInfo.BuiltinId.HasValue == false && WorkbookStyleCollection.StyleTypesByName.TryGetValue(styleInfo.Name, out style))
					{
						styleInfo.BuiltinId = (uint)style.Type;
						styleInfo.OutlineStyle = (uint)style.OutlineLevel;
					}

					WorkbookStyle workbookStyle;
					if (styleInfo.BuiltinId.HasValue)
					{
						BuiltInStyleType builtInStyle = (BuiltInStyleType)styleInfo.BuiltinId.Value;
						// Convert.ToByte receives the boxed uint?: a missing outline level gives
						// 0, and a value above 255 throws OverflowException.
						WorkbookBuiltInStyle builtInNamedStyle = new WorkbookBuiltInStyle(loadManager.Workbook, baseFormat, builtInStyle, Convert.ToByte(styleInfo.OutlineStyle));
						builtInNamedStyle.IsCustomized = styleInfo.CustomBuiltin;
						// Hidden styles go through the hidden variants of the add methods; the
						// returned style is what gets indexed by xf id below.
						if (styleInfo.Hidden)
							workbookStyle = loadManager.Workbook.Styles.AddHiddenStyle(builtInNamedStyle);
						else
							workbookStyle = loadManager.Workbook.Styles.Add(builtInNamedStyle);
					}
					else
					{
						if (styleInfo.Hidden)
							workbookStyle = loadManager.Workbook.Styles.AddHiddenUserDefinedStyle(baseFormat, styleInfo.Name);
						else
							workbookStyle = loadManager.Workbook.Styles.AddUserDefinedStyle(baseFormat, styleInfo.Name);
					}

					// There can be duplicate cell styles, which we choose to skip
					if (loadManager.StylesByCellStyleXfId.ContainsKey(styleInfo.CellStyleXfId) == false)
						loadManager.StylesByCellStyleXfId.Add(styleInfo.CellStyleXfId, workbookStyle);
				}
			}

			// Cell xfs are parsed after StylesByCellStyleXfId is filled; ParseFormatInfos makes
			// entry 0 the workbook's default cell format.
			ParseFormatInfos(loadManager, loadManager.CellXfs);

			// Update the collection version for each format since it doesn't come from an element attribute
			for (int i = 0; i < loadManager.CellXfs.Count; i++)
				loadManager.CellXfs[i].FormatDataObject.CollectionVersion = (uint)i;

			// The collection's version is one past the highest version assigned above; with three
			// cell xfs, the formats get 0, 1 and 2 and the collection gets 3.
			loadManager.Workbook.CellFormats.CollectionVersion = (uint)loadManager.CellXfs.Count;
		}

		#endregion LoadStyleSheetEndElement

		#region LoadTableStyleElement

		/// <summary>
		/// In preset mode nothing is created or pushed. Otherwise a WorksheetTableStyle is pushed
		/// for its tableStyleElement children; it joins CustomTableStyles only when the table
		/// attribute is true, though its children are still read into it.
		/// </summary>
		private static void LoadTableStyleElement(XmlPartManagerBase partManager)
		{
			string name;
			bool pivot, table;
			uint? count;
			NamespaceDefinitions.SpreadsheetMLMain.ReadTableStyleElement(partManager, out name, out pivot, out table, out count);
			ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(partManager);

			if (excelDocumentManager.LoadManager.IsLoadingPresetTableStyles == false)
			{
				WorksheetTableStyle tableStyle = new WorksheetTableStyle(name, true);
				partManager.ContextStack.Push(tableStyle);

				if (table)
					excelDocumentManager.Workbook.CustomTableStyles.Add(tableStyle);
			}
		}

		#endregion LoadTableStyleElement

		#region LoadTableStyleElementElement

		/// <summary>
		/// Applies one area of a table style: stripe sizes, plus the area's formatting copied from
		/// the referenced dxf. Nothing happens without a WorksheetTableStyle on the stack.
		/// </summary>
		private static void LoadTableStyleElementElement(XmlPartManagerBase partManager)
		{
			WorksheetTableStyle tableStyle = partManager.ContextStack.Get<WorksheetTableStyle>();
			if (tableStyle == null)
				return;

			ST_TableStyleType type;
			uint size;
			uint? dxfId;
			NamespaceDefinitions.SpreadsheetMLMain.ReadTableStyleElementElement(partManager, out type, out size, out dxfId);

			WorksheetTableStyleArea area = (WorksheetTableStyleArea)type;
			// Whole table is not settable in the object model
			if (Enum.IsDefined(typeof(WorksheetTableStyleArea), area) == false)
				return;

			// A size of 1 is the default and is not stored; SaveTableStyleElementElement writes 1
			// when no size is set. Other sizes are kept only for the four stripe areas; size 2 on
			// RowStripe sets RowStripeHeight to 2.
			if (size != 1)
			{
				switch (area)
				{
					case WorksheetTableStyleArea.RowStripe: tableStyle.RowStripeHeight = (int)size; break;
					case WorksheetTableStyleArea.AlternateRowStripe: tableStyle.AlternateRowStripeHeight = (int)size; break;
					case WorksheetTableStyleArea.ColumnStripe: tableStyle.ColumnStripeWidth = (int)size; break;
					case WorksheetTableStyleArea.AlternateColumnStripe: tableStyle.AlternateColumnStripeWidth = (int)size; break;
				}
			}

			// In preset mode the dxf id is shifted down by one before indexing Dxfs, so preset id
			// 5 reads Dxfs[4]; ids in the workbook's own part index Dxfs directly.
			ObjectModelExcelDocumentManager documentManager = GetExcelDocumentManager(partManager);
			if (dxfId.HasValue)
				if (documentManager.LoadManager.IsLoadingPresetTableStyles)
					dxfId--;

			// Dxfs is indexed by position as built in LoadDxfEndElement, so the lookup needs the
			// dxfs element to have been read before tableStyles.
			WorksheetCellFormatData dxfFormat = null;
			if (dxfId.HasValue)
				dxfFormat = documentManager.LoadManager.Dxfs[(int)dxfId.Value];

			if (dxfFormat != null)
			{
				// Don't really need to save off the preset table style formatting, so just skip it here
				if (!dxfFormat.IsEmpty || documentManager.LoadManager.IsLoadingPresetTableStyles)
				{
					// Preset formatting is copied into a proxy created without a workbook; for the
					// workbook's own styles, only dxfs that carry some formatting are copied.
					Workbook workbook = documentManager.Workbook;
					if (documentManager.LoadManager.IsLoadingPresetTableStyles)
						workbook = null; // don't register preset table styles with the workbook

					WorksheetTableAreaFormatProxy<WorksheetTableStyleArea> areaFormat = tableStyle.AreaFormats.GetFormatProxy(workbook, area);
					// Walks the single-bit CellFormatValue flags by doubling from Alignment until
					// _EndValue. Each value a table style area may hold is copied from the dxf
					// into the area's format proxy.
					for (CellFormatValue val = CellFormatValue.Alignment; val != CellFormatValue._EndValue; val = (CellFormatValue)((int)val << 1))
					{
						if (WorksheetTableStyle.CanAreaFormatValueBeSet(val))
						{
							Utilities.CopyCellFormatValue(dxfFormat, areaFormat, val);
						}
					}
				}
			}
		}

		#endregion LoadTableStyleElementElement

		#region LoadTableStylesElement

		/// <summary>
		/// Pushes the defaultTableStyle name so LoadTableStylesEndElement can apply it after the
		/// custom table styles in this element are registered.
		/// </summary>
		private static void LoadTableStylesElement(XmlPartManagerBase partManager)
		{
			uint? count;
			string defaultTableStyle;
			string defaultPivotStyle;
			NamespaceDefinitions.SpreadsheetMLMain.ReadTableStylesElement(partManager, out count, out defaultTableStyle, out defaultPivotStyle);
			partManager.ContextStack.Push(new TableStylesCollectionInfo(defaultTableStyle));
		}

		#region LoadTableStylesEndElement

		/// <summary>
		/// Skipped in preset mode. A named default that matches no style leaves the workbook's
		/// current default as it is. Otherwise the default becomes the style GetTableStyle returns
		/// for the name, including when the attribute was absent and the name is null.
		/// </summary>
		private static void LoadTableStylesEndElement(XmlPartManagerBase partManager)
		{
			if (GetExcelDocumentManager(partManager).LoadManager.IsLoadingPresetTableStyles)
				return;

			TableStylesCollectionInfo info = partManager.ContextStack.Get<TableStylesCollectionInfo>();
			if (info == null)
				return;

			Workbook workbook = GetExcelDocumentManager(partManager).Workbook;
			if (workbook.GetTableStyle(info.DefaultTableStyle) == null && info.DefaultTableStyle != null)
				return;

			workbook.DefaultTableStyle = (WorksheetTableStyle)workbook.GetTableStyle(info.DefaultTableStyle);
		}

		#endregion LoadTableStylesEndElement

		/// <summary>
		/// Carries the default table style name from the tableStyles element handler to its
		/// children-loaded handler through the context stack.
		/// </summary>
		private class TableStylesCollectionInfo
		{
			public readonly string DefaultTableStyle;

			public TableStylesCollectionInfo(string defaultTableStyle)
			{
				this.DefaultTableStyle = defaultTableStyle;
			}
		}
		#endregion LoadTableStylesElement

		#region LoadXfElement

		/// <summary>
		/// Adds one xf to whichever list its parent pushed (CellStyleXfs or CellXfs) and pushes the
		/// FormatInfo so nested alignment and protection elements attach to it. Ids are stored as
		/// read; ParseFormatInfos later turns the entry into format data. Example: a cell xf
		/// without applyAlignment gets no ApplyAlignmentFormatting flag, while the same xf under
		/// cellStyleXfs gets it.
		/// </summary>
		private static void LoadXfElement(XmlPartManagerBase partManager)
		{
			List<FormatInfo> formatInfoCollection = partManager.ContextStack.Get<List<FormatInfo>>();
			if (formatInfoCollection == null)
				return;

			uint? numFmtId;
			uint? fontId;
			uint? fillId;
			uint? borderId;
			uint? xfId;
			bool quotePrefix, pivotButton;
			bool? applyNumberFormat;
			bool? applyFont;
			bool? applyFill;
			bool? applyBorder;
			bool? applyAlignment;
			bool? applyProtection;
			NamespaceDefinitions.SpreadsheetMLMain.ReadXfElement(partManager,
				out numFmtId,
				out fontId,
				out fillId,
				out borderId,
				out xfId,
				out quotePrefix,
				out pivotButton,
				out applyNumberFormat,
				out applyFont,
				out applyFill,
				out applyBorder,
				out applyAlignment,
				out applyProtection);

			ObjectModelExcelDocumentManager documentManager = GetExcelDocumentManager(partManager);

			// Reference comparison with the load manager's style xf list decides which defaults
			// apply below.
			bool isStyleXf = (object)formatInfoCollection == (object)documentManager.LoadManager.CellStyleXfs;

			// The absence of applyNumberFormat, applyFont, applyFill or applyBorder means apply the xf's own
			// number format, font, fill or border, in style and cell xfs alike; the absence of applyAlignment
			// or applyProtection means apply that formatting in a style xf and not in a cell xf.
			// SaveXfElement writes the flag wherever it differs from that, so the value round-trips.
			WorksheetCellFormatOptions formatOptions = WorksheetCellFormatOptions.None;
			if (applyAlignment.GetValueOrDefault(isStyleXf))
				formatOptions |= WorksheetCellFormatOptions.ApplyAlignmentFormatting;
			if (applyBorder.GetValueOrDefault(true))
				formatOptions |= WorksheetCellFormatOptions.ApplyBorderFormatting;
			if (applyFont.GetValueOrDefault(true))
				formatOptions |= WorksheetCellFormatOptions.ApplyFontFormatting;
			if (applyNumberFormat.GetValueOrDefault(true))
				formatOptions |= WorksheetCellFormatOptions.ApplyNumberFormatting;
			if (applyFill.GetValueOrDefault(true))
				formatOptions |= WorksheetCellFormatOptions.ApplyFillFormatting;
			if (applyProtection.GetValueOrDefault(isStyleXf))
				formatOptions |= WorksheetCellFormatOptions.ApplyProtectionFormatting;

			FormatInfo formatInfo = new FormatInfo()
			{
				FormatOptions = formatOptions,
				BorderId = borderId,
				FillId = fillId,
				FontId = fontId,
				NumFmtId = numFmtId,
				PivotButton = pivotButton,
				QuotePrefix = quotePrefix,
				CellStyleXfId = xfId
			};

			// Appended before its children load, so list order is file order and each position is
			// the xf's index.
			formatInfoCollection.Add(formatInfo);
			partManager.ContextStack.Push(formatInfo);
		}
		#endregion LoadXfElement

		#region Helpers

		#region ParseFontInfos

		/// <summary>
		/// Resolves each queued font color against the load manager and appends the font data to
		/// Fonts in file order, so a font's position there matches its index among the font
		/// elements. The first font becomes the workbook's default font.
		/// </summary>
		private static void ParseFontInfos(WorkbookLoadManagerExcel2007 loadManager)
		{
			foreach (ColorInfo colorInfo in loadManager.FontColorInfos)
			{
				WorkbookFontData fontData = colorInfo.FontDataObject;
				fontData.ColorInfo = colorInfo.ResolveColorInfo(loadManager);

				if (loadManager.Fonts.Count == 0)
					loadManager.Workbook.Fonts.DefaultElement = fontData;

				loadManager.Fonts.Add(fontData);
			}
		}

		#endregion // ParseFontInfos

		#region ParseFormatInfos

		/// <summary>
		/// Creates format data for every FormatInfo in list order. In the style xf list, entry 0 is
		/// flagged as the default xf; in the cell xf list, entry 0 instead becomes the workbook's
		/// default cell format.
		/// </summary>
		private static void ParseFormatInfos(WorkbookLoadManagerExcel2007 loadManager, List<FormatInfo> formatInfos)
		{
			bool isStyleXfs = (object)formatInfos == (object)loadManager.CellStyleXfs;
			for (int i = 0; i < formatInfos.Count; i++)
			{
				bool shouldTrackDefaultXf = !isStyleXfs && i == 0;
				bool isDefaultXf = isStyleXfs && i == 0;
				FormatInfo formatInfo = formatInfos[i];
				formatInfo.FormatDataObject = formatInfo.CreateWorksheetCellFormatData(loadManager, isStyleXfs, isDefaultXf);

				if (shouldTrackDefaultXf)
					loadManager.Workbook.CellFormats.DefaultElement = formatInfo.FormatDataObject;
			}
		}
		#endregion ParseFormatInfos

		#endregion Helpers

		#endregion Load Methods

		#region Save Methods

		#region SaveAlignmentElement

		/// <summary>
		/// Instance wrappers like this one forward to the static helper with this part manager; the
		/// helpers accept any XmlPartManagerBase.
		/// </summary>
		private void SaveAlignmentElement(AlignmentInfo alignmentInfo)
		{
			ObjectModelStylesPartManager.SaveAlignmentElementHelper(this, alignmentInfo);
		}

		/// <summary>
		/// Writes nothing for a null or default alignment, so an xf or dxf without alignment
		/// changes produces no alignment element. Each Write*Element call opens an element that the
		/// helper then closes with WriteEndElement.
		/// </summary>
		internal static void SaveAlignmentElementHelper(XmlPartManagerBase partManager, AlignmentInfo alignmentInfo)
		{
			if (alignmentInfo == null)
				return;

			if (alignmentInfo.IsDefault)
				return;

			NamespaceDefinitions.SpreadsheetMLMain.WriteAlignmentElement(
				partManager,
				XlsxUtilities.ToST_HorizontalAlignment(alignmentInfo.Horizontal),
				XlsxUtilities.ToST_VerticalAlignment(alignmentInfo.Vertical),
				alignmentInfo.TextRotation, alignmentInfo.WrapText,
				alignmentInfo.Indent, alignmentInfo.RelativeIndent,
				alignmentInfo.JustifyLastLine, alignmentInfo.ShrinkToFit,
				alignmentInfo.ReadingOrder);

			partManager.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveAlignmentElement

		#region SaveBgColorElement

		private void SaveBgColorElement(ColorInfo colorInfo)
		{
			ObjectModelStylesPartManager.SaveBgColorElementHelper(this, colorInfo);
		}

		/// <summary>
		/// Writes through the shared color writer using the bgColor element writer.
		/// </summary>
		internal static void SaveBgColorElementHelper(XmlPartManagerBase partManager, ColorInfo colorInfo)
		{
			ObjectModelCommonPartHelpers.SaveColorInfo(partManager, colorInfo, NamespaceDefinitions.SpreadsheetMLMain.WriteBgColorElement);
		}

		#endregion SaveBgColorElement

		#region SaveBorderElement

		private void SaveBorderElement(BorderInfo borderInfo)
		{
			ObjectModelStylesPartManager.SaveBorderElementHelper(this, borderInfo);
		}

		/// <summary>
		/// Skips a null border. Otherwise it writes the border element and then only the
		/// non-default sides, in the order left, right, top, bottom, diagonal. Left and right are
		/// written as start and end in strict documents.
		/// </summary>
		internal static void SaveBorderElementHelper(XmlPartManagerBase partManager, BorderInfo borderInfo)
		{
			if (borderInfo == null)
				return;

			NamespaceDefinitions.SpreadsheetMLMain.WriteBorderElement(partManager, borderInfo.DiagonalUp, borderInfo.DiagonalDown, borderInfo.Outline);

			if (borderInfo.Left.IsDefault == false)
				SaveStartElementHelper(partManager, borderInfo.Left);

			if (borderInfo.Right.IsDefault == false)
				SaveEndElementHelper(partManager, borderInfo.Right);

			if (borderInfo.Top.IsDefault == false)
				SaveTopElementHelper(partManager, borderInfo.Top);

			if (borderInfo.Bottom.IsDefault == false)
				SaveBottomElementHelper(partManager, borderInfo.Bottom);

			if (borderInfo.Diagonal.IsDefault == false)
				SaveDiagonalElementHelper(partManager, borderInfo.Diagonal);

			partManager.XmlWriteManager.WriteEndElement();
		}
		#endregion SaveBorderElement

		#region SaveBordersElement

		/// <summary>
		/// Writes the count, then one border element per saved BorderInfo in list order, so list
		/// position is the border index.
		/// </summary>
		private void SaveBordersElement(WorkbookSaveManagerExcel2007 saveManager)
		{
			var documentManager = ExcelDocumentManager;
			NamespaceDefinitions.SpreadsheetMLMain.WriteBordersElement(this, (uint)saveManager.Borders.Count);
			saveManager.Borders.ForEach(SaveBorderElement);
			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveBordersElement

		#region SaveBorderSideElement

		private void SaveBorderSideElement(BorderStyleInfo borderStyleInfo, Action<XmlPartManagerBase, ST_BorderStyle> saveBorderElement)
		{
			ObjectModelStylesPartManager.SaveBorderSideElementHelper(this, borderStyleInfo, saveBorderElement);
		}

		/// <summary>
		/// Writes the side element with its converted style, then its color child through the
		/// shared color writer, then closes the side.
		/// </summary>
		internal static void SaveBorderSideElementHelper(XmlPartManagerBase partManager, BorderStyleInfo borderStyleInfo, Action<XmlPartManagerBase, ST_BorderStyle> saveBorderElement)
		{
			saveBorderElement(partManager, XlsxUtilities.ToST_BorderStyle(borderStyleInfo.BorderStyle));
			ObjectModelCommonPartHelpers.SaveColorInfo(partManager, borderStyleInfo.ColorInfo, NamespaceDefinitions.SpreadsheetMLMain.WriteColorElement);
			partManager.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveBorderSideElement

		#region SaveBottomElement

		private void SaveBottomElement(BorderStyleInfo borderStyleInfo)
		{
			ObjectModelStylesPartManager.SaveBottomElementHelper(this, borderStyleInfo);
		}

		internal static void SaveBottomElementHelper(XmlPartManagerBase partManager, BorderStyleInfo borderStyleInfo)
		{
			ObjectModelStylesPartManager.SaveBorderSideElementHelper(partManager, borderStyleInfo, NamespaceDefinitions.SpreadsheetMLMain.WriteBottomElement);
		}

		#endregion SaveBottomElement

		#region SaveCellStyleElement

		/// <summary>
		/// Writes one cellStyle; CellStyleXfId is cast back to uint.
		/// </summary>
		private void SaveCellStyleElement(StyleInfo styleInfo)
		{
			NamespaceDefinitions.SpreadsheetMLMain.WriteCellStyleElement(this, (uint)styleInfo.CellStyleXfId, styleInfo.Name, styleInfo.BuiltinId, styleInfo.OutlineStyle, styleInfo.Hidden, styleInfo.CustomBuiltin);
			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveCellStyleElement

		#region SaveCellStylesElement

		/// <summary>
		/// Writes the count and then each cellStyle in list order.
		/// </summary>
		private void SaveCellStylesElement(WorkbookSaveManagerExcel2007 saveManager)
		{
			NamespaceDefinitions.SpreadsheetMLMain.WriteCellStylesElement(this, (uint)saveManager.CellStyles.Count);
			saveManager.CellStyles.ForEach(this.SaveCellStyleElement);
			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveCellStylesElement

		#region SaveCellStyleXfsElement

		/// <summary>
		/// Style xfs are written with isStyleXf true, so SaveXfElement omits the apply flags a
		/// style xf implies.
		/// </summary>
		private void SaveCellStyleXfsElement(WorkbookSaveManagerExcel2007 saveManager)
		{
			NamespaceDefinitions.SpreadsheetMLMain.WriteCellStyleXfsElement(this, (uint)saveManager.CellStyleXfs.Count);
			saveManager.CellStyleXfs.ForEach(f => SaveXfElement(f, true));
			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveCellStyleXfsElement

		#region SaveCellXfsElement

		/// <summary>
		/// Cell xfs are written with isStyleXf false, which always writes applyNumberFormat,
		/// applyFont, applyFill and applyBorder.
		/// </summary>
		private void SaveCellXfsElement(WorkbookSaveManagerExcel2007 saveManager)
		{
			NamespaceDefinitions.SpreadsheetMLMain.WriteCellXfsElement(this, (uint)saveManager.CellXfs.Count);
			saveManager.CellXfs.ForEach(f => SaveXfElement(f, false));
			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveCellXfsElement

		#region SaveColorsElement

		/// <summary>
		/// Written only when the workbook palette is custom; a default palette produces no colors
		/// element.
		/// </summary>
		private void SaveColorsElement()
		{
			Workbook workbook = this.ExcelDocumentManager.Workbook;
			if (workbook.Palette.IsCustom == false)
				return;

			NamespaceDefinitions.SpreadsheetMLMain.WriteColorsElement(this);
			this.SaveIndexedColorsElement();
			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveColorsElement

		#region SaveDiagonalElement

		private void SaveDiagonalElement(BorderStyleInfo borderStyleInfo)
		{
			ObjectModelStylesPartManager.SaveDiagonalElementHelper(this, borderStyleInfo);
		}

		internal static void SaveDiagonalElementHelper(XmlPartManagerBase partManager, BorderStyleInfo borderStyleInfo)
		{
			ObjectModelStylesPartManager.SaveBorderSideElementHelper(partManager, borderStyleInfo, NamespaceDefinitions.SpreadsheetMLMain.WriteDiagonalElement);
		}

		#endregion SaveDiagonalElement

		#region SaveDxfElement

		private void SaveDxfElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetCellFormatData dxf)
		{
			SaveDxfElementHelper(this, saveManager, dxf, "http://purl.oclc.org/ooxml/spreadsheetml/main/dxf");
		}

		/// <summary>
		/// Builds a DxfInfo from the format data and writes the dxf element under the given name.
		/// Its font, numFmt, fill, alignment, border and protection children follow. The helpers
		/// shown here skip null or default parts, and the numFmt id is written with ToDxfIndex
		/// applied.
		/// </summary>
		internal static void SaveDxfElementHelper(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, WorksheetCellFormatData dxf, string strictElementName)
		{
			DxfInfo dxfInfo = new DxfInfo(saveManager, dxf);

			// We want to use the strictElementName for Strict conformance when we write into
			// a custom xml part (instead of the full dxf part)
			NamespaceDefinitions.SpreadsheetMLMain.WriteDxfElement(partManager, strictElementName);

			ObjectModelCommonPartHelpers.SaveFontElementHelper(partManager, dxfInfo.Font);
			SaveNumFmtElementHelper(partManager, dxfInfo.NumberFormat, true);
			SaveFillElementHelper(partManager, dxfInfo.Fill);
			SaveAlignmentElementHelper(partManager, dxfInfo.Alignment);
			SaveBorderElementHelper(partManager, dxfInfo.Border);
			SaveProtectionElementHelper(partManager, dxfInfo.Protection);

			partManager.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveDxfElement

		#region SaveDxfsElement

		/// <summary>
		/// Writes the count and each dxf in list order, so a dxf's position is the index used to
		/// refer to it.
		/// </summary>
		private void SaveDxfsElement(WorkbookSaveManagerExcel2007 saveManager)
		{
			NamespaceDefinitions.SpreadsheetMLMain.WriteDxfsElement(this, (uint)saveManager.Dxfs.Count);
			saveManager.Dxfs.ForEach(d => this.SaveDxfElement(saveManager, d));
			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveDxfsElement

		#region SaveEndElement

		private void SaveEndElement(BorderStyleInfo borderStyleInfo)
		{
			ObjectModelStylesPartManager.SaveEndElementHelper(this, borderStyleInfo);
		}

		/// <summary>
		/// Non-strict documents write the right element and strict ones write end; both load back
		/// into BorderInfo.Right.
		/// </summary>
		internal static void SaveEndElementHelper(XmlPartManagerBase partManager, BorderStyleInfo borderStyleInfo)
		{
			ST_ConformanceClass conformance = partManager.DocumentManager.Conformance;

			if (conformance != ST_ConformanceClass.strict)
				ObjectModelStylesPartManager.SaveBorderSideElementHelper(partManager, borderStyleInfo, NamespaceDefinitions.SpreadsheetMLMain.WriteRightElement);
			else
				ObjectModelStylesPartManager.SaveBorderSideElementHelper(partManager, borderStyleInfo, NamespaceDefinitions.SpreadsheetMLMain.WriteEndElement);

		}

		#endregion SaveEndElement

		#region SaveFgColorElement

		private void SaveFgColorElement(ColorInfo colorInfo)
		{
			ObjectModelStylesPartManager.SaveFgColorElementHelper(this, colorInfo);
		}

		internal static void SaveFgColorElementHelper(XmlPartManagerBase partManager, ColorInfo colorInfo)
		{
			ObjectModelCommonPartHelpers.SaveColorInfo(partManager, colorInfo, NamespaceDefinitions.SpreadsheetMLMain.WriteFgColorElement);
		}

		#endregion SaveFgColorElement

		#region SaveFillElement

		private void SaveFillElement(FillInfo fillInfo)
		{
			ObjectModelStylesPartManager.SaveFillElementHelper(this, fillInfo);
		}

		/// <summary>
		/// Skips a null fill; otherwise writes the fill with its pattern fill and then its gradient
		/// fill, each helper skipping its own null part.
		/// </summary>
		internal static void SaveFillElementHelper(XmlPartManagerBase partManager, FillInfo fillInfo)
		{
			if (fillInfo == null)
				return;

			NamespaceDefinitions.SpreadsheetMLMain.WriteFillElement(partManager);
			ObjectModelStylesPartManager.SavePatternFillElementHelper(partManager, fillInfo.PatternFill);
			ObjectModelStylesPartManager.SaveGradientFillElementHelper(partManager, fillInfo.GradientFill);
			partManager.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveFillElement

		#region SaveFillsElement

		/// <summary>
		/// Writes the count, then each fill in list order, so list position is the fill index.
		/// </summary>
		private void SaveFillsElement(WorkbookSaveManagerExcel2007 saveManager)
		{
			NamespaceDefinitions.SpreadsheetMLMain.WriteFillsElement(this, (uint)saveManager.Fills.Count);
			saveManager.Fills.ForEach(this.SaveFillElement);
			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveFillsElement

		#region SaveGradientFillElement

		private void SaveGradientFillElement(GradientFillInfo gradientFillInfo)
		{
			ObjectModelStylesPartManager.SaveGradientFillElementHelper(this, gradientFillInfo);
		}

		/// <summary>
		/// Skips a null gradient; otherwise writes its type, degree and edge values, then each stop
		/// in list order.
		/// </summary>
		internal static void SaveGradientFillElementHelper(XmlPartManagerBase partManager, GradientFillInfo gradientFillInfo)
		{
			if (gradientFillInfo == null)
				return;

			NamespaceDefinitions.SpreadsheetMLMain.WriteGradientFillElement(partManager, 
				gradientFillInfo.FillType,
				gradientFillInfo.Degree,
				gradientFillInfo.Left,
				gradientFillInfo.Right,
				gradientFillInfo.Top,
				gradientFillInfo.Bottom);

			foreach (StopInfo stop in gradientFillInfo.Stops)
				ObjectModelStylesPartManager.SaveStopElementHelper(partManager, stop);
			partManager.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveGradientFillElement

		#region SaveHorizontalElement

		/// <summary>
		/// Writes a horizontal side with style none and no color child.
		/// </summary>
		private void SaveHorizontalElement()
		{
			NamespaceDefinitions.SpreadsheetMLMain.WriteHorizontalElement(this, ST_BorderStyle.none);
			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveHorizontalElement

		#region SaveIndexedColorsElement

		/// <summary>
		/// Writes 64 rgbColor entries read by absolute palette index 0 to 63 and converted to
		/// native colors. On load, file entries from index 8 onward go back into palette slots
		/// starting at 0.
		/// </summary>
		private void SaveIndexedColorsElement()
		{
			NamespaceDefinitions.SpreadsheetMLMain.WriteIndexedColorsElement(this);

			WorkbookColorPalette palette = this.ExcelDocumentManager.Workbook.Palette;
			for (int i = 0; i < 64; i++)
				SaveRgbColorElement(Utilities.ToNative(palette.GetColorAtAbsoluteIndex(i)));
			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveIndexedColorsElement

		#region SaveNumFmtElement

		private void SaveNumFmtElement(SerializationNumberFormatInfo numberFormatInfo, bool isDxfInfo)
		{
			ObjectModelStylesPartManager.SaveNumFmtElementHelper(this, numberFormatInfo, isDxfInfo);
		}

		/// <summary>
		/// Skips null. A dxf's number format id is converted with ToDxfIndex before writing, the
		/// counterpart of the FromDxfIndex mapping in LoadNumFmtElement.
		/// </summary>
		internal static void SaveNumFmtElementHelper(XmlPartManagerBase partManager, SerializationNumberFormatInfo numberFormatInfo, bool isDxfInfo)
		{
			if (numberFormatInfo == null)
				return;

			uint numFmtId = numberFormatInfo.FormatId;
			if (isDxfInfo)
				numFmtId = WorkbookFormatCollection.ToDxfIndex(numFmtId);

			NamespaceDefinitions.SpreadsheetMLMain.WriteNumFmtElement(partManager, numFmtId, numberFormatInfo.FormatCode);
			partManager.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveNumFmtElement

		#region SaveNumFmtsElement

		/// <summary>
		/// An empty list writes no numFmts element at all; otherwise the count and each format are
		/// written, none of them as a dxf.
		/// </summary>
		private void SaveNumFmtsElement(WorkbookSaveManagerExcel2007 saveManager)
		{
			int count = saveManager.NumberFormats.Count;
			if (count == 0)
				return;

			NamespaceDefinitions.SpreadsheetMLMain.WriteNumFmtsElement(this, (uint)count);
			saveManager.NumberFormats.ForEach(n => this.SaveNumFmtElement(n, false));
			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveNumFmtsElement

		#region SavePatternFillElement

		private void SavePatternFillElement(PatternFillInfo patternFillInfo)
		{
			ObjectModelStylesPartManager.SavePatternFillElementHelper(this, patternFillInfo);
		}

		/// <summary>
		/// Skips a null pattern; otherwise writes the converted pattern type, then the foreground
		/// and background colors.
		/// </summary>
		internal static void SavePatternFillElementHelper(XmlPartManagerBase partManager, PatternFillInfo patternFillInfo)
		{
			if (patternFillInfo == null)
				return;

			NamespaceDefinitions.SpreadsheetMLMain.WritePatternFillElement(partManager, XlsxUtilities.ToST_PatternType(patternFillInfo.PatternStyle));
			ObjectModelStylesPartManager.SaveFgColorElementHelper(partManager, patternFillInfo.ForegroundColor);
			ObjectModelStylesPartManager.SaveBgColorElementHelper(partManager, patternFillInfo.BackgroundColor);
			partManager.XmlWriteManager.WriteEndElement();
		}

		#endregion SavePatternFillElement

		#region SaveProtectionElement

		private void SaveProtectionElement(ProtectionInfo protectionInfo)
		{
			ObjectModelStylesPartManager.SaveProtectionElementHelper(this, protectionInfo);
		}

		/// <summary>
		/// As with alignment, null or default protection writes nothing.
		/// </summary>
		internal static void SaveProtectionElementHelper(XmlPartManagerBase partManager, ProtectionInfo protectionInfo)
		{
			if (protectionInfo == null)
				return;

			if (protectionInfo.IsDefault)
				return;

			NamespaceDefinitions.SpreadsheetMLMain.WriteProtectionElement(partManager, protectionInfo.Locked, protectionInfo.Hidden);
			partManager.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveProtectionElement

		#region SaveRgbColorElement

		/// <summary>
		/// Writes only the low 24 bits, dropping alpha: 0x80336699 is written as 0x00336699 and
		/// loads back as opaque 0xFF336699.
		/// </summary>
		private void SaveRgbColorElement(Color color)
		{
			uint argb = (uint)Utilities.ColorToArgb(color);
			argb &= 0x00FFFFFF;
			NamespaceDefinitions.SpreadsheetMLMain.WriteRgbColorElement(this, new ST_UnsignedIntHex(argb));
			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveRgbColorElement

		#region SaveStartElement
		private void SaveStartElement(BorderStyleInfo borderStyleInfo)
		{
			ObjectModelStylesPartManager.SaveStartElementHelper(this, borderStyleInfo);
		}

		/// <summary>
		/// Non-strict documents write left and strict ones write start; both load into
		/// BorderInfo.Left.
		/// </summary>
		internal static void SaveStartElementHelper(XmlPartManagerBase partManager, BorderStyleInfo borderStyleInfo)
		{
			ST_ConformanceClass conformance = partManager.DocumentManager.Conformance;

			if (conformance != ST_ConformanceClass.strict)
				ObjectModelStylesPartManager.SaveBorderSideElementHelper(partManager, borderStyleInfo, NamespaceDefinitions.SpreadsheetMLMain.WriteLeftElement);
			else
				ObjectModelStylesPartManager.SaveBorderSideElementHelper(partManager, borderStyleInfo, NamespaceDefinitions.SpreadsheetMLMain.WriteStartElement);
		}
		#endregion SaveStartElement

		#region SaveStopElement
		private void SaveStopElement(StopInfo stopInfo)
		{
			ObjectModelStylesPartManager.SaveStopElementHelper(this, stopInfo);
		}

		/// <summary>
		/// Writes the stop position and its color child, then closes the stop.
		/// </summary>
		internal static void SaveStopElementHelper(XmlPartManagerBase partManager, StopInfo stopInfo)
		{
			NamespaceDefinitions.SpreadsheetMLMain.WriteStopElement(partManager, stopInfo.Position);
			ObjectModelCommonPartHelpers.SaveColorInfo(partManager, stopInfo.ColorInfo, NamespaceDefinitions.SpreadsheetMLMain.WriteColorElement);
			partManager.XmlWriteManager.WriteEndElement();
		}
		#endregion SaveStopElement

		#region SaveStyleSheetElement

		/// <summary>
		/// Writes the styleSheet children in the order numFmts, fonts, fills, borders,
		/// cellStyleXfs, cellXfs, cellStyles, dxfs, tableStyles, colors, the sequence the
		/// SpreadsheetML styleSheet element defines.
		/// </summary>
		private void SaveStyleSheetElement(WorkbookSaveManagerExcel2007 saveManager)
		{
			NamespaceDefinitions.SpreadsheetMLMain.WriteStyleSheetElement(this);

			this.SaveNumFmtsElement(saveManager);
			this.SaveFontsElement(saveManager);
			this.SaveFillsElement(saveManager);
			this.SaveBordersElement(saveManager);
			this.SaveCellStyleXfsElement(saveManager);
			this.SaveCellXfsElement(saveManager);
			this.SaveCellStylesElement(saveManager);
			this.SaveDxfsElement(saveManager);
			this.SaveTableStylesElement(saveManager);
			this.SaveColorsElement();

			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveStyleSheetElement

		#region SaveTableStyleElement

		/// <summary>
		/// Writes the table style as usable for both pivot tables and tables, with one
		/// tableStyleElement per area and dxf id pair returned by the save manager.
		/// </summary>
		private void SaveTableStyleElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetTableStyle tableStyle)
		{
			var areaDxf = saveManager.GetTableStyleDxfIds(tableStyle);

			NamespaceDefinitions.SpreadsheetMLMain.WriteTableStyleElement(this, tableStyle.Name, true, true, (uint)areaDxf.Count);
			Utilities.ForEach(areaDxf, p => this.SaveTableStyleElementElement(tableStyle, p));
			base.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Writes the area type, the area's size defaulting to 1, and its dxf id;
		/// LoadTableStyleElementElement again ignores a size of 1.
		/// </summary>
		private void SaveTableStyleElementElement(WorksheetTableStyle tableStyle, KeyValuePair<WorksheetTableStyleArea, uint> areaDxfId)
		{
			NamespaceDefinitions.SpreadsheetMLMain.WriteTableStyleElementElement(this,
				XlsxUtilities.ToST_TableStyleType(areaDxfId.Key),
				tableStyle.GetAreaSize(areaDxfId.Key).GetValueOrDefault(1u),  // 1 is Excel's Default
				areaDxfId.Value);

			base.XmlWriteManager.WriteEndElement();
		}
		#endregion SaveTableStyleElement

		#region SaveTableStylesElement

		/// <summary>
		/// Writes the number of custom table styles, the workbook's default table style name and a
		/// fixed default pivot style name, then each custom style.
		/// </summary>
		private void SaveTableStylesElement(WorkbookSaveManagerExcel2007 saveManager)
		{
			Workbook workbook = this.ExcelDocumentManager.Workbook;
			CustomTableStyleCollection customTableStyles = workbook.CustomTableStyles;

			NamespaceDefinitions.SpreadsheetMLMain.WriteTableStylesElement(this, (uint)customTableStyles.Count, workbook.DefaultTableStyle.Name, "PivotStyleLight16");

			Utilities.ForEach(customTableStyles, s => this.SaveTableStyleElement(saveManager, s));

			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveTableStylesElement

		#region SaveTopElement

		private void SaveTopElement(BorderStyleInfo borderStyleInfo)
		{
			ObjectModelStylesPartManager.SaveTopElementHelper(this, borderStyleInfo);
		}

		internal static void SaveTopElementHelper(XmlPartManagerBase partManager, BorderStyleInfo borderStyleInfo)
		{
			ObjectModelStylesPartManager.SaveBorderSideElementHelper(partManager, borderStyleInfo, NamespaceDefinitions.SpreadsheetMLMain.WriteTopElement);
		}

		#endregion SaveTopElement

		#region SaveVerticalElement

		private void SaveVerticalElement()
		{
			NamespaceDefinitions.SpreadsheetMLMain.WriteVerticalElement(this, ST_BorderStyle.none);
			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveVerticalElement

		#region SaveXfElement

		/// <summary>
		/// Turns the format options back into apply flags. Style xfs omit the number, font, fill
		/// and border flags when true and write them only when false; cell xfs always write them.
		/// applyAlignment and applyProtection are written only when they differ from isStyleXf. So
		/// a style xf with every option set writes no apply flag, while a cell xf with every option
		/// set writes all six as true.
		/// </summary>
		private void SaveXfElement(FormatInfo formatInfo, bool isStyleXf)
		{
			bool applyAlignment = Utilities.TestFlag(formatInfo.FormatOptions, WorksheetCellFormatOptions.ApplyAlignmentFormatting);
			bool applyBorder = Utilities.TestFlag(formatInfo.FormatOptions, WorksheetCellFormatOptions.ApplyBorderFormatting);
			bool applyFill = Utilities.TestFlag(formatInfo.FormatOptions, WorksheetCellFormatOptions.ApplyFillFormatting);
			bool applyFont = Utilities.TestFlag(formatInfo.FormatOptions, WorksheetCellFormatOptions.ApplyFontFormatting);
			bool applyNumberFormat = Utilities.TestFlag(formatInfo.FormatOptions, WorksheetCellFormatOptions.ApplyNumberFormatting);
			bool applyProtection = Utilities.TestFlag(formatInfo.FormatOptions, WorksheetCellFormatOptions.ApplyProtectionFormatting);

			NamespaceDefinitions.SpreadsheetMLMain.WriteXfElement(this,
				formatInfo.NumFmtId,
				formatInfo.FontId,
				formatInfo.FillId,
				formatInfo.BorderId,
				formatInfo.CellStyleXfId,
				formatInfo.QuotePrefix,
				formatInfo.PivotButton,
				// An absent applyNumberFormat, applyFont, applyFill or applyBorder means apply that formatting
				// (LoadXfElement); cell xfs write them always. An absent applyAlignment or applyProtection
				// means apply it in a style xf and not in a cell xf.
				((bool)(applyNumberFormat == false || isStyleXf == false) ? (bool?)applyNumberFormat : null),
				((bool)(applyFont == false || isStyleXf == false) ? (bool?)applyFont : null),
				((bool)(applyFill == false || isStyleXf == false) ? (bool?)applyFill : null),
				((bool)(applyBorder == false || isStyleXf == false) ? (bool?)applyBorder : null),
				((bool)(applyAlignment != isStyleXf) ? (bool?)applyAlignment : null),
				((bool)(applyProtection != isStyleXf) ? (bool?)applyProtection : null));

			this.SaveAlignmentElement(formatInfo.Alignment);
			this.SaveProtectionElement(formatInfo.Protection);

			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveXfElement

		#endregion Save Methods

		#endregion Private Methods

		#region Internal Methods

		#region GetExcelDocumentManager

		/// <summary>
		/// Typed access to this part manager's document manager.
		/// </summary>
		public ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get
			{
				return GetExcelDocumentManager(this);
			}
		}

		/// <summary>
		/// Casts the part manager's document manager; a document manager of another type makes the
		/// cast throw InvalidCastException.
		/// </summary>
		private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}

		#endregion // GetExcelDocumentManager

		#endregion Internal Methods

		#endregion Methods
	}
}
