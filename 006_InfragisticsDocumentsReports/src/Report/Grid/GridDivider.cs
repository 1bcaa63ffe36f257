using System;

#if GRID || RELEASE

namespace Infragistics.Documents.Reports.Report.Grid
{
    internal class GridDivider : GridRow, IGridDivider
    {
        private bool _inner;

        /// <summary>
        /// Initializes a new instance of the <see cref="GridDivider"/> class.
        /// </summary>
        public GridDivider(Infragistics.Documents.Reports.Report.Report report, Grid grid) : base(report, grid) { }


        protected override void ApplyPattern(IGridCell cell)
        {
            if (_grid.Pattern != null)
                _grid.Pattern.Divider.Cell.Apply(cell);
        }

        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            foreach (GridCell element in _cells)
                element.Process(visitor);
            visitor.Exit(this);
        }

        public override ElementType Type => ElementType.GridDivider;

        public bool Inner
        {
            get => _inner;
            set => _inner = value;
        }
    }
}

#endif
