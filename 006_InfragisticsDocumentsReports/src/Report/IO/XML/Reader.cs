/*
 * Declares the state of a partial Reader class that works over a System.Xml.XmlTextReader. Each
 * instance holds a Report, a Container and a set of dictionaries, keyed by string or by hash-key
 * structs, for raw resources, linked graphics objects, cached fonts, brushes, pens and images, and
 * named styles and patterns. A large group of static string-to-short tables sits beside them. No
 * methods are declared in this part, so these fields only fix what state the class keeps. Because
 * the symbol tables are static, all Reader instances share them, while each instance keeps its own
 * caches.
 */
namespace Infragistics.Documents.Reports.Report.IO.XML {
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	using System.Collections.Generic;
	using Infragistics.Documents.Reports.Graphics;
	using Infragistics.Documents.Reports.Report;
	using Infragistics.Documents.Reports.Report.Text;
	using Infragistics.Documents.Reports.Report.Section;
	using Infragistics.Documents.Reports.Report.Segment;
	using Infragistics.Documents.Reports.Report.Table;
	using Infragistics.Documents.Reports.Report.Grid;
	using Infragistics.Documents.Reports.Report.Flow;
	using Infragistics.Documents.Reports.Report.List;
	using Infragistics.Documents.Reports.Report.Tree;
	using System.Security.Cryptography;
	using System.Xml;

	internal partial class Reader {
		/// <summary>
		/// None of these fields has an initializer, so each reference starts as null until it is
		/// assigned.
		/// </summary>
		Report _report;
		Container _container;
		/// <summary>
		/// XmlTextReader is forward-only, so input is consumed in one pass in document order, and
		/// nodes already passed cannot be revisited through this reader.
		/// </summary>
		System.Xml.XmlTextReader _reader;

		/// <summary>
		/// Raw bytes stored under a string name. As with every Dictionary here, Add throws
		/// ArgumentException on a duplicate key, while assigning through the indexer replaces the
		/// earlier value.
		/// </summary>
		Dictionary<string, byte[]> _resources;
		/// <summary>
		/// The linked tables map a string name to a ready Color, Pen, Brush or Font, so one named
		/// object can be looked up and reused by its name.
		/// </summary>
		Dictionary<string, Color> _linkedColors;
		Dictionary<string, Pen> _linkedPens;
		Dictionary<string, Brush> _linkedBrushes;
		Dictionary<string, Infragistics.Documents.Reports.Graphics.Font> _linkedFonts;
		/// <summary>
		/// Keyed by the ShortStyleHashKey struct rather than by a name, so a lookup depends on that
		/// type's Equals and GetHashCode, and keys that compare equal resolve to one shared Style.
		/// </summary>
		Dictionary<ShortStyleHashKey, Style> _inlineStyles;
		/// <summary>
		/// Each value-derived key, whether FontHashKey, Color, Pen.HashKey or Image.HashKey, maps
		/// to at most one object, so equal descriptions can share a single Font, Brush, Pen or
		/// Image instead of creating a copy each time.
		/// </summary>
		Dictionary<FontHashKey, Infragistics.Documents.Reports.Graphics.Font> _fonts;
		/// <summary>
		/// The Color value itself is the key, so each distinct color has at most one cached Brush.
		/// </summary>
		Dictionary<Color, Brush> _brushes;
		Dictionary<Pen.HashKey, Pen> _pens;
		Dictionary<Image.HashKey, Image> _images;
		/// <summary>
		/// Metafiles are keyed by a string, unlike images, which use Image.HashKey.
		/// </summary>
		Dictionary<string, Metafile> _metafiles;
		/// <summary>
		/// Values are typed as IContainer, so any implementation can be registered by name, not
		/// only the Container type used by _container.
		/// </summary>
		Dictionary<string, IContainer> _containers;
		/// <summary>
		/// Styles and each pattern kind have their own string-keyed table, so the same name can
		/// appear in two tables without clashing.
		/// </summary>
		Dictionary<string, Style> _styles;
		Dictionary<string, TextPattern> _textPatterns;
		Dictionary<string, TablePattern> _tablePatterns;
		Dictionary<string, GridPattern> _gridPatterns;
		Dictionary<string, FlowPattern> _flowPatterns;
		Dictionary<string, ListPattern> _listPatterns;
		Dictionary<string, TreePattern> _treePatterns;

