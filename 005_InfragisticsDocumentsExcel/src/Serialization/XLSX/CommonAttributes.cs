/*
 * Attribute names shared by the element readers and writers, matched in their switch cases and
 * written back unchanged.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX
{
    internal class CommonAttributes
    {
        public const string c = "c";
        public const string cp = "cp";

        public const string f = "f";

        public const string u = "u";
        public const string uri = "uri";

        public const string v = "v";
        public const string val = "val";
    }
}
