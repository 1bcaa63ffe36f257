/*
 * Reads report XML into grid objects and grid patterns, and also section footers and fragments.
 * Every loader reads its element's attributes first. If the element is not self-closing, it walks
 * child nodes with Next(), maps each node name to a short symbol through that element's own lookup
 * table, and dispatches on the symbol; an end tag mapped to symbol 1 stops the walk. Box
 * properties are gathered into a PropertyCollection in three steps: shorthand attributes, then the
 * prefixed overload, then child elements. Only non-null results are assigned at the end.
 * LoadGridPattern stores patterns in _gridPatterns by Id, and LoadGrid looks them up by its
 * Pattern attribute.
 */
#region Using directives

using System;
using System.Xml;

using Infragistics.Documents.Reports.Report.Section;

using GridPattern = Infragistics.Documents.Reports.Report.Grid.GridPattern;
using GridRowPattern = Infragistics.Documents.Reports.Report.Grid.GridRowPattern;
using GridCellPattern = Infragistics.Documents.Reports.Report.Grid.GridCellPattern;
using GridHeaderPattern = Infragistics.Documents.Reports.Report.Grid.GridHeaderPattern;
using GridFooterPattern = Infragistics.Documents.Reports.Report.Grid.GridFooterPattern;
using GridColumnPattern = Infragistics.Documents.Reports.Report.Grid.GridColumnPattern;
using GridDividerPattern = Infragistics.Documents.Reports.Report.Grid.GridDividerPattern;

using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;

#endregion Using directives

