/*
 * Holds the laid-out lines and floating frames of one report text element and draws them onto an
 * IGraphics. Draw makes three passes over the same positions. The first draws frames, the second
 * fills highlight backgrounds for line units, and the third draws line numbers, text, spacing,
 * leaders and inline images on top, opening and closing hyperlinks as it goes. Attach can move the
 * lines out of memory into a FileBuffer through SaveLine. After that, GetLines, which both Draw
 * and Lines use, rebuilds a fresh collection through LoadLine on every call. SaveLine and LoadLine
 * share one field order and store styles, hyperlinks and images as indexes into shared tables.
 */
using System;
using System.Collections.Generic;
#region namespace
namespace Infragistics.Documents.Reports.Report.Projection.Text
{
	/// <summary>
	/// Laid out text of a report text element, ready for drawing.
	/// </summary>
	internal class TextComposition : Composition
	{
		/// <summary>
		/// The text element supplying the report, resolved indents, line interval and line
		/// numbering that drawing and serialization depend on.
		/// </summary>
		private Infragistics.Documents.Reports.Report.Text.Text _text;
		/// <summary>
		/// Live lines until Attach runs; Attach sets this to null, and from then on GetLines
		/// rebuilds lines from the file buffer instead.
		/// </summary>
		private Infragistics.Documents.Reports.Report.Text.Blocks.LineCollection _lines;
		/// <summary>
		/// Floating frames, either characters or images, drawn before the lines at positions of
		/// their own; Attach does not serialize them.
		/// </summary>
		private Infragistics.Documents.Reports.Report.Text.Blocks.FrameCollection _frames;
		/// <summary>
		/// Added to lineNumbering.First and the line's position in this composition to give the
		/// printed line number, so numbering can continue from an earlier composition.
		/// </summary>
		private int _firstLineIndex;
		/// <summary>
		/// Vertical shift added to the scene top before frames and lines are positioned.
		/// </summary>
		private float _offsetY;
		/// <summary>
		/// Line count kept so Empty can still answer once _lines has been released by Attach.
		/// </summary>
		private int _linesCount;
		/// <summary>
		/// Image units collected by SaveLine; the stream stores only each image's index here, and
		/// LoadLine returns the same Image objects by that index.
		/// </summary>
		private Infragistics.Documents.Reports.Report.Text.Blocks.ImageCollection _images;
		/// <summary>
		/// Null until Attach has written the lines; once set it locates the stored data and
		/// switches GetLines and Empty into attached mode.
		/// </summary>
		private Infragistics.Documents.Reports.Utils.IMarker _marker;


		#region Constructor

		/// <summary>
		/// Starts in in-memory mode with empty line and frame collections; no marker exists yet.
		/// </summary>
		public TextComposition( Infragistics.Documents.Reports.Report.Text.Text text ) 
		{
			_text = text;
			_lines = new Infragistics.Documents.Reports.Report.Text.Blocks.LineCollection();
			_frames = new Infragistics.Documents.Reports.Report.Text.Blocks.FrameCollection();
		}
		
		#endregion //Constructor
    
		#region Properties

		public int FirstLineIndex
		{
			get { return _firstLineIndex; }
			set { _firstLineIndex = value; }
		}
		public Infragistics.Documents.Reports.Report.Text.Blocks.FrameCollection Frames
		{
			get { return _frames; }
		}
		/// <summary>
		/// After Attach each read deserializes a new collection, so changes made to the returned
		/// lines are not kept; before Attach it is the live collection.
		/// </summary>
		public Infragistics.Documents.Reports.Report.Text.Blocks.LineCollection Lines
		{
			get { return GetLines(); }
		}
		public float OffsetY
		{
			get { return _offsetY; }
			set { _offsetY = value; }
		}

		#endregion //Properties		

		#region Drawing

