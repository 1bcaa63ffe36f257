/*
 * Walks a report as a visitor and gathers the distinct pattern objects used by texts, tables,
 * grids, flows, lists and trees, each kind in its own ordered collection. A parallel dictionary
 * per kind maps each pattern to its 1-based position in that collection, and the GetId overloads
 * read those dictionaries. Elements whose pattern is null are skipped. Ids exist only for patterns
 * already visited, so GetId is meant to run after the walk.
 */
using Flow = Infragistics.Documents.Reports.Report.Flow;
using Grid = Infragistics.Documents.Reports.Report.Grid;
using List = Infragistics.Documents.Reports.Report.List;
using Table = Infragistics.Documents.Reports.Report.Table;
using Text = Infragistics.Documents.Reports.Report.Text;
using Tree = Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report.Collectors
{
	internal class PatternCollector : Visitor
	{
		/// <summary>
		/// Ordered lists of first-seen patterns, one per element kind; a pattern's index here plus
		/// one is its id.
		/// </summary>
		private Text.TextPatternCollection				_textPatterns;
		private Table.TablePatternCollection			_tablePatterns;
		private Grid.GridPatternCollection				_gridPatterns;
		private Flow.FlowPatternCollection				_flowPatterns;
		private List.ListPatternCollection				_listPatterns;
		private Tree.TreePatternCollection				_treePatterns;

		/// <summary>
		/// Lookup from pattern to id, kept in step with the matching collection. Ids are per kind,
		/// so text pattern 1 and table pattern 1 can both exist. The 25 is only an initial
		/// capacity.
		/// </summary>
		private System.Collections.Generic.Dictionary<Text.TextPattern, int>		_textPatternIds;
		private System.Collections.Generic.Dictionary<Table.TablePattern, int>		_tablePatternIds;
		private System.Collections.Generic.Dictionary<Grid.GridPattern, int>		_gridPatternIds;
		private System.Collections.Generic.Dictionary<Flow.FlowPattern, int>		_flowPatternIds;
		private System.Collections.Generic.Dictionary<List.ListPattern, int>		_listPatternIds;
		private System.Collections.Generic.Dictionary<Tree.TreePattern, int>		_treePatternIds;

		public PatternCollector()
		{
			_textPatterns		= new Text.TextPatternCollection();
			_tablePatterns		= new Table.TablePatternCollection();
			_gridPatterns		= new Grid.GridPatternCollection();
			_flowPatterns		= new Flow.FlowPatternCollection();
			_listPatterns		= new List.ListPatternCollection();
			_treePatterns		= new Tree.TreePatternCollection();

			_textPatternIds		= new System.Collections.Generic.Dictionary<Text.TextPattern, int>( 25 );
			_tablePatternIds	= new System.Collections.Generic.Dictionary<Table.TablePattern, int>( 25 );
			_gridPatternIds		= new System.Collections.Generic.Dictionary<Grid.GridPattern, int>( 25 );
			_flowPatternIds		= new System.Collections.Generic.Dictionary<Flow.FlowPattern, int>( 25 );
			_listPatternIds		= new System.Collections.Generic.Dictionary<List.ListPattern, int>( 25 );
			_treePatternIds		= new System.Collections.Generic.Dictionary<Tree.TreePattern, int>( 25 );
		}

		public Flow.FlowPatternCollection FlowPatterns
		{
			get { return _flowPatterns; }
		}

		public Grid.GridPatternCollection GridPatterns
		{
			get { return _gridPatterns; }
		}

		public List.ListPatternCollection ListPatterns
		{
			get { return _listPatterns; }
		}

		public Table.TablePatternCollection TablePatterns
		{
			get { return _tablePatterns; }
		}

		public Text.TextPatternCollection TextPatterns
		{
			get { return _textPatterns; }
		}

		public Tree.TreePatternCollection TreePatterns
		{
			get { return _treePatterns; }
		}

		#region Visitor members

		/// <summary>
		/// Each Process overload follows the same steps for its kind. If the pattern is unseen, it
		/// is added to the collection first and the collection's new Count is then recorded as its
		/// id. Example: patterns P, Q, P give P=1 and Q=2, and the second P is ignored.
		/// </summary>
		public override void Process( Text.Text text )
		{
			Text.TextPattern		pattern;

			pattern = text.Pattern;
			if( pattern != null )
			{
				if( _textPatternIds.ContainsKey( pattern ) == false )
				{
					_textPatterns.Add( pattern );
					// Count is read after the Add, so it equals the pattern's 1-based position in
					// the collection.
					_textPatternIds.Add( pattern, _textPatterns.Count );
				}
			}
		}

		public override void Process( Table.Table table )
		{
			Table.TablePattern		pattern;

			pattern = table.Pattern;
			if( pattern != null )
			{
				if( _tablePatternIds.ContainsKey( pattern ) == false )
				{
					_tablePatterns.Add( pattern );
					_tablePatternIds.Add( pattern, _tablePatterns.Count );
				}
			}
		}

		public override void Process( Grid.Grid grid )
		{
			Grid.GridPattern		pattern;

			pattern = grid.Pattern;
			if( pattern != null )
			{
				if( _gridPatternIds.ContainsKey( pattern ) == false )
				{
					_gridPatterns.Add( pattern );
					_gridPatternIds.Add( pattern, _gridPatterns.Count );
				}
			}
		}

		public override void Process( Flow.Flow flow )
		{
			Flow.FlowPattern		pattern;

			pattern = flow.Pattern;
			if( pattern != null )
			{
				if( _flowPatternIds.ContainsKey( pattern ) == false )
				{
					_flowPatterns.Add( pattern );
					_flowPatternIds.Add( pattern, _flowPatterns.Count );
				}
			}
		}

		public override void Process( List.List list )
		{
			List.ListPattern		pattern;

			pattern = list.Pattern;
			if( pattern != null )
			{
				if( _listPatternIds.ContainsKey( pattern ) == false )
				{
					_listPatterns.Add( pattern );
					_listPatternIds.Add( pattern, _listPatterns.Count );
				}
			}
		}

		public override void Process( Tree.Tree tree )
		{
			Tree.TreePattern		pattern;

			pattern = tree.Pattern;
			if( pattern != null )
			{
				if( _treePatternIds.ContainsKey( pattern ) == false )
				{
					_treePatterns.Add( pattern );
					_treePatternIds.Add( pattern, _treePatterns.Count );
				}
			}
		}

		#endregion

		/// <summary>
		/// Returns -1 both for null and for a pattern never collected, so -1 means no id. The other
		/// GetId overloads behave the same for their kinds.
		/// </summary>
		public int GetId( Text.TextPattern pattern )
		{
			if( pattern == null )
				return -1;
			if( _textPatternIds.ContainsKey( pattern ) )
				return _textPatternIds[pattern];
			return -1;
		}

		public int GetId( Table.TablePattern pattern )
		{
			if( pattern == null )
				return -1;
			if( _tablePatternIds.ContainsKey( pattern ) )
				return _tablePatternIds[pattern];
			return -1;
		}

		public int GetId( Grid.GridPattern pattern )
		{
			if( pattern == null )
				return -1;
			if( _gridPatternIds.ContainsKey( pattern ) )
				return _gridPatternIds[pattern];
			return -1;
		}

		public int GetId( Flow.FlowPattern pattern )
		{
			if( pattern == null )
				return -1;
			if( _flowPatternIds.ContainsKey( pattern ) )
				return _flowPatternIds[pattern];
			return -1;
		}

		public int GetId( List.ListPattern pattern )
		{
			if( pattern == null )
				return -1;
			if( _listPatternIds.ContainsKey( pattern ) )
				return _listPatternIds[pattern];
			return -1;
		}

		public int GetId( Tree.TreePattern pattern )
		{
			if( pattern == null )
				return -1;
			if( _treePatternIds.ContainsKey( pattern ) )
				return _treePatternIds[pattern];
			return -1;
		}
	}
}
