using Infragistics.Documents.OfficeOpenXml.Core;
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Text for chart ex.
    /// </summary>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_TextData"/>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_TextData"/>
    internal class CT_TextData : ISupportSetProperty
    {
        #region Constructor

        /// <summary>
        /// Either a formula, a literal value, or both may be set; nothing here requires one of
        /// them.
        /// </summary>
        public CT_TextData()
        {
        }

        #endregion Constructor

        #region Properties

        #region F

        /// <summary>
        /// Gets or sets the F
        /// </summary>
        public CT_Formula F
        {
            get;
            set;
        }

        #endregion F

        #region V

        /// <summary>
        /// Gets or sets the V
        /// </summary>
        public string V
        {
            get;
            set;
        }

        #endregion V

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
            switch (propId)
            {
                // VCString is stored as text in V; a value that is not a string becomes null.
                case ElementPropertyIds.CT_Formula:
                    this.F = value as CT_Formula;
                    break;

                case ElementPropertyIds.VCString:
                    this.V = value as string;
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
