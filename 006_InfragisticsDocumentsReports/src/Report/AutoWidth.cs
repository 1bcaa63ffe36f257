/*
 * Singleton width marker meaning "size to content": Type reports Auto, and the private constructor
 * makes Instance the only object.
 */
namespace Infragistics.Documents.Reports.Report
{
    using System;

    public sealed class AutoWidth : Width
    {
        private static readonly AutoWidth instance;

        static AutoWidth()
        {
            instance = new AutoWidth();
        }

        private AutoWidth()
        {
        }

        public static AutoWidth Instance =>
            instance;

        internal override WidthType Type =>
            WidthType.Auto;
    }
}
