using System;
using System.Runtime.CompilerServices;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
#region CT_GvmlGroupShapeNonVisual

    /// <summary>
    /// Represents the CT_GvmlGroupShapeNonVisual schema type.
    /// </summary>
    internal class CT_GvmlGroupShapeNonVisual : ISupportSetProperty
    {
        private CT_NonVisualDrawingProps cNvPrField;

        private CT_NonVisualGroupDrawingShapeProps cNvGrpSpPrField;


        /// <summary>
        /// Initializes a new instance of CT_GvmlGroupShapeNonVisual.
        /// </summary>
        public CT_GvmlGroupShapeNonVisual()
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
        /// Gets or sets CNvGrpSpPr.
        /// </summary>
        public CT_NonVisualGroupDrawingShapeProps CNvGrpSpPr
        {
            get
            {
                return this.cNvGrpSpPrField;
            }
            set
            {
                this.cNvGrpSpPrField = value;
            }
        }	

        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
			switch (propId)
			{
				case ElementPropertyIds.CNvGrpSpPr:
					this.CNvGrpSpPr = value as CT_NonVisualGroupDrawingShapeProps;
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
#endregion // CT_GvmlGroupShapeNonVisual
    
}
