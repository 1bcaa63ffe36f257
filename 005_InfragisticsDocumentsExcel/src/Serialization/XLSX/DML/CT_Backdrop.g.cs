using System;
using System.Runtime.CompilerServices;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
#region CT_Backdrop

    /// <summary>
    /// Represents the CT_Backdrop schema type.
    /// </summary>
    internal class CT_Backdrop : ISupportSetProperty
    {
        private CT_Point3D anchorField;

        private CT_Vector3D normField;

        private CT_Vector3D upField;

        private CT_OfficeArtExtensionList extLstField;


        /// <summary>
        /// Initializes a new instance of CT_Backdrop.
        /// </summary>
        public CT_Backdrop()
        {
        }
        
        /// <summary>
        /// Gets or sets Anchor.
        /// </summary>
        public CT_Point3D Anchor
        {
            get
            {
                return this.anchorField;
            }
            set
            {
                this.anchorField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets Norm.
        /// </summary>
        public CT_Vector3D Norm
        {
            get
            {
                return this.normField;
            }
            set
            {
                this.normField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets Up.
        /// </summary>
        public CT_Vector3D Up
        {
            get
            {
                return this.upField;
            }
            set
            {
                this.upField = value;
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
				case ElementPropertyIds.Anchor:
					this.Anchor = value as CT_Point3D;
					break;
				case ElementPropertyIds.Norm:
					this.Norm = value as CT_Vector3D;
					break;
				case ElementPropertyIds.Up:
					this.Up = value as CT_Vector3D;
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
#endregion // CT_Backdrop
    
}
