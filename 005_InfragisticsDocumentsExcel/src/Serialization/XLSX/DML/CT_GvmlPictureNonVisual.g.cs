using System;
using System.Runtime.CompilerServices;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
#region CT_GvmlPictureNonVisual

    /// <summary>
    /// Represents the CT_GvmlPictureNonVisual schema type.
    /// </summary>
    internal class CT_GvmlPictureNonVisual : ISupportSetProperty
    {
        private CT_NonVisualDrawingProps cNvPrField;

        private CT_NonVisualPictureProperties cNvPicPrField;


        /// <summary>
        /// Initializes a new instance of CT_GvmlPictureNonVisual.
        /// </summary>
        public CT_GvmlPictureNonVisual()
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
        /// Gets or sets CNvPicPr.
        /// </summary>
        public CT_NonVisualPictureProperties CNvPicPr
        {
            get
            {
                return this.cNvPicPrField;
            }
            set
            {
                this.cNvPicPrField = value;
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
				case ElementPropertyIds.CNvPicPr:
					this.CNvPicPr = value as CT_NonVisualPictureProperties;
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
#endregion // CT_GvmlPictureNonVisual
    
}
