using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infragistics.Documents.Excel.Serialization;
using System.Drawing;

namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Returns or sets a subclass of <see cref="ChartFillBase"/> that represents a gradient fill on a element of the chart.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// This class represents a graduated fill based on a collection of <see cref="GradientStop"/>s. The fill will be rendered
    /// by transition between each <see cref="GradientStop"/> based on the specific <see cref="GradientStop.Position"/>, <see cref="GradientType"/>, 
    /// <see cref="Angle"/> and <see cref="GradientStop.Color"/>.
    /// </para>
    /// </remarks>
    /// <seealso cref="Angle"/><seealso cref="GradientStop"/>
    public class ChartGradientFill : ChartFillBase
    {
        #region Fields

        private List<GradientStop> _stops;
        private GradientType _gradientType;
        private double _angle;
        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="ChartGradientFill"/> class based on the <see cref="GradientStop"/>s provided.
        /// </summary>
        /// <param name="gradientType">The <see cref="Charts.GradientType"/> to apply.</param>
        /// <param name="stops">The collection of <see cref="GradientStop"/> defining the colors and their position used when creating the gradient fill.</param>
        /// <param name="angle">The angle in degrees in which to render the gradient.</param>
        /// <exception cref="System.ArgumentNullException"/><exception cref="System.Exception"/>
        public ChartGradientFill(
            GradientType gradientType,
            IEnumerable<GradientStop> stops,
            double angle = 0)
            : base(null)
        {
            // A null stops sequence throws here, and an empty one throws in InitializeStops.
            if (stops == null)
                throw new ArgumentNullException("stops");

            this._gradientType = gradientType;
            this._angle = angle;
            this.InitializeStops(stops);
        }

        #endregion //Constructor

        #region Properties

        #region Public

        /// <summary>
        /// Gets the degree to with a gradient is rotated when drawn in the gradient.
        /// </summary>
        public double Angle
        {
            get { return this._angle; }
        }

        /// <summary>
        /// Gets the <see cref="Charts.GradientType"/>.
        /// </summary>
        public GradientType GradientType
        {
            get { return this._gradientType; }
        }

        #endregion //Public

        #endregion // Properties
        #region Methods

        #region Public Methods
        #region GetStops

        /// <summary>
        /// Gets the collection of <see cref="GradientStop"/>s for the gradient fill. The order of the items will
        /// be ordered based on the ascending sort order based on their <see cref="GradientStop.Position"/>.
        /// </summary>
        public IEnumerable<GradientStop> GetStops()
        {
            // Returns a copy, so callers can't reorder or change the stored stops.
            return this._stops.ToArray();
        }
        #endregion // GetStops
        #endregion // Public Methods

        #region Common Private Methods

        private void InitializeStops(IEnumerable<GradientStop> stops)
        {
            // The stops are copied, so later changes to the caller's sequence don't affect this
            // fill.
            this._stops = stops == null ? null : new List<GradientStop>(stops);

            if (this._stops == null || this._stops.Count < 1)
                throw new Exception(Infragistics.Documents.Core.Utilities.GetString("LE_ChartGradientFill_EmptyStops"));

            // Stops are sorted by position so that GetStops returns them in ascending order.
            Infragistics.Documents.Core.Utilities.SortMergeGeneric(this._stops, new GradientStop.SortComparer());
        }

        #endregion //Common Private Methods
        #endregion //Methods
    }
}
