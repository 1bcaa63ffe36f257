/*
 * Holds one gradient stop, a position and a ColorInfo, in the form the XLSX gradient serializer
 * uses. It converts between this form and the object model's CellFillGradientStop in both
 * directions. Equals and GetHashCode compare by value, so two stops with the same position and
 * equal colors count as the same stop.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Specifies the stop info used by the <see cref="Worksheet"/> "CT_Gradient" serializer.
    /// </summary>
    internal sealed class StopInfo
    {
        #region Members

        #region Private Members

        private double position;
        private ColorInfo colorInfo;

        #endregion Private Members
        #endregion Members

        #region Properties

        #region Internal Methods
        public double Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Specifies the associate <see cref="ColorInfo"/>
        /// </summary>
        public ColorInfo ColorInfo
        {
            get { return colorInfo; }
            set { colorInfo = value; }
        }

        #endregion Internal Methods
        #endregion Properties

        #region Methods

        public override bool Equals(object obj)
        {
            if (this == obj)  
                return true;

            StopInfo stopInfo = obj as StopInfo;
            if (stopInfo == null)            
                return false;

            // Position uses double.Equals, so two NaN positions compare equal. Colors use
            // object.Equals, so two null colors are equal too.
            return this.position.Equals(stopInfo.position) && object.Equals(this.colorInfo, stopInfo.colorInfo);
        }

        /// <summary>
        /// Combines the position hash with the color hash by XOR and skips a null color. This stays
        /// consistent with Equals treating two null colors as equal.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCodes = position.GetHashCode();

             if (colorInfo != null)
            {
                hashCodes ^= colorInfo.GetHashCode();
            }

            return hashCodes;
        }

        #region Internal Methods

        /// <summary>
        /// Builds the serializer form from an object-model stop, converting its color for cell-fill
        /// use and copying Offset into Position.
        /// </summary>
        internal static StopInfo CreateStopInfo(WorkbookSaveManager saveManager, CellFillGradientStop stop)
        {
            StopInfo instance = new StopInfo();
            instance.ColorInfo = ColorInfo.CreateColorInfo(saveManager, stop.ColorInfo, ColorableItem.CellFill);
            instance.Position = stop.Offset;
            return instance;
        }

        /// <summary>
        /// Returns the cell fill gradient stop associated with the current instance.
        /// </summary>
        /// <param name="loadManager">The load manager</param>
        /// <returns>The <see cref="CellFillGradientStop"/> instance.</returns>
        internal CellFillGradientStop ToCellFillGradientStop(WorkbookLoadManager loadManager)
        {
            // Black is the fallback when no ColorInfo was read, so a stop without a color still
            // yields a gradient stop.
            WorkbookColorInfo workbookColorInfo = new WorkbookColorInfo(ColorsInternal.Black);

            if (this.ColorInfo != null)
            {
                workbookColorInfo = this.ColorInfo.ResolveColorInfo(loadManager);
            }

            return new CellFillGradientStop(workbookColorInfo, this.Position);
        }

        #endregion Internal Methods

        #endregion Methods
    }
}
