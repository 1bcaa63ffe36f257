using System;
using System.Runtime.CompilerServices;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
#region CT_GvmlConnectorNonVisual

    /// <summary>
    /// Represents the CT_GvmlConnectorNonVisual schema type.
    /// </summary>
    internal class CT_GvmlConnectorNonVisual : ISupportSetProperty
    {
        private CT_NonVisualDrawingProps cNvPrField;

        private CT_NonVisualConnectorProperties cNvCxnSpPrField;


        /// <summary>
        /// Initializes a new instance of CT_GvmlConnectorNonVisual.
        /// </summary>
        public CT_GvmlConnectorNonVisual()
        {
        }
        
        /// <summary>
        /// Gets or sets CNvPr.
        /// </summary>
        public CT_NonVisualDrawingProps CNvPr
        {
            get
            {
                return this.cNvPrField;
            }
            set
            {
                this.cNvPrField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets CNvCxnSpPr.
        /// </summary>
        public CT_NonVisualConnectorProperties CNvCxnSpPr
        {
            get
            {
                return this.cNvCxnSpPrField;
            }
            set
            {
                this.cNvCxnSpPrField = value;
            }
        }	

        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
			switch (propId)
			{
				case ElementPropertyIds.CNvCxnSpPr :
					this.CNvCxnSpPr = value as CT_NonVisualConnectorProperties;
					break;
				case ElementPropertyIds.CNvPr :
					this.CNvPr = value as CT_NonVisualDrawingProps;
					break;
			}
        }

        /// <summary>
        /// Returns this object's type name.
        /// </summary>
        public override string ToString()
        {
            Type t = this.GetType();
            return t != null ? t.Name : base.ToString();
        }
    }
#endregion // CT_GvmlConnectorNonVisual
    
}
