using System;
using System.Runtime.CompilerServices;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
#region CT_GvmlGraphicalObjectFrame

    /// <summary>
    /// Represents the CT_GvmlGraphicalObjectFrame schema type.
    /// </summary>
    internal class CT_GvmlGraphicalObjectFrame : ISupportSetProperty
    {
        private CT_GvmlGraphicFrameNonVisual nvGraphicFramePrField;

        private CT_GraphicalObject graphicField;

        private CT_Transform2D xfrmField;

        private CT_OfficeArtExtensionList extLstField;


        /// <summary>
        /// Initializes a new instance of CT_GvmlGraphicalObjectFrame.
        /// </summary>
        public CT_GvmlGraphicalObjectFrame()
        {
        }
        
        /// <summary>
        /// Gets or sets NvGraphicFramePr.
        /// </summary>
        public CT_GvmlGraphicFrameNonVisual NvGraphicFramePr
        {
            get
            {
                return this.nvGraphicFramePrField;
            }
            set
            {
                this.nvGraphicFramePrField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets Graphic.
        /// </summary>
        public CT_GraphicalObject Graphic
        {
            get
            {
                return this.graphicField;
            }
            set
            {
                this.graphicField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets Xfrm.
        /// </summary>
        public CT_Transform2D Xfrm
        {
            get
            {
                return this.xfrmField;
            }
            set
            {
                this.xfrmField = value;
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
				case ElementPropertyIds.NvGraphicFramePr:
					this.NvGraphicFramePr = value as CT_GvmlGraphicFrameNonVisual;
					break;
				case ElementPropertyIds.Graphic:
					this.Graphic = value as CT_GraphicalObject;
					break;
				case ElementPropertyIds.Xfrm:
					this.Xfrm = value as CT_Transform2D;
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
#endregion // CT_GvmlGraphicalObjectFrame
    
}
