using System;

namespace Infragistics.Documents.Reports.Report
{
    /// <summary>
    /// Progress data raised while a document is being published. Current is fractional while Total
    /// is a whole count.
    /// </summary>
    public class PublishProgressEventArgs : EventArgs
    {
        private readonly double _current;
        private readonly int _total;
        public PublishProgressEventArgs(double current, int total)
        {
            _current = current;
            _total = total;
        }

        /// <summary>
        /// Total work estimated
        /// </summary>
        public int Total => _total;

        /// <summary>
        /// Current work estimation
        /// </summary>
        public double Current => _current;

        /// <summary>
        /// Indicates if the progress of pdf publishing process loaded
        /// </summary>
        public bool IsFinished => Math.Abs(Total - Current) < 0.001;

        /// <summary>
        /// Percentage of the work
        /// </summary>
        public double Percentage
        {
            get
            {
                // This is a fraction from 0 to 1, not a percentage from 0 to 100. For example,
                // Current 25 with Total 100 gives 0.25.
                return Current / Total;
            }
        }
    }
}
