using System;
using System.Runtime.CompilerServices;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
#region CT_GvmlGraphicFrameNonVisual

    /// <summary>
    /// Represents the CT_GvmlGraphicFrameNonVisual schema type.
    /// </summary>
    internal class CT_GvmlGraphicFrameNonVisual : ISupportSetProperty
    {
        private CT_NonVisualDrawingProps cNvPrField;

        private CT_NonVisualGraphicFrameProperties cNvGraphicFramePrField;


        /// <summary>
        /// Initializes a new instance of CT_GvmlGraphicFrameNonVisual.
        /// </summary>
        public CT_GvmlGraphicFrameNonVisual()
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
        /// Gets or sets CNvGraphicFramePr.
        /// </summary>
        public CT_NonVisualGraphicFrameProperties CNvGraphicFramePr
        {
            get
            {
                return this.cNvGraphicFramePrField;
            }
            set
            {
                this.cNvGraphicFramePrField = value;
            }
        }	

        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
			switch (propId)
			{
				case ElementPropertyIds.CNvGraphicFramePr :
					this.CNvGraphicFramePr = value as CT_NonVisualGraphicFrameProperties;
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
#endregion // CT_GvmlGraphicFrameNonVisual
    
}
