namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// Enumerates date axis units as bytes: Days 0, Months 1, Years 2.
/// </summary>
public enum TimeUnit : byte
{
    Days,
    Months,
    Years
}
