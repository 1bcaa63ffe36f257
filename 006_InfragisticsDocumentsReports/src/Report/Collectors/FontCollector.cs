/*
 * Visits a report and numbers each distinct font in order of first sighting. Fonts come from the
 * report's font list, quick texts, quick lists, text cells and labels.
 */
using System.Collections.Generic;

using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Collectors
{
    internal class FontCollector : Visitor
    {
        private Dictionary<Font, int> _fonts;

        public FontCollector()
        {
            _fonts = new Dictionary<Font, int>( 25 );
        }

        public Dictionary<Font, int> Fonts
        {
            get { return _fonts; }
        }

        public override void Process( Report report )
        {
            foreach( Font font in report.Fonts )
            {
                AddFont( font ); 
            }
        }

        public override void Process( QuickText.QuickText text )
        {
            AddFont( text.Font );
        }

        public override void Process( QuickList.QuickList list )
        {
            AddFont( list.Font );
        }
        
        public override void Process( QuickTable.TextCell cell )
        {
            AddFont( cell.Font );
        }
        
        public override void Process( Shapes.Label label )
        {
            AddFont( label.Font );
        }

        /// <summary>
        /// A new font gets Count + 1, so the first is 1, and a repeat keeps its first id. There is
        /// no null check here, so each font passed in must be non-null, since the dictionary does
        /// not accept a null key.
        /// </summary>
        private void AddFont( Font font )
        {
            if( _fonts.ContainsKey( font ) == false )
            {
                _fonts.Add( font, _fonts.Count + 1 );
            }
        }
    }
}
