using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Defines a point in a <see cref="ChartGradientFill"/> class.
    /// </summary>
    public class GradientStop
    {
        #region Fields

        private WorkbookColorInfo _color;
        private float _position;

        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="GradientStop"/> class.
        /// </summary>
        /// <param name="position">The position of the stop. Must be between 0 and 1.</param>
        /// <param name="color">The <see cref="Color"/> at the specified position.</param>
        public GradientStop(
            WorkbookColorInfo color,
            float position)
        {
            ValidatePosition(position);

            this._color = color;
            this._position = position;
        }

        #endregion //Constructor

        #region Properties

        #region Public Properties

        /// <summary>
        /// Gets the color of the stop.
        /// </summary>
        public WorkbookColorInfo Color
        {
            get { return this._color; }
        }

        /// <summary>
        /// Gets the position of the stop. A value of 0 indicate the top while 1 indicates the bottom.
        /// </summary>
        public float Position
        {
            get { return this._position; }
        }

        #endregion // Public Properties
        #endregion //Properties

        #region Methods

        #region Common

        /// <summary>
        /// Both 0 and 1 are valid; NaN is not less than 0 or greater than 1, so it is not rejected.
        /// </summary>
        internal static void ValidatePosition(float value, string paramName = null)
        {
            if (value < 0 || value > 1)
            {
                string msg = Utilities.GetString("LE_GradientStop_InvalidPosition");

                throw new ArgumentOutOfRangeException(paramName, msg);
            }
        }

        #endregion //Common

        #endregion //Methods

        #region SortComparer

        internal class SortComparer : IComparer<GradientStop>
        {
            #region IComparer<GradientStop> Members

            int IComparer<GradientStop>.Compare(GradientStop x, GradientStop y)
            {
                // A null stop compares equal to everything, so sorting leaves it where it is.
                if (x == null || y == null)
                    return 0;

                var xPos = x.Position;
                var yPos = y.Position;

                return xPos.CompareTo(yPos);
            }

            #endregion //IComparer<GradientStop> Members
        }

        #endregion //SortComparer
    }
}
