/*
 * Exception carrying an ExcelCalcErrorValue, so calc code can throw an error value and a handler
 * can read it back through Value. ToString shows the error value instead of exception text.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcErrorException : UltraCalcException
    {
        private ExcelCalcErrorValue value;

        public UltraCalcErrorException(ExcelCalcErrorValue errorValue)
        {
            this.value = errorValue;
        }

        public ExcelCalcErrorValue Value
        {
            get { return this.value; }
        }

        public override string ToString()
        {
            return this.value.ToString();
        }
    }
}
