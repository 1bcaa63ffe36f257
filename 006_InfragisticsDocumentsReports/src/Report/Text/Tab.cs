/*
 * A tab stop with a strictly positive offset and a leader format, which defaults to Spaces. Both
 * the constructor and the Offset setter throw ArgumentOutOfRangeException for zero or negative
 * offsets.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text
{
	public class Tab
	{
		private float _offset;
		private LeaderFormat _leader;

		public Tab( float offset ) : this(offset, LeaderFormat.Spaces)
		{
		}

		public Tab(float offset, LeaderFormat leader)
		{
			if ( offset <= 0 )
				throw new ArgumentOutOfRangeException( "offset", "(0.0, ...]" );
			_offset = offset;
            _leader = leader;
		}

        public float Offset
        {
            get
            {
                return this._offset;
            }
            set
            {
                if ( value <= 0 )
                    throw new ArgumentOutOfRangeException( "offset", "(0.0, ...]" );
                this._offset = value;
            }
        }

        public LeaderFormat Leader
        {
            get
            {
                return this._leader;
            }
            set
            {
                this._leader = value;
            }
        }
	}
}
