using System;
using System.Runtime.CompilerServices;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
#region CT_Scene3D

    /// <summary>
    /// Represents the CT_Scene3D schema type.
    /// </summary>
    internal class CT_Scene3D : ISupportSetProperty
    {
        private CT_Camera cameraField;

        private CT_LightRig lightRigField;

        private CT_Backdrop backdropField;

        private CT_OfficeArtExtensionList extLstField;


        /// <summary>
        /// Initializes a new instance of CT_Scene3D.
        /// </summary>
        public CT_Scene3D()
        {
        }
        
        /// <summary>
        /// Gets or sets Camera.
        /// </summary>
        public CT_Camera Camera
        {
            get
            {
                return this.cameraField;
            }
            set
            {
                this.cameraField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets LightRig.
        /// </summary>
        public CT_LightRig LightRig
        {
            get
            {
                return this.lightRigField;
            }
            set
            {
                this.lightRigField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets Backdrop.
        /// </summary>
        public CT_Backdrop Backdrop
        {
            get
            {
                return this.backdropField;
            }
            set
            {
                this.backdropField = value;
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
				case ElementPropertyIds.Camera:
					this.Camera = value as CT_Camera;
					break;
				case ElementPropertyIds.LightRig:
					this.LightRig = value as CT_LightRig;
					break;
				case ElementPropertyIds.Backdrop:
					this.Backdrop = value as CT_Backdrop;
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
#endregion // CT_Scene3D
    
}
