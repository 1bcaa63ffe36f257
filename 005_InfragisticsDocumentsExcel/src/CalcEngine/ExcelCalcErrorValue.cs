using System;
using System.Text;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// The description of error values.
    /// </summary>
    public class ExcelCalcErrorValue
    {
        private ExcelCalcErrorCode errorCode;
        private string errorMessage;
        private object errorValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelCalcErrorValue"/> class with the specified <see cref="ExcelCalcErrorCode "/> member.
        /// </summary>
        /// <param name="code">A <see cref="ExcelCalcErrorCode "/> member that specifies the error code.</param>
        public ExcelCalcErrorValue(ExcelCalcErrorCode code)
        {
            this.errorCode = code;
            // The Name and Null codes fall into the unknown message here and are then replaced by
            // InitializeMessageFromExcelCodes, so that call must stay after this chain.
            if (code == ExcelCalcErrorCode.Div)
                this.errorMessage = Utilities.GetString("Error_UCErrorCode_Div");
            else if (code == ExcelCalcErrorCode.NA)
                this.errorMessage = Utilities.GetString("Error_UCErrorCode_NA");
            else if (code == ExcelCalcErrorCode.Num)
                this.errorMessage = Utilities.GetString("Error_UCErrorCode_Num");
            else if (code == ExcelCalcErrorCode.Reference)
                this.errorMessage = Utilities.GetString("Error_UCErrorCode_Reference");
            else if (code == ExcelCalcErrorCode.Value)
                this.errorMessage = Utilities.GetString("Error_UCErrorCode_Value");
            else
                this.errorMessage = Utilities.GetString("Error_UCErrorCode_Unknown");
            this.InitializeMessageFromExcelCodes(code);
        }

        /// <summary>
        /// Contains a <see cref="ExcelCalcErrorValue"/>.
        /// </summary>
        internal static readonly ExcelCalcErrorValue NameError = new ExcelCalcErrorValue(ExcelCalcErrorCode.Name);

        /// <summary>
        /// Contains a <see cref="ExcelCalcErrorValue"/>.
        /// </summary>
        internal static readonly ExcelCalcErrorValue ReferenceError = new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference);

        /// <summary>
        /// Only Null and Name are handled here; every other code keeps the message set in the
        /// constructor.
        /// </summary>
        private void InitializeMessageFromExcelCodes(ExcelCalcErrorCode code)
        {
            if (code == ExcelCalcErrorCode.Null)
            {
                this.errorMessage = Utilities.GetString("Error_UCErrorCode_Null");
            }
            else if (code == ExcelCalcErrorCode.Name)
            {
                this.errorMessage = Utilities.GetString("Error_UCErrorCode_Name");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelCalcErrorValue"/> class with the specified <see cref="ExcelCalcErrorCode "/> member and error message.
        /// </summary>
        /// <param name="code">A <see cref="ExcelCalcErrorCode "/> member that specifies the error code.</param>
        /// <param name="message">The message that describes the error</param>
        public ExcelCalcErrorValue(ExcelCalcErrorCode code, string message)
        {
            this.errorCode = code;
            // The message is stored as given, including null, and no localized default is
            // substituted.
            this.errorMessage = message;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelCalcErrorValue"/> class with the specified <see cref="ExcelCalcErrorCode "/> member,
        /// error message, and error value.
        /// </summary>
        /// <param name="code">A <see cref="ExcelCalcErrorCode "/> member that specifies the error code.</param>
        /// <param name="message">The message that describes the error</param>
        /// <param name="value">An object that contains anything useful with the error</param>
        public ExcelCalcErrorValue(ExcelCalcErrorCode code, string message, object value)
        {
            this.errorCode = code;
            this.errorMessage = message;
            this.errorValue = value;
        }

        /// <summary>
        /// Gets a <see cref="ExcelCalcErrorCode "/> member that specifies the error code.
        /// </summary>
        public ExcelCalcErrorCode Code
        {
            get
            {
                return this.errorCode;
            }
        }

        /// <summary>
        /// Gets the message that describes the error.
        /// </summary>
        public string Message
        {
            get
            {
                return this.errorMessage;
            }
        }

        /// <summary>
        /// Gets an object that contains anything useful with the error.
        /// </summary>
        public object ErrorValue
        {
            get
            {
                return this.errorValue;
            }
        }

        /// <summary>
        /// Returns a System.String that represents the current <see cref="ExcelCalcErrorValue "/>.
        /// </summary>
        /// <returns>A string that represents the current <see cref="ExcelCalcErrorValue"/>.</returns>
        public override string ToString()
        {
            // This returns the display text for the code, which is a separate resource from
            // Message; any code not listed here shows the unknown text.
            if (this.errorCode == ExcelCalcErrorCode.Div)
                return Utilities.GetString("Value_UCErrorCode_Div");
            else if (this.errorCode == ExcelCalcErrorCode.Num)
                return Utilities.GetString("Value_UCErrorCode_Num");
            else if (this.errorCode == ExcelCalcErrorCode.NA)
                return Utilities.GetString("Value_UCErrorCode_NA");
            else if (this.errorCode == ExcelCalcErrorCode.Value)
                return Utilities.GetString("Value_UCErrorCode_Value");
            else if (this.errorCode == ExcelCalcErrorCode.Reference)
                return Utilities.GetString("Value_UCErrorCode_Reference");
            else if (this.errorCode == ExcelCalcErrorCode.Null)
                return Utilities.GetString("Value_UCErrorCode_Null");
            else if (this.errorCode == ExcelCalcErrorCode.Name)
                return Utilities.GetString("Value_UCErrorCode_Name");
            else
                return Utilities.GetString("Value_UCErrorCode_Unknown");
        }

        internal void RaiseException()
        {
            // An UltraCalcException kept as the error value is thrown again as that same object;
            // any other error value, including null, is wrapped in a new UltraCalcErrorException
            // carrying this error.
            if (this.errorValue is UltraCalcException)
                throw (UltraCalcException)this.errorValue;
            else
                throw new UltraCalcErrorException(this);
        }
    }
}
