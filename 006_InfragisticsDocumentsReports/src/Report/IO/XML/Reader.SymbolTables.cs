/*
 * Builds the static lookup tables that `Reader` consults by element name. Each table is a
 * `Dictionary<string, short>` for one XML element context and maps the names allowed there to
 * small integer codes. Each table gives its own context element code 1. In most tables the other
 * names follow as 2, 3 and upward. The brush and borders tables let several names share code 1.
 * Codes are therefore local to a table: Text is 2 in the body table, 20 in the section table and
 * 11 in the group table. All work is done once, in the static constructor, before `Reader` is
 * first used.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
	internal partial class Reader
	{
		/// <summary>
		/// The runtime runs this constructor once, before the first `Reader` instance is created or
		/// any static member is touched, so every table is filled before `Reader` code can read it.
		/// The body is a straight run of constructions and `Add` calls with no branches.
		/// `Dictionary.Add` throws on a repeated key, so a duplicate name within one table would
		/// fail the type initializer. After that, every use of `Reader` would throw
		/// `TypeInitializationException`.
		/// </summary>
		static Reader()
		{
			// Initialize report symbol table
			_reportSymbols = new Dictionary<string, short>( 15 );
			// Report is 1 and its twelve section names follow as 2 through 13, so looking up
			// "Styles" yields 10. The capacity of 15 only presizes the dictionary. The keys use
			// the default string comparer, which is ordinal and case-sensitive, so "report" or
			// "STYLES" have no entry. `TryGetValue` returns false for them and the indexer throws
			// `KeyNotFoundException`.
			_reportSymbols.Add( "Report", (short)1 );
			_reportSymbols.Add( "Info", (short)2 );
			_reportSymbols.Add( "Preferences", (short)3 );
			_reportSymbols.Add( "Attachments", (short)4 );
			_reportSymbols.Add( "Resources", (short)5 );
			_reportSymbols.Add( "Colors", (short)6 );
			_reportSymbols.Add( "Pens", (short)7 );
			_reportSymbols.Add( "Brushes", (short)8 );
			_reportSymbols.Add( "Fonts", (short)9 );
			_reportSymbols.Add( "Styles", (short)10 );
			_reportSymbols.Add( "Patterns", (short)11 );
			_reportSymbols.Add( "Bookmarks", (short)12 );
			_reportSymbols.Add( "Sections", (short)13 );

			// Initialize fragment symbol table
			_fragmentSymbols = new Dictionary<string, short>( 10 );
			// Fragment shares several names with the report table but numbers them on its own:
			// Resources is 2 here and 5 there, and Styles is 7 here and 10 there. It has no Info,
			// Preferences, Attachments, Bookmarks or Sections entries and adds Body as 9. A code
			// taken from one table means nothing when compared with another table's numbers.
			_fragmentSymbols.Add( "Fragment", (short)1 );
			_fragmentSymbols.Add( "Resources", (short)2 );
			_fragmentSymbols.Add( "Colors", (short)3 );
			_fragmentSymbols.Add( "Pens", (short)4 );
			_fragmentSymbols.Add( "Brushes", (short)5 );
			_fragmentSymbols.Add( "Fonts", (short)6 );
			_fragmentSymbols.Add( "Styles", (short)7 );
			_fragmentSymbols.Add( "Patterns", (short)8 );
			_fragmentSymbols.Add( "Body", (short)9 );

			// Initialize info symbol table
			_infoSymbols = new Dictionary<string, short>( 5 );
			// Only the Info element itself (1) and its repeated Property child (2) are listed; any
			// other name has no entry here.
			_infoSymbols.Add( "Info", (short)1 );
			_infoSymbols.Add( "Property", (short)2 );

			// Initialize preferences symbol table
			_preferencesSymbols = new Dictionary<string, short>( 5 );
			// Preferences is 1 and the three output groups PDF, XPS and Printing take 2, 3 and 4.
			// PDF and XPS each get their own table just below.
			_preferencesSymbols.Add( "Preferences", (short)1 );
			_preferencesSymbols.Add( "PDF", (short)2 );
			_preferencesSymbols.Add( "XPS", (short)3 );
			_preferencesSymbols.Add( "Printing", (short)4 );

			//Initialize pdf symbol table
			_pdfSymbols = new Dictionary<string, short>( 10 );
			// Inside PDF, Info is 2, Viewer 3 and Encryptor 4. Info is also 2 in the XPS table and
			// 1 in the info table, which shows that a name's code depends only on the table used
			// for the lookup.
			_pdfSymbols.Add( "PDF", (short)1 );
			_pdfSymbols.Add( "Info", (short)2 );
			_pdfSymbols.Add( "Viewer", (short)3 );
			_pdfSymbols.Add( "Encryptor", (short)4 );

			// Initialize encryptor symbol table
			_encryptorSymbols = new Dictionary<string, short>( 5 );
			// Encryptor holds Password as 2 and Permissions as 3. Encryptor is 4 in the PDF table
			// but 1 here, because each table numbers its own element first.
			_encryptorSymbols.Add( "Encryptor", (short)1 );
			_encryptorSymbols.Add( "Password", (short)2 );
			_encryptorSymbols.Add( "Permissions", (short)3 );

			// Initialize xps symbol table
			_xpsSymbols = new Dictionary<string, short>( 5 );
			// XPS has only its own name and Info, both with the same codes as the first two PDF
			// entries. It has no Viewer or Encryptor entries.
			_xpsSymbols.Add( "XPS", (short)1 );
			_xpsSymbols.Add( "Info", (short)2 );

			// Initialize attachments symbol table
			_attachmentsSymbols = new Dictionary<string, short>( 5 );
			// The attachments, colors, pens, brushes, fonts and styles tables share one shape. The
			// plural container name is 1 and the singular item name is 2, so the code tells the
			// opening container element apart from each repeated item element.
			_attachmentsSymbols.Add( "Attachments", (short)1 );
			_attachmentsSymbols.Add( "Attachment", (short)2 );

			// Initialize resources symbol table
			_resourcesSymbols = new Dictionary<string, short>( 5 );
			// Resources does not follow the plural/singular shape and holds three kinds of item:
			// Font 2, Image 3 and Metafile 4. Font is also 2 in the fonts table and Image is 3 in
			// the body table, but nothing here ties the numbers of one table to another.
			_resourcesSymbols.Add( "Resources", (short)1 );
			_resourcesSymbols.Add( "Font", (short)2 );
			_resourcesSymbols.Add( "Image", (short)3 );
			_resourcesSymbols.Add( "Metafile", (short)4 );

			// Initialize colors symbol table
			_colorsSymbols = new Dictionary<string, short>( 5 );
			// Colors is 1 and each Color item is 2. The capacity of 5 is more than the two entries
			// and only sets the starting size.
			_colorsSymbols.Add( "Colors", (short)1 );
			_colorsSymbols.Add( "Color", (short)2 );

			// Initialize pens symbol table
			_pensSymbols = new Dictionary<string, short>( 5 );
			// Pens follows the same two-entry shape: the container Pens is 1 and each Pen is 2.
			// Pen appears again at other codes in the shape and canvas tables.
			_pensSymbols.Add( "Pens", (short)1 );
			_pensSymbols.Add( "Pen", (short)2 );

			// Initialize brushes symbol table
			_brushesSymbols = new Dictionary<string, short>( 5 );
			// Brushes and Brush are 1 and 2 here. Brush is also 1 in the brush table below, which
			// describes one brush's own content.
			_brushesSymbols.Add( "Brushes", (short)1 );
			_brushesSymbols.Add( "Brush", (short)2 );

			// Initialize fonts symbol table
			_fontsSymbols = new Dictionary<string, short>( 5 );
			// Fonts and Font take 1 and 2. Font is also 2 in the resources table, the style table
			// and several text-related tables.
			_fontsSymbols.Add( "Fonts", (short)1 );
			_fontsSymbols.Add( "Font", (short)2 );

			// Initialize styles symbol table
			_stylesSymbols = new Dictionary<string, short>( 5 );
			// Styles is 1 and each Style is 2. The contents of a single Style are listed in the
			// next table.
			_stylesSymbols.Add( "Styles", (short)1 );
			_stylesSymbols.Add( "Style", (short)2 );

			// Initialize style symbol table
			_styleSymbols = new Dictionary<string, short>( 5 );
			// A Style can hold Font 2, Brush 3 and Highlight 4. In the brush table Highlight is a
			// key with code 1, the same as Brush there. An element read through the brush table
			// therefore gets the same code whether it is named Highlight or Brush.
			_styleSymbols.Add( "Style", (short)1 );
			_styleSymbols.Add( "Font", (short)2 );
			_styleSymbols.Add( "Brush", (short)3 );
			_styleSymbols.Add( "Highlight", (short)4 );

			// Initialize brush symbol table
			_brushSymbols = new Dictionary<string, short>( 10 );
			// Brush, Highlight, Background and PageBackground all map to 1. `Dictionary` accepts
			// equal values under different keys, so these four element names cannot be told apart
			// by their code; only a repeated key would fail. Blend, Center, Focus, Rectangle and
			// Transform follow as 2 through 6.
			_brushSymbols.Add( "Brush", (short)1 );
			_brushSymbols.Add( "Highlight", (short)1 );
			_brushSymbols.Add( "Background", (short)1 );
			_brushSymbols.Add( "PageBackground", (short)1 );
			_brushSymbols.Add( "Blend", (short)2 );
			_brushSymbols.Add( "Center", (short)3 );
			_brushSymbols.Add( "Focus", (short)4 );
			_brushSymbols.Add( "Rectangle", (short)5 );
			_brushSymbols.Add( "Transform", (short)6 );

			// Initialize blend symbol table
			_blendSymbols = new Dictionary<string, short>( 5 );
			// Blend holds repeated Entry children as 2. Blend is 2 in the brush table but 1 here,
			// its own table.
			_blendSymbols.Add( "Blend", (short)1 );
			_blendSymbols.Add( "Entry", (short)2 );

			// Initialize patterns symbol table
			_patternsSymbols = new Dictionary<string, short>( 10 );
			// The patterns container lists six pattern kinds: Text 2, Table 3, Grid 4, Flow 5,
			// List 6 and Tree 7. Each has its own pattern table below, starting with that kind's
			// name as 1.
			_patternsSymbols.Add( "Patterns", (short)1 );
			_patternsSymbols.Add( "Text", (short)2 );
			_patternsSymbols.Add( "Table", (short)3 );
			_patternsSymbols.Add( "Grid", (short)4 );
			_patternsSymbols.Add( "Flow", (short)5 );
			_patternsSymbols.Add( "List", (short)6 );
			_patternsSymbols.Add( "Tree", (short)7 );

			// Initialize text pattern symbol table
			_textPatternSymbols = new Dictionary<string, short>( 10 );
			// The text pattern names and codes match the first eight entries of the text table
			// further down (Text 1 through Background 8). The text table then continues with
			// LineNumbering 9 and inline names, none of which appear in this pattern table.
			_textPatternSymbols.Add( "Text", (short)1 );
			_textPatternSymbols.Add( "Alignment", (short)2 );
			_textPatternSymbols.Add( "Indents", (short)3 );
			_textPatternSymbols.Add( "Tabs", (short)4 );
			_textPatternSymbols.Add( "Borders", (short)5 );
			_textPatternSymbols.Add( "Margins", (short)6 );
			_textPatternSymbols.Add( "Paddings", (short)7 );
			_textPatternSymbols.Add( "Background", (short)8 );

			// Initialize table pattern symbol table
			_tablePatternSymbols = new Dictionary<string, short>( 10 );
			// Table pattern codes match the table table entry for entry: Header 2, Footer 3,
			// Divider 4, Borders 5 through Background 8, and Row 9. The two are separate
			// dictionaries, so a change to one does not reach the other.
			_tablePatternSymbols.Add( "Table", (short)1 );
			_tablePatternSymbols.Add( "Header", (short)2 );
			_tablePatternSymbols.Add( "Footer", (short)3 );
			_tablePatternSymbols.Add( "Divider", (short)4 );
			_tablePatternSymbols.Add( "Borders", (short)5 );
			_tablePatternSymbols.Add( "Margins", (short)6 );
			_tablePatternSymbols.Add( "Paddings", (short)7 );
			_tablePatternSymbols.Add( "Background", (short)8 );
			_tablePatternSymbols.Add( "Row", (short)9 );

			// Initialize table header pattern symbol table
			_tableHeaderPatternSymbols = new Dictionary<string, short>( 5 );
			// The header, footer, divider and row pattern tables for tables share one layout: own
			// name 1, Margins 2, Cell 3. Only the code-1 key differs, so codes 2 and 3 stand for
			// the same names in all four.
			_tableHeaderPatternSymbols.Add( "Header", (short)1 );
			_tableHeaderPatternSymbols.Add( "Margins", (short)2 );
			_tableHeaderPatternSymbols.Add( "Cell", (short)3 );

			// Initialize table footer pattern symbol table
			_tableFooterPatternSymbols = new Dictionary<string, short>( 5 );
			// Same layout as the table header pattern, with Footer as the code-1 key.
			_tableFooterPatternSymbols.Add( "Footer", (short)1 );
			_tableFooterPatternSymbols.Add( "Margins", (short)2 );
			_tableFooterPatternSymbols.Add( "Cell", (short)3 );

			// Initialize table divider pattern symbol table
			_tableDividerPatternSymbols = new Dictionary<string, short>( 5 );
			// Same layout again, with Divider as the code-1 key.
			_tableDividerPatternSymbols.Add( "Divider", (short)1 );
			_tableDividerPatternSymbols.Add( "Margins", (short)2 );
			_tableDividerPatternSymbols.Add( "Cell", (short)3 );

			// Initialize table row pattern symbol table
			_tableRowPatternSymbols = new Dictionary<string, short>( 5 );
			// Row uses the same three codes, and Cell 3 leads to the table cell pattern table that
			// follows.
			_tableRowPatternSymbols.Add( "Row", (short)1 );
			_tableRowPatternSymbols.Add( "Margins", (short)2 );
			_tableRowPatternSymbols.Add( "Cell", (short)3 );

			// Initialize table cell pattern symbol table
			_tableCellPatternSymbols = new Dictionary<string, short>( 10 );
			// Table cell pattern holds Alignment 2, Borders 3, Margins 4, Paddings 5 and
			// Background 6. Unlike the table cell table further down, it lists no content names,
			// so Text or Image have no entry here.
			_tableCellPatternSymbols.Add( "Cell", (short)1 );
			_tableCellPatternSymbols.Add( "Alignment", (short)2 );
			_tableCellPatternSymbols.Add( "Borders", (short)3 );
			_tableCellPatternSymbols.Add( "Margins", (short)4 );
			_tableCellPatternSymbols.Add( "Paddings", (short)5 );
			_tableCellPatternSymbols.Add( "Background", (short)6 );

			// Initialize grid pattern symbol table
			_gridPatternSymbols = new Dictionary<string, short>( 15 );
			// Grid pattern keeps the table pattern's codes 2 to 8, then adds Column as 9 and moves
			// Row to 10. Row is 9 in the table pattern.
			_gridPatternSymbols.Add( "Grid", (short)1 );
			_gridPatternSymbols.Add( "Header", (short)2 );
			_gridPatternSymbols.Add( "Footer", (short)3 );
			_gridPatternSymbols.Add( "Divider", (short)4 );
			_gridPatternSymbols.Add( "Borders", (short)5 );
			_gridPatternSymbols.Add( "Margins", (short)6 );
			_gridPatternSymbols.Add( "Paddings", (short)7 );
			_gridPatternSymbols.Add( "Background", (short)8 );
			_gridPatternSymbols.Add( "Column", (short)9 );
			_gridPatternSymbols.Add( "Row", (short)10 );

			// Initialize grid header pattern symbol table
			_gridHeaderPatternSymbols = new Dictionary<string, short>( 5 );
			// Grid header, footer and divider patterns repeat the own name 1, Margins 2, Cell 3
			// layout of the table pattern versions.
			_gridHeaderPatternSymbols.Add( "Header", (short)1 );
			_gridHeaderPatternSymbols.Add( "Margins", (short)2 );
			_gridHeaderPatternSymbols.Add( "Cell", (short)3 );

			// Initialize grid footer pattern symbol table
			_gridFooterPatternSymbols = new Dictionary<string, short>( 5 );
			_gridFooterPatternSymbols.Add( "Footer", (short)1 );
			_gridFooterPatternSymbols.Add( "Margins", (short)2 );
			_gridFooterPatternSymbols.Add( "Cell", (short)3 );

			// Initialize grid divider pattern symbol table
			_gridDividerPatternSymbols = new Dictionary<string, short>( 5 );
			_gridDividerPatternSymbols.Add( "Divider", (short)1 );
			_gridDividerPatternSymbols.Add( "Margins", (short)2 );
			_gridDividerPatternSymbols.Add( "Cell", (short)3 );

			// Initialize grid column pattern symbol table
			_gridColumnPatternSymbols = new Dictionary<string, short>( 5 );
			// The grid column pattern holds only Margins. It has no Cell entry, unlike the grid
			// header, footer, divider and row pattern tables around it.
			_gridColumnPatternSymbols.Add( "Column", (short)1 );
			_gridColumnPatternSymbols.Add( "Margins", (short)2 );

			// Initialize grid row pattern symbol table
			_gridRowPatternSymbols = new Dictionary<string, short>( 5 );
			// The grid row pattern has the same three codes as the header pattern; its Cell 3
			// leads to the grid cell pattern table.
			_gridRowPatternSymbols.Add( "Row", (short)1 );
			_gridRowPatternSymbols.Add( "Margins", (short)2 );
			_gridRowPatternSymbols.Add( "Cell", (short)3 );

			// Initialize grid cell pattern symbol table
			_gridCellPatternSymbols = new Dictionary<string, short>( 10 );
			// Grid cell pattern has no Margins key, so Paddings is 4 and Background 5 here. In the
			// table cell pattern they are 5 and 6. Borders is 3 in both, but every name after it
			// is one lower here.
			_gridCellPatternSymbols.Add( "Cell", (short)1 );
			_gridCellPatternSymbols.Add( "Alignment", (short)2 );
			_gridCellPatternSymbols.Add( "Borders", (short)3 );
			_gridCellPatternSymbols.Add( "Paddings", (short)4 );
			_gridCellPatternSymbols.Add( "Background", (short)5 );

			// Initialize flow pattern symbol table
			_flowPatternSymbols = new Dictionary<string, short>( 10 );
			// Flow pattern lists Alignment through Background as 2 to 6, then Column 7. The flow
			// column pattern below keeps the same codes 2 to 6 for those names.
			_flowPatternSymbols.Add( "Flow", (short)1 );
			_flowPatternSymbols.Add( "Alignment", (short)2 );
			_flowPatternSymbols.Add( "Borders", (short)3 );
			_flowPatternSymbols.Add( "Margins", (short)4 );
			_flowPatternSymbols.Add( "Paddings", (short)5 );
			_flowPatternSymbols.Add( "Background", (short)6 );
			_flowPatternSymbols.Add( "Column", (short)7 );

			// Initialize flow column pattern symbol table
			_flowColumnPatternSymbols = new Dictionary<string, short>( 10 );
			// Flow column pattern is the flow pattern's formatting part with Column as its own
			// name. It holds no nested Column entry.
			_flowColumnPatternSymbols.Add( "Column", (short)1 );
			_flowColumnPatternSymbols.Add( "Alignment", (short)2 );
			_flowColumnPatternSymbols.Add( "Borders", (short)3 );
			_flowColumnPatternSymbols.Add( "Margins", (short)4 );
			_flowColumnPatternSymbols.Add( "Paddings", (short)5 );
			_flowColumnPatternSymbols.Add( "Background", (short)6 );

			// Initialize list pattern symbol table
			_listPatternSymbols = new Dictionary<string, short>( 10 );
			// List pattern has Bullets 2 and the box names Borders to Background as 3 to 6. It has
			// no Item entry; the list table further down adds Item as 7.
			_listPatternSymbols.Add( "List", (short)1 );
			_listPatternSymbols.Add( "Bullets", (short)2 );
			_listPatternSymbols.Add( "Borders", (short)3 );
			_listPatternSymbols.Add( "Margins", (short)4 );
			_listPatternSymbols.Add( "Paddings", (short)5 );
			_listPatternSymbols.Add( "Background", (short)6 );

			// Initialize tree pattern symbol table
			_treePatternSymbols = new Dictionary<string, short>( 10 );
			// Tree pattern numbers Borders 2 to Background 5 and puts Node last as 6. The tree
			// table below puts Node at 2 and Borders to Background at 3 to 6. The names match but
			// the codes do not: Node is 6 here and 2 there.
			_treePatternSymbols.Add( "Tree", (short)1 );
			_treePatternSymbols.Add( "Borders", (short)2 );
			_treePatternSymbols.Add( "Margins", (short)3 );
			_treePatternSymbols.Add( "Paddings", (short)4 );
			_treePatternSymbols.Add( "Background", (short)5 );
			_treePatternSymbols.Add( "Node", (short)6 );

			// Initialize tree node pattern symbol table
			_treeNodePatternSymbols = new Dictionary<string, short>( 5 );
			_treeNodePatternSymbols.Add( "Node", (short)1 );
			_treeNodePatternSymbols.Add( "Caption", (short)2 );
			_treeNodePatternSymbols.Add( "Lines", (short)3 );

			// Initialize tree caption pattern symbol table
			_treeCaptionPatternSymbols = new Dictionary<string, short>( 10 );
			// Tree caption pattern carries only the alignment and box names 2 to 6. The tree
			// caption table below keeps these six codes and goes on with content names from
			// QuickText 7 to Index 33.
			_treeCaptionPatternSymbols.Add( "Caption", (short)1 );
			_treeCaptionPatternSymbols.Add( "Alignment", (short)2 );
			_treeCaptionPatternSymbols.Add( "Borders", (short)3 );
			_treeCaptionPatternSymbols.Add( "Margins", (short)4 );
			_treeCaptionPatternSymbols.Add( "Paddings", (short)5 );
			_treeCaptionPatternSymbols.Add( "Background", (short)6 );

			// Initialize bookmarks symbol table
			_bookmarksSymbols = new Dictionary<string, short>( 5 );
			// Bookmarks holds Level entries as 2. Level is also 2 in the TOC table and 3 in the
			// index table.
			_bookmarksSymbols.Add( "Bookmarks", (short)1 );
			_bookmarksSymbols.Add( "Level", (short)2 );

			// Initialize body symbol table
			_bodySymbols = new Dictionary<string, short>( 25 );
			// Body lists 23 names from Body 1 to Index 23. Its content names recur, renumbered, in
			// many container tables below. Body has no Quick names, no Dummy and none of the shape
			// names such as Label or Line.
			_bodySymbols.Add( "Body", (short)1 );
			_bodySymbols.Add( "Text", (short)2 );
			_bodySymbols.Add( "Image", (short)3 );
			_bodySymbols.Add( "Metafile", (short)4 );
			_bodySymbols.Add( "Rule", (short)5 );
			_bodySymbols.Add( "Gap", (short)6 );
			_bodySymbols.Add( "Group", (short)7 );
			_bodySymbols.Add( "Chain", (short)8 );
			_bodySymbols.Add( "Band", (short)9 );
			_bodySymbols.Add( "Table", (short)10 );
			_bodySymbols.Add( "Grid", (short)11 );
			_bodySymbols.Add( "Flow", (short)12 );
			_bodySymbols.Add( "List", (short)13 );
			_bodySymbols.Add( "Tree", (short)14 );
			_bodySymbols.Add( "Site", (short)15 );
			_bodySymbols.Add( "Canvas", (short)16 );
			_bodySymbols.Add( "Rotator", (short)17 );
			_bodySymbols.Add( "Container", (short)18 );
			_bodySymbols.Add( "Condition", (short)19 );
			_bodySymbols.Add( "Stretcher", (short)20 );
			_bodySymbols.Add( "PageBreak", (short)21 );
			_bodySymbols.Add( "TOC", (short)22 );
			_bodySymbols.Add( "Index", (short)23 );

			// Initialize sections symbol table
			_sectionsSymbols = new Dictionary<string, short>( 5 );
			// Sections is 1 and each Section item is 2, the same plural/singular shape as the
			// collection tables.
			_sectionsSymbols.Add( "Sections", (short)1 );
			_sectionsSymbols.Add( "Section", (short)2 );

			// Initialize section symbol table
			_sectionSymbols = new Dictionary<string, short>( 45 );
			// After Section 1 come the page names PageSize to Segment (2 to 15), the four Quick
			// names (16 to 19), then the body content names from Text 20 to Index 41. Those 22
			// names run in the same order as body's Text 2 to Index 23, so each code here is 18
			// more. For example, Index is 23 + 18 = 41 and Canvas is 16 + 18 = 34.
			_sectionSymbols.Add( "Section", (short)1 );
			_sectionSymbols.Add( "PageSize", (short)2 );
			_sectionSymbols.Add( "PageAlignment", (short)3 );
			_sectionSymbols.Add( "PageBorders", (short)4 );
			_sectionSymbols.Add( "PageSpacings", (short)5 );
			_sectionSymbols.Add( "PagePaddings", (short)6 );
			_sectionSymbols.Add( "PageBackground", (short)7 );
			_sectionSymbols.Add( "PageNumbering", (short)8 );
			_sectionSymbols.Add( "LineNumbering", (short)9 );
			_sectionSymbols.Add( "Header", (short)10 );
			_sectionSymbols.Add( "Footer", (short)11 );
			_sectionSymbols.Add( "Stationery", (short)12 );
			_sectionSymbols.Add( "Decoration", (short)13 );
			_sectionSymbols.Add( "Page", (short)14 );
			_sectionSymbols.Add( "Segment", (short)15 );
			_sectionSymbols.Add( "QuickText", (short)16 );
			_sectionSymbols.Add( "QuickImage", (short)17 );
			_sectionSymbols.Add( "QuickList", (short)18 );
			_sectionSymbols.Add( "QuickTable", (short)19 );
			_sectionSymbols.Add( "Text", (short)20 );
			_sectionSymbols.Add( "Image", (short)21 );
			_sectionSymbols.Add( "Metafile", (short)22 );
			_sectionSymbols.Add( "Rule", (short)23 );
			_sectionSymbols.Add( "Gap", (short)24 );
			_sectionSymbols.Add( "Group", (short)25 );
			_sectionSymbols.Add( "Chain", (short)26 );
			_sectionSymbols.Add( "Band", (short)27 );
			_sectionSymbols.Add( "Table", (short)28 );
			_sectionSymbols.Add( "Grid", (short)29 );
			_sectionSymbols.Add( "Flow", (short)30 );
			_sectionSymbols.Add( "List", (short)31 );
			_sectionSymbols.Add( "Tree", (short)32 );
			_sectionSymbols.Add( "Site", (short)33 );
			_sectionSymbols.Add( "Canvas", (short)34 );
			_sectionSymbols.Add( "Rotator", (short)35 );
			_sectionSymbols.Add( "Container", (short)36 );
			_sectionSymbols.Add( "Condition", (short)37 );
			_sectionSymbols.Add( "Stretcher", (short)38 );
			_sectionSymbols.Add( "PageBreak", (short)39 );
			_sectionSymbols.Add( "TOC", (short)40 );
			_sectionSymbols.Add( "Index", (short)41 );

			// Initialize pagenumbering symbol table
			_pageNumberingSymbols = new Dictionary<string, short>( 5 );
			// PageNumbering holds only Alignment, as 2. Section gives PageNumbering code 8, but
			// inside this table the element's own code is 1.
			_pageNumberingSymbols.Add( "PageNumbering", (short)1 );
			_pageNumberingSymbols.Add( "Alignment", (short)2 );

			// Initialize header symbol table
			_headerSymbols = new Dictionary<string, short>( 25 );
			// Header, footer and stationery hold the same 22 child names with the same codes 2 to
			// 23; only the code-1 key changes. Besides content names they take the shape names
			// Label to Path (14 to 22), each with a small table further down, and Canvas as 23.
			// They have no Gap, Chain, Rotator, Container, Condition, Stretcher, PageBreak, TOC or
			// Index entries.
			_headerSymbols.Add( "Header", (short)1 );
			_headerSymbols.Add( "Text", (short)2 );
			_headerSymbols.Add( "Image", (short)3 );
			_headerSymbols.Add( "Metafile", (short)4 );
			_headerSymbols.Add( "Rule", (short)5 );
			_headerSymbols.Add( "Group", (short)6 );
			_headerSymbols.Add( "Band", (short)7 );
			_headerSymbols.Add( "Table", (short)8 );
			_headerSymbols.Add( "Grid", (short)9 );
			_headerSymbols.Add( "Flow", (short)10 );
			_headerSymbols.Add( "List", (short)11 );
			_headerSymbols.Add( "Tree", (short)12 );
			_headerSymbols.Add( "Site", (short)13 );
			_headerSymbols.Add( "Label", (short)14 );
			_headerSymbols.Add( "Line", (short)15 );
			_headerSymbols.Add( "Polyline", (short)16 );
			_headerSymbols.Add( "Polygon", (short)17 );
			_headerSymbols.Add( "Rectangle", (short)18 );
			_headerSymbols.Add( "Ellipse", (short)19 );
			_headerSymbols.Add( "Arc", (short)20 );
			_headerSymbols.Add( "Pie", (short)21 );
			_headerSymbols.Add( "Path", (short)22 );
			_headerSymbols.Add( "Canvas", (short)23 );

			// Initialize footer symbol table
			_footerSymbols = new Dictionary<string, short>( 25 );
			// Footer matches the header table code for code, with Footer as its own name. A change
			// made to one of these three lists but not the others would give the same name
			// different codes.
			_footerSymbols.Add( "Footer", (short)1 );
			_footerSymbols.Add( "Text", (short)2 );
			_footerSymbols.Add( "Image", (short)3 );
			_footerSymbols.Add( "Metafile", (short)4 );
			_footerSymbols.Add( "Rule", (short)5 );
			_footerSymbols.Add( "Group", (short)6 );
			_footerSymbols.Add( "Band", (short)7 );
			_footerSymbols.Add( "Table", (short)8 );
			_footerSymbols.Add( "Grid", (short)9 );
			_footerSymbols.Add( "Flow", (short)10 );
			_footerSymbols.Add( "List", (short)11 );
			_footerSymbols.Add( "Tree", (short)12 );
			_footerSymbols.Add( "Site", (short)13 );
			_footerSymbols.Add( "Label", (short)14 );
			_footerSymbols.Add( "Line", (short)15 );
			_footerSymbols.Add( "Polyline", (short)16 );
			_footerSymbols.Add( "Polygon", (short)17 );
			_footerSymbols.Add( "Rectangle", (short)18 );
			_footerSymbols.Add( "Ellipse", (short)19 );
			_footerSymbols.Add( "Arc", (short)20 );
			_footerSymbols.Add( "Pie", (short)21 );
			_footerSymbols.Add( "Path", (short)22 );
			_footerSymbols.Add( "Canvas", (short)23 );

			// Initialize stationery symbol table
			_stationerySymbols = new Dictionary<string, short>( 25 );
			// Stationery is the third copy of the header list, with Stationery as the code-1 key.
			_stationerySymbols.Add( "Stationery", (short)1 );
			_stationerySymbols.Add( "Text", (short)2 );
			_stationerySymbols.Add( "Image", (short)3 );
			_stationerySymbols.Add( "Metafile", (short)4 );
			_stationerySymbols.Add( "Rule", (short)5 );
			_stationerySymbols.Add( "Group", (short)6 );
			_stationerySymbols.Add( "Band", (short)7 );
			_stationerySymbols.Add( "Table", (short)8 );
			_stationerySymbols.Add( "Grid", (short)9 );
			_stationerySymbols.Add( "Flow", (short)10 );
			_stationerySymbols.Add( "List", (short)11 );
			_stationerySymbols.Add( "Tree", (short)12 );
			_stationerySymbols.Add( "Site", (short)13 );
			_stationerySymbols.Add( "Label", (short)14 );
			_stationerySymbols.Add( "Line", (short)15 );
			_stationerySymbols.Add( "Polyline", (short)16 );
			_stationerySymbols.Add( "Polygon", (short)17 );
			_stationerySymbols.Add( "Rectangle", (short)18 );
			_stationerySymbols.Add( "Ellipse", (short)19 );
			_stationerySymbols.Add( "Arc", (short)20 );
			_stationerySymbols.Add( "Pie", (short)21 );
			_stationerySymbols.Add( "Path", (short)22 );
			_stationerySymbols.Add( "Canvas", (short)23 );

			// Initialize decoration symbol table
			_decorationSymbols = new Dictionary<string, short>( 25 );
			// Decoration puts Range at 2, before the header-style list, so every following name
			// sits one code higher than in the header table. Text is 3 here and 2 there; Canvas is
			// 24 here and 23 there.
			_decorationSymbols.Add( "Decoration", (short)1 );
			_decorationSymbols.Add( "Range", (short)2 );
			_decorationSymbols.Add( "Text", (short)3 );
			_decorationSymbols.Add( "Image", (short)4 );
			_decorationSymbols.Add( "Metafile", (short)5 );
			_decorationSymbols.Add( "Rule", (short)6 );
			_decorationSymbols.Add( "Group", (short)7 );
			_decorationSymbols.Add( "Band", (short)8 );
			_decorationSymbols.Add( "Table", (short)9 );
			_decorationSymbols.Add( "Grid", (short)10 );
			_decorationSymbols.Add( "Flow", (short)11 );
			_decorationSymbols.Add( "List", (short)12 );
			_decorationSymbols.Add( "Tree", (short)13 );
			_decorationSymbols.Add( "Site", (short)14 );
			_decorationSymbols.Add( "Label", (short)15 );
			_decorationSymbols.Add( "Line", (short)16 );
			_decorationSymbols.Add( "Polyline", (short)17 );
			_decorationSymbols.Add( "Polygon", (short)18 );
			_decorationSymbols.Add( "Rectangle", (short)19 );
			_decorationSymbols.Add( "Ellipse", (short)20 );
			_decorationSymbols.Add( "Arc", (short)21 );
			_decorationSymbols.Add( "Pie", (short)22 );
			_decorationSymbols.Add( "Path", (short)23 );
			_decorationSymbols.Add( "Canvas", (short)24 );

			// Initialize page symbol table
			_pageSymbols = new Dictionary<string, short>( 30 );
			// Page puts the box names Borders, Margins, Paddings and Background at 2 to 5, then
			// the header-style list shifted by four. Text is 6 instead of 2, Label 18 instead of
			// 14 and Canvas 27 instead of 23.
			_pageSymbols.Add( "Page", (short)1 );
			_pageSymbols.Add( "Borders", (short)2 );
			_pageSymbols.Add( "Margins", (short)3 );
			_pageSymbols.Add( "Paddings", (short)4 );
			_pageSymbols.Add( "Background", (short)5 );
			_pageSymbols.Add( "Text", (short)6 );
			_pageSymbols.Add( "Image", (short)7 );
			_pageSymbols.Add( "Metafile", (short)8 );
			_pageSymbols.Add( "Rule", (short)9 );
			_pageSymbols.Add( "Group", (short)10 );
			_pageSymbols.Add( "Band", (short)11 );
			_pageSymbols.Add( "Table", (short)12 );
			_pageSymbols.Add( "Grid", (short)13 );
			_pageSymbols.Add( "Flow", (short)14 );
			_pageSymbols.Add( "List", (short)15 );
			_pageSymbols.Add( "Tree", (short)16 );
			_pageSymbols.Add( "Site", (short)17 );
			_pageSymbols.Add( "Label", (short)18 );
			_pageSymbols.Add( "Line", (short)19 );
			_pageSymbols.Add( "Polyline", (short)20 );
			_pageSymbols.Add( "Polygon", (short)21 );
			_pageSymbols.Add( "Rectangle", (short)22 );
			_pageSymbols.Add( "Ellipse", (short)23 );
			_pageSymbols.Add( "Arc", (short)24 );
			_pageSymbols.Add( "Pie", (short)25 );
			_pageSymbols.Add( "Path", (short)26 );
			_pageSymbols.Add( "Canvas", (short)27 );

			// Initialize segment symbol table
			_segmentSymbols = new Dictionary<string, short>( 40 );
			// Segment combines Header 2 and Footer 3, Alignment and the box names 4 to 8, the
			// Quick names 9 to 12, and then content names. Band 19 comes before Chain 20 here,
			// while the body table has Chain 8 before Band 9. Dummy 32 sits between Stretcher 31
			// and PageBreak 33.
			_segmentSymbols.Add( "Segment", (short)1 );
			_segmentSymbols.Add( "Header", (short)2 );
			_segmentSymbols.Add( "Footer", (short)3 );
			_segmentSymbols.Add( "Alignment", (short)4 );
			_segmentSymbols.Add( "Borders", (short)5 );
			_segmentSymbols.Add( "Margins", (short)6 );
			_segmentSymbols.Add( "Paddings", (short)7 );
			_segmentSymbols.Add( "Background", (short)8 );
			_segmentSymbols.Add( "QuickText", (short)9 );
			_segmentSymbols.Add( "QuickImage", (short)10 );
			_segmentSymbols.Add( "QuickList", (short)11 );
			_segmentSymbols.Add( "QuickTable", (short)12 );
			_segmentSymbols.Add( "Text", (short)13 );
			_segmentSymbols.Add( "Image", (short)14 );
			_segmentSymbols.Add( "Metafile", (short)15 );
			_segmentSymbols.Add( "Rule", (short)16 );
			_segmentSymbols.Add( "Gap", (short)17 );
			_segmentSymbols.Add( "Group", (short)18 );
			_segmentSymbols.Add( "Band", (short)19 );
			_segmentSymbols.Add( "Chain", (short)20 );
			_segmentSymbols.Add( "Table", (short)21 );
			_segmentSymbols.Add( "Grid", (short)22 );
			_segmentSymbols.Add( "Flow", (short)23 );
			_segmentSymbols.Add( "List", (short)24 );
			_segmentSymbols.Add( "Tree", (short)25 );
			_segmentSymbols.Add( "Site", (short)26 );
			_segmentSymbols.Add( "Canvas", (short)27 );
			_segmentSymbols.Add( "Rotator", (short)28 );
			_segmentSymbols.Add( "Container", (short)29 );
			_segmentSymbols.Add( "Condition", (short)30 );
			_segmentSymbols.Add( "Stretcher", (short)31 );
			_segmentSymbols.Add( "Dummy", (short)32 );
			_segmentSymbols.Add( "PageBreak", (short)33 );
			_segmentSymbols.Add( "TOC", (short)34 );
			_segmentSymbols.Add( "Index", (short)35 );

			// Initialize segment header symbol table
			_segmentHeaderSymbols = new Dictionary<string, short>( 30 );
			// Segment header lists Alignment to Background as 2 to 6, the Quick names 7 to 10,
			// then content names up to Container 26. Chain, Condition, Stretcher, Dummy,
			// PageBreak, TOC and Index have no entry, so those names get no code inside a
			// segment's header.
			_segmentHeaderSymbols.Add( "Header", (short)1 );
			_segmentHeaderSymbols.Add( "Alignment", (short)2 );
			_segmentHeaderSymbols.Add( "Borders", (short)3 );
			_segmentHeaderSymbols.Add( "Margins", (short)4 );
			_segmentHeaderSymbols.Add( "Paddings", (short)5 );
			_segmentHeaderSymbols.Add( "Background", (short)6 );
			_segmentHeaderSymbols.Add( "QuickText", (short)7 );
			_segmentHeaderSymbols.Add( "QuickImage", (short)8 );
			_segmentHeaderSymbols.Add( "QuickList", (short)9 );
			_segmentHeaderSymbols.Add( "QuickTable", (short)10 );
			_segmentHeaderSymbols.Add( "Text", (short)11 );
			_segmentHeaderSymbols.Add( "Image", (short)12 );
			_segmentHeaderSymbols.Add( "Metafile", (short)13 );
			_segmentHeaderSymbols.Add( "Rule", (short)14 );
			_segmentHeaderSymbols.Add( "Gap", (short)15 );
			_segmentHeaderSymbols.Add( "Group", (short)16 );
			_segmentHeaderSymbols.Add( "Band", (short)17 );
			_segmentHeaderSymbols.Add( "Table", (short)18 );
			_segmentHeaderSymbols.Add( "Grid", (short)19 );
			_segmentHeaderSymbols.Add( "Flow", (short)20 );
			_segmentHeaderSymbols.Add( "List", (short)21 );
			_segmentHeaderSymbols.Add( "Tree", (short)22 );
			_segmentHeaderSymbols.Add( "Site", (short)23 );
			_segmentHeaderSymbols.Add( "Canvas", (short)24 );
			_segmentHeaderSymbols.Add( "Rotator", (short)25 );
			_segmentHeaderSymbols.Add( "Container", (short)26 );

			// Initialize segment footer symbol table
			_segmentFooterSymbols = new Dictionary<string, short>( 30 );
			// Segment footer repeats the segment header list code for code, with Footer as its own
			// name.
			_segmentFooterSymbols.Add( "Footer", (short)1 );
			_segmentFooterSymbols.Add( "Alignment", (short)2 );
			_segmentFooterSymbols.Add( "Borders", (short)3 );
			_segmentFooterSymbols.Add( "Margins", (short)4 );
			_segmentFooterSymbols.Add( "Paddings", (short)5 );
			_segmentFooterSymbols.Add( "Background", (short)6 );
			_segmentFooterSymbols.Add( "QuickText", (short)7 );
			_segmentFooterSymbols.Add( "QuickImage", (short)8 );
			_segmentFooterSymbols.Add( "QuickList", (short)9 );
			_segmentFooterSymbols.Add( "QuickTable", (short)10 );
			_segmentFooterSymbols.Add( "Text", (short)11 );
			_segmentFooterSymbols.Add( "Image", (short)12 );
			_segmentFooterSymbols.Add( "Metafile", (short)13 );
			_segmentFooterSymbols.Add( "Rule", (short)14 );
			_segmentFooterSymbols.Add( "Gap", (short)15 );
			_segmentFooterSymbols.Add( "Group", (short)16 );
			_segmentFooterSymbols.Add( "Band", (short)17 );
			_segmentFooterSymbols.Add( "Table", (short)18 );
			_segmentFooterSymbols.Add( "Grid", (short)19 );
			_segmentFooterSymbols.Add( "Flow", (short)20 );
			_segmentFooterSymbols.Add( "List", (short)21 );
			_segmentFooterSymbols.Add( "Tree", (short)22 );
			_segmentFooterSymbols.Add( "Site", (short)23 );
			_segmentFooterSymbols.Add( "Canvas", (short)24 );
			_segmentFooterSymbols.Add( "Rotator", (short)25 );
			_segmentFooterSymbols.Add( "Container", (short)26 );

			// Initialize quicktext symbol table
			_quickTextSymbols = new Dictionary<string, short>( 10 );
			// QuickText takes Font 2, Brush 3, Alignment 4 and Margins 5. QuickImage below takes
			// only Margins, as 2, so Margins has no fixed code across tables: 5 here and 2 there.
			_quickTextSymbols.Add( "QuickText", (short)1 );
			_quickTextSymbols.Add( "Font", (short)2 );
			_quickTextSymbols.Add( "Brush", (short)3 );
			_quickTextSymbols.Add( "Alignment", (short)4 );
			_quickTextSymbols.Add( "Margins", (short)5 );

			// Initialize quickimage symbol table
			_quickImageSymbols = new Dictionary<string, short>( 5 );
			_quickImageSymbols.Add( "QuickImage", (short)1 );
			_quickImageSymbols.Add( "Margins", (short)2 );

			// Initialize quicklist symbol table
			_quickListSymbols = new Dictionary<string, short>( 10 );
			// QuickList has Font, Brush and Margins as 2 to 4 and Item as 5. This Item code is
			// separate from Item 7 in the list table.
			_quickListSymbols.Add( "QuickList", (short)1 );
			_quickListSymbols.Add( "Font", (short)2 );
			_quickListSymbols.Add( "Brush", (short)3 );
			_quickListSymbols.Add( "Margins", (short)4 );
			_quickListSymbols.Add( "Item", (short)5 );

			// Initialize quicktable symbol table
			_quickTableSymbols = new Dictionary<string, short>( 10 );
			// QuickTable holds ten names and is created with capacity 10, so it is filled exactly
			// to its starting size. Apart from the code-1 key, its codes match the grid table,
			// including Column 9 and Row 10.
			_quickTableSymbols.Add( "QuickTable", (short)1 );
			_quickTableSymbols.Add( "Header", (short)2 );
			_quickTableSymbols.Add( "Footer", (short)3 );
			_quickTableSymbols.Add( "Divider", (short)4 );
			_quickTableSymbols.Add( "Borders", (short)5 );
			_quickTableSymbols.Add( "Margins", (short)6 );
			_quickTableSymbols.Add( "Paddings", (short)7 );
			_quickTableSymbols.Add( "Background", (short)8 );
			_quickTableSymbols.Add( "Column", (short)9 );
			_quickTableSymbols.Add( "Row", (short)10 );

			// Initialize quicktable header symbol table
			_quickTableHeaderSymbols = new Dictionary<string, short>( 5 );
			// The quick-table header, footer, divider and row tables share TextCell 2, ImageCell 3
			// and ContainerCell 4; only the code-1 key changes. Each of the three cell kinds has
			// its own table below.
			_quickTableHeaderSymbols.Add( "Header", (short)1 );
			_quickTableHeaderSymbols.Add( "TextCell", (short)2 );
			_quickTableHeaderSymbols.Add( "ImageCell", (short)3 );
			_quickTableHeaderSymbols.Add( "ContainerCell", (short)4 );

			// Initialize quicktable footer symbol table
			_quickTableFooterSymbols = new Dictionary<string, short>( 5 );
			// Footer version of the same four-entry cell list.
			_quickTableFooterSymbols.Add( "Footer", (short)1 );
			_quickTableFooterSymbols.Add( "TextCell", (short)2 );
			_quickTableFooterSymbols.Add( "ImageCell", (short)3 );
			_quickTableFooterSymbols.Add( "ContainerCell", (short)4 );

			// Initialize quicktable divider symbol table
			_quickTableDividerSymbols = new Dictionary<string, short>( 5 );
			// Divider version of the same four-entry cell list.
			_quickTableDividerSymbols.Add( "Divider", (short)1 );
			_quickTableDividerSymbols.Add( "TextCell", (short)2 );
			_quickTableDividerSymbols.Add( "ImageCell", (short)3 );
			_quickTableDividerSymbols.Add( "ContainerCell", (short)4 );

			// Initialize quicktable row symbol table
			_quickTableRowSymbols = new Dictionary<string, short>( 5 );
			// Row version of the same four-entry cell list.
			_quickTableRowSymbols.Add( "Row", (short)1 );
			_quickTableRowSymbols.Add( "TextCell", (short)2 );
			_quickTableRowSymbols.Add( "ImageCell", (short)3 );
			_quickTableRowSymbols.Add( "ContainerCell", (short)4 );

			// Initialize quicktable text cell symbol table
			_quickTableTextCellSymbols = new Dictionary<string, short>( 10 );
			// TextCell puts Font 2 and Brush 3 ahead of Alignment, so its later names run two
			// codes higher than in ImageCell. Alignment is 4 here and 2 in the image cell table;
			// Background is 8 here and 6 there.
			_quickTableTextCellSymbols.Add( "TextCell", (short)1 );
			_quickTableTextCellSymbols.Add( "Font", (short)2 );
			_quickTableTextCellSymbols.Add( "Brush", (short)3 );
			_quickTableTextCellSymbols.Add( "Alignment", (short)4 );
			_quickTableTextCellSymbols.Add( "Borders", (short)5 );
			_quickTableTextCellSymbols.Add( "Margins", (short)6 );
			_quickTableTextCellSymbols.Add( "Paddings", (short)7 );
			_quickTableTextCellSymbols.Add( "Background", (short)8 );

			// Initialize quicktable image cell symbol table
			_quickTableImageCellSymbols = new Dictionary<string, short>( 10 );
			// ImageCell has only the alignment and box names, 2 to 6. It has no Font or Brush.
			_quickTableImageCellSymbols.Add( "ImageCell", (short)1 );
			_quickTableImageCellSymbols.Add( "Alignment", (short)2 );
			_quickTableImageCellSymbols.Add( "Borders", (short)3 );
			_quickTableImageCellSymbols.Add( "Margins", (short)4 );
			_quickTableImageCellSymbols.Add( "Paddings", (short)5 );
			_quickTableImageCellSymbols.Add( "Background", (short)6 );

			// Initialize quicktable container cell symbol table
			_quickTableContainerCellSymbols = new Dictionary<string, short>( 35 );
			// ContainerCell is the quick-table cell kind with nested content. After its six
			// formatting names it lists the Quick names 7 to 10, including QuickTable itself as
			// 10, and content from Text 11 to Index 33. Apart from the code-1 key, these codes
			// match the table cell table.
			_quickTableContainerCellSymbols.Add( "ContainerCell", (short)1 );
			_quickTableContainerCellSymbols.Add( "Alignment", (short)2 );
			_quickTableContainerCellSymbols.Add( "Borders", (short)3 );
			_quickTableContainerCellSymbols.Add( "Margins", (short)4 );
			_quickTableContainerCellSymbols.Add( "Paddings", (short)5 );
			_quickTableContainerCellSymbols.Add( "Background", (short)6 );
			_quickTableContainerCellSymbols.Add( "QuickText", (short)7 );
			_quickTableContainerCellSymbols.Add( "QuickImage", (short)8 );
			_quickTableContainerCellSymbols.Add( "QuickList", (short)9 );
			_quickTableContainerCellSymbols.Add( "QuickTable", (short)10 );
			_quickTableContainerCellSymbols.Add( "Text", (short)11 );
			_quickTableContainerCellSymbols.Add( "Image", (short)12 );
			_quickTableContainerCellSymbols.Add( "Metafile", (short)13 );
			_quickTableContainerCellSymbols.Add( "Rule", (short)14 );
			_quickTableContainerCellSymbols.Add( "Gap", (short)15 );
			_quickTableContainerCellSymbols.Add( "Group", (short)16 );
			_quickTableContainerCellSymbols.Add( "Chain", (short)17 );
			_quickTableContainerCellSymbols.Add( "Band", (short)18 );
			_quickTableContainerCellSymbols.Add( "Table", (short)19 );
			_quickTableContainerCellSymbols.Add( "Grid", (short)20 );
			_quickTableContainerCellSymbols.Add( "Flow", (short)21 );
			_quickTableContainerCellSymbols.Add( "List", (short)22 );
			_quickTableContainerCellSymbols.Add( "Tree", (short)23 );
			_quickTableContainerCellSymbols.Add( "Site", (short)24 );
			_quickTableContainerCellSymbols.Add( "Canvas", (short)25 );
			_quickTableContainerCellSymbols.Add( "Rotator", (short)26 );
			_quickTableContainerCellSymbols.Add( "Container", (short)27 );
			_quickTableContainerCellSymbols.Add( "Condition", (short)28 );
			_quickTableContainerCellSymbols.Add( "Stretcher", (short)29 );
			_quickTableContainerCellSymbols.Add( "Dummy", (short)30 );
			_quickTableContainerCellSymbols.Add( "PageBreak", (short)31 );
			_quickTableContainerCellSymbols.Add( "TOC", (short)32 );
			_quickTableContainerCellSymbols.Add( "Index", (short)33 );

			// Initialize text symbol table
			_textSymbols = new Dictionary<string, short>( 30 );
			// Text has Alignment to Background (2 to 8), LineNumbering 9, FirstLetter 10 and Body
			// 11, then the inline names Link 12 to Injector 25. The inline part repeats,
			// renumbered, in the text body, link and block tables. For example, B is 20 here, 10
			// in the body table, 9 in the link and block tables and 1 in the bold table.
			_textSymbols.Add( "Text", (short)1 );
			_textSymbols.Add( "Alignment", (short)2 );
			_textSymbols.Add( "Indents", (short)3 );
			_textSymbols.Add( "Tabs", (short)4 );
			_textSymbols.Add( "Borders", (short)5 );
			_textSymbols.Add( "Margins", (short)6 );
			_textSymbols.Add( "Paddings", (short)7 );
			_textSymbols.Add( "Background", (short)8 );
			_textSymbols.Add( "LineNumbering", (short)9 );
			_textSymbols.Add( "FirstLetter", (short)10 );
			_textSymbols.Add( "Body", (short)11 );
			_textSymbols.Add( "Link", (short)12 );
			_textSymbols.Add( "Block", (short)13 );
			_textSymbols.Add( "MergeCode", (short)14 );
			_textSymbols.Add( "DateTime", (short)15 );
			_textSymbols.Add( "PageNumber", (short)16 );
			_textSymbols.Add( "Leader", (short)17 );
			_textSymbols.Add( "Target", (short)18 );
			_textSymbols.Add( "Image", (short)19 );
			_textSymbols.Add( "B", (short)20 );
			_textSymbols.Add( "I", (short)21 );
			_textSymbols.Add( "U", (short)22 );
			_textSymbols.Add( "AllCaps", (short)23 );
			_textSymbols.Add( "SmallCaps", (short)24 );
			_textSymbols.Add( "Injector", (short)25 );

			// Initialize text tabs symbol table
			_textTabsSymbols = new Dictionary<string, short>( 5 );
			// Tabs is 1 and each Tab is 2, the same plural/singular shape as the collection
			// tables.
			_textTabsSymbols.Add( "Tabs", (short)1 );
			_textTabsSymbols.Add( "Tab", (short)2 );

			// Initialize text body symbol table
			_textBodySymbols = new Dictionary<string, short>( 20 );
			// Text body lists Link at 2 and Block to Injector at 3 to 15, in the same order as the
			// text table from Link 12 on. Each code here is therefore ten lower than there:
			// Injector is 25 - 10 = 15.
			_textBodySymbols.Add( "Body", (short)1 );
			_textBodySymbols.Add( "Link", (short)2 );
			_textBodySymbols.Add( "Block", (short)3 );
			_textBodySymbols.Add( "MergeCode", (short)4 );
			_textBodySymbols.Add( "DateTime", (short)5 );
			_textBodySymbols.Add( "PageNumber", (short)6 );
			_textBodySymbols.Add( "Leader", (short)7 );
			_textBodySymbols.Add( "Target", (short)8 );
			_textBodySymbols.Add( "Image", (short)9 );
			_textBodySymbols.Add( "B", (short)10 );
			_textBodySymbols.Add( "I", (short)11 );
			_textBodySymbols.Add( "U", (short)12 );
			_textBodySymbols.Add( "AllCaps", (short)13 );
			_textBodySymbols.Add( "SmallCaps", (short)14 );
			_textBodySymbols.Add( "Injector", (short)15 );

			// Initialize text link symbol table
			_textLinkSymbols = new Dictionary<string, short>( 15 );
			// Link has no second Link key: its own name is 1, Block is 2, and MergeCode to
			// Injector are 3 to 14. A Link name looked up here always gets 1, the code of the link
			// element itself.
			_textLinkSymbols.Add( "Link", (short)1 );
			_textLinkSymbols.Add( "Block", (short)2 );
			_textLinkSymbols.Add( "MergeCode", (short)3 );
			_textLinkSymbols.Add( "DateTime", (short)4 );
			_textLinkSymbols.Add( "PageNumber", (short)5 );
			_textLinkSymbols.Add( "Leader", (short)6 );
			_textLinkSymbols.Add( "Target", (short)7 );
			_textLinkSymbols.Add( "Image", (short)8 );
			_textLinkSymbols.Add( "B", (short)9 );
			_textLinkSymbols.Add( "I", (short)10 );
			_textLinkSymbols.Add( "U", (short)11 );
			_textLinkSymbols.Add( "AllCaps", (short)12 );
			_textLinkSymbols.Add( "SmallCaps", (short)13 );
			_textLinkSymbols.Add( "Injector", (short)14 );

			// Initialize text block symbol table
			_textBlockSymbols = new Dictionary<string, short>( 15 );
			// Block puts Link at 8, after Image 7, not before Block as in the body table.
			// MergeCode to Image are 2 to 7 here and 3 to 8 in the link table. Block itself is 1,
			// so a nested Block name gets the same code as the enclosing one.
			_textBlockSymbols.Add( "Block", (short)1 );
			_textBlockSymbols.Add( "MergeCode", (short)2 );
			_textBlockSymbols.Add( "DateTime", (short)3 );
			_textBlockSymbols.Add( "PageNumber", (short)4 );
			_textBlockSymbols.Add( "Leader", (short)5 );
			_textBlockSymbols.Add( "Target", (short)6 );
			_textBlockSymbols.Add( "Image", (short)7 );
			_textBlockSymbols.Add( "Link", (short)8 );
			_textBlockSymbols.Add( "B", (short)9 );
			_textBlockSymbols.Add( "I", (short)10 );
			_textBlockSymbols.Add( "U", (short)11 );
			_textBlockSymbols.Add( "AllCaps", (short)12 );
			_textBlockSymbols.Add( "SmallCaps", (short)13 );
			_textBlockSymbols.Add( "Injector", (short)14 );

			// Initialize text firstletter symbol table
			_textFirstLetterSymbols = new Dictionary<string, short>( 5 );
			// FirstLetter holds only Indents, as 2; Indents is 3 in the text table.
			_textFirstLetterSymbols.Add( "FirstLetter", (short)1 );
			_textFirstLetterSymbols.Add( "Indents", (short)2 );

			// Initialize text bold symbol table
			_boldTextSymbols = new Dictionary<string, short>( 10 );
			// The bold, italic and underlined tables each give their own letter code 1 and the
			// other two letters 2 and 3. AllCaps 4, SmallCaps 5 and Injector 6 are the same in all
			// three. B is 1 here and 2 in the italic and underlined tables, so a B nested inside B
			// maps to 1, like the enclosing element.
			_boldTextSymbols.Add( "B", (short)1 );
			_boldTextSymbols.Add( "I", (short)2 );
			_boldTextSymbols.Add( "U", (short)3 );
			_boldTextSymbols.Add( "AllCaps", (short)4 );
			_boldTextSymbols.Add( "SmallCaps", (short)5 );
			_boldTextSymbols.Add( "Injector", (short)6 );

			// Initialize text italic symbol table
			_italicTextSymbols = new Dictionary<string, short>( 10 );
			_italicTextSymbols.Add( "I", (short)1 );
			_italicTextSymbols.Add( "B", (short)2 );
			_italicTextSymbols.Add( "U", (short)3 );
			_italicTextSymbols.Add( "AllCaps", (short)4 );
			_italicTextSymbols.Add( "SmallCaps", (short)5 );
			_italicTextSymbols.Add( "Injector", (short)6 );

			// Initialize text underlined symbol table
			_underlinedTextSymbols = new Dictionary<string, short>( 10 );
			// Underlined order: U is 1, then B 2 and I 3. B has the same code here as in the
			// italic table.
			_underlinedTextSymbols.Add( "U", (short)1 );
			_underlinedTextSymbols.Add( "B", (short)2 );
			_underlinedTextSymbols.Add( "I", (short)3 );
			_underlinedTextSymbols.Add( "AllCaps", (short)4 );
			_underlinedTextSymbols.Add( "SmallCaps", (short)5 );
			_underlinedTextSymbols.Add( "Injector", (short)6 );

			// Initialize inline image symbol table
			_imageSymbols = new Dictionary<string, short>( 10 );
			// Inline image lists the box names Borders to Background as 2 to 5 after its own name.
			// These codes are separate from Image 3 in the resources table.
			_imageSymbols.Add( "Image", (short)1 );
			_imageSymbols.Add( "Borders", (short)2 );
			_imageSymbols.Add( "Margins", (short)3 );
			_imageSymbols.Add( "Paddings", (short)4 );
			_imageSymbols.Add( "Background", (short)5 );

			// Initialize inline metafile symbol table
			_metafileSymbols = new Dictionary<string, short>( 10 );
			// Metafile uses the same four box codes as the inline image table, with Metafile as 1.
			_metafileSymbols.Add( "Metafile", (short)1 );
			_metafileSymbols.Add( "Borders", (short)2 );
			_metafileSymbols.Add( "Margins", (short)3 );
			_metafileSymbols.Add( "Paddings", (short)4 );
			_metafileSymbols.Add( "Background", (short)5 );

			// Initialize rule symbol table
			_ruleSymbols = new Dictionary<string, short>( 5 );
			// Rule takes only Margins, as 2.
			_ruleSymbols.Add( "Rule", (short)1 );
			_ruleSymbols.Add( "Margins", (short)2 );

			// Initialize group symbol table
			_groupSymbols = new Dictionary<string, short>( 35 );
			// Group lists Alignment to Background as 2 to 6, the Quick names 7 to 10, then content
			// from Text 11 to Index 32, with Chain at 16 right after Gap 15. It has no Group key
			// other than its own 1, so a nested Group name gets code 1.
			_groupSymbols.Add( "Group", (short)1 );
			_groupSymbols.Add( "Alignment", (short)2 );
			_groupSymbols.Add( "Borders", (short)3 );
			_groupSymbols.Add( "Margins", (short)4 );
			_groupSymbols.Add( "Paddings", (short)5 );
			_groupSymbols.Add( "Background", (short)6 );
			_groupSymbols.Add( "QuickText", (short)7 );
			_groupSymbols.Add( "QuickImage", (short)8 );
			_groupSymbols.Add( "QuickList", (short)9 );
			_groupSymbols.Add( "QuickTable", (short)10 );
			_groupSymbols.Add( "Text", (short)11 );
			_groupSymbols.Add( "Image", (short)12 );
			_groupSymbols.Add( "Metafile", (short)13 );
			_groupSymbols.Add( "Rule", (short)14 );
			_groupSymbols.Add( "Gap", (short)15 );
			_groupSymbols.Add( "Chain", (short)16 );
			_groupSymbols.Add( "Band", (short)17 );
			_groupSymbols.Add( "Table", (short)18 );
			_groupSymbols.Add( "Grid", (short)19 );
			_groupSymbols.Add( "Flow", (short)20 );
			_groupSymbols.Add( "List", (short)21 );
			_groupSymbols.Add( "Tree", (short)22 );
			_groupSymbols.Add( "Site", (short)23 );
			_groupSymbols.Add( "Canvas", (short)24 );
			_groupSymbols.Add( "Rotator", (short)25 );
			_groupSymbols.Add( "Container", (short)26 );
			_groupSymbols.Add( "Condition", (short)27 );
			_groupSymbols.Add( "Stretcher", (short)28 );
			_groupSymbols.Add( "Dummy", (short)29 );
			_groupSymbols.Add( "PageBreak", (short)30 );
			_groupSymbols.Add( "TOC", (short)31 );
			_groupSymbols.Add( "Index", (short)32 );

			// Initialize chain symbol table
			_chainSymbols = new Dictionary<string, short>( 25 );
			// Chain has no formatting names, so content starts at QuickText 2. It has Container 20
			// but no Rotator, Dummy or PageBreak. Chain itself is 1, so a nested Chain name gets
			// the enclosing element's code.
			_chainSymbols.Add( "Chain", (short)1 );
			_chainSymbols.Add( "QuickText", (short)2 );
			_chainSymbols.Add( "QuickImage", (short)3 );
			_chainSymbols.Add( "QuickList", (short)4 );
			_chainSymbols.Add( "QuickTable", (short)5 );
			_chainSymbols.Add( "Text", (short)6 );
			_chainSymbols.Add( "Image", (short)7 );
			_chainSymbols.Add( "Metafile", (short)8 );
			_chainSymbols.Add( "Rule", (short)9 );
			_chainSymbols.Add( "Gap", (short)10 );
			_chainSymbols.Add( "Group", (short)11 );
			_chainSymbols.Add( "Band", (short)12 );
			_chainSymbols.Add( "Table", (short)13 );
			_chainSymbols.Add( "Grid", (short)14 );
			_chainSymbols.Add( "Flow", (short)15 );
			_chainSymbols.Add( "List", (short)16 );
			_chainSymbols.Add( "Tree", (short)17 );
			_chainSymbols.Add( "Site", (short)18 );
			_chainSymbols.Add( "Canvas", (short)19 );
			_chainSymbols.Add( "Container", (short)20 );
			_chainSymbols.Add( "Condition", (short)21 );
			_chainSymbols.Add( "Stretcher", (short)22 );
			_chainSymbols.Add( "TOC", (short)23 );
			_chainSymbols.Add( "Index", (short)24 );

			// Initialize band symbol table
			_bandSymbols = new Dictionary<string, short>( 40 );
			// Band puts Divider 4 after Header 2 and Footer 3, which moves Alignment to 5 and
			// Background to 9; the segment table, without Divider, has Alignment 4. Content runs
			// from QuickText 10 to Index 35, with no Band entry beyond its own 1.
			_bandSymbols.Add( "Band", (short)1 );
			_bandSymbols.Add( "Header", (short)2 );
			_bandSymbols.Add( "Footer", (short)3 );
			_bandSymbols.Add( "Divider", (short)4 );
			_bandSymbols.Add( "Alignment", (short)5 );
			_bandSymbols.Add( "Borders", (short)6 );
			_bandSymbols.Add( "Margins", (short)7 );
			_bandSymbols.Add( "Paddings", (short)8 );
			_bandSymbols.Add( "Background", (short)9 );
			_bandSymbols.Add( "QuickText", (short)10 );
			_bandSymbols.Add( "QuickImage", (short)11 );
			_bandSymbols.Add( "QuickList", (short)12 );
			_bandSymbols.Add( "QuickTable", (short)13 );
			_bandSymbols.Add( "Text", (short)14 );
			_bandSymbols.Add( "Image", (short)15 );
			_bandSymbols.Add( "Metafile", (short)16 );
			_bandSymbols.Add( "Rule", (short)17 );
			_bandSymbols.Add( "Gap", (short)18 );
			_bandSymbols.Add( "Group", (short)19 );
			_bandSymbols.Add( "Chain", (short)20 );
			_bandSymbols.Add( "Table", (short)21 );
			_bandSymbols.Add( "Grid", (short)22 );
			_bandSymbols.Add( "Flow", (short)23 );
			_bandSymbols.Add( "List", (short)24 );
			_bandSymbols.Add( "Tree", (short)25 );
			_bandSymbols.Add( "Site", (short)26 );
			_bandSymbols.Add( "Canvas", (short)27 );
			_bandSymbols.Add( "Rotator", (short)28 );
			_bandSymbols.Add( "Container", (short)29 );
			_bandSymbols.Add( "Condition", (short)30 );
			_bandSymbols.Add( "Stretcher", (short)31 );
			_bandSymbols.Add( "Dummy", (short)32 );
			_bandSymbols.Add( "PageBreak", (short)33 );
			_bandSymbols.Add( "TOC", (short)34 );
			_bandSymbols.Add( "Index", (short)35 );

			// Initialize band header symbol table
			_bandHeaderSymbols = new Dictionary<string, short>( 30 );
			// Band header, footer and divider share one list that matches the segment header list
			// code for code: Alignment 2 through Container 26, including Band 17. Only the code-1
			// key differs among these five tables. A change made to one and not the others would
			// give the same name different codes.
			_bandHeaderSymbols.Add( "Header", (short)1 );
			_bandHeaderSymbols.Add( "Alignment", (short)2 );
			_bandHeaderSymbols.Add( "Borders", (short)3 );
			_bandHeaderSymbols.Add( "Margins", (short)4 );
			_bandHeaderSymbols.Add( "Paddings", (short)5 );
			_bandHeaderSymbols.Add( "Background", (short)6 );
			_bandHeaderSymbols.Add( "QuickText", (short)7 );
			_bandHeaderSymbols.Add( "QuickImage", (short)8 );
			_bandHeaderSymbols.Add( "QuickList", (short)9 );
			_bandHeaderSymbols.Add( "QuickTable", (short)10 );
			_bandHeaderSymbols.Add( "Text", (short)11 );
			_bandHeaderSymbols.Add( "Image", (short)12 );
			_bandHeaderSymbols.Add( "Metafile", (short)13 );
			_bandHeaderSymbols.Add( "Rule", (short)14 );
			_bandHeaderSymbols.Add( "Gap", (short)15 );
			_bandHeaderSymbols.Add( "Group", (short)16 );
			_bandHeaderSymbols.Add( "Band", (short)17 );
			_bandHeaderSymbols.Add( "Table", (short)18 );
			_bandHeaderSymbols.Add( "Grid", (short)19 );
			_bandHeaderSymbols.Add( "Flow", (short)20 );
			_bandHeaderSymbols.Add( "List", (short)21 );
			_bandHeaderSymbols.Add( "Tree", (short)22 );
			_bandHeaderSymbols.Add( "Site", (short)23 );
			_bandHeaderSymbols.Add( "Canvas", (short)24 );
			_bandHeaderSymbols.Add( "Rotator", (short)25 );
			_bandHeaderSymbols.Add( "Container", (short)26 );

			// Initialize band footer symbol table
			_bandFooterSymbols = new Dictionary<string, short>( 30 );
			// Band footer is the same list with Footer as its own name.
			_bandFooterSymbols.Add( "Footer", (short)1 );
			_bandFooterSymbols.Add( "Alignment", (short)2 );
			_bandFooterSymbols.Add( "Borders", (short)3 );
			_bandFooterSymbols.Add( "Margins", (short)4 );
			_bandFooterSymbols.Add( "Paddings", (short)5 );
			_bandFooterSymbols.Add( "Background", (short)6 );
			_bandFooterSymbols.Add( "QuickText", (short)7 );
			_bandFooterSymbols.Add( "QuickImage", (short)8 );
			_bandFooterSymbols.Add( "QuickList", (short)9 );
			_bandFooterSymbols.Add( "QuickTable", (short)10 );
			_bandFooterSymbols.Add( "Text", (short)11 );
			_bandFooterSymbols.Add( "Image", (short)12 );
			_bandFooterSymbols.Add( "Metafile", (short)13 );
			_bandFooterSymbols.Add( "Rule", (short)14 );
			_bandFooterSymbols.Add( "Gap", (short)15 );
			_bandFooterSymbols.Add( "Group", (short)16 );
			_bandFooterSymbols.Add( "Band", (short)17 );
			_bandFooterSymbols.Add( "Table", (short)18 );
			_bandFooterSymbols.Add( "Grid", (short)19 );
			_bandFooterSymbols.Add( "Flow", (short)20 );
			_bandFooterSymbols.Add( "List", (short)21 );
			_bandFooterSymbols.Add( "Tree", (short)22 );
			_bandFooterSymbols.Add( "Site", (short)23 );
			_bandFooterSymbols.Add( "Canvas", (short)24 );
			_bandFooterSymbols.Add( "Rotator", (short)25 );
			_bandFooterSymbols.Add( "Container", (short)26 );

			// Initialize band divider symbol table
			_bandDividerSymbols = new Dictionary<string, short>( 30 );
			// Band divider is the same list with Divider as its own name.
			_bandDividerSymbols.Add( "Divider", (short)1 );
			_bandDividerSymbols.Add( "Alignment", (short)2 );
			_bandDividerSymbols.Add( "Borders", (short)3 );
			_bandDividerSymbols.Add( "Margins", (short)4 );
			_bandDividerSymbols.Add( "Paddings", (short)5 );
			_bandDividerSymbols.Add( "Background", (short)6 );
			_bandDividerSymbols.Add( "QuickText", (short)7 );
			_bandDividerSymbols.Add( "QuickImage", (short)8 );
			_bandDividerSymbols.Add( "QuickList", (short)9 );
			_bandDividerSymbols.Add( "QuickTable", (short)10 );
			_bandDividerSymbols.Add( "Text", (short)11 );
			_bandDividerSymbols.Add( "Image", (short)12 );
			_bandDividerSymbols.Add( "Metafile", (short)13 );
			_bandDividerSymbols.Add( "Rule", (short)14 );
			_bandDividerSymbols.Add( "Gap", (short)15 );
			_bandDividerSymbols.Add( "Group", (short)16 );
			_bandDividerSymbols.Add( "Band", (short)17 );
			_bandDividerSymbols.Add( "Table", (short)18 );
			_bandDividerSymbols.Add( "Grid", (short)19 );
			_bandDividerSymbols.Add( "Flow", (short)20 );
			_bandDividerSymbols.Add( "List", (short)21 );
			_bandDividerSymbols.Add( "Tree", (short)22 );
			_bandDividerSymbols.Add( "Site", (short)23 );
			_bandDividerSymbols.Add( "Canvas", (short)24 );
			_bandDividerSymbols.Add( "Rotator", (short)25 );
			_bandDividerSymbols.Add( "Container", (short)26 );

			// Initialize table symbol table
			_tableSymbols = new Dictionary<string, short>( 10 );
			// Table and its header, footer, divider and row tables have the same names and codes
			// as the table pattern tables above (Row 9, Cell 3). The content names appear only in
			// the table cell table.
			_tableSymbols.Add( "Table", (short)1 );
			_tableSymbols.Add( "Header", (short)2 );
			_tableSymbols.Add( "Footer", (short)3 );
			_tableSymbols.Add( "Divider", (short)4 );
			_tableSymbols.Add( "Borders", (short)5 );
			_tableSymbols.Add( "Margins", (short)6 );
			_tableSymbols.Add( "Paddings", (short)7 );
			_tableSymbols.Add( "Background", (short)8 );
			_tableSymbols.Add( "Row", (short)9 );

			// Initialize table header symbol table
			_tableHeaderSymbols = new Dictionary<string, short>( 5 );
			// Table header: own name 1, Margins 2, Cell 3, matching the table header pattern.
			_tableHeaderSymbols.Add( "Header", (short)1 );
			_tableHeaderSymbols.Add( "Margins", (short)2 );
			_tableHeaderSymbols.Add( "Cell", (short)3 );

			// Initialize table footer symbol table
			_tableFooterSymbols = new Dictionary<string, short>( 5 );
			_tableFooterSymbols.Add( "Footer", (short)1 );
			_tableFooterSymbols.Add( "Margins", (short)2 );
			_tableFooterSymbols.Add( "Cell", (short)3 );

			// Initialize table divider symbol table
			_tableDividerSymbols = new Dictionary<string, short>( 5 );
			_tableDividerSymbols.Add( "Divider", (short)1 );
			_tableDividerSymbols.Add( "Margins", (short)2 );
			_tableDividerSymbols.Add( "Cell", (short)3 );

			// Initialize table row symbol table
			_tableRowSymbols = new Dictionary<string, short>( 5 );
			// Table row repeats the three-entry layout; Cell 3 leads to the table cell table.
			_tableRowSymbols.Add( "Row", (short)1 );
			_tableRowSymbols.Add( "Margins", (short)2 );
			_tableRowSymbols.Add( "Cell", (short)3 );

			// Initialize table cell symbol table
			_tableCellSymbols = new Dictionary<string, short>( 35 );
			// Table cell, tree caption and quick-table container cell hold the same 33 names with
			// the same codes; only the code-1 key differs. The layout is formatting 2 to 6, Quick
			// names 7 to 10, and content Text 11 to Index 33. For example, Table is 19 in each.
			_tableCellSymbols.Add( "Cell", (short)1 );
			_tableCellSymbols.Add( "Alignment", (short)2 );
			_tableCellSymbols.Add( "Borders", (short)3 );
			_tableCellSymbols.Add( "Margins", (short)4 );
			_tableCellSymbols.Add( "Paddings", (short)5 );
			_tableCellSymbols.Add( "Background", (short)6 );
			_tableCellSymbols.Add( "QuickText", (short)7 );
			_tableCellSymbols.Add( "QuickImage", (short)8 );
			_tableCellSymbols.Add( "QuickList", (short)9 );
			_tableCellSymbols.Add( "QuickTable", (short)10 );
			_tableCellSymbols.Add( "Text", (short)11 );
			_tableCellSymbols.Add( "Image", (short)12 );
			_tableCellSymbols.Add( "Metafile", (short)13 );
			_tableCellSymbols.Add( "Rule", (short)14 );
			_tableCellSymbols.Add( "Gap", (short)15 );
			_tableCellSymbols.Add( "Group", (short)16 );
			_tableCellSymbols.Add( "Chain", (short)17 );
			_tableCellSymbols.Add( "Band", (short)18 );
			_tableCellSymbols.Add( "Table", (short)19 );
			_tableCellSymbols.Add( "Grid", (short)20 );
			_tableCellSymbols.Add( "Flow", (short)21 );
			_tableCellSymbols.Add( "List", (short)22 );
			_tableCellSymbols.Add( "Tree", (short)23 );
			_tableCellSymbols.Add( "Site", (short)24 );
			_tableCellSymbols.Add( "Canvas", (short)25 );
			_tableCellSymbols.Add( "Rotator", (short)26 );
			_tableCellSymbols.Add( "Container", (short)27 );
			_tableCellSymbols.Add( "Condition", (short)28 );
			_tableCellSymbols.Add( "Stretcher", (short)29 );
			_tableCellSymbols.Add( "Dummy", (short)30 );
			_tableCellSymbols.Add( "PageBreak", (short)31 );
			_tableCellSymbols.Add( "TOC", (short)32 );
			_tableCellSymbols.Add( "Index", (short)33 );

			// Initialize grid symbol table
			_gridSymbols = new Dictionary<string, short>( 15 );
			// Grid matches the grid pattern code for code; Column 9 and Row 10 have their own
			// tables below.
			_gridSymbols.Add( "Grid", (short)1 );
			_gridSymbols.Add( "Header", (short)2 );
			_gridSymbols.Add( "Footer", (short)3 );
			_gridSymbols.Add( "Divider", (short)4 );
			_gridSymbols.Add( "Borders", (short)5 );
			_gridSymbols.Add( "Margins", (short)6 );
			_gridSymbols.Add( "Paddings", (short)7 );
			_gridSymbols.Add( "Background", (short)8 );
			_gridSymbols.Add( "Column", (short)9 );
			_gridSymbols.Add( "Row", (short)10 );

			// Initialize grid header symbol table
			_gridHeaderSymbols = new Dictionary<string, short>( 5 );
			// Grid header, footer and divider use the own name 1, Margins 2, Cell 3 layout.
			_gridHeaderSymbols.Add( "Header", (short)1 );
			_gridHeaderSymbols.Add( "Margins", (short)2 );
			_gridHeaderSymbols.Add( "Cell", (short)3 );

			// Initialize grid footer symbol table
			_gridFooterSymbols = new Dictionary<string, short>( 5 );
			_gridFooterSymbols.Add( "Footer", (short)1 );
			_gridFooterSymbols.Add( "Margins", (short)2 );
			_gridFooterSymbols.Add( "Cell", (short)3 );

			// Initialize grid divider symbol table
			_gridDividerSymbols = new Dictionary<string, short>( 5 );
			_gridDividerSymbols.Add( "Divider", (short)1 );
			_gridDividerSymbols.Add( "Margins", (short)2 );
			_gridDividerSymbols.Add( "Cell", (short)3 );

			// Initialize grid column symbol table
			_gridColumnSymbols = new Dictionary<string, short>( 5 );
			// As in the grid pattern, a grid column holds Margins but no Cell.
			_gridColumnSymbols.Add( "Column", (short)1 );
			_gridColumnSymbols.Add( "Margins", (short)2 );

			// Initialize grid row symbol table
			_gridRowSymbols = new Dictionary<string, short>( 5 );
			// Grid row has Cell 3, which leads to the grid cell table.
			_gridRowSymbols.Add( "Row", (short)1 );
			_gridRowSymbols.Add( "Margins", (short)2 );
			_gridRowSymbols.Add( "Cell", (short)3 );

			// Initialize grid cell symbol table
			_gridCellSymbols = new Dictionary<string, short>( 35 );
			// Grid cell has no Margins, so every later code is one lower than in the table cell
			// table. Paddings is 4 here and 5 there, Background 5 and 6, Text 10 and 11, Index 32
			// and 33.
			_gridCellSymbols.Add( "Cell", (short)1 );
			_gridCellSymbols.Add( "Alignment", (short)2 );
			_gridCellSymbols.Add( "Borders", (short)3 );
			_gridCellSymbols.Add( "Paddings", (short)4 );
			_gridCellSymbols.Add( "Background", (short)5 );
			_gridCellSymbols.Add( "QuickText", (short)6 );
			_gridCellSymbols.Add( "QuickImage", (short)7 );
			_gridCellSymbols.Add( "QuickList", (short)8 );
			_gridCellSymbols.Add( "QuickTable", (short)9 );
			_gridCellSymbols.Add( "Text", (short)10 );
			_gridCellSymbols.Add( "Image", (short)11 );
			_gridCellSymbols.Add( "Metafile", (short)12 );
			_gridCellSymbols.Add( "Rule", (short)13 );
			_gridCellSymbols.Add( "Gap", (short)14 );
			_gridCellSymbols.Add( "Group", (short)15 );
			_gridCellSymbols.Add( "Chain", (short)16 );
			_gridCellSymbols.Add( "Band", (short)17 );
			_gridCellSymbols.Add( "Table", (short)18 );
			_gridCellSymbols.Add( "Grid", (short)19 );
			_gridCellSymbols.Add( "Flow", (short)20 );
			_gridCellSymbols.Add( "List", (short)21 );
			_gridCellSymbols.Add( "Tree", (short)22 );
			_gridCellSymbols.Add( "Site", (short)23 );
			_gridCellSymbols.Add( "Canvas", (short)24 );
			_gridCellSymbols.Add( "Rotator", (short)25 );
			_gridCellSymbols.Add( "Container", (short)26 );
			_gridCellSymbols.Add( "Condition", (short)27 );
			_gridCellSymbols.Add( "Stretcher", (short)28 );
			_gridCellSymbols.Add( "Dummy", (short)29 );
			_gridCellSymbols.Add( "PageBreak", (short)30 );
			_gridCellSymbols.Add( "TOC", (short)31 );
			_gridCellSymbols.Add( "Index", (short)32 );

			// Initialize flow symbol table
			_flowSymbols = new Dictionary<string, short>( 40 );
			// Flow has ColumnBreak 8 and RowBreak 9 after Column 7; no other table in this
			// constructor has those names. Content starts at QuickText 10 and has no Flow key
			// besides the own code 1, so List follows Grid directly as 24.
			_flowSymbols.Add( "Flow", (short)1 );
			_flowSymbols.Add( "Alignment", (short)2 );
			_flowSymbols.Add( "Borders", (short)3 );
			_flowSymbols.Add( "Margins", (short)4 );
			_flowSymbols.Add( "Paddings", (short)5 );
			_flowSymbols.Add( "Background", (short)6 );
			_flowSymbols.Add( "Column", (short)7 );
			_flowSymbols.Add( "ColumnBreak", (short)8 );
			_flowSymbols.Add( "RowBreak", (short)9 );
			_flowSymbols.Add( "QuickText", (short)10 );
			_flowSymbols.Add( "QuickImage", (short)11 );
			_flowSymbols.Add( "QuickList", (short)12 );
			_flowSymbols.Add( "QuickTable", (short)13 );
			_flowSymbols.Add( "Text", (short)14 );
			_flowSymbols.Add( "Image", (short)15 );
			_flowSymbols.Add( "Metafile", (short)16 );
			_flowSymbols.Add( "Rule", (short)17 );
			_flowSymbols.Add( "Gap", (short)18 );
			_flowSymbols.Add( "Group", (short)19 );
			_flowSymbols.Add( "Chain", (short)20 );
			_flowSymbols.Add( "Band", (short)21 );
			_flowSymbols.Add( "Table", (short)22 );
			_flowSymbols.Add( "Grid", (short)23 );
			_flowSymbols.Add( "List", (short)24 );
			_flowSymbols.Add( "Tree", (short)25 );
			_flowSymbols.Add( "Site", (short)26 );
			_flowSymbols.Add( "Canvas", (short)27 );
			_flowSymbols.Add( "Rotator", (short)28 );
			_flowSymbols.Add( "Container", (short)29 );
			_flowSymbols.Add( "Condition", (short)30 );
			_flowSymbols.Add( "Stretcher", (short)31 );
			_flowSymbols.Add( "Dummy", (short)32 );
			_flowSymbols.Add( "PageBreak", (short)33 );
			_flowSymbols.Add( "TOC", (short)34 );
			_flowSymbols.Add( "Index", (short)35 );

			// Initialize flow column symbol table
			_flowColumnSymbols = new Dictionary<string, short>( 30 );
			// Flow column keeps the flow table's codes Alignment 2 to Background 6 and holds no
			// content names.
			_flowColumnSymbols.Add( "Column", (short)1 );
			_flowColumnSymbols.Add( "Alignment", (short)2 );
			_flowColumnSymbols.Add( "Borders", (short)3 );
			_flowColumnSymbols.Add( "Margins", (short)4 );
			_flowColumnSymbols.Add( "Paddings", (short)5 );
			_flowColumnSymbols.Add( "Background", (short)6 );

			// Initialize list symbol table
			_listSymbols = new Dictionary<string, short>( 10 );
			// List adds Item 7 after the list pattern's six names, with the same codes for the
			// shared ones.
			_listSymbols.Add( "List", (short)1 );
			_listSymbols.Add( "Bullets", (short)2 );
			_listSymbols.Add( "Borders", (short)3 );
			_listSymbols.Add( "Margins", (short)4 );
			_listSymbols.Add( "Paddings", (short)5 );
			_listSymbols.Add( "Background", (short)6 );
			_listSymbols.Add( "Item", (short)7 );

			// Initialize list item symbol table
			_listItemSymbols = new Dictionary<string, short>( 30 );
			// List item has no formatting names, so QuickText is 2 and content runs to Index 28.
			// List itself has code 17 here.
			_listItemSymbols.Add( "Item", (short)1 );
			_listItemSymbols.Add( "QuickText", (short)2 );
			_listItemSymbols.Add( "QuickImage", (short)3 );
			_listItemSymbols.Add( "QuickList", (short)4 );
			_listItemSymbols.Add( "QuickTable", (short)5 );
			_listItemSymbols.Add( "Text", (short)6 );
			_listItemSymbols.Add( "Image", (short)7 );
			_listItemSymbols.Add( "Metafile", (short)8 );
			_listItemSymbols.Add( "Rule", (short)9 );
			_listItemSymbols.Add( "Gap", (short)10 );
			_listItemSymbols.Add( "Group", (short)11 );
			_listItemSymbols.Add( "Chain", (short)12 );
			_listItemSymbols.Add( "Band", (short)13 );
			_listItemSymbols.Add( "Table", (short)14 );
			_listItemSymbols.Add( "Grid", (short)15 );
			_listItemSymbols.Add( "Flow", (short)16 );
			_listItemSymbols.Add( "List", (short)17 );
			_listItemSymbols.Add( "Tree", (short)18 );
			_listItemSymbols.Add( "Site", (short)19 );
			_listItemSymbols.Add( "Canvas", (short)20 );
			_listItemSymbols.Add( "Rotator", (short)21 );
			_listItemSymbols.Add( "Container", (short)22 );
			_listItemSymbols.Add( "Condition", (short)23 );
			_listItemSymbols.Add( "Stretcher", (short)24 );
			_listItemSymbols.Add( "Dummy", (short)25 );
			_listItemSymbols.Add( "PageBreak", (short)26 );
			_listItemSymbols.Add( "TOC", (short)27 );
			_listItemSymbols.Add( "Index", (short)28 );

			// Initialize tree symbol table
			_treeSymbols = new Dictionary<string, short>( 10 );
			// Tree places Node at 2, before the box names, the reverse of the tree pattern table.
			// Borders is 3 here and 2 there.
			_treeSymbols.Add( "Tree", (short)1 );
			_treeSymbols.Add( "Node", (short)2 );
			_treeSymbols.Add( "Borders", (short)3 );
			_treeSymbols.Add( "Margins", (short)4 );
			_treeSymbols.Add( "Paddings", (short)5 );
			_treeSymbols.Add( "Background", (short)6 );

			// Initialize tree node symbol table
			_treeNodeSymbols = new Dictionary<string, short>( 10 );
			_treeNodeSymbols.Add( "Node", (short)1 );
			_treeNodeSymbols.Add( "Caption", (short)2 );
			_treeNodeSymbols.Add( "Lines", (short)3 );

			// Initialize tree caption symbol table
			_treeCaptionSymbols = new Dictionary<string, short>( 35 );
			// Codes match the table cell table name for name from Alignment 2 to Index 33; only
			// the own-name key, Caption, differs.
			_treeCaptionSymbols.Add( "Caption", (short)1 );
			_treeCaptionSymbols.Add( "Alignment", (short)2 );
			_treeCaptionSymbols.Add( "Borders", (short)3 );
			_treeCaptionSymbols.Add( "Margins", (short)4 );
			_treeCaptionSymbols.Add( "Paddings", (short)5 );
			_treeCaptionSymbols.Add( "Background", (short)6 );
			_treeCaptionSymbols.Add( "QuickText", (short)7 );
			_treeCaptionSymbols.Add( "QuickImage", (short)8 );
			_treeCaptionSymbols.Add( "QuickList", (short)9 );
			_treeCaptionSymbols.Add( "QuickTable", (short)10 );
			_treeCaptionSymbols.Add( "Text", (short)11 );
			_treeCaptionSymbols.Add( "Image", (short)12 );
			_treeCaptionSymbols.Add( "Metafile", (short)13 );
			_treeCaptionSymbols.Add( "Rule", (short)14 );
			_treeCaptionSymbols.Add( "Gap", (short)15 );
			_treeCaptionSymbols.Add( "Group", (short)16 );
			_treeCaptionSymbols.Add( "Chain", (short)17 );
			_treeCaptionSymbols.Add( "Band", (short)18 );
			_treeCaptionSymbols.Add( "Table", (short)19 );
			_treeCaptionSymbols.Add( "Grid", (short)20 );
			_treeCaptionSymbols.Add( "Flow", (short)21 );
			_treeCaptionSymbols.Add( "List", (short)22 );
			_treeCaptionSymbols.Add( "Tree", (short)23 );
			_treeCaptionSymbols.Add( "Site", (short)24 );
			_treeCaptionSymbols.Add( "Canvas", (short)25 );
			_treeCaptionSymbols.Add( "Rotator", (short)26 );
			_treeCaptionSymbols.Add( "Container", (short)27 );
			_treeCaptionSymbols.Add( "Condition", (short)28 );
			_treeCaptionSymbols.Add( "Stretcher", (short)29 );
			_treeCaptionSymbols.Add( "Dummy", (short)30 );
			_treeCaptionSymbols.Add( "PageBreak", (short)31 );
			_treeCaptionSymbols.Add( "TOC", (short)32 );
			_treeCaptionSymbols.Add( "Index", (short)33 );

			// Initialize site symbol table
			_siteSymbols = new Dictionary<string, short>( 30 );
			// Site matches the page table from Borders 2 to Tree 16. It has no Site key besides
			// its own 1, so the shape names after it sit one lower than in the page table: Label
			// 17 here and 18 there, Canvas 26 here and 27 there.
			_siteSymbols.Add( "Site", (short)1 );
			_siteSymbols.Add( "Borders", (short)2 );
			_siteSymbols.Add( "Margins", (short)3 );
			_siteSymbols.Add( "Paddings", (short)4 );
			_siteSymbols.Add( "Background", (short)5 );
			_siteSymbols.Add( "Text", (short)6 );
			_siteSymbols.Add( "Image", (short)7 );
			_siteSymbols.Add( "Metafile", (short)8 );
			_siteSymbols.Add( "Rule", (short)9 );
			_siteSymbols.Add( "Group", (short)10 );
			_siteSymbols.Add( "Band", (short)11 );
			_siteSymbols.Add( "Table", (short)12 );
			_siteSymbols.Add( "Grid", (short)13 );
			_siteSymbols.Add( "Flow", (short)14 );
			_siteSymbols.Add( "List", (short)15 );
			_siteSymbols.Add( "Tree", (short)16 );
			_siteSymbols.Add( "Label", (short)17 );
			_siteSymbols.Add( "Line", (short)18 );
			_siteSymbols.Add( "Polyline", (short)19 );
			_siteSymbols.Add( "Polygon", (short)20 );
			_siteSymbols.Add( "Rectangle", (short)21 );
			_siteSymbols.Add( "Ellipse", (short)22 );
			_siteSymbols.Add( "Arc", (short)23 );
			_siteSymbols.Add( "Pie", (short)24 );
			_siteSymbols.Add( "Path", (short)25 );
			_siteSymbols.Add( "Canvas", (short)26 );

			// Initialize label symbol table
			_labelSymbols = new Dictionary<string, short>( 5 );
			// The shape tables from Label to Pie each list their own name and the drawing names
			// they accept. Label takes Font 2 and Brush 3 but no Pen.
			_labelSymbols.Add( "Label", (short)1 );
			_labelSymbols.Add( "Font", (short)2 );
			_labelSymbols.Add( "Brush", (short)3 );

			// Initialize line symbol table
			_lineSymbols = new Dictionary<string, short>( 5 );
			// Line takes only Pen, as 2; the polyline and arc tables follow the same two-entry
			// layout.
			_lineSymbols.Add( "Line", (short)1 );
			_lineSymbols.Add( "Pen", (short)2 );

			// Initialize polyline symbol table
			_polylineSymbols = new Dictionary<string, short>( 5 );
			_polylineSymbols.Add( "Polyline", (short)1 );
			_polylineSymbols.Add( "Pen", (short)2 );

			// Initialize polygon symbol table
			_polygonSymbols = new Dictionary<string, short>( 5 );
			// Polygon, rectangle, ellipse and pie take Pen 2 and Brush 3.
			_polygonSymbols.Add( "Polygon", (short)1 );
			_polygonSymbols.Add( "Pen", (short)2 );
			_polygonSymbols.Add( "Brush", (short)3 );

			// Initialize rectangle symbol table
			_rectangleSymbols = new Dictionary<string, short>( 5 );
			_rectangleSymbols.Add( "Rectangle", (short)1 );
			_rectangleSymbols.Add( "Pen", (short)2 );
			_rectangleSymbols.Add( "Brush", (short)3 );

			// Initialize ellipse symbol table
			_ellipseSymbols = new Dictionary<string, short>( 5 );
			_ellipseSymbols.Add( "Ellipse", (short)1 );
			_ellipseSymbols.Add( "Pen", (short)2 );
			_ellipseSymbols.Add( "Brush", (short)3 );

			// Initialize arc symbol table
			_arcSymbols = new Dictionary<string, short>( 5 );
			_arcSymbols.Add( "Arc", (short)1 );
			_arcSymbols.Add( "Pen", (short)2 );

			// Initialize pie symbol table
			_pieSymbols = new Dictionary<string, short>( 5 );
			_pieSymbols.Add( "Pie", (short)1 );
			_pieSymbols.Add( "Pen", (short)2 );
			_pieSymbols.Add( "Brush", (short)3 );

			// Initialize path symbol table
			_pathSymbols = new Dictionary<string, short>( 5 );
			// Path takes Pen 2, Brush 3, then MoveTo 4, LineTo 5, CurveTo 6 and ClosePath 7. Its
			// seven entries are more than the starting capacity of 5. `Dictionary` grows as
			// needed, so the capacity argument never limits how many names a table can hold.
			_pathSymbols.Add( "Path", (short)1 );
			_pathSymbols.Add( "Pen", (short)2 );
			_pathSymbols.Add( "Brush", (short)3 );
			_pathSymbols.Add( "MoveTo", (short)4 );
			_pathSymbols.Add( "LineTo", (short)5 );
			_pathSymbols.Add( "CurveTo", (short)6 );
			_pathSymbols.Add( "ClosePath", (short)7 );

			// Initialize canvas symbol table
			_canvasSymbols = new Dictionary<string, short>( 50 );
			_canvasSymbols.Add( "Canvas", (short)1 );
			_canvasSymbols.Add( "Borders", (short)2 );
			_canvasSymbols.Add( "Margins", (short)3 );
			_canvasSymbols.Add( "Paddings", (short)4 );
			_canvasSymbols.Add( "Background", (short)5 );
			// Font, Brush and Pen are each followed by their Reset name, giving the code pairs
			// 6/7, 8/9 and 10/11.
			_canvasSymbols.Add( "Font", (short)6 );
			_canvasSymbols.Add( "ResetFont", (short)7 );
			_canvasSymbols.Add( "Brush", (short)8 );
			_canvasSymbols.Add( "ResetBrush", (short)9 );
			_canvasSymbols.Add( "Pen", (short)10 );
			_canvasSymbols.Add( "ResetPen", (short)11 );
			_canvasSymbols.Add( "TextPosition", (short)12 );
			_canvasSymbols.Add( "CharSpacing", (short)13 );
			_canvasSymbols.Add( "AlternateFill", (short)14 );
			// Save and restore names come in pairs: SaveClip 15 with RestoreClip 16, and SaveState
			// 17 with RestoreState 18.
			_canvasSymbols.Add( "SaveClip", (short)15 );
			_canvasSymbols.Add( "RestoreClip", (short)16 );
			_canvasSymbols.Add( "SaveState", (short)17 );
			_canvasSymbols.Add( "RestoreState", (short)18 );
			_canvasSymbols.Add( "Transform", (short)19 );
			// The hyperlink names run from StartHyperlink 20 to HyperlinkArea 24. Further down,
			// StartShape 40 and EndShape 45 surround MoveTo to ClosePath at 41 to 44.
			_canvasSymbols.Add( "StartHyperlink", (short)20 );
			_canvasSymbols.Add( "PauseHyperlink", (short)21 );
			_canvasSymbols.Add( "ResumeHyperlink", (short)22 );
			_canvasSymbols.Add( "EndHyperlink", (short)23 );
			_canvasSymbols.Add( "HyperlinkArea", (short)24 );
			_canvasSymbols.Add( "String", (short)25 );
			_canvasSymbols.Add( "Spacing", (short)26 );
			_canvasSymbols.Add( "Rectangle", (short)27 );
			_canvasSymbols.Add( "RoundRect", (short)28 );
			_canvasSymbols.Add( "Line", (short)29 );
			_canvasSymbols.Add( "Lines", (short)30 );
			_canvasSymbols.Add( "Polygon", (short)31 );
			_canvasSymbols.Add( "Ellipse", (short)32 );
			_canvasSymbols.Add( "Arc", (short)33 );
			_canvasSymbols.Add( "Pie", (short)34 );
			_canvasSymbols.Add( "Chord", (short)35 );
			_canvasSymbols.Add( "Curve", (short)36 );
			_canvasSymbols.Add( "ClosedCurve", (short)37 );
			_canvasSymbols.Add( "Bezier", (short)38 );
			_canvasSymbols.Add( "Beziers", (short)39 );
			_canvasSymbols.Add( "StartShape", (short)40 );
			_canvasSymbols.Add( "MoveTo", (short)41 );
			_canvasSymbols.Add( "LineTo", (short)42 );
			_canvasSymbols.Add( "CurveTo", (short)43 );
			_canvasSymbols.Add( "ClosePath", (short)44 );
			_canvasSymbols.Add( "EndShape", (short)45 );
			_canvasSymbols.Add( "Image", (short)46 );

			// Initialize rotator symbol table
			_rotatorSymbols = new Dictionary<string, short>( 30 );
			// Rotator has no Group, Chain, Dummy, PageBreak, TOC or Index entries, so Band 16
			// comes right after Gap 15 and the content ends at Stretcher 26.
			_rotatorSymbols.Add( "Rotator", (short)1 );
			_rotatorSymbols.Add( "Alignment", (short)2 );
			_rotatorSymbols.Add( "Borders", (short)3 );
			_rotatorSymbols.Add( "Margins", (short)4 );
			_rotatorSymbols.Add( "Paddings", (short)5 );
			_rotatorSymbols.Add( "Background", (short)6 );
			_rotatorSymbols.Add( "QuickText", (short)7 );
			_rotatorSymbols.Add( "QuickImage", (short)8 );
			_rotatorSymbols.Add( "QuickList", (short)9 );
			_rotatorSymbols.Add( "QuickTable", (short)10 );
			_rotatorSymbols.Add( "Text", (short)11 );
			_rotatorSymbols.Add( "Image", (short)12 );
			_rotatorSymbols.Add( "Metafile", (short)13 );
			_rotatorSymbols.Add( "Rule", (short)14 );
			_rotatorSymbols.Add( "Gap", (short)15 );
			_rotatorSymbols.Add( "Band", (short)16 );
			_rotatorSymbols.Add( "Table", (short)17 );
			_rotatorSymbols.Add( "Grid", (short)18 );
			_rotatorSymbols.Add( "Flow", (short)19 );
			_rotatorSymbols.Add( "List", (short)20 );
			_rotatorSymbols.Add( "Tree", (short)21 );
			_rotatorSymbols.Add( "Site", (short)22 );
			_rotatorSymbols.Add( "Canvas", (short)23 );
			_rotatorSymbols.Add( "Container", (short)24 );
			_rotatorSymbols.Add( "Condition", (short)25 );
			_rotatorSymbols.Add( "Stretcher", (short)26 );

			// Initialize container symbol table
			_containerSymbols = new Dictionary<string, short>( 35 );
			// Container runs from Text 11 to Index 31, with Rotator at 26. It goes straight from
			// Stretcher 28 to PageBreak 29 with no Dummy entry; in the group table Dummy is 29.
			_containerSymbols.Add( "Container", (short)1 );
			_containerSymbols.Add( "Alignment", (short)2 );
			_containerSymbols.Add( "Borders", (short)3 );
			_containerSymbols.Add( "Margins", (short)4 );
			_containerSymbols.Add( "Paddings", (short)5 );
			_containerSymbols.Add( "Background", (short)6 );
			_containerSymbols.Add( "QuickText", (short)7 );
			_containerSymbols.Add( "QuickImage", (short)8 );
			_containerSymbols.Add( "QuickList", (short)9 );
			_containerSymbols.Add( "QuickTable", (short)10 );
			_containerSymbols.Add( "Text", (short)11 );
			_containerSymbols.Add( "Image", (short)12 );
			_containerSymbols.Add( "Metafile", (short)13 );
			_containerSymbols.Add( "Rule", (short)14 );
			_containerSymbols.Add( "Gap", (short)15 );
			_containerSymbols.Add( "Group", (short)16 );
			_containerSymbols.Add( "Chain", (short)17 );
			_containerSymbols.Add( "Band", (short)18 );
			_containerSymbols.Add( "Table", (short)19 );
			_containerSymbols.Add( "Grid", (short)20 );
			_containerSymbols.Add( "Flow", (short)21 );
			_containerSymbols.Add( "List", (short)22 );
			_containerSymbols.Add( "Tree", (short)23 );
			_containerSymbols.Add( "Site", (short)24 );
			_containerSymbols.Add( "Canvas", (short)25 );
			_containerSymbols.Add( "Rotator", (short)26 );
			_containerSymbols.Add( "Condition", (short)27 );
			_containerSymbols.Add( "Stretcher", (short)28 );
			_containerSymbols.Add( "PageBreak", (short)29 );
			_containerSymbols.Add( "TOC", (short)30 );
			_containerSymbols.Add( "Index", (short)31 );

			// Initialize condition symbol table
			_conditionSymbols = new Dictionary<string, short>( 30 );
			// Condition has no formatting names, so QuickText is 2. It includes Rotator 21 and
			// Container 22 but no Dummy, and ends with Index 26.
			_conditionSymbols.Add( "Condition", (short)1 );
			_conditionSymbols.Add( "QuickText", (short)2 );
			_conditionSymbols.Add( "QuickImage", (short)3 );
			_conditionSymbols.Add( "QuickList", (short)4 );
			_conditionSymbols.Add( "QuickTable", (short)5 );
			_conditionSymbols.Add( "Text", (short)6 );
			_conditionSymbols.Add( "Image", (short)7 );
			_conditionSymbols.Add( "Metafile", (short)8 );
			_conditionSymbols.Add( "Rule", (short)9 );
			_conditionSymbols.Add( "Gap", (short)10 );
			_conditionSymbols.Add( "Group", (short)11 );
			_conditionSymbols.Add( "Chain", (short)12 );
			_conditionSymbols.Add( "Band", (short)13 );
			_conditionSymbols.Add( "Table", (short)14 );
			_conditionSymbols.Add( "Grid", (short)15 );
			_conditionSymbols.Add( "Flow", (short)16 );
			_conditionSymbols.Add( "List", (short)17 );
			_conditionSymbols.Add( "Tree", (short)18 );
			_conditionSymbols.Add( "Site", (short)19 );
			_conditionSymbols.Add( "Canvas", (short)20 );
			_conditionSymbols.Add( "Rotator", (short)21 );
			_conditionSymbols.Add( "Container", (short)22 );
			_conditionSymbols.Add( "Stretcher", (short)23 );
			_conditionSymbols.Add( "PageBreak", (short)24 );
			_conditionSymbols.Add( "TOC", (short)25 );
			_conditionSymbols.Add( "Index", (short)26 );

			// Initialize toc symbol table
			_tocSymbols = new Dictionary<string, short>( 5 );
			// TOC holds Level 2, and the TOC level table below holds only Indents 2.
			_tocSymbols.Add( "TOC", (short)1 );
			_tocSymbols.Add( "Level", (short)2 );

			// Initialize toc level symbol table
			_tocLevelSymbols = new Dictionary<string, short>( 5 );
			_tocLevelSymbols.Add( "Level", (short)1 );
			_tocLevelSymbols.Add( "Indents", (short)2 );

			// Initialize index symbol table
			_indexSymbols = new Dictionary<string, short>( 5 );
			// Index puts Alphabet 2 before Level 3. The index alphabet and index level tables
			// below each hold only Indents 2.
			_indexSymbols.Add( "Index", (short)1 );
			_indexSymbols.Add( "Alphabet", (short)2 );
			_indexSymbols.Add( "Level", (short)3 );

			// Initialize index alphabet symbol table
			_indexAlphabetSymbols = new Dictionary<string, short>( 5 );
			_indexAlphabetSymbols.Add( "Alphabet", (short)1 );
			_indexAlphabetSymbols.Add( "Indents", (short)2 );

			// Initialize index level symbol table
			_indexLevelSymbols = new Dictionary<string, short>( 5 );
			_indexLevelSymbols.Add( "Level", (short)1 );
			_indexLevelSymbols.Add( "Indents", (short)2 );

			// Initialize borders symbol table
			_bordersSymbols = new Dictionary<string, short>( 10 );
			// Borders and PageBorders both map to 1, so an ordinary Borders element and a
			// section's PageBorders element get the same code here. PageBorders is 4 in the
			// section table, so its code depends on which table is consulted. The other names run
			// from Horizontal 2 to Corners 8.
			_bordersSymbols.Add( "Borders", (short)1 );
			_bordersSymbols.Add( "PageBorders", (short)1 );
			_bordersSymbols.Add( "Horizontal", (short)2 );
			_bordersSymbols.Add( "Vertical", (short)3 );
			_bordersSymbols.Add( "Left", (short)4 );
			_bordersSymbols.Add( "Right", (short)5 );
			_bordersSymbols.Add( "Top", (short)6 );
			_bordersSymbols.Add( "Bottom", (short)7 );
			_bordersSymbols.Add( "Corners", (short)8 );

			// Initialize corners symbol table
			_cornersSymbols = new Dictionary<string, short>( 10 );
			// Corners lists TopLeft 2, TopRight 3, BottomLeft 4 and BottomRight 5. Corners is 8 in
			// the borders table and 1 here. This is the last table built, so once this `Add`
			// returns every table assigned in this constructor is complete.
			_cornersSymbols.Add( "Corners", (short)1 );
			_cornersSymbols.Add( "TopLeft", (short)2 );
			_cornersSymbols.Add( "TopRight", (short)3 );
			_cornersSymbols.Add( "BottomLeft", (short)4 );
			_cornersSymbols.Add( "BottomRight", (short)5 );
		}
	}
}
