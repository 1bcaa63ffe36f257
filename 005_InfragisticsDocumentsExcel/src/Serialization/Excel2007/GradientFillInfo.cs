/*
 * Carries a gradientFill element between the file and the object model. On load, ToCellFill turns
 * the stored type, the angle or the rectangle edges, and the stops into a CellFill. On save,
 * CreateGradientFillInfo fills an instance from a CellFillGradient. Equals compares every field
 * and the stops in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// A gradientFill element: linear with an angle, or path with the four edges of the inner
    /// rectangle, and its stops.
    /// </summary>
    internal class GradientFillInfo
    {
        #region Internal Properties

        public double Bottom { get; set; }

        public double Degree { get; set; }

        public ST_GradientType FillType { get; set; }

        public double Left { get; set; }

        public double Right { get; set; }

        public List<StopInfo> Stops
        {
            get { return this.stops; }
        }

        public double Top { get; set; }

        #endregion Internal Properties

        public override bool Equals( object obj )
        {
            GradientFillInfo other = obj as GradientFillInfo;
            if ( other == null )
                return false;

            return this.FillType == other.FillType &&
                this.Degree == other.Degree &&
                this.Left == other.Left &&
                this.Right == other.Right &&
                this.Top == other.Top &&
                this.Bottom == other.Bottom &&
                this.stops.SequenceEqual( other.stops );
        }

        public override int GetHashCode()
        {
            // Only the stop count goes into the hash, not the stops themselves. This stays
            // consistent with Equals, because instances that are equal always have the same number
            // of stops.
            return HashCode.Combine( this.FillType, this.Degree, this.Left, this.Right, this.Top, this.Bottom, this.stops.Count );
        }

        #region Internal Methods

        /// <summary>
        /// A gradient needs two stops; with fewer the fill is left unset (null).
        /// </summary>
        internal CellFill ToCellFill( WorkbookLoadManager loadManager )
        {
            if ( this.stops.Count < 2 )
                return null;

            // Each stop is converted in its stored order, so the gradient keeps the file's order
            // of stops.
            CellFillGradientStop[] gradientStops = this.stops.Select( s => s.ToCellFillGradientStop( loadManager ) ).ToArray();

            // Only path gives a rectangular gradient, built from the four edges. Every other type,
            // linear included, gives a linear gradient at Degree.
            if ( this.FillType == ST_GradientType.path )
                return new CellFillRectangularGradient( this.Left, this.Top, this.Right, this.Bottom, gradientStops );

            return new CellFillLinearGradient( this.Degree, gradientStops );
        }

        internal static GradientFillInfo CreateGradientFillInfo( WorkbookSaveManager saveManager, CellFillGradient fill )
        {
            GradientFillInfo instance = new GradientFillInfo();

            // A rectangular gradient is written as path with its edges. Any other gradient is
            // written as linear, and Degree is copied only from a CellFillLinearGradient;
            // otherwise it stays 0.
            CellFillRectangularGradient rectangular = fill as CellFillRectangularGradient;
            if ( rectangular != null )
            {
                instance.FillType = ST_GradientType.path;
                instance.Left = rectangular.Left;
                instance.Top = rectangular.Top;
                instance.Right = rectangular.Right;
                instance.Bottom = rectangular.Bottom;
            }
            else
            {
                instance.FillType = ST_GradientType.linear;
                CellFillLinearGradient linear = fill as CellFillLinearGradient;
                if ( linear != null )
                    instance.Degree = linear.Angle;
            }

            // The stops are written in the fill's own order.
            foreach ( CellFillGradientStop stop in fill.Stops )
                instance.stops.Add( StopInfo.CreateStopInfo( saveManager, stop ) );

            return instance;
        }

        #endregion Internal Methods

        #region Private Variables

        /// <summary>
        /// The list is created with the instance, so Stops is never null. Stops returns this same
        /// list, so callers fill it in place.
        /// </summary>
        private readonly List<StopInfo> stops = new List<StopInfo>();

        #endregion Private Variables
    }
}
