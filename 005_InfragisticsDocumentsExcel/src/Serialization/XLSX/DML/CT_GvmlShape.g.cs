using System;
using System.Runtime.CompilerServices;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
#region CT_GvmlShape

    /// <summary>
    /// Represents the CT_GvmlShape schema type.
    /// </summary>
    internal class CT_GvmlShape : ISupportSetProperty
    {
        private CT_GvmlShapeNonVisual nvSpPrField;

        private CT_ShapeProperties_DML spPrField;

        private CT_GvmlTextShape txSpField;

        private CT_ShapeStyle styleField;

        private CT_OfficeArtExtensionList extLstField;


        /// <summary>
        /// Initializes a new instance of CT_GvmlShape.
        /// </summary>
        public CT_GvmlShape()
        {
        }
        
        /// <summary>
        /// Gets or sets NvSpPr.
        /// </summary>
        public CT_GvmlShapeNonVisual NvSpPr
        {
            get
            {
                return this.nvSpPrField;
            }
            set
            {
                this.nvSpPrField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets SpPr.
        /// </summary>
        public CT_ShapeProperties_DML SpPr
        {
            get
            {
                return this.spPrField;
            }
            set
            {
                this.spPrField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets TxSp.
        /// </summary>
        public CT_GvmlTextShape TxSp
        {
            get
            {
                return this.txSpField;
            }
            set
            {
                this.txSpField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets Style.
        /// </summary>
        public CT_ShapeStyle Style
        {
            get
            {
                return this.styleField;
            }
            set
            {
                this.styleField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets ExtLst.
        /// </summary>
        public CT_OfficeArtExtensionList ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }	

        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
			switch (propId)
			{
				case ElementPropertyIds.NvSpPr:
					this.NvSpPr = value as CT_GvmlShapeNonVisual;
					break;
				case ElementPropertyIds.SpPr:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;
				case ElementPropertyIds.TxSp:
					this.TxSp = value as CT_GvmlTextShape;
					break;
				case ElementPropertyIds.Style:
					this.Style = value as CT_ShapeStyle;
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_OfficeArtExtensionList;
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
#endregion // CT_GvmlShape
    
}