namespace Infragistics.Documents.Reports.Report.IO.XML
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	/// This isn't a public class. Please, don't use it to load reports.
	internal partial class Reader
	{
		/// <summary>
		/// Fills an existing section footer from the current element. Positioned items are created
		/// at the element's Left, Top and Angle, with each attribute defaulting to 0, and are then
		/// passed to their own loader. Shapes go into the footer's Shapes collection with no
		/// position arguments.
		/// </summary>
		private void LoadFooter( ISectionFooter footer)
		{
			// Height falls back to 0 rather than to the footer's current height. Repeat, by
			// contrast, keeps its current value when the attribute is absent.
			footer.Height = GetAttribute( "Height", 0f);
			footer.Repeat = GetAttribute( "Repeat", footer.Repeat);

			// A self-closing element produces no end tag in XmlReader. Without this return, the
			// loop below would never see symbol 1 and would go on consuming the sibling elements
			// that follow.
			if ( _reader.IsEmptyElement)
				return;
			// Nodes whose names are not in _footerSymbols are skipped entirely. The loop also ends
			// when Next() reports no more nodes.
			while ( Next())
				if ( _footerSymbols.ContainsKey( _reader.Name))
				{
					// The symbol is looked up once and then used for both start and end tags. A
					// start tag dispatches to a loader, while an end tag is only checked for
					// symbol 1.
					short symbol = _footerSymbols[ _reader.Name];
					switch ( _reader.NodeType)
					{
						case XmlNodeType.Element:
							switch ( symbol)
							{
								case 2:
									// The Left, Top and Angle attributes are read before the
									// nested loader runs, so they come from this child element,
									// while the reader is still positioned on it.
									LoadText( footer.AddText( GetAttribute( "Left", 0f), GetAttribute( "Top", 0f), GetAttribute( "Angle", 0f)));
									break;
								case 3:
									// The image is built from three attributes of the element:
									// Source, plus a converter and a compressor, each of which is
									// parsed from its split attribute text before GetImage
									// combines them.
									string imSource = GetAttribute( "Source");
									ImageConverter imConverter = LoadImageConverter( Converter.Split( GetAttribute( "Converter")));
									ImageCompressor imCompressor = LoadImageCompressor( Converter.Split( GetAttribute( "Compressor")));
									Image im = GetImage( imSource, imConverter, imCompressor);
									LoadImage( footer.AddImage( im, GetAttribute( "Left", 0f), GetAttribute( "Top", 0f), GetAttribute( "Angle", 0f)));
									break;
								case 4:
									LoadMetafile( footer.AddMetafile( GetMetafile( GetAttribute( "Source")), GetAttribute( "Left", 0f), GetAttribute( "Top", 0f), GetAttribute( "Angle", 0f)));
									break;
								case 5:
									LoadRule( footer.AddRule( GetAttribute( "Left", 0f), GetAttribute( "Top", 0f), GetAttribute( "Angle", 0f)));
									break;
								case 6:
									LoadGroup( footer.AddGroup( GetAttribute( "Left", 0f), GetAttribute( "Top", 0f), GetAttribute( "Angle", 0f)));
									break;
								case 7:
									LoadBand( footer.AddBand( GetAttribute( "Left", 0f), GetAttribute( "Top", 0f), GetAttribute( "Angle", 0f)));
									break;
								case 8:
									LoadTable( footer.AddTable( GetAttribute( "Left", 0f), GetAttribute( "Top", 0f), GetAttribute( "Angle", 0f)));
									break;
								case 9:
									LoadGrid( footer.AddGrid( GetAttribute( "Left", 0f), GetAttribute( "Top", 0f), GetAttribute( "Angle", 0f)));
									break;
								case 10:
									LoadFlow( footer.AddFlow( GetAttribute( "Left", 0f), GetAttribute( "Top", 0f), GetAttribute( "Angle", 0f)));
									break;
								case 11:
									LoadList( footer.AddList( GetAttribute( "Left", 0f), GetAttribute( "Top", 0f), GetAttribute( "Angle", 0f)));
									break;
								case 12:
									LoadTree( footer.AddTree( GetAttribute( "Left", 0f), GetAttribute( "Top", 0f), GetAttribute( "Angle", 0f)));
									break;
								case 13:
									LoadSite( footer.AddSite( GetAttribute( "Left", 0f), GetAttribute( "Top", 0f), GetAttribute( "Angle", 0f)));
									break;
								case 14:
									// Shapes take no coordinates here. Their own loaders read
									// whatever geometry they need from the element.
									LoadLabel( footer.Shapes.AddLabel());
									break;
								case 15:
									LoadLine( footer.Shapes.AddLine());
									break;
								case 16:
									LoadPolyline( footer.Shapes.AddPolyline());
									break;
								case 17:
									LoadPolygon( footer.Shapes.AddPolygon());
									break;
								case 18:
									LoadRectangle( footer.Shapes.AddRectangle());
									break;
								case 19:
									LoadEllipse( footer.Shapes.AddEllipse());
									break;
								case 20:
									LoadArc( footer.Shapes.AddArc());
									break;
								case 21:
									LoadPie( footer.Shapes.AddPie());
									break;
								case 22:
									LoadPath( footer.Shapes.AddPath());
									break;
								case 23:
									LoadCanvas( footer.AddCanvas( GetAttribute( "Left", 0f), GetAttribute( "Top", 0f), GetAttribute( "Angle", 0f)));
									break;
							}
							break;
						case XmlNodeType.EndElement:
							// End tags with any other mapped symbol are ignored. Nested elements
							// that share a name table entry therefore do not end the footer early.
							if ( symbol == 1)
								return;
							break;
					}
				}
		}


		/// <summary>
		/// Reads a fragment's resource sections and body in document order. Each section type may
		/// appear and be loaded any number of times, because each start tag simply calls its loader
		/// again.
		/// </summary>
		private void LoadFragment()
		{
			// Same self-closing guard as in LoadFooter: an empty fragment has no end tag to stop
			// on.
			if ( _reader.IsEmptyElement)
				return;
			while ( Next())
				if ( _fragmentSymbols.ContainsKey( _reader.Name))
				{
					short symbol = _fragmentSymbols[ _reader.Name];
					switch ( _reader.NodeType)
					{
						case XmlNodeType.Element:
							switch ( symbol)
							{
								case 2:
									// you may have more than one Resources tags
									LoadResources();
									break;
								case 3:
									LoadColors();
									break;
								case 4:
									LoadPens();
									break;
								case 5:
									LoadBrushes();
									break;
								case 6:
									LoadFonts();
									break;
								case 7:
									LoadStyles();
									break;
								case 8:
									LoadPatterns();
									break;
								case 9:
									LoadBody();
									break;
							}
							break;
						case XmlNodeType.EndElement:
							if ( symbol == 1)
								return;
							break;
					}
				}
		}


		/// <summary>
		/// A gap carries only a height. The current height is passed in, presumably so LoadHeight
		/// can fall back to it when no value is given.
		/// </summary>
		private void LoadGap( IGap gap)
		{
			gap.Height = LoadHeight( gap.Height);
		}


		/// <summary>
		/// Builds a grid in three stages. First a named pattern is applied, then the element's own
		/// attributes and children override it, and finally the collected box properties are
		/// assigned. Header, footer and divider are loaded into the grid's existing objects, while
		/// every Column and Row child appends a new one in document order.
		/// </summary>
		private void LoadGrid( Grid.IGrid grid)
		{
			// The pattern is applied before any other attribute is read, so explicit attributes on
			// the grid element take precedence over the pattern's values.
			string pattern = GetAttribute( "Pattern");

			// A missing or unknown pattern name is silently ignored. The pattern's element must
			// already have been fully read by LoadGridPattern for this lookup to find it.
			if ( pattern != null)
				if ( _gridPatterns.ContainsKey( pattern))
					grid.ApplyPattern( _gridPatterns[ pattern]);

			grid.Width = LoadWidth( grid.Width);
			grid.Height = LoadHeight( grid.Height);

			// When these attributes are absent, the grid keeps whatever value it already holds,
			// including any value ApplyPattern may have set.
			grid.KeepSolid = GetAttribute( "KeepSolid", grid.KeepSolid);
			grid.Stretch = GetAttribute( "Stretch", grid.Stretch);

			PropertyCollection properties = new PropertyCollection();

			// Only Borders is reset immediately on the value "Default". For Margins, Paddings and
			// Background, "Default" just skips shorthand parsing. Even after the reset, later
			// child elements can still add border values that replace it when the properties are
			// applied at the end.
			if ( ContainsAttribute( "Borders", "Default"))
				grid.Borders = new Borders();
			else
				LoadBorders( "Borders", properties, Converter.Split( GetAttribute( "Borders")));
			if ( !ContainsAttribute( "Margins", "Default"))
				LoadMargins( "Margins", properties, Converter.Split( GetAttribute( "Margins")));
			if ( !ContainsAttribute( "Paddings", "Default"))
				LoadPaddings( "Paddings", properties, Converter.Split( GetAttribute( "Paddings")));
			if ( !ContainsAttribute( "Background", "Default"))
				LoadBackground( "Background", properties, Converter.Split( GetAttribute( "Background")));

			// This overload fills the same collection. Here it is given the property name while
			// the reader sits on the grid element; inside the child loop below it gets an empty
			// string while the reader sits on the child element.
			LoadBorders( "Borders", "Borders", properties);
			LoadMargins( "Margins", "Margins", properties);
			LoadPaddings( "Paddings", "Paddings", properties);
			LoadBackground( "Background", "Background", properties);

			// The same self-closing guard as elsewhere: without it, an empty grid element would
			// read past its own end.
			if ( !_reader.IsEmptyElement)
			{
				bool loading = true;
				while ( loading)
				{
					// If the stream ends before the grid's end tag, the method returns here. The
					// borders, margins, paddings and background collected so far are then never
					// assigned.
					if ( !Next())
						return;
					if ( _gridSymbols.ContainsKey( _reader.Name))
					{
						short symbol = _gridSymbols[ _reader.Name];
						switch ( _reader.NodeType)
						{
							case XmlNodeType.Element:
								switch ( symbol)
								{
									case 2:
										LoadGridHeader( grid.Header);
										break;
									case 3:
										LoadGridFooter( grid.Footer);
										break;
									case 4:
										LoadGridDivider( grid.Divider);
										break;
									case 5:
										// A Borders child element adds to the collection that was
										// started from the attributes, so values from both sources
										// end up merged into a single Borders result.
										LoadBorders( "Borders", "", properties);
										break;
									case 6:
										LoadMargins( "Margins", "", properties);
										break;
									case 7:
										LoadPaddings( "Paddings", "", properties);
										break;
									case 8:
										LoadBackground( "Background", "", properties);
										break;
									case 9:
										// Each Column child appends a new column, so the column
										// order follows the XML order. Rows at case 10 are handled
										// the same way.
										LoadGridColumn( grid.AddColumn());
										break;
									case 10:
										LoadGridRow( grid.AddRow());
										break;
								}
								break;
							case XmlNodeType.EndElement:
								if ( symbol == 1)
									loading = false;
								break;
						}
					}
				}
			}

			// The Get* helpers turn the collected entries into objects. A null result is skipped,
			// leaving the grid's current value in place, whether that came from a pattern, from a
			// default, or from the "Default" reset above.
			Borders	borders = GetBorders( "Borders", properties);
			Margins margins = GetMargins( "Margins", properties);
			Paddings paddings = GetPaddings( "Paddings", properties);
			Background background = GetBackground( "Background", properties);

			if ( borders != null)
				grid.Borders = borders;
			if ( margins != null)
				grid.Margins = margins;
			if ( paddings != null)
				grid.Paddings = paddings;
			if ( background != null)
				grid.Background = background;
		}


		/// <summary>
		/// Fills a grid cell: its spans, its height, its box properties and any number of content
		/// items. Unlike the grid, a cell has alignment but no margins, and alignment is always
		/// parsed because it has no "Default" check.
		/// </summary>
		private void LoadGridCell( Grid.IGridCell cell)
		{
			// Spans keep the cell's current values when the attributes are absent. For example, a
			// cell with no ColSpan attribute stays at whatever span AddCell or AddRow gave it.
			cell.ColSpan = GetAttribute( "ColSpan", cell.ColSpan);
			cell.RowSpan = GetAttribute( "RowSpan", cell.RowSpan);

			cell.Height = LoadHeight( cell.Height);

			PropertyCollection properties = new PropertyCollection();

			// The alignment shorthand is parsed unconditionally, unlike Borders, Paddings and
			// Background, which skip parsing when their attribute equals "Default".
			LoadAlignment( "Alignment", properties, Converter.Split( GetAttribute( "Alignment")));
			LoadAlignment( "Alignment", "Alignment", properties);

			if ( !ContainsAttribute( "Borders", "Default"))
				LoadBorders( "Borders", properties, Converter.Split( GetAttribute( "Borders")));
			if ( !ContainsAttribute( "Paddings", "Default"))
				LoadPaddings( "Paddings", properties, Converter.Split( GetAttribute( "Paddings")));
			if ( !ContainsAttribute( "Background", "Default"))
				LoadBackground( "Background", properties, Converter.Split( GetAttribute( "Background")));

			LoadBorders( "Borders", "Borders", properties);
			LoadPaddings( "Paddings", "Paddings", properties);
			LoadBackground( "Background", "Background", properties);

			if ( !_reader.IsEmptyElement)
			{
				bool loading = true;
				while ( loading)
				{
					// Reaching the end of the stream here returns without assigning the alignment,
					// borders, paddings or background collected for this cell.
					if ( !Next())
						return;
					if ( _gridCellSymbols.ContainsKey( _reader.Name))
					{
						short symbol = _gridCellSymbols[ _reader.Name];
						switch ( _reader.NodeType)
						{
							case XmlNodeType.Element:
								switch ( symbol)
								{
									case 2:
										LoadAlignment( "Alignment", "", properties);
										break;
									case 3:
										LoadBorders( "Borders", "", properties);
										break;
									case 4:
										LoadPaddings( "Paddings", "", properties);
										break;
									case 5:
										LoadBackground( "Background", "", properties);
										break;
									case 6:
										// The text of a quick text item comes from its Content
										// attribute. Its formatting is then read by LoadQuickText.
										LoadQuickText( cell.AddQuickText( GetAttribute( "Content")));
										break;
									case 7:
										// Cases 7 and 11 build an image the same way, from Source,
										// Converter and Compressor. Case 7 adds it as a quick
										// image and case 11 as a full image item.
										string imSource = GetAttribute( "Source");
										ImageConverter imConverter = LoadImageConverter( Converter.Split( GetAttribute( "Converter")));
										ImageCompressor imCompressor = LoadImageCompressor( Converter.Split( GetAttribute( "Compressor")));
										Image im = GetImage( imSource, imConverter, imCompressor);
										LoadQuickImage( cell.AddQuickImage( im));
										break;
									case 8:
										LoadQuickList( cell.AddQuickList());
										break;
									case 9:
										LoadQuickTable( cell.AddQuickTable());
										break;
									case 10:
										LoadText( cell.AddText());
										break;
									case 11:
										string source = GetAttribute( "Source");
										ImageConverter converter = LoadImageConverter( Converter.Split( GetAttribute( "Converter")));
										ImageCompressor compressor = LoadImageCompressor( Converter.Split( GetAttribute( "Compressor")));
										Image image = GetImage( source, converter, compressor);
										LoadImage( cell.AddImage( image));
										break;
									case 12:
										LoadMetafile( cell.AddMetafile( GetMetafile( GetAttribute( "Source"))));
										break;
									case 13:
										LoadRule( cell.AddRule());
										break;
									case 14:
										LoadGap( cell.AddGap());
										break;
									case 15:
										LoadGroup( cell.AddGroup());
										break;
									case 16:
										LoadChain( cell.AddChain());
										break;
									case 17:
										LoadBand( cell.AddBand());
										break;
									case 18:
										LoadTable( cell.AddTable());
										break;
									case 19:
										LoadGrid( cell.AddGrid());
										break;
									case 20:
										LoadFlow( cell.AddFlow());
										break;
									case 21:
										LoadList( cell.AddList());
										break;
									case 22:
										LoadTree( cell.AddTree());
										break;
									case 23:
										LoadSite( cell.AddSite());
										break;
									case 24:
										LoadCanvas( cell.AddCanvas());
										break;
									case 25:
										LoadRotator( cell.AddRotator());
										break;
									case 26:
										// The container is created with the name given in the
										// element's Name attribute, and LoadContainer then fills
										// it.
										LoadContainer( cell.AddContainer( GetAttribute( "Name")));
										break;
									case 27:
										// _containers is indexed directly with the Container
										// attribute, so the named container must already be
										// registered there before this condition element is read.
										// Fit defaults to false when the attribute is absent.
										LoadCondition( cell.AddCondition( _containers[ GetAttribute( "Container")], GetAttribute( "Fit", false)));
										break;
									case 28:
										LoadStretcher( cell.AddStretcher());
										break;
									case 29:
										// Dummy items and page breaks have no loader, so none of
										// their attributes or children are read here.
										cell.AddDummy();
										break;
									case 30:
										cell.AddPageBreak();
										break;
									case 31:
										LoadTOC( cell.AddTOC());
										break;
									case 32:
										LoadIndex( cell.AddIndex());
										break;
								}
								break;
							case XmlNodeType.EndElement:
								if ( symbol == 1)
									loading = false;
								break;
						}
					}
				}
			}

			// Alignment is applied only when something produced a value. For example, a cell with
			// no Alignment attribute and no Alignment child keeps its existing alignment.
			ContentAlignment cAlignment = GetContentAlignment( "Alignment", properties);
			Borders	borders = GetBorders( "Borders", properties);
			Paddings paddings = GetPaddings( "Paddings", properties);
			Background background = GetBackground( "Background", properties);

			if ( cAlignment != null)
				cell.Alignment = cAlignment;
			if ( borders != null)
				cell.Borders = borders;
			if ( paddings != null)
				cell.Paddings = paddings;
			if ( background != null)
				cell.Background = background;
		}


		/// <summary>
		/// The pattern version of LoadGridCell. Every shorthand attribute is parsed, because
		/// patterns have no "Default" check, and only box properties are read, with no spans,
		/// height or content. The non-null results are then assigned to the pattern's cell object.
		/// </summary>
		private void LoadGridCellPattern( GridCellPattern cell)
		{
			PropertyCollection properties = new PropertyCollection();

			LoadAlignment( "Alignment", properties, Converter.Split( GetAttribute( "Alignment")));
			LoadAlignment( "Alignment", "Alignment", properties);

			LoadBorders( "Borders", properties, Converter.Split( GetAttribute( "Borders")));
			LoadBorders( "Borders", "Borders", properties);

			LoadPaddings( "Paddings", properties, Converter.Split( GetAttribute( "Paddings")));
			LoadPaddings( "Paddings", "Paddings", properties);

			LoadBackground( "Background", properties, Converter.Split( GetAttribute( "Background")));
			LoadBackground( "Background", "Background", properties);

			// The same self-closing guard as elsewhere; an empty pattern cell just applies
			// whatever its attributes produced.
			if ( !_reader.IsEmptyElement)
			{
				bool loading = true;
				while ( loading)
				{
					if ( !Next())
						return;
					if ( _gridCellPatternSymbols.ContainsKey( _reader.Name))
					{
						short symbol = _gridCellPatternSymbols[ _reader.Name];
						switch ( _reader.NodeType)
						{
							case XmlNodeType.Element:
								switch ( symbol)
								{
									case 2:
										LoadAlignment( "Alignment", "", properties);
										break;
									case 3:
										LoadBorders( "Borders", "", properties);
										break;
									case 4:
										LoadPaddings( "Paddings", "", properties);
										break;
									case 5:
										LoadBackground( "Background", "", properties);
										break;
								}
								break;
							case XmlNodeType.EndElement:
								if ( symbol == 1)
									loading = false;
								break;
						}
					}
				}
			}

			ContentAlignment cAlignment = GetContentAlignment( "Alignment", properties);
			Borders	borders = GetBorders( "Borders", properties);
			Paddings paddings = GetPaddings( "Paddings", properties);
			Background background = GetBackground( "Background", properties);

			if ( cAlignment != null)
				cell.Alignment = cAlignment;
			if ( borders != null)
				cell.Borders = borders;
			if ( paddings != null)
				cell.Paddings = paddings;
			if ( background != null)
				cell.Background = background;
		}


		/// <summary>
		/// Reads a column's width and horizontal margins, the only properties a column takes here.
		/// </summary>
		private void LoadGridColumn( Grid.IGridColumn column)
		{
			column.Width = LoadWidth( column.Width);

			PropertyCollection properties = new PropertyCollection();

			// "Default" only skips shorthand parsing here. Unlike the divider, header and footer,
			// the column's margins are not reset.
			if ( !ContainsAttribute( "Margins", "Default"))
				LoadHorizontalMargins( "Margins", properties, Converter.Split( GetAttribute( "Margins")));

			LoadHorizontalMargins( "Margins", "Margins", properties);

			if ( !_reader.IsEmptyElement)
			{
				bool loading = true;
				while ( loading)
				{
					if ( !Next())
						return;
					if ( _gridColumnSymbols.ContainsKey( _reader.Name))
					{
						short symbol = _gridColumnSymbols[ _reader.Name];
						switch ( _reader.NodeType)
						{
							case XmlNodeType.Element:
								switch ( symbol)
								{
									case 2:
										LoadHorizontalMargins( "Margins", "", properties);
										break;
								}
								break;
							case XmlNodeType.EndElement:
								if ( symbol == 1)
									loading = false;
								break;
						}
					}
				}
			}

			// The margins are assigned only when the collection yielded a value. Otherwise the
			// column keeps its current margins.
			HorizontalMargins margins = GetHorizontalMargins( "Margins", properties);

			if ( margins != null)
				column.Margins = margins;
		}


		/// <summary>
		/// The pattern version of LoadGridColumn. Its horizontal margins are always parsed from the
		/// shorthand attribute and then from child elements.
		/// </summary>
		private void LoadGridColumnPattern( GridColumnPattern column)
		{
			PropertyCollection properties = new PropertyCollection();

			LoadHorizontalMargins( "Margins", properties, Converter.Split( GetAttribute( "Margins")));
			LoadHorizontalMargins( "Margins", "Margins", properties);

			if ( !_reader.IsEmptyElement)
			{
				bool loading = true;
				while ( loading)
				{
					if ( !Next())
						return;
					if ( _gridColumnPatternSymbols.ContainsKey( _reader.Name))
					{
						short symbol = _gridColumnPatternSymbols[ _reader.Name];
						switch ( _reader.NodeType)
						{
							case XmlNodeType.Element:
								switch ( symbol)
								{
									case 2:
										LoadHorizontalMargins( "Margins", "", properties);
										break;
								}
								break;
							case XmlNodeType.EndElement:
								if ( symbol == 1)
									loading = false;
								break;
						}
					}
				}
			}

			// Assigns the pattern column's margins only when something was collected.
			HorizontalMargins margins = GetHorizontalMargins( "Margins", properties);

			if ( margins != null)
				column.Margins = margins;
		}


		/// <summary>
		/// Reads a divider's Inner flag, height and vertical margins, and appends a cell for each
		/// Cell child in document order.
		/// </summary>
		private void LoadGridDivider( Grid.IGridDivider divider)
		{
			// Inner keeps its current value when absent. The pattern version uses false instead.
			divider.Inner = GetAttribute( "Inner", divider.Inner);
			divider.Height = LoadHeight( divider.Height);

			PropertyCollection properties = new PropertyCollection();

			// "Default" replaces the margins with a fresh VerticalMargins right away. Child
			// Margins elements can still override them at the end.
			if ( ContainsAttribute( "Margins", "Default"))
				divider.Margins = new VerticalMargins();
			else
				LoadVerticalMargins( "Margins", properties, Converter.Split( GetAttribute( "Margins")));

			LoadVerticalMargins( "Margins", "Margins", properties);

			if ( !_reader.IsEmptyElement)
			{
				bool loading = true;
				while ( loading)
				{
					if ( !Next())
						return;
					if ( _gridDividerSymbols.ContainsKey( _reader.Name))
					{
						short symbol = _gridDividerSymbols[ _reader.Name];
						switch ( _reader.NodeType)
						{
							case XmlNodeType.Element:
								switch ( symbol)
								{
									case 2:
										LoadVerticalMargins( "Margins", "", properties);
										break;
									case 3:
										// Each cell is loaded by the full LoadGridCell, so divider
										// cells can hold the same content items as row cells.
										LoadGridCell( divider.AddCell());
										break;
								}
								break;
							case XmlNodeType.EndElement:
								if ( symbol == 1)
									loading = false;
								break;
						}
					}
				}
			}

			VerticalMargins	margins = GetVerticalMargins( "Margins", properties);

			// Null means no margin data was gathered, and the existing or reset margins stay.
			if ( margins != null)
				divider.Margins = margins;
		}


		/// <summary>
		/// The pattern version of LoadGridDivider. Inner defaults to false rather than to the
		/// current value, and there is a single pattern cell that a Cell child loads in place.
		/// Several Cell children would all load into that same cell, with later values replacing
		/// earlier ones.
		/// </summary>
		private void LoadGridDividerPattern( GridDividerPattern divider)
		{
			divider.Inner = GetAttribute( "Inner", false);

			PropertyCollection properties = new PropertyCollection();

			LoadVerticalMargins( "Margins", properties, Converter.Split( GetAttribute( "Margins")));
			LoadVerticalMargins( "Margins", "Margins", properties);

			if ( !_reader.IsEmptyElement)
			{
				bool loading = true;
				while ( loading)
				{
					if ( !Next())
						return;
					if ( _gridDividerPatternSymbols.ContainsKey( _reader.Name))
					{
						short symbol = _gridDividerPatternSymbols[ _reader.Name];
						switch ( _reader.NodeType)
						{
							case XmlNodeType.Element:
								switch ( symbol)
								{
									case 2:
										LoadVerticalMargins( "Margins", "", properties);
										break;
									case 3:
										// divider.Cell is edited in place rather than being
										// replaced.
										LoadGridCellPattern( divider.Cell);
										break;
								}
								break;
							case XmlNodeType.EndElement:
								if ( symbol == 1)
									loading = false;
								break;
						}
					}
				}
			}

			VerticalMargins	margins = GetVerticalMargins( "Margins", properties);

			if ( margins != null)
				divider.Margins = margins;
		}


		/// <summary>
		/// Reads a grid footer's Repeat flag, height and vertical margins, and appends a cell for
		/// each Cell child.
		/// </summary>
		private void LoadGridFooter( Grid.IGridFooter footer)
		{
			footer.Repeat = GetAttribute( "Repeat", footer.Repeat);
			footer.Height = LoadHeight( footer.Height);

			PropertyCollection properties = new PropertyCollection();

			// As with the divider, "Default" resets the margins immediately, and later child
			// Margins elements still win.
			if ( ContainsAttribute( "Margins", "Default"))
				footer.Margins = new VerticalMargins();
			else
				LoadVerticalMargins( "Margins", properties, Converter.Split( GetAttribute( "Margins")));

			LoadVerticalMargins( "Margins", "Margins", properties);

			if ( !_reader.IsEmptyElement)
			{
				bool loading = true;
				while ( loading)
				{
					if ( !Next())
						return;
					if ( _gridFooterSymbols.ContainsKey( _reader.Name))
					{
						short symbol = _gridFooterSymbols[ _reader.Name];
						switch ( _reader.NodeType)
						{
							case XmlNodeType.Element:
								switch ( symbol)
								{
									case 2:
										LoadVerticalMargins( "Margins", "", properties);
										break;
									case 3:
										// Footer cells are appended in document order through
										// AddCell.
										LoadGridCell( footer.AddCell());
										break;
								}
								break;
							case XmlNodeType.EndElement:
								if ( symbol == 1)
									loading = false;
								break;
						}
					}
				}
			}

			VerticalMargins	margins = GetVerticalMargins( "Margins", properties);

			if ( margins != null)
				footer.Margins = margins;
		}


		/// <summary>
		/// The pattern version of LoadGridFooter. Repeat defaults to false rather than to the
		/// current value, and the single pattern cell is loaded in place.
		/// </summary>
		private void LoadGridFooterPattern( GridFooterPattern footer)
		{
			footer.Repeat = GetAttribute( "Repeat", false);

			PropertyCollection properties = new PropertyCollection();

			LoadVerticalMargins( "Margins", properties, Converter.Split( GetAttribute( "Margins")));
			LoadVerticalMargins( "Margins", "Margins", properties);

			if ( !_reader.IsEmptyElement)
			{
				bool loading = true;
				while ( loading)
				{
					if ( !Next())
						return;
					if ( _gridFooterPatternSymbols.ContainsKey( _reader.Name))
					{
						short symbol = _gridFooterPatternSymbols[ _reader.Name];
						switch ( _reader.NodeType)
						{
							case XmlNodeType.Element:
								switch ( symbol)
								{
									case 2:
										LoadVerticalMargins( "Margins", "", properties);
										break;
									case 3:
										// Every Cell child loads into the same footer.Cell.
										LoadGridCellPattern( footer.Cell);
										break;
								}
								break;
							case XmlNodeType.EndElement:
								if ( symbol == 1)
									loading = false;
								break;
						}
					}
				}
			}

			VerticalMargins	margins = GetVerticalMargins( "Margins", properties);

			if ( margins != null)
				footer.Margins = margins;
		}


		/// <summary>
		/// The header counterpart of LoadGridFooter. It handles Repeat, height and vertical
		/// margins, with "Default" resetting the margins, and appends one cell per Cell child.
		/// </summary>
		private void LoadGridHeader( Grid.IGridHeader header)
		{
			header.Repeat = GetAttribute( "Repeat", header.Repeat);
			header.Height = LoadHeight( header.Height);

			PropertyCollection properties = new PropertyCollection();

			// Resets the header margins immediately when the attribute is "Default".
			if ( ContainsAttribute( "Margins", "Default"))
				header.Margins = new VerticalMargins();
			else
				LoadVerticalMargins( "Margins", properties, Converter.Split( GetAttribute( "Margins")));

			LoadVerticalMargins( "Margins", "Margins", properties);

			if ( !_reader.IsEmptyElement)
			{
				bool loading = true;
				while ( loading)
				{
					if ( !Next())
						return;
					if ( _gridHeaderSymbols.ContainsKey( _reader.Name))
					{
						short symbol = _gridHeaderSymbols[ _reader.Name];
						switch ( _reader.NodeType)
						{
							case XmlNodeType.Element:
								switch ( symbol)
								{
									case 2:
										LoadVerticalMargins( "Margins", "", properties);
										break;
									case 3:
										// Header cells go through the full LoadGridCell and are
										// appended in order.
										LoadGridCell( header.AddCell());
										break;
								}
								break;
							case XmlNodeType.EndElement:
								if ( symbol == 1)
									loading = false;
								break;
						}
					}
				}
			}

			VerticalMargins	margins = GetVerticalMargins( "Margins", properties);

			if ( margins != null)
				header.Margins = margins;
		}


		/// <summary>
		/// The pattern version of LoadGridHeader. Repeat defaults to false, and the single pattern
		/// cell is loaded in place.
		/// </summary>
		private void LoadGridHeaderPattern( GridHeaderPattern header)
		{
			header.Repeat = GetAttribute( "Repeat", false);

			PropertyCollection properties = new PropertyCollection();

			LoadVerticalMargins( "Margins", properties, Converter.Split( GetAttribute( "Margins")));
			LoadVerticalMargins( "Margins", "Margins", properties);

			if ( !_reader.IsEmptyElement)
			{
				bool loading = true;
				while ( loading)
				{
					if ( !Next())
						return;
					if ( _gridHeaderPatternSymbols.ContainsKey( _reader.Name))
					{
						short symbol = _gridHeaderPatternSymbols[ _reader.Name];
						switch ( _reader.NodeType)
						{
							case XmlNodeType.Element:
								switch ( symbol)
								{
									case 2:
										LoadVerticalMargins( "Margins", "", properties);
										break;
									case 3:
										// Every Cell child loads into the same header.Cell.
										LoadGridCellPattern( header.Cell);
										break;
								}
								break;
							case XmlNodeType.EndElement:
								if ( symbol == 1)
									loading = false;
								break;
						}
					}
				}
			}

			VerticalMargins	margins = GetVerticalMargins( "Margins", properties);

			if ( margins != null)
				header.Margins = margins;
		}


		/// <summary>
		/// Builds a GridPattern from the current element and registers it under its Id. It mirrors
		/// LoadGrid, except that every shorthand attribute is parsed and the header, footer,
		/// divider, column and row parts load into the pattern's single objects.
		/// </summary>
		private void LoadGridPattern()
		{
			// The Id is read first, while the reader is still on the pattern element. Once child
			// nodes have been read, the attribute would no longer be on the current element.
			string id = GetAttribute( "Id");
			GridPattern pattern = new GridPattern();

			PropertyCollection properties = new PropertyCollection();

			LoadBorders( "Borders", properties, Converter.Split( GetAttribute( "Borders")));
			LoadBorders( "Borders", "Borders", properties);

			LoadMargins( "Margins", properties, Converter.Split( GetAttribute( "Margins")));
			LoadMargins( "Margins", "Margins", properties);

			LoadPaddings( "Paddings", properties, Converter.Split( GetAttribute( "Paddings")));
			LoadPaddings( "Paddings", "Paddings", properties);

			LoadBackground( "Background", properties, Converter.Split( GetAttribute( "Background")));
			LoadBackground( "Background", "Background", properties);

			if ( !_reader.IsEmptyElement)
			{
				bool loading = true;
				while ( loading)
				{
					// If the stream ends before the pattern's end tag, the method returns before
					// the Add below, so the pattern is never registered.
					if ( !Next())
						return;
					if ( _gridPatternSymbols.ContainsKey( _reader.Name))
					{
						short symbol = _gridPatternSymbols[ _reader.Name];
						switch ( _reader.NodeType)
						{
							case XmlNodeType.Element:
								switch ( symbol)
								{
									case 2:
										LoadGridHeaderPattern( pattern.Header);
										break;
									case 3:
										LoadGridFooterPattern( pattern.Footer);
										break;
									case 4:
										LoadGridDividerPattern( pattern.Divider);
										break;
									case 5:
										LoadBorders( "Borders", "", properties);
										break;
									case 6:
										LoadMargins( "Margins", "", properties);
										break;
									case 7:
										LoadPaddings( "Paddings", "", properties);
										break;
									case 8:
										LoadBackground( "Background", "", properties);
										break;
									case 9:
										// Column and Row children each load into the pattern's one
										// Column and Row objects; several of them in one pattern
										// edit the same object, with later values replacing
										// earlier ones.
										LoadGridColumnPattern( pattern.Column);
										break;
									case 10:
										LoadGridRowPattern( pattern.Row);
										break;
								}
								break;
							case XmlNodeType.EndElement:
								if ( symbol == 1)
									loading = false;
								break;
						}
					}
				}
			}

			Borders	borders = GetBorders( "Borders", properties);
			Margins margins = GetMargins( "Margins", properties);
			Paddings paddings = GetPaddings( "Paddings", properties);
			Background background = GetBackground( "Background", properties);

			if ( borders != null)
				pattern.Borders = borders;
			if ( margins != null)
				pattern.Margins = margins;
			if ( paddings != null)
				pattern.Paddings = paddings;
			if ( background != null)
				pattern.Background = background;

			// The pattern becomes available to LoadGrid only from this point on. A grid whose
			// Pattern attribute names this Id is therefore matched only if the grid is read after
			// this pattern's element.
			_gridPatterns.Add( id, pattern);
		}
	}
}