        /// <summary>
        /// Static tables, each mapping a string to a short code for one context. Being static, they
        /// are shared by every Reader instance, and they stay null until assigned.
        /// </summary>
        static Dictionary<string, short> _reportSymbols;
		/// <summary>
		/// The report and fragment contexts have separate tables, so a string can map to different
		/// codes, or be absent, depending on which context is active.
		/// </summary>
		static Dictionary<string, short> _fragmentSymbols;

		/// <summary>
		/// Tables for report-level settings: info, preferences, attachments, PDF, encryptor and
		/// XPS.
		/// </summary>
		static Dictionary<string, short> _infoSymbols;
		static Dictionary<string, short> _preferencesSymbols;
		static Dictionary<string, short> _attachmentsSymbols;
		static Dictionary<string, short> _pdfSymbols;
        static Dictionary<string, short> _encryptorSymbols;
		static Dictionary<string, short> _xpsSymbols;

		/// <summary>
		/// Tables for resource definitions: colors, pens, brushes, fonts, styles, blends and
		/// patterns.
		/// </summary>
		static Dictionary<string, short> _resourcesSymbols;
		static Dictionary<string, short> _colorsSymbols;
		static Dictionary<string, short> _pensSymbols;
		static Dictionary<string, short> _brushesSymbols;
		static Dictionary<string, short> _fontsSymbols;
		static Dictionary<string, short> _stylesSymbols;
		static Dictionary<string, short> _styleSymbols;
		static Dictionary<string, short> _brushSymbols;
		static Dictionary<string, short> _blendSymbols;
		static Dictionary<string, short> _patternsSymbols;

		/// <summary>
		/// One table per pattern kind and per pattern sub-part, such as header, footer, divider,
		/// row, column, cell, node and caption.
		/// </summary>
		static Dictionary<string, short> _textPatternSymbols;
		static Dictionary<string, short> _tablePatternSymbols;
		static Dictionary<string, short> _tableHeaderPatternSymbols;
		static Dictionary<string, short> _tableFooterPatternSymbols;
		static Dictionary<string, short> _tableDividerPatternSymbols;
		static Dictionary<string, short> _tableRowPatternSymbols;
		static Dictionary<string, short> _tableCellPatternSymbols;
		static Dictionary<string, short> _gridPatternSymbols;
		static Dictionary<string, short> _gridHeaderPatternSymbols;
		static Dictionary<string, short> _gridFooterPatternSymbols;
		static Dictionary<string, short> _gridDividerPatternSymbols;
		static Dictionary<string, short> _gridColumnPatternSymbols;
		static Dictionary<string, short> _gridRowPatternSymbols;
		static Dictionary<string, short> _gridCellPatternSymbols;
		static Dictionary<string, short> _flowPatternSymbols;
		static Dictionary<string, short> _flowColumnPatternSymbols;
		static Dictionary<string, short> _listPatternSymbols;
		static Dictionary<string, short> _treePatternSymbols;
		static Dictionary<string, short> _treeNodePatternSymbols;
		static Dictionary<string, short> _treeCaptionPatternSymbols;

		/// <summary>
		/// Tables for the body content: sections, pages, segments, stationery, decorations and the
		/// quick text, image, list and table forms.
		/// </summary>
		static Dictionary<string, short> _bookmarksSymbols;
		static Dictionary<string, short> _bodySymbols;
		static Dictionary<string, short> _sectionsSymbols;
		static Dictionary<string, short> _sectionSymbols;
		static Dictionary<string, short> _pageNumberingSymbols;
		static Dictionary<string, short> _headerSymbols;
		static Dictionary<string, short> _footerSymbols;
		static Dictionary<string, short> _stationerySymbols;
		static Dictionary<string, short> _decorationSymbols;
		static Dictionary<string, short> _pageSymbols;
		static Dictionary<string, short> _segmentSymbols;
		static Dictionary<string, short> _segmentHeaderSymbols;
		static Dictionary<string, short> _segmentFooterSymbols;
		static Dictionary<string, short> _quickTextSymbols;
		static Dictionary<string, short> _quickImageSymbols;
		static Dictionary<string, short> _quickListSymbols;
		static Dictionary<string, short> _quickTableSymbols;
		static Dictionary<string, short> _quickTableHeaderSymbols;
		static Dictionary<string, short> _quickTableFooterSymbols;
		static Dictionary<string, short> _quickTableDividerSymbols;
		static Dictionary<string, short> _quickTableRowSymbols;
		static Dictionary<string, short> _quickTableTextCellSymbols;
		static Dictionary<string, short> _quickTableImageCellSymbols;
		static Dictionary<string, short> _quickTableContainerCellSymbols;

