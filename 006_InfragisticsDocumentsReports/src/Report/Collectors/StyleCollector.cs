/*
 * Walks a report as a visitor and collects distinct text styles from sections, texts, lists,
 * tables of contents and indexes. Styles are deduplicated by the key from GetHashKey and numbered
 * from 1 in order of first sighting. GetId maps a style back to its number.
 */
using List = Infragistics.Documents.Reports.Report.List;
using Report = Infragistics.Documents.Reports.Report;
using Section = Infragistics.Documents.Reports.Report.Section;
using Text = Infragistics.Documents.Reports.Report.Text;
using TOC = Infragistics.Documents.Reports.Report.TOC;

namespace Infragistics.Documents.Reports.Report.Collectors
{
	internal class StyleCollector : Visitor
	{
		Text.StyleCollection						_styles;
		System.Collections.Generic.Dictionary<Text.StyleHashKey, int>	_ids;

		public StyleCollector()
		{
			_styles		= new Text.StyleCollection();
			_ids		= new System.Collections.Generic.Dictionary<Text.StyleHashKey, int>( 25 );
		}

		public Text.StyleCollection Styles
		{
			get { return _styles; }
		}

		#region visitor members

		public override void Process( Section.Section section )
		{
			if( section.PageNumbering != null )
				ProcessStyle( section.PageNumbering.Style );
			if( section.LineNumbering != null )
				ProcessStyle( section.LineNumbering.Style );
		}

		public override void Process( Text.Text text )
		{
			Text.Style style;

			style = text.StyleResolved;
			ProcessStyle( style );

			if( text.LineNumbering != null )
				ProcessStyle( text.LineNumbering.Style );
			if( text.FirstLetter != null )
				ProcessStyle( text.FirstLetter.Style );

			foreach( Text.Atoms.Atom atom in text.Atoms )
			{
				// An atom's style is only processed when it is a different object from the
				// previous one; equal keys are still caught in ProcessStyle.
				if( (object)style != (object)atom.Style )
				{
					style = atom.Style;
					ProcessStyle( style );
				}
			}
		}
		
		public override void Process( List.List list )
		{
			ProcessStyle( list.Bullets.Style );
		}

		public override void Process( TOC.TOC toc )
		{
			foreach( TOC.Level level in toc.Levels )
			{
				ProcessStyle( level.Style );
			}
		}

		public override void Process( Index.Index index )
		{
			ProcessStyle( index.Alphabet.Style );
			foreach ( Index.IndexLevel level in index.Levels )
				ProcessStyle( level.Style );
		}

		#endregion

		/// <summary>
		/// The first style seen with a given key is the one stored, and later styles with an equal
		/// key share its id. Example: two separate style objects with equal keys give one entry
		/// with id 1.
		/// </summary>
		private void ProcessStyle( Text.Style style )
		{
			Text.StyleHashKey    key = style.GetHashKey();

			if( _ids.ContainsKey( key ) == false )
			{
				_styles.Add( style );
				_ids.Add( key, _styles.Count );
			}
		}

		/// <summary>
		/// Returns -1 for null or for a style whose key was never collected. Any style with an
		/// equal key gets the stored id.
		/// </summary>
		public int GetId( Text.Style style )
		{
			if( style == null )
				return -1;
			Text.StyleHashKey	key;

			key = style.GetHashKey();
			if( _ids.ContainsKey( key ) == true )
				return _ids[key];
			return -1;
		}		
	}
}
