namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// A provider that serves data (tabular or cube); the data layer context keeps these by
    /// provider key and by the content types they read.
    /// </summary>
    public interface IDataProvider : IProviderBase
    {
    }
}