		/// <summary>
		/// Only draws when both width and height are positive. Highlights are drawn in their own
		/// pass before any text so that no fill covers glyphs drawn earlier on the same line.
		/// </summary>
		public override void Draw( Infragistics.Documents.Reports.Graphics.IGraphics graphics )
		{

			if( _width <= 0 || _height <= 0 )
				return;

			// Clip, font, brush and char spacing changes made below are undone by the RestoreState
			// call at the end.
			graphics.SaveState();
			Infragistics.Documents.Reports.Graphics.Point point = this.ClientToView( 0, 0 );
			float x = point.X;
			float y = point.Y;
			Area.ClipBounds( graphics, x, y, _width, _height, _borders );
			Area.DrawBackground( graphics, x, y, _width, _height, _background );

			// These remember what was last applied to graphics, so a hyperlink is restarted and
			// font, brush and spacing are reset only when a frame or unit brings a different one.
			Infragistics.Documents.Reports.Report.Text.Hyperlink hyperlink = null;
			Infragistics.Documents.Reports.Report.Text.Style style = null;

			// Content origin is the area's view position plus the scene offset, moved down by
			// OffsetY.
			float ptx = x + _scene.Left;
			float pty = y + _scene.Top + _offsetY;

			foreach( Infragistics.Documents.Reports.Report.Text.Blocks.Frame frame in _frames )
			{
				// Consecutive frames sharing a hyperlink stay inside one open hyperlink; on a
				// change the open one is ended before the new one, if any, is started.
				if( hyperlink != frame.Hyperlink )
				{
					hyperlink = frame.Hyperlink;
					if( graphics.HyperlinkStarted )
						graphics.EndHyperlink();

					if( hyperlink != null )
					{
						// A reference starting with '#' is an internal anchor; any other reference
						// is passed to StartHyperlink as it stands.
						if( hyperlink.Reference[ 0 ] == '#' )
						{
							string anchor = hyperlink.Reference.Substring( 1 );
							// "Page:" anchors carry values split by Converter.Split: one value is
							// the page, two are page and Y, three are page, X and Y. "#Page:3"
							// gives page 3 at (0, 0), passed as index 2. Any other count keeps
							// page 1, passed as index 0.
							if( anchor.StartsWith( "Page:" ) )
							{
								string[] values = Infragistics.Documents.Reports.Utils.Converter.Split( anchor.Substring( 5 ) );
								int destinationPage = 1;
								float destinationX = 0;
								float destinationY = 0;
								switch( values.Length )
								{
									case 1:
										destinationPage = Infragistics.Documents.Reports.Utils.Converter.ToInt( values[ 0 ] );
										break;
									case 2:
										destinationPage = Infragistics.Documents.Reports.Utils.Converter.ToInt( values[ 0 ] );
										destinationY = Infragistics.Documents.Reports.Utils.Converter.ToPoints( values[ 1 ] );
										break;
									case 3:
										destinationPage = Infragistics.Documents.Reports.Utils.Converter.ToInt( values[ 0 ] );
										destinationX = Infragistics.Documents.Reports.Utils.Converter.ToPoints( values[ 1 ] );
										destinationY = Infragistics.Documents.Reports.Utils.Converter.ToPoints( values[ 2 ] );
										break;
								}

								graphics.StartHyperlink( destinationPage - 1, destinationX, destinationY );
							}
							else
							{
								// Other anchors are looked up among the report's targets; a
								// hyperlink is started for each target returned, and none when the
								// lookup returns null.
								List<Targets.ReportTarget> targets = _text.Report.GetTarget( anchor );
								if( targets != null )
								{
									for( int j = 0; j < targets.Count; j++ )
									{
										Targets.ReportTarget target = targets[ j ];
										graphics.StartHyperlink( target.Destination.Page.AbsoluteIndex,
																 target.Destination.X, target.Destination.Y );
									}
								}
							}
						}
						else
						{
							graphics.StartHyperlink( hyperlink.Reference );
						}
					}
				}

				// Frames not of type Char are treated as image frames by the cast in the else
				// branch.
				if( ( (Infragistics.Documents.Reports.Report.Text.Blocks.IFrame)frame ).Type == Infragistics.Documents.Reports.Report.Text.Blocks.FrameType.Char )
				{

					Infragistics.Documents.Reports.Report.Text.Blocks.CharFrame charFrame = (Infragistics.Documents.Reports.Report.Text.Blocks.CharFrame)frame;
					// Character frames sit at the origin plus their own left indent and the text's
					// resolved left indent; the drawn box excludes the frame's indents on all four
					// sides.
					float left = ptx + charFrame.Indents.Left + _text.IndentsResolved.Left;
					float top = pty + charFrame.Indents.Top;
					float width = charFrame.Width - charFrame.Indents.Left - charFrame.Indents.Right;
					float height = charFrame.Height - charFrame.Indents.Top - charFrame.Indents.Bottom;
					if( style != charFrame.Style )
					{
						style = charFrame.Style;
						graphics.Font = style.GetFont();
						graphics.Brush = style.Brush;
						graphics.CharSpacing = style.CharSpacing;
					}
					// FillRectangle uses graphics.Brush, so the highlight brush is set for the
					// fill and the style's text brush is put back before the character is drawn.
					if( style.Highlight != null )
					{
						graphics.Brush = style.Highlight;
						graphics.FillRectangle( left, top, width, height );
						graphics.Brush = style.Brush;
					}
					graphics.DrawString( left, top, charFrame.Value.ToString() );
				}
				else // image frame
				{
					Infragistics.Documents.Reports.Report.Text.Blocks.ImageFrame imageFrame = (Infragistics.Documents.Reports.Report.Text.Blocks.ImageFrame)frame;
					float left = ptx + imageFrame.Indents.Left;
					// Unlike character frames, image frames add their own Y to the top.
					float top = pty + imageFrame.Y + imageFrame.Indents.Top;
					float width = imageFrame.Width - imageFrame.Indents.Left - imageFrame.Indents.Right;
					float height = imageFrame.Height - imageFrame.Indents.Top - imageFrame.Indents.Bottom;
					// Left-aligned images start at the text's left indent. Otherwise the right
					// edge is placed at scene width minus the right indent: with scene width 200,
					// frame width 50, right indent 10 and frame indent 0, left is ptx + 140.
					if( imageFrame.Alignment == Infragistics.Documents.Reports.Report.Text.Blocks.FrameAlignment.Left )
						left += _text.IndentsResolved.Left;
					else
						left = left + _scene.Width - imageFrame.Width - _text.IndentsResolved.Right;

					graphics.DrawImage( imageFrame.Value, left, top, width, height );
					// The image area becomes clickable only while a hyperlink is open.
					if( graphics.HyperlinkStarted )
						graphics.AddHyperlinkArea( left, top, width, height );
				}
			}

			// Highlight pass: ptsx and ptsy walk the lines with the same arithmetic the text pass
			// uses, so fills line up with the glyphs.
			float ptsx = ptx;
			float ptsy = pty;

			Infragistics.Documents.Reports.Report.Text.Blocks.LineCollection lines = this.GetLines();
			int k = 0;
			// l is the index of the last line; the text's Interval is added between lines, never
			// after the last one.
			int l = lines.Count - 1;
			foreach( Infragistics.Documents.Reports.Report.Text.Blocks.Line line in lines )
			{

				// The line baseline is ptsy + line.Ascent; each unit's box starts at the baseline
				// minus its own ascent, so units of different sizes share one baseline.
				float ascent = line.Ascent;
				ptsx += line.Indent;
				int j = 0;
				foreach( Infragistics.Documents.Reports.Report.Text.Blocks.Unit unit in line.Units )
				{
					switch( unit.Type )
					{
						case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.Word:
							Infragistics.Documents.Reports.Report.Text.Blocks.Word word = (Infragistics.Documents.Reports.Report.Text.Blocks.Word)unit;
							// A word's highlight covers its width plus its ExtraWidth.
							if( word.Style.Highlight != null )
							{
								float x1 = ptsx;
								float y1 = ptsy + ascent;
								graphics.Brush = word.Style.Highlight;
								graphics.FillRectangle( x1, y1 - word.Ascent, word.Width + word.ExtraWidth, word.Height );
							}
							break;
						case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.MixedWord:
							Infragistics.Documents.Reports.Report.Text.Blocks.MixedWord mixedWord = (Infragistics.Documents.Reports.Report.Text.Blocks.MixedWord)unit;
							float highlightX = ptsx;
							float highlightY = ptsy + ascent;
							// index counts down to 0 at the last brick, and only that brick's fill
							// adds the mixed word's ExtraWidth; with 3 bricks index is 2, 1, 0.
							int index = mixedWord.Bricks.Count;
							foreach( Infragistics.Documents.Reports.Report.Text.Blocks.MixedWord.Brick brick in mixedWord.Bricks )
							{
								index--;
								if( brick.Style.Highlight != null )
								{
									graphics.Brush = brick.Style.Highlight;

									if( index == 0 ) //last word draw with extra width
										graphics.FillRectangle( highlightX, highlightY - mixedWord.Ascent, brick.Width + mixedWord.ExtraWidth, mixedWord.Height );
									else
										graphics.FillRectangle( highlightX, highlightY - mixedWord.Ascent, brick.Width, mixedWord.Height );
								}
								highlightX += brick.Width;
							}
							break;
						case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.Separator:
							Infragistics.Documents.Reports.Report.Text.Blocks.Separator separator = (Infragistics.Documents.Reports.Report.Text.Blocks.Separator)unit;
							// j is the unit's position in the line; only separators at positions
							// below ActiveCount are highlighted.
							if( j < line.ActiveCount )
							{
								if( separator.Style.Highlight != null )
								{
									float x1 = ptsx;
									float y1 = ptsy + ascent - separator.Ascent;
									graphics.Brush = separator.Style.Highlight;
									graphics.FillRectangle( x1, y1, separator.Width + separator.ExtraWidth, separator.Height );
								}
							}
							break;
						case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.Leader:
							Infragistics.Documents.Reports.Report.Text.Blocks.Leader leader = (Infragistics.Documents.Reports.Report.Text.Blocks.Leader)unit;
							// Zero-width leaders draw nothing.
							if( leader.Width > 0 )
							{
								if( leader.Style.Highlight != null )
								{
									float x1 = ptsx;
									float y1 = ptsy + ascent - leader.Ascent;
									graphics.Brush = leader.Style.Highlight;
									graphics.FillRectangle( x1, y1, leader.Width, leader.Height );
								}
							}
							break;
					}

					// Every unit type advances x by its width plus extra width, including those
					// not drawn, so later units keep their positions.
					ptsx += unit.Width;
					ptsx += unit.ExtraWidth;

					j++;
				}

				ptsx = ptx;
				ptsy += line.Height;
				if( k < l )
					ptsy += _text.Interval;

				k++;
			}

			// Text pass: style is cleared so the first unit reapplies its font, brush and spacing,
			// and positions restart at the content origin.
			style = null;
			ptsx = ptx;
			ptsy = pty;

			k = 0;
			foreach( Infragistics.Documents.Reports.Report.Text.Blocks.Line line in lines )
			{

				float ascent = line.Ascent;

				// Any open hyperlink is ended before a line number is drawn, and hyperlink is
				// cleared so the next unit starts a new one.
				Infragistics.Documents.Reports.Report.Text.TextLineNumbering lineNumbering = _text.LineNumbering;
				if( lineNumbering != null )
				{
					if( graphics.HyperlinkStarted )
					{
						graphics.EndHyperlink();
						hyperlink = null;
					}
					if( style != lineNumbering.Style )
					{
						style = lineNumbering.Style;
						graphics.Brush = style.Brush;
						graphics.CharSpacing = style.CharSpacing;
					}
					// The number is drawn with style.Font, then GetFont() is restored. style stays
					// equal to lineNumbering.Style, so a unit sharing that style would not trigger
					// a reset later.
					graphics.Font = style.Font;
					float paddingLeft = ( _paddings == null ) ? 0 : _paddings.Left;
					// The number is moved left by the left padding and half the left border pen
					// width. Its baseline is aligned with the line's by subtracting the font
					// ascent.
					float nx = ptsx + lineNumbering.OffsetX - paddingLeft;
					float ny = ptsy + ascent - graphics.FontMetrics.Ascent + lineNumbering.OffsetY;
					if( _borders.HasLeft && _borders.Left.Pen != null )
						nx -= _borders.Left.Pen.Width / 2;
					// With First 1, the third line (k 2) and _firstLineIndex 10, the number drawn
					// is 13.
					int ln = lineNumbering.First + k + _firstLineIndex;
					graphics.DrawString( nx, ny, ln.ToString() );
					graphics.Font = style.GetFont();
				}

				ptsx += line.Indent;

				int j = 0;
				foreach( Infragistics.Documents.Reports.Report.Text.Blocks.Unit unit in line.Units )
				{
					// Same hyperlink switching as the frame pass, now per unit, so an open
					// hyperlink carries across lines while units keep the same one.
					if( hyperlink != unit.Hyperlink )
					{
						hyperlink = unit.Hyperlink;
						if( graphics.HyperlinkStarted )
							graphics.EndHyperlink();

						if( hyperlink != null )
						{
							if( hyperlink.Reference[ 0 ] == '#' )
							{
								string anchor = hyperlink.Reference.Substring( 1 );
								if( anchor.StartsWith( "Page:" ) )
								{
									string[] values = Infragistics.Documents.Reports.Utils.Converter.Split( anchor.Substring( 5 ) );
									int destinationPage = 1;
									float destinationX = 0;
									float destinationY = 0;
									switch( values.Length )
									{
										case 1:
											destinationPage = Infragistics.Documents.Reports.Utils.Converter.ToInt( values[ 0 ] );
											break;
										case 2:
											destinationPage = Infragistics.Documents.Reports.Utils.Converter.ToInt( values[ 0 ] );
											destinationY = Infragistics.Documents.Reports.Utils.Converter.ToPoints( values[ 1 ] );
											break;
										case 3:
											destinationPage = Infragistics.Documents.Reports.Utils.Converter.ToInt( values[ 0 ] );
											destinationX = Infragistics.Documents.Reports.Utils.Converter.ToPoints( values[ 1 ] );
											destinationY = Infragistics.Documents.Reports.Utils.Converter.ToPoints( values[ 2 ] );
											break;
									}

									graphics.StartHyperlink( destinationPage - 1, destinationX, destinationY );
								}
								else
								{
									List<Targets.ReportTarget> targets = _text.Report.GetTarget( anchor );
									if( targets != null )
									{
										for( int t = 0; t < targets.Count; t++ )
										{
											Targets.ReportTarget target = targets[ t ];
											graphics.StartHyperlink( target.Destination.Page.AbsoluteIndex,
																	 target.Destination.X, target.Destination.Y );
										}
									}
								}
							}
							else
							{
								graphics.StartHyperlink( hyperlink.Reference );
							}
						}
					}

					// Font, brush and char spacing are reapplied only when the unit's style
					// differs from the last one applied.
					if( style != unit.Style )
					{
						style = unit.Style;
						graphics.Font = style.GetFont();
						graphics.Brush = style.Brush;
						graphics.CharSpacing = style.CharSpacing;
					}

					switch( unit.Type )
					{
						case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.Word:

							Infragistics.Documents.Reports.Report.Text.Blocks.Word word = (Infragistics.Documents.Reports.Report.Text.Blocks.Word)unit;
							float x1 = ptsx;
							float y1 = ptsy + ascent;
							graphics.DrawString( x1, y1 - word.Ascent, word.Text.ToString() );
							// Extra width after a word is drawn as spacing from the word's end. It
							// joins the hyperlink area only for units below ActiveCount.
							if( word.ExtraWidth > 0 )
							{
								x1 += word.Width;
								y1 -= word.Ascent;
								graphics.TextPosition = new Infragistics.Documents.Reports.Graphics.Point( x1, y1 );
								graphics.DrawSpacing( word.ExtraWidth );

								if( graphics.HyperlinkStarted && j < line.ActiveCount )
									graphics.AddHyperlinkArea( x1, y1, word.ExtraWidth, word.Height );
							}
							break;
							
						case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.MixedWord:
							Infragistics.Documents.Reports.Report.Text.Blocks.MixedWord mixedWord = (Infragistics.Documents.Reports.Report.Text.Blocks.MixedWord)unit;
							float x2 = ptsx;
							float y2 = ptsy + ascent;
							int index = mixedWord.Bricks.Count;
							// Each brick can carry its own hyperlink and style, so both are
							// checked again per brick; x2 advances by the brick width after it is
							// drawn.
							foreach( Infragistics.Documents.Reports.Report.Text.Blocks.MixedWord.Brick brick in mixedWord.Bricks )
							{
								index--;
								if( hyperlink != brick.Hyperlink )
								{
									hyperlink = brick.Hyperlink;
									if( graphics.HyperlinkStarted )
										graphics.EndHyperlink();

									if( hyperlink != null )
									{
										if( hyperlink.Reference[ 0 ] == '#' )
										{
											string anchor = hyperlink.Reference.Substring( 1 );
											if( anchor.StartsWith( "Page:" ) )
											{
												string[] values = Infragistics.Documents.Reports.Utils.Converter.Split( anchor.Substring( 5 ) );
												int destinationPage = 1;
												float destinationX = 0;
												float destinationY = 0;
												switch( values.Length )
												{
													case 1:
														destinationPage = Infragistics.Documents.Reports.Utils.Converter.ToInt( values[ 0 ] );
														break;
													case 2:
														destinationPage = Infragistics.Documents.Reports.Utils.Converter.ToInt( values[ 0 ] );
														destinationY = Infragistics.Documents.Reports.Utils.Converter.ToPoints( values[ 1 ] );
														break;
													case 3:
														destinationPage = Infragistics.Documents.Reports.Utils.Converter.ToInt( values[ 0 ] );
														destinationX = Infragistics.Documents.Reports.Utils.Converter.ToPoints( values[ 1 ] );
														destinationY = Infragistics.Documents.Reports.Utils.Converter.ToPoints( values[ 2 ] );
														break;
												}

												graphics.StartHyperlink( destinationPage - 1, destinationX, destinationY );
											}
											else
											{
												List<Targets.ReportTarget> targets = _text.Report.GetTarget( anchor );
												if( targets != null )
												{
													for( int m = 0; m < targets.Count; m++ )
													{
														Targets.ReportTarget target = targets[ m ];
														graphics.StartHyperlink( target.Destination.Page.AbsoluteIndex,
																				 target.Destination.X, target.Destination.Y );
													}
												}
											}
										}
										else
										{
											graphics.StartHyperlink( hyperlink.Reference );
										}
									}
								}

								if( style != brick.Style )
								{
									style = brick.Style;
									graphics.Font = style.GetFont();
									graphics.Brush = style.Brush;
									graphics.CharSpacing = style.CharSpacing;
								}
								graphics.DrawString( x2, y2 - brick.Ascent, brick.Text.ToString() );
								x2 += brick.Width;
								// Only the last brick is followed by the mixed word's extra width,
								// so y2 is changed at most once per mixed word.
								if( index == 0 && mixedWord.ExtraWidth > 0 )
								{
									y2 -= brick.Ascent;
									graphics.TextPosition = new Infragistics.Documents.Reports.Graphics.Point( x2, y2 );
									graphics.DrawSpacing( mixedWord.ExtraWidth );

									if( graphics.HyperlinkStarted && j < line.ActiveCount )
										graphics.AddHyperlinkArea( x2, y2, mixedWord.ExtraWidth, brick.Height );
								}
							}
							break;
							
						case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.Separator:
							Infragistics.Documents.Reports.Report.Text.Blocks.Separator separator = (Infragistics.Documents.Reports.Report.Text.Blocks.Separator)unit;
							// Tab separators are filled with leader characters; other separators
							// become plain spacing.
							if( ( (Infragistics.Documents.Reports.Report.Text.Blocks.ISeparator)separator ).Type == Infragistics.Documents.Reports.Report.Text.Blocks.SeparatorType.Tab )
							{
								Infragistics.Documents.Reports.Report.Text.Blocks.TabSeparator tabSeparator = (Infragistics.Documents.Reports.Report.Text.Blocks.TabSeparator)separator;
								if( tabSeparator.Width > 0 )
								{
									Utils.CharBuffer buffer = new Utils.CharBuffer();

									// Leader formats other than Dots, Dashes and Lines fill with
									// spaces.
									char leaderChar = ' ';
									switch( tabSeparator.Leader )
									{
										case LeaderFormat.Dots:
											leaderChar = '.';
											break;
										case LeaderFormat.Dashes:
											leaderChar = '-';
											break;
										case LeaderFormat.Lines:
											leaderChar = '_';
											break;
									}

									// The loop adds one character for each whole width that fits
									// and leaves currentWidth one character past the last. With
									// width 20 and charWidth 6 it adds 3 characters, ends at 24,
									// and draws 20 - 24 + 6 = 2 of leading spacing, so the dots
									// end at the tab's right edge.
									float charWidth = graphics.GetCharWidth( leaderChar );
									float currentWidth = charWidth;

									while( currentWidth <= tabSeparator.Width )
									{
										buffer.Add( leaderChar );
										currentWidth += charWidth;
									}

									float px = ptsx;
									float py = ptsy + ascent - tabSeparator.Ascent;
									graphics.TextPosition = new Infragistics.Documents.Reports.Graphics.Point( px, py );
									graphics.DrawSpacing( tabSeparator.Width - currentWidth + charWidth );
									// DrawString without coordinates continues from the text
									// position left by the spacing.
									graphics.DrawString( buffer.ToString() );
								}
							}
							else
							{
								// Separators below ActiveCount become spacing of width plus extra
								// width and join any open hyperlink area; later separators only
								// advance x.
								if( j < line.ActiveCount )
								{
									float px = ptsx;
									float py = ptsy + ascent - separator.Ascent;
									graphics.TextPosition = new Infragistics.Documents.Reports.Graphics.Point( px, py );
									graphics.DrawSpacing( separator.Width + separator.ExtraWidth );

									if( graphics.HyperlinkStarted )
										graphics.AddHyperlinkArea( px, py, separator.Width + separator.ExtraWidth, separator.Height );
								}
							}
							break;
							
						case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.Image:
							Infragistics.Documents.Reports.Report.Text.Blocks.Image image = (Infragistics.Documents.Reports.Report.Text.Blocks.Image)unit;
							// The drawn box excludes the image's indents; its top is the line top
							// plus the image's own Ascent and top indent.
							float ix = ptsx + image.Indents.Left;
							float iy = ptsy + image.Ascent + image.Indents.Top;
							float iw = image.Width - image.Indents.Left - image.Indents.Right;
							float ih = image.Height - image.Indents.Top - image.Indents.Bottom;
							graphics.DrawImage( image.Value, ix, iy, iw, ih );

							if( graphics.HyperlinkStarted )
								graphics.AddHyperlinkArea( ix, iy, iw, ih );
							break;
							
						case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.Leader:
							Infragistics.Documents.Reports.Report.Text.Blocks.Leader leader = (Infragistics.Documents.Reports.Report.Text.Blocks.Leader)unit;
							// A leader uses its stored character and character width rather than
							// measuring through graphics. It is filled the same way as a tab but
							// drawn from its start, with no leading spacing.
							if( leader.Width > 0 )
							{
								Utils.CharBuffer buffer = new Utils.CharBuffer();

								char leaderChar = leader.Char;
								float charWidth = leader.CharWidth;
								float currentWidth = charWidth;
								while( currentWidth <= leader.Width )
								{
									buffer.Add( leaderChar );
									currentWidth += charWidth;
								}

								float px = ptsx;
								float py = ptsy + ascent - leader.Ascent;
								graphics.DrawString( px, py, buffer.ToString() );
							}
							break;
					}

					ptsx += unit.Width;
					ptsx += unit.ExtraWidth;

					j++;
				}

				ptsx = ptx;
				ptsy += line.Height;
				if( k < l )
					ptsy += _text.Interval;

				k++;
			}

			// Ends a hyperlink still open after the last unit so it does not run past this
			// composition.
			if( graphics.HyperlinkStarted )
				graphics.EndHyperlink();

			// Borders are drawn last so content does not cover them.
			Area.DrawBorders( graphics, x, y, _width, _height, _borders );
			graphics.RestoreState();
		}

