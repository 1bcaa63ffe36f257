/*
 * Internal enum of four height modes. Fixed is 0, so default(HeightType) is Fixed.
 */
namespace Infragistics.Documents.Reports.Report {
    enum HeightType {
        Fixed,
        Relative,
        Max,
        Auto,
    }
}
