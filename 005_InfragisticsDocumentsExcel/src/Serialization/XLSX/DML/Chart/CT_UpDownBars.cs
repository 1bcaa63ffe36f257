namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using System.Collections.Generic;

    /// <summary>
    /// Represents the XML element 'dr:CT_UpDownBars'.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The Infragistics implementation of this type may require you to set additional properties on this object to guarantee a valid serialization.
    /// </para>
    /// </remarks>
    internal class CT_UpDownBars : ISupportSetProperty
    {
        #region Fields
        private CT_GapAmount gapWidthField;
        private CT_UpDownBar upBarsField;
        private CT_UpDownBar downBarsField;
        private List<CT_Extension> extLstField;
        #endregion // Fields

        #region Properties
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min0' occurrence of the 'CT_GapAmount' element.
        /// The specified element is defined by the <see cref="CT_GapAmount"/> type.
        /// </para>
        /// </remarks>
        public CT_GapAmount GapWidth
        {
            get { return this.gapWidthField; }
            set { this.gapWidthField = value; }
        }
        
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min0' occurrence of the 'CT_UpDownBar' element.
        /// The specified element is defined by the <see cref="CT_UpDownBar"/> type.
        /// </para>
        /// </remarks>
        public CT_UpDownBar UpBars
        {
            get { return this.upBarsField; }
            set { this.upBarsField = value; }
        }
        
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min0' occurrence of the 'CT_UpDownBar' element.
        /// The specified element is defined by the <see cref="CT_UpDownBar"/> type.
        /// </para>
        /// </remarks>
        public CT_UpDownBar DownBars
        {
            get { return this.downBarsField; }
            set { this.downBarsField = value; }
        }
        
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min0' occurrence of the 'CT_ExtensionList' element.
        /// The specified element is defined by the <see cref="CT_ExtensionList"/> type.
        /// </para>
        /// </remarks>
        public List<CT_Extension> ExtLst
        {
            get { return this.extLstField; }
            set { this.extLstField = value; }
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
            // Each recognised child replaces any value read earlier. There is no shared group
            // here, so unrecognised ids are ignored.
            switch (propId)
            {
				case ElementPropertyIds.CT_UpDownBars_GapWidth:
					this.GapWidth = value as CT_GapAmount;
					break;

				// UpBars and DownBars use the same element type and are told apart only by their
				// property id.
				case ElementPropertyIds.CT_UpDownBars_UpBars:
					this.UpBars = value as CT_UpDownBar;
					break;

				case ElementPropertyIds.CT_UpDownBars_DownBars:
					this.DownBars = value as CT_UpDownBar;
					break;

				case ElementPropertyIds.CT_ExtensionList:
					this.ExtLst = value as CT_ExtensionList;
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