		#endregion //Drawing		

		#region Empty

		/// <summary>
		/// True when flagged empty or when there are neither lines nor frames.
		/// </summary>
		public override bool Empty
		{
			get
			{
				// While not attached the count is refreshed from the live collection; once
				// attached it stays at the count Attach wrote, because _lines is null.
				if( _marker == null )
					_linesCount = _lines.Count;

				if( _empty || ( _linesCount == 0 && _frames.Count == 0 ) )
					return true;

				return false;
			}
			set
			{
				_empty = value;
			}
		}

		/// <summary>
		/// Writes the line count and then each line through SaveLine, drops the live lines and
		/// keeps the marker that GetLines reads from. A second call after attaching does nothing. A
		/// new _images collection is created here and filled by SaveLine.
		/// </summary>
		public void Attach( Infragistics.Documents.Reports.Utils.FileBuffer fb )
		{
			if( _marker == null )
			{
				Infragistics.Documents.Reports.Utils.IWriter writer = fb.GetWriter();
				_images = new Infragistics.Documents.Reports.Report.Text.Blocks.ImageCollection();

				_linesCount = _lines.Count;
				writer.WriteInt( _linesCount );
				foreach( Infragistics.Documents.Reports.Report.Text.Blocks.Line line in _lines )
				{
					SaveLine( _text.Report, line, _images, writer );
				}

				_lines = null;
				_marker = writer.Close();
			}
		}

