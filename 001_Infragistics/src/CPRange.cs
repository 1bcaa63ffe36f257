namespace Infragistics
{
    //// Represents a range of indices within an Array, using the left-inclusive/right-exclusive convention
    public class CPRange
    {
        /// <summary>
        /// Location is the first index; Location + Length is one past the last.
        /// </summary>
        public int Location;
        public int Length;

        public CPRange(int loc, int len)
        {
            Location = loc;
            Length = len;
        }
    }
}
