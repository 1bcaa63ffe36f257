/*
 * A panel drawn as page background by Section.AddPage, picked by page index; it repeats on later
 * pages unless Repeat is turned off.
 */
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.Section
{
    internal class Stationery : Panel, IStationery
    {
        private bool _repeat;

        public Stationery(Report report)
            : base(report)
        {
            // Because Repeat defaults to true, one stationery covers every page: AddPage
            // re-appends it after each use.
            this._repeat = true;
        }

        public bool Repeat
        {
            get
            {
                return this._repeat;
            }

            set
            {
                this._repeat = value;
            }
        }

        /// <summary>
        /// Visits itself, then its content elements, then calls Exit.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            foreach (Element element in this._content)
            {
                element.Process(visitor);
            }

            visitor.Exit(this);
        }

        public override ElementType Type
        {
            get
            {
                return ElementType.Stationery;
            }
        }
    }
}