		/// <summary>
		/// Each call in attached mode opens a reader at the marker and reads the count followed by
		/// that many lines, giving a new collection every time.
		/// </summary>
		private Infragistics.Documents.Reports.Report.Text.Blocks.LineCollection GetLines()
		{
			if( _marker != null )
			{
				Infragistics.Documents.Reports.Utils.IReader reader = _marker.FileBuffer.GetReader( _marker );
				Infragistics.Documents.Reports.Report.Text.Blocks.LineCollection lines = new Infragistics.Documents.Reports.Report.Text.Blocks.LineCollection();
				int count = reader.ReadInt();
				for( int i = 0; i < count; i++ )
				{
					Infragistics.Documents.Reports.Report.Text.Blocks.Line line = new Infragistics.Documents.Reports.Report.Text.Blocks.Line();
					LoadLine( _text.Report, line, _images, reader );
					lines.Add( line );
				}

				return lines;
			}
			else
			{
				return _lines;
			}
		}

		/// <summary>
		/// Mirrors SaveLine field by field. It reads line metrics and the unit count, then for each
		/// unit its type, optional style and hyperlink indexes, the type-specific data and finally
		/// width, height, ascent and extra width. Changing the order in one method needs the same
		/// change in the other.
		/// </summary>
		private static void LoadLine( Report report, Infragistics.Documents.Reports.Report.Text.Blocks.Line line, Infragistics.Documents.Reports.Report.Text.Blocks.ImageCollection images, Infragistics.Documents.Reports.Utils.IReader reader )
		{
			line.Width = reader.ReadFloat();
			line.Height = reader.ReadFloat();
			line.Ascent = reader.ReadFloat();
			line.Indent = reader.ReadFloat();
			line.Wrapped = reader.ReadBoolean();
			line.ActiveWidth = reader.ReadFloat();
			line.ActiveCount = reader.ReadInt();
			line.LastTabIndex = reader.ReadInt();
			int count = reader.ReadInt();
			for( int j = 0; j < count; j++ )
			{
				Infragistics.Documents.Reports.Report.Text.Blocks.UnitType type = (Infragistics.Documents.Reports.Report.Text.Blocks.UnitType)reader.ReadInt();
				Infragistics.Documents.Reports.Report.Text.Blocks.Unit unit = null;
				Infragistics.Documents.Reports.Report.Text.Style style = null;
				Infragistics.Documents.Reports.Report.Text.Hyperlink hyperlink = null;
				// A boolean flag comes before each index; false leaves the style or hyperlink
				// null.
				if( reader.ReadBoolean() )
					style = report.Styles[ reader.ReadInt() ];
				if( reader.ReadBoolean() )
					hyperlink = report.Hyperlinks[ reader.ReadInt() ];

				switch( type )
				{
					case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.Word:
						Infragistics.Documents.Reports.Report.Text.Blocks.Word word = new Infragistics.Documents.Reports.Report.Text.Blocks.Word( style, hyperlink );
						int wordCount = reader.ReadInt();
						for( int i = 0; i < wordCount; i++ )
						{
							word.Text.Add( reader.ReadChar() );
						}
						unit = word;
						break;
						
					case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.MixedWord:
						Infragistics.Documents.Reports.Report.Text.Blocks.MixedWord mixedWord = new Infragistics.Documents.Reports.Report.Text.Blocks.MixedWord( style, hyperlink );
						int brickCount = reader.ReadInt();
						for( int i = 0; i < brickCount; i++ )
						{
							// Each brick resets style and hyperlink, then reads its own. Its
							// characters go into both the brick and the mixed word, so the word's
							// text is its bricks' texts in order.
							style = null;
							hyperlink = null;
							if( reader.ReadBoolean() )
								style = report.Styles[ reader.ReadInt() ];
							if( reader.ReadBoolean() )
								hyperlink = report.Hyperlinks[ reader.ReadInt() ];

							Infragistics.Documents.Reports.Report.Text.Blocks.MixedWord.Brick brick = new Infragistics.Documents.Reports.Report.Text.Blocks.MixedWord.Brick( style, hyperlink );
							brick.Width = reader.ReadFloat();
							brick.Height = reader.ReadFloat();
							brick.Ascent = reader.ReadFloat();
							int brickLength = reader.ReadInt();
							for( int l = 0; l < brickLength; l++ )
							{
								char c = reader.ReadChar();
								brick.Text.Add( c );
								mixedWord.Text.Add( c );
							}

							mixedWord.Bricks.Add( brick );
						}
						unit = mixedWord;
						break;
						
					case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.Separator:
						// The separator kind comes next; only tabs carry a leader format after it.
						Infragistics.Documents.Reports.Report.Text.Blocks.SeparatorType separatorType = (Infragistics.Documents.Reports.Report.Text.Blocks.SeparatorType)reader.ReadInt();
						switch( separatorType )
						{
							case Infragistics.Documents.Reports.Report.Text.Blocks.SeparatorType.Space:
								unit = new Infragistics.Documents.Reports.Report.Text.Blocks.SpaceSeparator( style, hyperlink );
								break;
							case Infragistics.Documents.Reports.Report.Text.Blocks.SeparatorType.Tab:
								Infragistics.Documents.Reports.Report.Text.Blocks.TabSeparator tab = new Infragistics.Documents.Reports.Report.Text.Blocks.TabSeparator( style, hyperlink );
								tab.Leader = (LeaderFormat)reader.ReadInt();
								unit = tab;
								break;
							case Infragistics.Documents.Reports.Report.Text.Blocks.SeparatorType.EOL:
								unit = new Infragistics.Documents.Reports.Report.Text.Blocks.EOLSeparator( style, hyperlink );
								break;
						}
						break;
						
					case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.Leader:
						char ch = reader.ReadChar();
						float charWidth = reader.ReadFloat();
						Infragistics.Documents.Reports.Report.Text.Blocks.Leader leader = new Infragistics.Documents.Reports.Report.Text.Blocks.Leader( style, hyperlink, ch, charWidth );
						// FixedWidth follows the character and character width.
						leader.FixedWidth = reader.ReadFloat();
						unit = leader;
						break;
						
					case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.Image:
						int imageIndex = reader.ReadInt();
						// Images are not serialized; the index refers to the images collection
						// SaveLine filled. The same object is returned each time and its metrics
						// are overwritten by the common fields below.
						unit = images[ imageIndex ];
						break;
				}

				// Common metrics come last for every unit type.
				unit.Width = reader.ReadFloat();
				unit.Height = reader.ReadFloat();
				unit.Ascent = reader.ReadFloat();
				unit.ExtraWidth = reader.ReadFloat();
				line.Units.Add( unit );
			}
		}

