/*
 * Plain field-only holders for BIFF8 color data: a color type, tint or shade and color value, plus
 * a position and tint for gradient stops.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
    #region FullColorExtInfo
    internal class FullColorExtInfo
    {
        public XColorType colorType;
        public Int16 nTintShade;
        public UInt32 xClrValue;
    }
    #endregion //FullColorExtInfo

    #region GradStopInfo
    internal class GradStopInfo
    {
        public XColorType xclrType;
        public UInt32 xClrValue;
        public double numPosition;
        public double numTint;
    }
    #endregion //GradStopInfo
}
