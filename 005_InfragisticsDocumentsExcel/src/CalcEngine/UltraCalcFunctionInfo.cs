/*
 * Implements INFO for a small set of type strings. "directory" and "osversion" return values read
 * from the running environment, and "system" returns fixed text. The listed unsupported types and
 * any unknown text give #N/A.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionInfo : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue parameter = numberStack.Pop();
            if (parameter.IsError)
                return new ExcelCalcValue(parameter.ToErrorValue());
            string type = parameter.ToString();

            // A C# switch on strings compares exactly and case-sensitively, so "Directory" does
            // not match any case and ends in #N/A.
            switch (type)
            {
                #region not implemented

                case "origin":
                case "recalc":
                case "totmem":
                case "memused":
                case "memavail":
                case "numfile":
                case "release":
                    // the #N/A value is used for the types that are not supported
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

                #endregion

                case "directory":
                    // Returns the current working directory of the running process.
                    return new ExcelCalcValue(System.Environment.CurrentDirectory);
                case "osversion":
                    return new ExcelCalcValue(System.Environment.OSVersion.VersionString);
                case "system":
                    // Always returns the fixed text "pcdos", whatever the host system.
                    return new ExcelCalcValue("pcdos");
            }

            return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
        }

        public override string Name
        {
            get { return "info"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }
}
