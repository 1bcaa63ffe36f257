/*
 * Holds explicit tab stops plus a default stop at 35 that repeats across the line. GetTab finds
 * the stop that follows a given x.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text
{
	public class Tabs
	{
		private Tab _default;
		private TabCollection _content;

		public Tabs() 
		{
			_default = new Tab( 35 );
			_content = new TabCollection();
		}

		internal TabCollection Content
		{
			get
			{
				return _content;
			}
		}

		public Tab Default
		{
			get
			{				
				return _default;
			}
		}

		public Tab AddTab( float offset )
		{
			Tab tab = new Tab( offset );
			_content.Add( tab );
			return tab;
		}

        public Tab AddTab(float offset, LeaderFormat leader)
        {
            if (offset <= 0)
                throw new ArgumentOutOfRangeException("offset", "(0.0, ...]");
            Tab tab = new Tab(offset, leader);
            _content.Add(tab);
            return tab;
        }
        
        /// <summary>
        /// Returns the first explicit tab past x in insertion order, so the list order matters.
        /// Otherwise it returns a new tab at the next multiple of the default offset strictly
        /// greater than x. For example, with default 35 and x = 70, it steps 35, 70, 105 and
        /// returns 105. The loop ends because Tab forbids non-positive offsets.
        /// </summary>
        internal Tab GetTab( float x )
		{
			foreach ( Tab t in _content )
				if ( x < t.Offset )
					return t;
			float offset = _default.Offset;
			while ( x >= offset )
				offset += _default.Offset;
			return new Tab( offset, _default.Leader);
		}
	}
}
