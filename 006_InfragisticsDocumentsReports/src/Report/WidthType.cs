namespace Infragistics.Documents.Reports.Report
{
    /// <summary>
    /// Internal width modes; Fixed is 0, followed by Relative, Max and Auto.
    /// </summary>
    internal enum WidthType { Fixed, Relative, Max, Auto }
}
