/*
 * Keeps a fixed-size array of Entry slots, each pairing a GridCell with a Min/Max float range and
 * a skip counter. All slots are created once in the constructor and reused. Callers read and
 * change slots through the indexer, Next counts every positive skip counter down by one, and Reset
 * empties all slots without reallocating them.
 */
namespace Infragistics.Documents.Reports.Report.Grid
{
	#region BoundsManager

	internal class BoundsManager
	{
		#region Nested Types

		public class Entry
		{
			private int _skipCounter;
			private GridCell _cell;
			private float _min;
			private float _max;

			#region Properties

			public GridCell Cell
			{
				get
				{
					return _cell;
				}

				set
				{
					_cell = value;
				}
			}

			public float Max
			{
				get
				{
					return _max;
				}

				set
				{
					_max = value;
				}
			}

			public float Min
			{
				get
				{
					return _min;
				}

				set
				{
					_min = value;
				}
			}

			public int SkipCounter
			{
				get
				{
					return _skipCounter;
				}

				set
				{
					_skipCounter = value;
				}
			}

			#endregion //Properties
		}

		#endregion //Nested Types

		#region Fields

		private Entry[] _buffer;

		#endregion //Fields

		#region Constructor

		public BoundsManager( int capacity )
		{
			_buffer = new Entry[ capacity ];

			for ( int n = 0; n < capacity; n++ )
			{
				_buffer[ n ] = new Entry( );
			}
		}

		#endregion //Constructor

		#region Properties

		public Entry this[ int index ]
		{
			get
			{
				return _buffer[ index ];
			}
		}

		#endregion //Properties

		#region Methods

		#region Public

		/// <summary>
		/// Counters never go below zero: a slot set to 2 reaches 0 after two calls and then stays
		/// at 0.
		/// </summary>
		public void Next( )
		{
			foreach ( Entry item in _buffer )
			{
				if ( item.SkipCounter > 0 )
				{
					item.SkipCounter--;
				}
			}
		}

		/// <summary>
		/// Min and Max keep their old values; only the counter and the cell are cleared.
		/// </summary>
		public void Reset( )
		{
			foreach ( Entry item in _buffer )
			{
				item.SkipCounter = 0;
				item.Cell = null;
			}
		}

		#endregion //Public

		#endregion //Methods
	}

	#endregion //BoundsManager
}
