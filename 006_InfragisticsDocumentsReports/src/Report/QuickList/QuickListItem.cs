/*
 * Composes one list entry's text into a QuickTextComposition placed in the list's child
 * composition, using the list's Font, Brush, Numbered flag and item count. Measure is a resumable
 * state machine. The text units are composed once at Start and cached until End or Reset. _marker
 * records how far through those units layout has reached, so that after a break the text continues
 * where it stopped. The bullet or number is shown only on the first non-empty piece of the item.
 */
using System;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.QuickText;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.QuickList
{
	#region QuickListItem

	internal class QuickListItem: Element, IQuickListItem
	{
		#region Fields

		private QuickList _list;
		private string _content;
		private bool _keepSolid;
		private bool _keepWithNext;
		private int _index;
		private bool _showBullet;
		private UnitCollection _units;
		private int _marker;

		#endregion //Fields

		#region Constructor

		public QuickListItem( Report report, QuickList list, string content ) : base( report )
		{
			_list = list;
			_content = content;
			_showBullet = true;
		}
		#endregion //Constructor

		#region Properties

		public string Content
		{
			get
			{
				return _content;
			}
		}

		public int Index
		{
			get
			{
				return _index;
			}

			set
			{
				_index = value;
			}
		}

		public override ElementType Type
		{
			get
			{
				return ElementType.QuickListItem;
			}
		}

		public bool KeepSolid
		{
			get
			{
				return _keepSolid;
			}

			set
			{
				_keepSolid = value;
			}
		}

		public bool KeepWithNext
		{
			get
			{
				return _keepWithNext;
			}

			set
			{
				_keepWithNext = value;
			}
		}

		public QuickList List
		{
			get
			{
				return _list;
			}
		}

		#endregion //Properties

		#region Methods

		#region Public


		public override MeasureResult Measure( Composition composition, IGraphics graphics, MeasureMode mode )
		{
			QuickTextComposition c = null;

			graphics.Font = _list.Font;
			graphics.CharSpacing = 0.0f;

			for ( ; ; )
			{
				switch ( _state )
				{
					#region End

					// Dropping the units makes the next Start compose them again.
					case MeasureState.End:
						_units = null;
				
						return MeasureResult.Ok;

					#endregion //End

					#region Start

					case MeasureState.Start:

						_freshBreak = false;

						switch ( mode )
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;

							case MeasureMode.Flush:
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}

						// Units are composed only when none are cached, so they survive a break
						// and the resumed calls that follow.
						if ( _units == null )
						{
							_units = QuickText.QuickText.ComposeUnits( _content, graphics );
						}

						break;

					#endregion //Start

					#region FreshBreak

					case MeasureState.FreshBreak:

						_freshBreak = true;

						switch ( mode )
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;

							case MeasureMode.Flush:
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}

						break;

					#endregion //FreshBreak

					#region CheckOffset

					case MeasureState.CheckOffset:

						// Only a negative residual height causes a break. A residual of zero still
						// goes on to Create.
						if ( composition.ResidualHeight < 0.0f )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}

						_state = MeasureState.Create;

						break;

					#endregion //CheckOffset

					#region Create

					case MeasureState.Create:

						c = new QuickTextComposition( _list.Font, _list.Brush );
						c.Fake = true;
						c.Parent = composition;

						c.Left = composition.Scene.Left;
						c.Top = composition.Scene.Top + composition.ActiveHeight;
						c.Width = composition.Scene.Width;
						c.Height = composition.ResidualHeight;

						// The text offset reserves one '0' for each digit of the list's item count
						// plus a '.', then adds the font height. For example, 12 items: n=12 adds
						// '0', n=1 adds '0', n=0 stops, giving "00.".
						if ( _list.Numbered )
						{
							c.Number = _index + 1;
							CharBuffer b = new CharBuffer( );

							for ( int n = _list.Items.Count ; n > 0; n /= 10 )
							{
								b.Add( '0' );
							}

							b.Add( '.' );

							c.OffsetX = graphics.FontMetrics.Height + graphics.GetStringWidth( b.ToString( ) );
						}
						else
						{
							// Unnumbered items reserve the width of the bullet character plus the
							// font height.
							c.OffsetX = graphics.FontMetrics.Height + graphics.GetCharWidth( '\u25CF' );
						}

						c.ResetScene( );

						if ( mode == MeasureMode.Normal )
						{
							_state = MeasureState.Layout;
						}
						else
						{
							_state = MeasureState.Flush;
						}

						break;

					#endregion //Create

					#region Layout

					case MeasureState.Layout:

						bool e = false;
						int markerValue = _marker;

						// KeepSolid path: the text is first composed without forcing. On a fresh
						// area a BreakBefore clears the lines and composes again with forcing.
						// Otherwise the item asks to move whole to the next area.
						if ( _keepSolid )
						{
							MeasureResult result = QuickText.QuickText.ComposeBody(	
								c, graphics, _units, 0.0f, 0.0f, ref markerValue, false );

							if ( result == MeasureResult.BreakBefore )
							{
								if ( _freshBreak )
								{
									// On a fresh page the item is composed again with forcing on.
									c.Lines.Clear( );

									QuickText.QuickText.ComposeBody(	
										c, graphics, _units, 0.0f, 0.0f, ref markerValue, true );
								}
								else
								{
									_state = MeasureState.FreshBreak;
									return MeasureResult.BreakBefore;
								}
							}
									
							// A partial fit on a non-fresh area also moves the whole item. On a
							// fresh area the part that fits is kept and a content break follows.
							if ( result == MeasureResult.ContentBreak )
							{
								if ( ! _freshBreak )
								{
									_state = MeasureState.FreshBreak;
									return MeasureResult.BreakBefore;
								}

								e = true;
							}
						}
						else
						{
							MeasureResult result = QuickText.QuickText.ComposeBody(	
								c, graphics, _units, 0.0f, 0.0f, ref markerValue, false );

							if ( result != MeasureResult.Ok )
							{
								// Without KeepSolid, a text that cannot start on a fresh area is
								// forced. A partial fit is kept and ends in a content break.
								if ( _freshBreak && result == MeasureResult.BreakBefore )
								{
									c.Lines.Clear( );
									
									QuickText.QuickText.ComposeBody(	
										c, graphics, _units, 0.0f, 0.0f, ref markerValue, true );
								}
								else
								{
									if ( result == MeasureResult.BreakBefore )
									{
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}

									e = true;
								}
							}
							
						}

						// Add QuickTextComposition to composition
						composition.Content.Add( c );

						// Clearing _showBullet keeps the bullet off the pieces that continue after
						// a break. Reset turns it back on.
						if ( _showBullet && ! c.Empty )
						{
							c.ShowBullet = true;

							_showBullet = false;
						}

						// Shrinks the piece to the height its lines actually use before the
						// parent's ActiveHeight grows by it.
						if ( c.ResidualHeight > 0.0f )
						{
							c.Height -= c.ResidualHeight;
						}

						c.ResetScene( );

						composition.ActiveHeight += c.Height;

						// The piece is attached to the report's file buffer only when the report
						// has one.
						if ( _report.FileBuffer != null )
						{
							c.Attach( _report.FileBuffer );
						}

						// Saves the position in the units for the next resumed call.
						_marker = markerValue;

						if ( e )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}

						_state = MeasureState.End;

						break;

					#endregion //Layout

					#region Flush

					case MeasureState.Flush:

						// Composes the rest of the text with forcing on, with no break check, then
						// adds it to the parent like Layout does.
						int markerValue2 = _marker;

						QuickText.QuickText.ComposeBody(	c, graphics, _units, 0.0f, 0.0f, ref markerValue2, true );

						// Add QuickTextComposition to composition
						composition.Content.Add( c );
						
						if ( _showBullet && ! c.Empty )
						{
							c.ShowBullet = true;

							_showBullet = false;
						}

						if ( c.ResidualHeight > 0.0f )
						{
							c.Height -= c.ResidualHeight;
						}

						c.ResetScene( );

						composition.ActiveHeight += c.Height;

						_marker = markerValue2;

						if ( _report.FileBuffer != null )
						{
							c.Attach( _report.FileBuffer );
						}

						_state = MeasureState.End;

						break;

					#endregion //Flush
				}
			}
		}

		public override void Process( Visitor visitor )
		{
			visitor.Process( this );
			visitor.Exit( this );
		}

		/// <summary>
		/// Restores the bullet, drops the cached units and restarts from the first unit.
		/// </summary>
		public override void Reset( )
		{
			_showBullet = true;

			_units = null;

			_marker = 0;

			base.Reset( );
		}

		#endregion //Public

		#endregion //Methods

		#region Interface Implementation

		public IQuickList Parent
		{
			get
			{
				return this.List;
			}
		}

		#endregion Interface Implementation
	}

	#endregion //QuickListItem
}