		/// <summary>
		/// Styles and hyperlinks met for the first time get the next index, which is the dictionary
		/// count before the add. They are appended to both the dictionary and the list, so
		/// report.Styles[i] in LoadLine finds the object stored under index i. With two known
		/// styles, a new one gets 2 and lands at Styles[2].
		/// </summary>
		private static void SaveLine( Report report, Infragistics.Documents.Reports.Report.Text.Blocks.Line line, Infragistics.Documents.Reports.Report.Text.Blocks.ImageCollection images, Infragistics.Documents.Reports.Utils.IWriter writer )
		{
			writer.WriteFloat( line.Width );
			writer.WriteFloat( line.Height );
			writer.WriteFloat( line.Ascent );
			writer.WriteFloat( line.Indent );
			writer.WriteBoolean( line.Wrapped );
			writer.WriteFloat( line.ActiveWidth );
			writer.WriteInt( line.ActiveCount );
			writer.WriteInt( line.LastTabIndex );
			writer.WriteInt( line.Units.Count );
			foreach( Infragistics.Documents.Reports.Report.Text.Blocks.Unit unit in line.Units )
			{
				writer.WriteInt( (int)unit.Type );
				if( unit.Style != null )
				{
					writer.WriteBoolean( true );
					// A style already recorded in the report reuses its index, so shared styles
					// are stored once.
					if( report.StyleIndexes.ContainsKey( unit.Style ) )
					{
						writer.WriteInt( report.StyleIndexes[ unit.Style ] );
					}
					else
					{
						int index = report.StyleIndexes.Count;
						report.StyleIndexes.Add( unit.Style, index );
						report.Styles.Add( unit.Style );
						writer.WriteInt( index );
					}
				}
				else
					writer.WriteBoolean( false );

				if( unit.Hyperlink != null )
				{
					writer.WriteBoolean( true );
					if( report.HyperlinkIndexes.ContainsKey( unit.Hyperlink ) )
					{
						writer.WriteInt( report.HyperlinkIndexes[ unit.Hyperlink ] );
					}
					else
					{
						int index = report.HyperlinkIndexes.Count;
						report.HyperlinkIndexes.Add( unit.Hyperlink, index );
						report.Hyperlinks.Add( unit.Hyperlink );
						writer.WriteInt( index );
					}
				}
				else
					writer.WriteBoolean( false );

				switch( unit.Type )
				{
					case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.Word:
						Infragistics.Documents.Reports.Report.Text.Blocks.Word word = (Infragistics.Documents.Reports.Report.Text.Blocks.Word)unit;
						writer.WriteInt( word.Text.Count );
						foreach( char ch in word.Text )
						{
							writer.WriteChar( ch );
						}
						break;
						
					case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.MixedWord:
						Infragistics.Documents.Reports.Report.Text.Blocks.MixedWord mixedWord = (Infragistics.Documents.Reports.Report.Text.Blocks.MixedWord)unit;
						// Each brick writes its own style and hyperlink flags and indexes, then
						// its width, height, ascent, character count and characters.
						writer.WriteInt( mixedWord.Bricks.Count );
						foreach( Infragistics.Documents.Reports.Report.Text.Blocks.MixedWord.Brick brick in mixedWord.Bricks )
						{
							if( brick.Style != null )
							{
								writer.WriteBoolean( true );
								if( report.StyleIndexes.ContainsKey( brick.Style ) )
								{
									writer.WriteInt( report.StyleIndexes[ brick.Style ] );
								}
								else
								{
									int index = report.StyleIndexes.Count;
									report.StyleIndexes.Add( brick.Style, index );
									report.Styles.Add( brick.Style );
									writer.WriteInt( index );
								}
							}
							else
								writer.WriteBoolean( false );

							if( brick.Hyperlink != null )
							{
								writer.WriteBoolean( true );
								if( report.HyperlinkIndexes.ContainsKey( brick.Hyperlink ) )
								{
									writer.WriteInt( report.HyperlinkIndexes[ brick.Hyperlink ] );
								}
								else
								{
									int hyperlinkIndex = report.HyperlinkIndexes.Count;
									report.HyperlinkIndexes.Add( brick.Hyperlink, hyperlinkIndex );
									report.Hyperlinks.Add( brick.Hyperlink );
									writer.WriteInt( hyperlinkIndex );
								}
							}
							else
								writer.WriteBoolean( false );

							writer.WriteFloat( brick.Width );
							writer.WriteFloat( brick.Height );
							writer.WriteFloat( brick.Ascent );
							writer.WriteInt( brick.Text.Count );
							foreach( char ch in brick.Text )
							{
								writer.WriteChar( ch );
							}
						}
						break;
						
					case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.Separator:
						Infragistics.Documents.Reports.Report.Text.Blocks.Separator separator = (Infragistics.Documents.Reports.Report.Text.Blocks.Separator)unit;
						Infragistics.Documents.Reports.Report.Text.Blocks.SeparatorType separatorType = ( (Infragistics.Documents.Reports.Report.Text.Blocks.ISeparator)separator ).Type;
						writer.WriteInt( (int)separatorType );
						// Only tab separators write a leader format, matching the read in
						// LoadLine.
						if( separatorType == Infragistics.Documents.Reports.Report.Text.Blocks.SeparatorType.Tab )
						{
							Infragistics.Documents.Reports.Report.Text.Blocks.TabSeparator tab = (Infragistics.Documents.Reports.Report.Text.Blocks.TabSeparator)separator;
							writer.WriteInt( (int)tab.Leader );
						}
						break;
						
					case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.Leader:
						Infragistics.Documents.Reports.Report.Text.Blocks.Leader leader = (Infragistics.Documents.Reports.Report.Text.Blocks.Leader)unit;
						writer.WriteChar( leader.Char );
						writer.WriteFloat( leader.CharWidth );
						writer.WriteFloat( leader.FixedWidth );
						break;
						
					case Infragistics.Documents.Reports.Report.Text.Blocks.UnitType.Image:
						Infragistics.Documents.Reports.Report.Text.Blocks.Image image = (Infragistics.Documents.Reports.Report.Text.Blocks.Image)unit;
						// The index is written before the add, so it equals the image's position
						// in images.
						writer.WriteInt( images.Count );
						images.Add( image );
						break;
				}
				
				// These four values are written for every unit type after its specific data.
				writer.WriteFloat( unit.Width );
				writer.WriteFloat( unit.Height );
				writer.WriteFloat( unit.Ascent );
				writer.WriteFloat( unit.ExtraWidth );
			}
		}

		#endregion //Empty		
	}
}
#endregion
