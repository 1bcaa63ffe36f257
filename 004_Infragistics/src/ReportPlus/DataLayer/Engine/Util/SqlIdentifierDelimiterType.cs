using System;

#nullable enable

namespace Infragistics.ReportPlus.DataLayer.Engine.Util
{
    /// <summary>
    /// Indicates the type of SQL identifier delimiter to use.
    /// SQL allows delimiting identifiers, so that the dialog doesn't confunde them with keywords.
    /// MySql uses backticks, while Postgres and Oracle mostly use double quotes.
    /// </summary>
    public enum SqlIdentifierDelimiterType
    {
        /// <summary>
        /// No SQL Identifier delimiter needed, None.
        /// </summary>
        None = 0,

        /// <summary>
        /// Apparently used by no engine at the moment.
        /// Uses [square backets] to delimit the attribute names that can't be passed verbatim to the database engine.
        /// </summary>
        Brackets,

        /// <summary>
        /// Double quotes delimit attribute names. Used by PostgreSQL. Also Oracle.
        /// </summary>
        DoubleQuote,

        /// <summary>
        /// Backticks. Used by MySql variations.
        /// </summary>
        BackTick
    }
}
