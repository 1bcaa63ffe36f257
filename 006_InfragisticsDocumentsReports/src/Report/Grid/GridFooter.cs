using System;

#if GRID || RELEASE

namespace Infragistics.Documents.Reports.Report.Grid
{

    internal class GridFooter : GridRow, IGridFooter
    {
        private bool _repeat;

        /// <summary>
        /// Initializes a new instance of the <see cref="GridFooter"/> class.
        /// </summary>
        public GridFooter(Infragistics.Documents.Reports.Report.Report report, Grid grid) : base(report, grid) { }

        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            foreach (GridCell element in _cells)
                element.Process(visitor);
            visitor.Exit(this);
        }

        public override ElementType Type => ElementType.GridFooter;

        public bool Repeat
        {
            get => _repeat;
            set => _repeat = value;
        }
    }
}

#endif
