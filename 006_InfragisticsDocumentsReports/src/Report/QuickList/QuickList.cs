/*
 * Lays out a list of text items into a report composition, one item after another, with Interval
 * space between them. Measure is a state machine: _state and _marker (the index of the next item
 * to lay out) persist between calls. When the list does not fit, Measure returns BreakBefore or
 * ContentBreak, and the caller calls it again on a fresh area, where it resumes from _marker. Each
 * pass builds one child Composition inside the margins, has the items measure themselves into it,
 * and then appends it to the parent and grows the parent's ActiveHeight. Reset clears the items
 * and the marker so that layout can start again.
 */
using System;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.QuickList
{
	#region QuickList

	internal class QuickList: Block, IQuickList
	{
		#region Fields

		private Font _font;
		private Brush _brush;
		private bool _numbered;
		private float _interval;
		private QuickListItemCollection _items;
		private bool _keepSolid;
		private int _marker;
		private object parent;

		#endregion //Fields

		#region Constructor

		public QuickList( Report report ) : base( report )
		{
			_font = Fonts.Arial;
			_brush = Brushes.Black;
			_interval = 5.0f;
			_items = new QuickListItemCollection( );
		}

		#endregion //Constructor

		#region Methods

		#region Public


		/// <summary>
		/// The loop only leaves through a return. Each state sets the next _state and breaks out of
		/// the switch, so the next state runs on the following turn of the loop.
		/// </summary>
		public override MeasureResult Measure( Composition composition, IGraphics graphics, MeasureMode mode )
		{
			Composition c = null;

			graphics.Font = _font;
			graphics.CharSpacing = 0.0f;

			for ( ; ; )
			{
				switch ( _state )
				{
					#region End

					case MeasureState.End:

						return MeasureResult.Ok;

					#endregion //End

					#region Start

					// In Flush mode with no height left, the list ends without output. MasterFlush
					// always creates a child composition.
					case MeasureState.Start:

						_freshBreak = false;

						switch ( mode )
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;

							case MeasureMode.Flush:
								if ( composition.ResidualHeight > 0.0f )
								{
									_state = MeasureState.Create;
								}
								else
								{
									_state = MeasureState.End;
								}
								break;

							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}

						break;

					#endregion //Start

					#region FreshBreak

					// Same routing as Start, but it records that layout resumed after a break,
					// which relaxes the keep rules in Layout.
					case MeasureState.FreshBreak:

						_freshBreak = true;

						switch ( mode )
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;

							case MeasureMode.Flush:
								if ( composition.ResidualHeight > 0.0f )
								{
									_state = MeasureState.Create;
								}
								else
								{
									_state = MeasureState.End;
								}
								break;

							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}

						break;

					#endregion //FreshBreak

					#region CheckOffset

					case MeasureState.CheckOffset:

						// Both vertical margins must fit. For example, Top 10 and Bottom 10 with a
						// residual height of 15 gives BreakBefore.
						float vMargin = _margins != null ? _margins.Top + _margins.Bottom : 0.0f;

						if ( composition.ResidualHeight < vMargin )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}

						_state = MeasureState.Create;

						break;

					#endregion //CheckOffset

					#region Create

					// The child sits below the height already used, inset by the margins. For
					// example, scene top 0, ActiveHeight 120 and top margin 10 give c.Top = 130.
					case MeasureState.Create:

						c = new Composition( );
						c.Parent = composition;
						c.Left = composition.Scene.Left;
						c.Top = composition.Scene.Top + composition.ActiveHeight;

						if ( _margins != null )
						{
							c.Left += _margins.Left;
							c.Top += _margins.Top;
							c.Width = composition.Scene.Width - _margins.Left - _margins.Right;
							c.Height = composition.ResidualHeight - _margins.Top - _margins.Bottom;
						}
						else
						{
							c.Width = composition.Scene.Width;
							c.Height = composition.ResidualHeight;
						}

						c.Margins = _margins;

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
						// Starting from _marker makes a resumed call skip the items already placed
						// on earlier areas.
						int markerValue = _marker;
						int valueCount = _items.Count;

						// KeepSolid path: if any item breaks on a non-fresh area, every item
						// measured in this pass is reset and the whole remaining list asks to move
						// to the next area.
						if ( _keepSolid )
						{
							while ( !e && markerValue < valueCount )
							{
								QuickListItem item = _items[ markerValue ];

								item.Index = markerValue;

								MeasureResult result = item.Measure( c, graphics, MeasureMode.Normal );

								if ( result == MeasureResult.BreakBefore || result == MeasureResult.ContentBreak )
								{
									if ( ! _freshBreak )
									{
										for ( int n = _marker ; n <= markerValue; n++ )
										{
											item = _items[ n ];				
											item.Reset( );
										}

										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									else
									{
										/*
										 * The first item's height is bigger than the page height.
										 */
										if ( _marker == markerValue && ( result == MeasureResult.BreakBefore ) )
										{
											_state = MeasureState.FreshBreak;
											return MeasureResult.BreakBefore;
										}
									}

									e = true;
								}
								else if ( result == MeasureResult.Ok )
								{
									markerValue++;
									
									if ( markerValue < valueCount )
									{
										// The interval is added only between items, so three items
										// get two intervals.
										c.ActiveHeight += _interval;
									}
								}
							}
						}
						else
						{
							bool freshBreak = _freshBreak;
							// Holds the index of the first item in a run of KeepWithNext items.
							// The matching c.Mark() saves the point that Rollback returns to.
							int keepWithNextMarker = -1;

							while ( !e && markerValue < valueCount )
							{
								QuickListItem item = _items[ markerValue ];

								item.Index = markerValue;

								// A run is not tracked on a fresh area until one item has fitted,
								// because moving the run again would not help.
								if ( ( ! freshBreak ) && item.KeepWithNext && keepWithNextMarker == -1 )
								{
									keepWithNextMarker = markerValue;
									c.Mark( );
								}
								
								MeasureResult result = item.Measure( c, graphics, MeasureMode.Normal );

								if ( result != MeasureResult.Ok )
								{
									// On a fresh area, an item that cannot start is forced in
									// Flush mode. Layout stops after it only if more items remain.
									if ( freshBreak && result == MeasureResult.BreakBefore )
									{
										item.Measure( c, graphics, MeasureMode.Flush );
										keepWithNextMarker = -1;
										markerValue++;

										if ( markerValue < valueCount )
										{
											c.ActiveHeight += _interval;
											e = true;
										}
									}
									else
									{
										// The first item of this pass cannot start here, so the
										// whole list asks for a break before it.
										if ( _marker == markerValue && ( result == MeasureResult.BreakBefore ) )
										{									
											_state = MeasureState.FreshBreak;
											return MeasureResult.BreakBefore;
										}

										if ( result == MeasureResult.BreakBefore ||  result == MeasureResult.ContentBreak )
										{
											// The run that should stay together is undone. The
											// child rolls back to the mark, the run's items are
											// reset, and the run is laid out again on the next
											// area.
											if ( keepWithNextMarker >= 0 && ( item.KeepWithNext || result == MeasureResult.BreakBefore ) )
											{
												c.Rollback( );

												for ( int n = keepWithNextMarker ; n <= markerValue; n++ )
												{
													item = _items[ n ];				
													item.Reset( );
												}

												markerValue = keepWithNextMarker;
												keepWithNextMarker = -1;
											}
										}
										else
										{
											keepWithNextMarker = -1;
										}
						
										e = true;
									}
								}
								else
								{
									markerValue++;
						
									if ( markerValue < valueCount )
									{
										c.ActiveHeight += _interval;
									}

									freshBreak = false;
								}

								// An item without KeepWithNext closes the current run.
								if ( ! item.KeepWithNext )
								{
									keepWithNextMarker = -1;
								}
							}
						}

						// An empty child is not added, so no blank margins are spent on it.
						bool empty = ( c.Content.Count == 0 );

						//
						// Add composition to the content of the cell
						//
						if ( ! empty )
						{
							composition.Content.Add( c );

							//
							// If the cell contents overflow the cell..
							//
							if ( c.ResidualHeight > 0.0f )
							{
								// The child shrinks to its used height. For example, a height of
								// 500 with a residual of 320 becomes 180.
								c.Height -= c.ResidualHeight;
							}

							composition.ActiveHeight += c.Height;

							if ( _margins != null )
							{
								composition.ActiveHeight += _margins.Top + _margins.Bottom;
							}
						}

						_marker = markerValue;

						// A break leaves the state at FreshBreak, so the next call resumes from
						// the saved marker.
						if ( e )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}

						_state = MeasureState.End;

						break;

					#endregion //Layout

					#region Flush

					// Lays out every remaining item in MasterFlush mode and ignores all breaks.
					// The child is added even if it is empty.
					case MeasureState.Flush:

						int markerValue2 = _marker;
						int valueCount2 = _items.Count;

						while ( markerValue2 < valueCount2 )
						{
							QuickListItem item = _items[ markerValue2 ];

							item.Index = markerValue2;

							item.Measure( c, graphics, MeasureMode.MasterFlush );

							markerValue2++;
						
							if ( markerValue2 < valueCount2 )
							{
								c.ActiveHeight += _interval;
							}
						}

						// add composition to the content of the cell
						composition.Content.Add( c );

						// If the cell contents overflow the cell..
						if ( c.ResidualHeight > 0.0f )
						{
							c.Height -= c.ResidualHeight;
						}

						composition.ActiveHeight += c.Height;

						if ( _margins != null )
						{
							composition.ActiveHeight += _margins.Top + _margins.Bottom;
						}

						_marker = markerValue2;

						_state = MeasureState.End;

						break;

					#endregion //Flush
				}
			}
		}

		public override void Process( Visitor visitor )
		{
			visitor.Process( this );

			foreach ( QuickListItem item in _items )
			{
				item.Process( visitor );
			}

			visitor.Exit( this );
		}

		/// <summary>
		/// Each item is reset first, then the list goes back to its first item.
		/// </summary>
		public override void Reset( )
		{
			foreach ( QuickListItem item in _items )
			{
				item.Reset( );
			}

			_marker = 0;

			base.Reset( );
		}

		#endregion //Public

		#endregion //Methods

		#region Properties
		
		public override ElementType Type
		{
			get
			{
				return ElementType.QuickList;
			}
		}

		#region Public

		public Brush Brush
		{
			get
			{
				return _brush;
			}

			set
			{
				// A null brush is rejected, so Brush is never null.
				if ( value == null ) throw new ArgumentNullException( );

				_brush = value;
			}
		}

		public Font Font
		{
			get
			{
				return _font;
			}

			set
			{
				if ( value == null ) throw new ArgumentNullException( );

				_font = value;
			}
		}

		public float Interval
		{
			get
			{
				return _interval;
			}

			set
			{
				_interval = value;
			}
		}


		public QuickListItemCollection Items
		{
			get
			{
				return _items;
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

		public bool Numbered
		{
			get
			{
				return _numbered;
			}

			set
			{
				_numbered = value;
			}
		}

		public object Parent
		{
			get
			{
				return this.parent;
			}
		}

		#endregion
		#endregion

		#region Interface Implementation

		/// <summary>
		/// The new item keeps a reference to this list and is appended at the end. Its Index is set
		/// only during Measure.
		/// </summary>
		public IQuickListItem AddItem( string text )
		{
			if ( text == null ) throw new ArgumentNullException( "text" );

			QuickListItem item = new QuickListItem( _report, this, text );

			_items.Add( item );

			return item;
		}

		/// <summary>
		/// A null parent throws. A later call replaces the stored parent.
		/// </summary>
		public void InitializeParent( object parent )
		{
			if ( parent != null )
			{
				this.parent = parent;

				return;
			}

			throw new ArgumentNullException( "parent" );
		}

		#endregion Interface Implementation
	}

	#endregion //QuickList
}
