/*
 * Five font variants with explicit values 0 to 4. Normal is 0, so default(FontVariant) is Normal.
 */
namespace Infragistics.Documents.Reports.Report {
    public enum FontVariant {
        Normal = 0,
        Subscript = 1,
        Superscript = 2,
        AllCaps = 3,
        SmallCaps = 4,
    }
}
