using System;
using System.Collections.Generic;
using System.Diagnostics;
using Infragistics.Documents.Reports.Graphics;

#if GRID || RELEASE

namespace Infragistics.Documents.Reports.Report.Grid
{
    internal class GridColumn : Element, IGridColumn
    {
        private static readonly HorizontalMargins DefaultMargins = new HorizontalMargins();

        private Grid _grid;
        private Width _width;
        private HorizontalMargins _margins;

        // --- measurement --- //
        private float _activeWidth;

        /// <summary>
        /// Initializes a new instance of the <see cref="GridColumn"/> class.
        /// </summary>
        public GridColumn(Infragistics.Documents.Reports.Report.Report report, Grid grid) : base(report)
        {
            _grid = grid;
            _width = MaxWidth.Instance;
        }

        public float ActiveWidth
        {
            get => _activeWidth;
            set => _activeWidth = value;
        }

        public Grid Grid => _grid;

        IGrid parent;

        public IGrid Parent => parent;

        public HorizontalMargins Margins
        {
            get { return _margins ?? (_margins = new HorizontalMargins()); }
            set { _margins = value; }
        }

        internal HorizontalMargins MarginsResolved => _margins ?? DefaultMargins;

        public Width Width
        {
            get { return _width; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                _width = value;
            }
        }

        public void InitializeParent(IGrid parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            this.parent = parent;
        }

        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            visitor.Exit(this);
        }

        public override void Reset()
        {
            _activeWidth = 0;
        }

        public override ElementType Type => ElementType.GridColumn;
    }

    internal class GridColumnCollection : List<GridColumn>
    {
    }
}

#endif
