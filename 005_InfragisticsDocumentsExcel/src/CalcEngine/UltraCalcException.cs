/*
 * Base exception type for the calc engine; its constructors pass message and inner exception
 * straight to System.Exception without adding state.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcException : Exception
    {
        public UltraCalcException()
        {
        }

        public UltraCalcException( string message )
            : base( message )
        {
        }

        public UltraCalcException( string message, Exception innerException )
            : base( message, innerException )
        {
        }
    }
}
