using System;
using System.Runtime.CompilerServices;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
#region CT_GvmlShapeNonVisual

    /// <summary>
    /// Represents the CT_GvmlShapeNonVisual schema type.
    /// </summary>
    internal class CT_GvmlShapeNonVisual : ISupportSetProperty
    {
        private CT_NonVisualDrawingProps cNvPrField;

        private CT_NonVisualDrawingShapeProps cNvSpPrField;


        /// <summary>
        /// Initializes a new instance of CT_GvmlShapeNonVisual.
        /// </summary>
        public CT_GvmlShapeNonVisual()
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
        /// Gets or sets CNvSpPr.
        /// </summary>
        public CT_NonVisualDrawingShapeProps CNvSpPr
        {
            get
            {
                return this.cNvSpPrField;
            }
            set
            {
                this.cNvSpPrField = value;
            }
        }	

        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
			switch (propId)
			{
				case ElementPropertyIds.CNvPr :
					this.CNvPr = value as CT_NonVisualDrawingProps;
					break;
				case ElementPropertyIds.CNvSpPr :
					this.CNvSpPr = value as CT_NonVisualDrawingShapeProps;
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
#endregion // CT_GvmlShapeNonVisual
    
}
