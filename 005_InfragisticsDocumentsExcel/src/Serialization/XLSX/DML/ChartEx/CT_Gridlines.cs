using Infragistics.Documents.OfficeOpenXml.Core;
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Chart ex gridlines
    /// </summary>
    ///<remarks>
    ///!SupportsProperty MappedName=spPr_el Since=7.1.20071.2004
    ///</remarks>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_Gridlines"/>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_Gridlines"/>
    internal class CT_Gridlines : ISupportSetProperty
    {
        #region Constructor

        /// <summary>
        /// The list is created up front so SetProperty can always append.
        /// </summary>
        public CT_Gridlines()
        {
            this.ExtLst = new List<CT_Extension>();
        }

        #endregion Constructor

        #region Properties

        #region SpPr

        /// <summary>
        /// Gets or sets the SpPr
        /// </summary>
        public CT_ShapeProperties_DML SpPr
        {
            get;
            set;
        }

        #endregion SpPr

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
            // The last spPr received replaces any earlier one; extensions accumulate in order.
            switch (propId)
            {
                case ElementPropertyIds.CT_Extension:
                    this.ExtLst.Add(value as CT_Extension);
                    break;

                case ElementPropertyIds.CT_ShapeProperties_DML:
                    this.SpPr = value as CT_ShapeProperties_DML;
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
