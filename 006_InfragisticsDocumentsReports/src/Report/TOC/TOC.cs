/*
 * Lays out a table of contents as a list of items that are measured into the report page by page.
 * Items come from AddItem, and levels from AddLevel. Measure runs a state machine held in the
 * inherited _state field. It places items starting at _marker into a fake child composition and
 * returns BreakBefore or ContentBreak when space runs out, so a later call resumes at the saved
 * marker. Reset rewinds the items and the marker, and Process passes a visitor over the TOC and
 * then each item.
 */
using System;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.TOC
{
	/// <summary>
	/// Represents a table of content within a report document.
	/// </summary>
	internal class TOC : Element, ITOC
	{
		#region Private
		
		LevelCollection _levels;
		ItemCollection _items;
		/// <summary>
		/// Index of the first item not yet placed; it persists between Measure calls so a page
		/// break resumes where the previous page stopped.
		/// </summary>
		int _marker;
		
		#endregion
		
		#region Public
		
		/// <summary>
		/// Creates TOC with specified parent report. 
		/// </summary>
		/// <param name="report">Parent report.</param>
		public TOC( Report report ) : base( report )
		{
			_levels = new LevelCollection();
			_items = new ItemCollection();
		}
		
		#endregion
		
		#region Internal
		
		/// <summary>
		/// Gets a collection of toc-levels that represents the level of hierarchy. 
		/// </summary>
		public LevelCollection Levels
		{
			get
			{
				return _levels;
			}
		}
		
		/// <summary>
		/// Adds item into toc.
		/// </summary>
		/// <param name="level">Level of hierarchy.</param>
		/// <param name="text">Header.</param>
		/// <returns>Added toc item.</returns>
		public Item AddItem( Level level, Text.Text text )
		{
			Item item = new Item( _report, level, text );
			_items.Add( item );
			return item;
		}
		
		/// <summary>
		/// Removes all items; the next layout adds them again from the headings.
		/// </summary>
		public void ClearItems()
		{
			_items.Clear();
		}
		
		/// <summary>
		/// Adds a level into levels.
		/// </summary>
		/// <returns>Added item.</returns>
		public ILevel AddLevel()
		{
			Level level = new Level();
			_levels.Add( level );
			return level;
		}
		
		#endregion
		
		#region Element.Measure
		
		/// <summary>
		/// Measures source elements and builds composition tree with measured elements and absolute geometry.
		/// </summary>
		/// <param name="composition">Parent composition.</param>
		/// <param name="graphics">Graphics geometry.</param>
		/// <param name="mode">Measuring mode.</param>
		/// <returns>Returns result of composition.</returns>
		public override MeasureResult Measure( Projection.Composition composition, IGraphics graphics, MeasureMode mode )
		{
			Projection.Composition body = null;
			while ( true )
			{
				MeasureState state = _state;
				switch ( state )
				{
					case MeasureState.Start:
						
						// Start is a plain first entry, so forcing an oversized first item is off;
						// FreshBreak below turns it on.
						_freshBreak = false;
						
						switch ( mode )
						{
							case MeasureMode.Normal:
								
								_state = MeasureState.CheckOffset;
								continue;
							
							case MeasureMode.Flush:
								
								// In Flush mode with no room left, nothing is created and the TOC
								// finishes as Ok.
								if ( composition.ResidualHeight > 0 )
								{
									_state = MeasureState.Create;
									continue;
								}
								
								_state = MeasureState.End;
								continue;
							
							case MeasureMode.MasterFlush:
								
								_state = MeasureState.Create;
								continue;
						}
						
						break;
					
					case MeasureState.FreshBreak:
						
						_freshBreak = true;
						
						switch ( mode )
						{
							case MeasureMode.Normal:
								
								_state = MeasureState.CheckOffset;
								continue;
							
							case MeasureMode.Flush:
								
								if ( composition.ResidualHeight > 0 )
								{
									_state = MeasureState.Create;
									continue;
								}
								
								_state = MeasureState.End;
								continue;
							
							case MeasureMode.MasterFlush:
								
								_state = MeasureState.Create;
								continue;
						}
						
						break;
					
					case MeasureState.CheckOffset:
						
						// Only a negative residual means no room; exactly zero still proceeds to
						// Create.
						if ( composition.ResidualHeight < 0 )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						
						_state = MeasureState.Create;
						continue;
					
					case MeasureState.Create:
						
						// The body runs from the parent's current active height down through all
						// its residual space, and is trimmed to the used height afterwards.
						body = new Projection.Composition();
						body.Fake = true;
						body.Parent = composition;
						body.Left = composition.Scene.Left;
						body.Top = composition.Scene.Top + composition.ActiveHeight;
						body.Width = composition.Scene.Width;
						body.Height = composition.ResidualHeight;
						body.ResetScene();
						
						// Flush and MasterFlush skip break handling and place every remaining item
						// at once.
						if ( mode == MeasureMode.Normal )
						{
							_state = MeasureState.Layout;
						}
						else
						{
							_state = MeasureState.Flush;
						}
						
						continue;
						
						
					case MeasureState.Layout:
						
						bool stop = false;
						
						// A local copy keeps _marker pointing at where this pass began, so the
						// check below can tell whether the first item of the pass failed.
						int marker = _marker;
						
						int count = _items.Count;
						
						bool freshBreak = _freshBreak;
						
						while ( stop == false && marker < count )
						{
							Item item = _items[marker];
							MeasureResult result = item.Measure( body, graphics, MeasureMode.Normal );
							if ( result != MeasureResult.Ok )
							{
								// On a fresh page the first item that refuses to fit is forced in
								// with Flush; if more items follow, the page ends here.
								if ( freshBreak && result == MeasureResult.BreakBefore )
								{
									item.Measure( body, graphics, MeasureMode.Flush );
									
									marker++;
									
									if ( marker < count )
									{
										stop = true;
									}
								}
								else
								{
									// If the first item of this pass does not fit on a page that
									// was not fresh, nothing is placed and the whole TOC moves to
									// the next page.
									if ( _marker == marker && result == MeasureResult.BreakBefore )
									{
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									
									// A PageBreak result counts as placed, so the next call starts
									// with the following item.
									if ( result == MeasureResult.PageBreak )
									{
										marker++;
									}
									
									stop = true;
								}
							}
							else
							{
								marker++;
								// Only the first item after a break may be forced; once one fits,
								// a later refusal just ends the page.
								freshBreak = false;
							}
						}
						
						// An empty body is not added, so the parent's height stays unchanged.
						bool empty = body.Content.Count == 0;
						
						if ( empty == false )
						{
							composition.Content.Add( body );
							
							if ( body.ResidualHeight > 0 )
							{
								// Shrinks the body to the height actually used: a body of 500 with
								// 180 left becomes 320, and the parent's ActiveHeight grows by
								// 320.
								body.Height -= body.ResidualHeight;
							}
							
							composition.ActiveHeight += body.Height;
						}
						
						_marker = marker;
						
						if ( stop )
						{
							// ContentBreak with state FreshBreak makes the next call continue at
							// _marker with forced placement allowed.
							_state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}
						
						_state = MeasureState.End;
						continue;
					
					case MeasureState.Flush:
						
						int end = _marker;
						
						// MasterFlush measures every remaining item regardless of space, and the
						// body is added even when empty.
						for ( int _count = _items.Count; end < _count; end++ )
						{
							Item item = _items[end];
							item.Measure( body, graphics, MeasureMode.MasterFlush );
						}
						
						composition.Content.Add( body );
						
						if ( body.ResidualHeight > 0 )
						{
							body.Height -= body.ResidualHeight;
						}
						
						composition.ActiveHeight += body.Height;
						
						_marker = end;
						
						_state = MeasureState.End;
						continue;
					
					// MeasureState.End
					default:
						
						return MeasureResult.Ok;
				}
			}
		}
		
		#endregion
		
		#region Element.Process
		
		/// <summary>
		/// Processes only this element.
		/// </summary>
		/// <param name="visitor">Visitor interface.</param>
		public override void Process( Visitor visitor )
		{
			visitor.Process( this );
			
			foreach ( Element child in _items )
			{
				child.Process( visitor );
			}
			
			visitor.Exit( this );
		}
		
		#endregion
		
		#region Element.Reset
		
		/// <summary>
		/// Prepares for new measure cycle. Restores residual element state.
		/// </summary>
		public override void Reset()
		{
			foreach ( Element child in _items )
			{
				child.Reset();
			}
			
			// Rewinds to the first item so the next measure cycle lays out the whole list again.
			_marker = 0;
			base.Reset();
		}
		
		#endregion
		
		#region Element.Properties
		
		/// <summary>
		/// Gets element type.
		/// </summary>
		public override ElementType Type
		{
			get
			{
				return ElementType.TOC;
			}
		}
		
		#endregion
		
	}
}
