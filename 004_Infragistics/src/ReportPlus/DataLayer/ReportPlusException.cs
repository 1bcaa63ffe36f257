using System;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Exception that carries a <see cref="ReportPlusError"/> out of the callback-based data layer
    /// into task-based callers.
    /// </summary>
    public class ReportPlusException : Exception
    {
        public ReportPlusError Error { get; private set; }

        public ReportPlusException(ReportPlusError error)
            : base(error != null ? error.ErrorMessage : null, error != null ? error.NativeError : null)
        {
            Error = error;
        }
    }
}