		/// <summary>
		/// Tables for individual content elements, including text and its runs, images, shapes,
		/// bands, tables, grids, flows, lists, trees, tables of contents and indexes.
		/// </summary>
		static Dictionary<string, short> _textSymbols;
		static Dictionary<string, short> _textTabsSymbols;
		static Dictionary<string, short> _textBodySymbols;
		static Dictionary<string, short> _textLinkSymbols;
		static Dictionary<string, short> _textBlockSymbols;
		static Dictionary<string, short> _textFirstLetterSymbols;
		static Dictionary<string, short> _boldTextSymbols;
		static Dictionary<string, short> _italicTextSymbols;
		static Dictionary<string, short> _underlinedTextSymbols;
		static Dictionary<string, short> _imageSymbols;
		static Dictionary<string, short> _metafileSymbols;
		static Dictionary<string, short> _ruleSymbols;
		static Dictionary<string, short> _groupSymbols;
		static Dictionary<string, short> _chainSymbols;
		static Dictionary<string, short> _bandSymbols;
		static Dictionary<string, short> _bandHeaderSymbols;
		static Dictionary<string, short> _bandFooterSymbols;
		static Dictionary<string, short> _bandDividerSymbols;
		static Dictionary<string, short> _tableSymbols;
		static Dictionary<string, short> _tableHeaderSymbols;
		static Dictionary<string, short> _tableFooterSymbols;
		static Dictionary<string, short> _tableDividerSymbols;
		static Dictionary<string, short> _tableRowSymbols;
		static Dictionary<string, short> _tableCellSymbols;
		static Dictionary<string, short> _gridSymbols;
		static Dictionary<string, short> _gridHeaderSymbols;
		static Dictionary<string, short> _gridFooterSymbols;
		static Dictionary<string, short> _gridDividerSymbols;
		static Dictionary<string, short> _gridColumnSymbols;
		static Dictionary<string, short> _gridRowSymbols;
		static Dictionary<string, short> _gridCellSymbols;
		static Dictionary<string, short> _flowSymbols;
		static Dictionary<string, short> _flowColumnSymbols;
		static Dictionary<string, short> _listSymbols;
		static Dictionary<string, short> _listItemSymbols;
		static Dictionary<string, short> _treeSymbols;
		static Dictionary<string, short> _treeNodeSymbols;
		static Dictionary<string, short> _treeCaptionSymbols;
		static Dictionary<string, short> _siteSymbols;
		static Dictionary<string, short> _labelSymbols;
		static Dictionary<string, short> _lineSymbols;
		static Dictionary<string, short> _polylineSymbols;
		static Dictionary<string, short> _polygonSymbols;
		static Dictionary<string, short> _rectangleSymbols;
		static Dictionary<string, short> _ellipseSymbols;
		static Dictionary<string, short> _arcSymbols;
		static Dictionary<string, short> _pieSymbols;
		static Dictionary<string, short> _pathSymbols;
		static Dictionary<string, short> _canvasSymbols;
		static Dictionary<string, short> _rotatorSymbols;
		static Dictionary<string, short> _containerSymbols;
		static Dictionary<string, short> _conditionSymbols;
		static Dictionary<string, short> _tocSymbols;
		static Dictionary<string, short> _tocLevelSymbols;
		static Dictionary<string, short> _indexSymbols;
		static Dictionary<string, short> _indexAlphabetSymbols;
		static Dictionary<string, short> _indexLevelSymbols;

		/// <summary>
		/// Tables for border and corner settings.
		/// </summary>
		static Dictionary<string, short> _bordersSymbols;
		static Dictionary<string, short> _cornersSymbols;
	}
}
