using System;using Infragistics.Documents;

namespace Infragistics.Documents.Excel
{
    #region DataValidationCriteria

    /// <summary>
    /// Indicates the criteria by which the data in a <see cref="DataValidationRule"/> is verified.
    /// </summary>
    public enum DataValidationCriteria
    {
        /// <summary>
        /// The value must be a whole number.
        /// </summary>
        WholeNumber = 1,

        /// <summary>
        /// The value must be a decimal number.
        /// </summary>
        Decimal = 2,

        /// <summary>
        /// The value must be a date.
        /// </summary>
        Date = 4,

        /// <summary>
        /// The value must be a time.
        /// </summary>
        Time = 5,

        /// <summary>
        /// The length of the text must satisfy the criteria.
        /// </summary>
        TextLength = 6,
    }

    #endregion  // DataValidationCriteria

    #region DataValidationErrorStyle

    /// <summary>
    /// Indicates the style of the error used for a <see cref="DataValidationRule"/> objects.
    /// </summary>
    public enum DataValidationErrorStyle
    {
        /// <summary>
        /// Corresponds to Excel's stop message box. User is required to supply message
        /// box response to continue typing. 
        /// </summary>
        Stop = 0,

        /// <summary>
        /// Corresponds to Excel's warning message box. User is warned that the value
        /// entered does not satisfy the data validation criteria of the current cell
        /// and is presented with the options of changing the value or accepting it
        /// as-is.
        /// </summary>
        Warning = 1,

        /// <summary>
        /// Corresponds to Excel's information message box. User is informed that the
        /// value entered does not satisfy the data validation criteria of the current
        /// cell and is presented with the options of keeping the original cell value
        /// or accepting the new value as-is.
        /// </summary>
        Information = 2,
    }

    #endregion  // DataValidationErrorStyle
}
