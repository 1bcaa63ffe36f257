using Infragistics.Documents.OfficeOpenXml.Core;
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Text for chart ex.
    /// </summary>
    ///<remarks>
    ///!SupportsProperty MappedName=rich_el Since=7.1.20071.2004
    ///!SupportsProperty MappedName=txData_el Since=7.1.20071.2004
    ///</remarks>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_Text"/>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_Text"/>
    internal class CT_Text : ISupportSetProperty
    {
        #region Member Variables

        /// <summary>
        /// This field is never read or written by the code shown.
        /// </summary>
        private object itemField;

        #endregion // Member Variables    

        #region Properties

        #region TxData

        /// <summary>
        /// Gets or sets the TxData
        /// </summary>
        public CT_TextData TxData
        {
            get;
            set;
        }

        #endregion TxData

        #region Rich

        /// <summary>
        /// Gets or sets the Rich
        /// </summary>
        public CT_TextBody_DML Rich
        {
            get;
            set;
        }

        #endregion Rich

        #endregion Properties

        #region Methods

        #region SetProperty

        /// <summary>
        /// This method is to be called by the read managers to set element property values. What the method does exactly with the specified value depends on the implementing class.
        /// </summary>
        /// <param name="propId">Property identifier. Identifies element’s property that is to be set.</param>
        /// <param name="value">Property value. The method implementation can allow either specific or any object type as property value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Rich and TxData are stored separately, so both can be set at once; nothing here
            // enforces that only one is present.
            switch (propId)
            {
                case ElementPropertyIds.Rich:
                    this.Rich = value as CT_TextBody_DML;
                    break;

                case ElementPropertyIds.CT_TextData:
                    this.TxData = value as CT_TextData;
                    break;
            }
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
