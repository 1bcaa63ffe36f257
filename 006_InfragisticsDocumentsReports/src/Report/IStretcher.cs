/*
 * A stretcher with a single read/write float, Clearance.
 */
namespace Infragistics.Documents.Reports.Report
{
    public interface IStretcher
    {
        float Clearance { get; set; }
    }
}
