using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
#region CT_GvmlGroupShape

    /// <summary>
    /// Represents the CT_GvmlGroupShape schema type.
    /// </summary>
    internal class CT_GvmlGroupShape : ISupportSetProperty
    {
        private CT_GvmlGroupShapeNonVisual nvGrpSpPrField;

        private CT_GroupShapeProperties grpSpPrField;

        private System.Collections.Generic.List<object> itemsField;

        private CT_OfficeArtExtensionList extLstField;


        /// <summary>
        /// Initializes a new instance of CT_GvmlGroupShape.
        /// </summary>
        public CT_GvmlGroupShape()
        {
        }
        
        /// <summary>
        /// Gets or sets NvGrpSpPr.
        /// </summary>
        public CT_GvmlGroupShapeNonVisual NvGrpSpPr
        {
            get
            {
                return this.nvGrpSpPrField;
            }
            set
            {
                this.nvGrpSpPrField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets GrpSpPr.
        /// </summary>
        public CT_GroupShapeProperties GrpSpPr
        {
            get
            {
                return this.grpSpPrField;
            }
            set
            {
                this.grpSpPrField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the list of child items.
        /// </summary>
        public System.Collections.Generic.List<object> Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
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
        /// Returns this object's type name.
        /// </summary>
        public override string ToString()
        {
            Type t = this.GetType();
            return t != null ? t.Name : base.ToString();
        }
        void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
        {
        }
    }
#endregion // CT_GvmlGroupShape
    
}
