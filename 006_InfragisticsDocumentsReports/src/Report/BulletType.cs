/*
 * Eleven bullet kinds numbered 0 to 10: five symbol shapes, then Custom, then five numbering
 * styles from Decimal to BigRoman.
 */
namespace Infragistics.Documents.Reports.Report {
    public enum BulletType {
        BlackCircle,
        WhiteCircle,
        BlackSquare,
        WhiteSquare,
        Asterisk,
        Custom,
        Decimal,
        SmallLetters,
        BigLetters,
        SmallRoman,
        BigRoman,
    }
}
