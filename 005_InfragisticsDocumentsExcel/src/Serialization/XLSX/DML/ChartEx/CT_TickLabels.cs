using Infragistics.Documents.OfficeOpenXml.Core;
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Tick labels of an axis.
    /// </summary>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_TickLabels"/>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_TickLabels"/>
    internal class CT_TickLabels : ISupportSetProperty
    {
        #region Constructor

        /// <summary>
        /// Holds nothing but the extension list; tick labels have no settings of their own here.
        /// </summary>
        public CT_TickLabels()
        {
            this.ExtLst = new List<CT_Extension>();
        }

        #endregion Constructor

        #region Properties

        #region ExtLst

        /// <summary>
        /// Gets the ExtLst
        /// </summary>
        public List<CT_Extension> ExtLst
        {
            get;
            private set;
        }

        #endregion ExtLst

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
                case ElementPropertyIds.CT_Extension:
                    // Any other property id is ignored. A value that is not a CT_Extension is
                    // added as null.
                    this.ExtLst.Add(value as CT_Extension);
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
