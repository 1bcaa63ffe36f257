namespace Infragistics.ReportPlus.DataLayer.Api
{
    using System;

    /// <summary>
    /// Valid data types for item-parameter values or general value description
    /// </summary>
    public enum PropertyDescriptorType
    {
        /// <summary>
        /// The string
        /// </summary>
        String,

        /// <summary>
        /// The boolean value type
        /// </summary>
        Bool,

        /// <summary>
        /// The ordinary Int value type
        /// </summary>
        Int,

        /// <summary>
        /// Floating point or fixed point value type
        /// </summary>
        Double,

        /// <summary>
        /// Date value type
        /// </summary>
        Date,

        /// <summary>
        /// Metadata DateTime value type
        /// </summary>
        DateTime,

        /// <summary>
        /// Time value type
        /// </summary>
        Time,

        /// <summary>
        /// Any object value type
        /// </summary>
        Object
    }
}
