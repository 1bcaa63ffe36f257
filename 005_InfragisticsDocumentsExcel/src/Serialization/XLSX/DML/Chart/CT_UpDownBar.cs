namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML;

    /// <summary>
    /// Represents the XML element 'dr:CT_UpDownBar'.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The Infragistics implementation of this type may require you to set additional properties on this object to guarantee a valid serialization.
    /// </para>
    /// </remarks>
    internal class CT_UpDownBar : ISupportSetProperty
    {
        #region Fields
        private CT_ShapeProperties_DML spPrField;
        #endregion // Fields

        #region Properties
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min0' occurrence of the 'CT_ShapeProperties_DML' element.
        /// The specified element is defined by the <see cref="CT_ShapeProperties_DML"/> type.
        /// </para>
        /// </remarks>
        public CT_ShapeProperties_DML SpPr
        {
            get { return this.spPrField; }
            set { this.spPrField = value; }
        }
        #endregion // Properties
        
        #region ISupportSetProperty Specialized Methods
        #region SetProperty
        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        /// <param name="propId">One of the <see cref="ElementPropertyIds"/> values specifying the property to be set.</param>
        /// <param name="value">Value for the property.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // spPr is the only child this element stores. Any other id is ignored without an
            // error.
            switch (propId)
            {
				case ElementPropertyIds.CT_UpDownBar_SpPr:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;

                default:
                    break;
            }
        }
        #endregion // SetProperty
        #endregion // ISupportSetProperty Specialized Methods
        #region ToString
        /// <summary>
        /// Returns the string representation of the element.
        /// </summary>
        /// <returns>String representation of the element.</returns>
        public override string ToString()
        {
            System.Type type = this.GetType();
            return (null != type)
                ? type.Name
                : base.ToString();
        }
        #endregion // ToString
    }
}
