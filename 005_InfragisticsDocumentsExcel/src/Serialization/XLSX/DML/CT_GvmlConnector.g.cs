using System;
using System.Runtime.CompilerServices;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
#region CT_GvmlConnector

    /// <summary>
    /// Represents the CT_GvmlConnector schema type.
    /// </summary>
    internal class CT_GvmlConnector : ISupportSetProperty
    {
        private CT_GvmlConnectorNonVisual nvCxnSpPrField;

        private CT_ShapeProperties_DML spPrField;

        private CT_ShapeStyle styleField;

        private CT_OfficeArtExtensionList extLstField;


        /// <summary>
        /// Initializes a new instance of CT_GvmlConnector.
        /// </summary>
        public CT_GvmlConnector()
        {
        }
        
        /// <summary>
        /// Gets or sets NvCxnSpPr.
        /// </summary>
        public CT_GvmlConnectorNonVisual NvCxnSpPr
        {
            get
            {
                return this.nvCxnSpPrField;
            }
            set
            {
                this.nvCxnSpPrField = value;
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
				case ElementPropertyIds.SpPr:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;
				case ElementPropertyIds.Style:
					this.Style = value as CT_ShapeStyle;
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_OfficeArtExtensionList;
					break;
				case ElementPropertyIds.NvCxnSpPr:
					this.NvCxnSpPr = value as CT_GvmlConnectorNonVisual;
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
#endregion // CT_GvmlConnector
    
}
