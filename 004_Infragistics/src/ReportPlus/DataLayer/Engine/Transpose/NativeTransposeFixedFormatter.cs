/*
 * Formats numbers for transposed tables with the invariant culture, so the output does not depend
 * on the current locale.
 */
using Infragistics.ReportPlus.DashboardModel;
using System.Globalization;

namespace Infragistics.ReportPlus.DataLayer.Engine.Transpose {
    internal class NativeTransposeFixedFormatter : TransposeFixedFormatterBase {
        public override string FormatNumber(double value) {
            CultureInfo invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
            return value.ToString(invariantCulture);
        }
    }
}
