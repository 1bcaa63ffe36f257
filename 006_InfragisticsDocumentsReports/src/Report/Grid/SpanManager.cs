/*
 * Tracks a grid cell, a projection area and a skip counter for each of a fixed number of slots,
 * and supports save and restore. Mark copies the current entries, Next counts each positive skip
 * counter down by one, and Rollback puts the saved entries back. Rollback restores whatever Mark
 * last saved, so a Mark must come before it. BreakAhead and FreshBreak are plain flags kept
 * alongside.
 */
namespace Infragistics.Documents.Reports.Report.Grid
{
    internal class SpanManager
    {
        public class Entry
        {
            private int             _skipCounter = 0;
            private GridCell        _cell        = null;
            private Projection.Area _area        = null;
            
            public Entry() 
            {
            }
            
            public Entry( int skipCounter, GridCell cell, Projection.Area area )
            {
                _skipCounter = skipCounter;
                _cell        = cell;
                _area        = area;
            }
            
            public Projection.Area Area
            {
                get { return _area;  }
                set { _area = value; }
            }
            
            public GridCell Cell
            {
                get { return _cell; }
            }
            
            public int SkipCounter
            {
                get { return _skipCounter;  }
                set { _skipCounter = value; }
            } 
        }
        
        private Entry[] _buffer;
        private Entry[] _marker;

        private bool _breakAhead;
        private bool _freshBreak;
        
        /// <summary>
        /// Fills the buffer with empty entries so the indexer and Next never meet a null slot. The
        /// marker array stays empty until Mark runs.
        /// </summary>
        public SpanManager( int capacity )
        {
            _buffer = new Entry[capacity];
            for( int i = 0; i < capacity; i++ )
                _buffer[i] = new Entry();
            _marker = new Entry[capacity];
        }

        public bool BreakAhead
        {
            get{  return _breakAhead; }
            set{  _breakAhead= value; }
        }
        
        public bool FreshBreak
        {
            get{  return _freshBreak; }
            set{  _freshBreak= value; }
        }
        
        public Entry this[int index]
        {
            get { return _buffer[index];  }
            set { _buffer[index] = value; }
        }
        
        /// <summary>
        /// Stores new Entry copies rather than references, because Next changes counters in place;
        /// without the copies a rollback would restore counters already decremented.
        /// </summary>
        public void Mark()
        {
            int i = 0;
            foreach( Entry e in _buffer )
            {
                _marker[i++] = new Entry( e.SkipCounter, e.Cell, e.Area );
            }
        }
        
        /// <summary>
        /// Counters stop at zero. Example: counters 2, 0, 1 become 1, 0, 0.
        /// </summary>
        public void Next()
        {
            foreach( Entry e in _buffer )
            {
                if( e.SkipCounter > 0 )
                    e.SkipCounter--;
            }
        }
        
        /// <summary>
        /// Places the marked Entry objects themselves into the buffer, so a later Next also changes
        /// the saved copies. Call Mark again before relying on a second Rollback to the same state.
        /// </summary>
        public void Rollback()
        {
            int i = 0;
            foreach( Entry e in _marker )
            {
                _buffer[i] = e;
                i++;
            }
        }
    }
}
