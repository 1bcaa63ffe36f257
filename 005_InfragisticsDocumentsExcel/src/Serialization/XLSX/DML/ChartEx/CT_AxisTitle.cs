using Infragistics.Documents.OfficeOpenXml.Core;
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Axis title.
    /// </summary>
    ///<remarks>
    ///!SupportsProperty MappedName=spPr_el Since=7.1.20071.2004
    ///!SupportsProperty MappedName=tx_el Since=7.1.20071.2004
    ///!SupportsProperty MappedName=txPr_el Since=7.1.20071.2004
    ///</remarks>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_AxisTitle"/>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_AxisTitle"/>
    internal class CT_AxisTitle : ChartExTitleBase, ISupportSetProperty
    {
        #region Constructor

        /// <summary>
        /// All state and child handling come from ChartExTitleBase.
        /// </summary>
        public CT_AxisTitle()
        {
        }

        #endregion Constructor

        #region Methods

        #region SetProperty

        /// <summary>
        /// This method is to be called by the read managers to set element property values. What the method does exactly with the specified value depends on the implementing class.
        /// </summary>
        /// <param name="propId">Property identifier. Identifies element’s property that is to be set.</param>
        /// <param name="value">Property value. The method implementation can allow either specific or any object type as property value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Every property id goes to the base class, which decides which ids it accepts.
            base.SetPropertyCore(propId, value);
        }

        #endregion SetProperty

        #region ToString

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            Type thisType = this.GetType();
            if (thisType != null)
            {
                return thisType.Name;
            }

            return base.ToString();
        }

        #endregion ToString

        #endregion Methods
    }
}
