using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
#region CT_Camera

    /// <summary>
    /// Represents the CT_Camera schema type.
    /// </summary>
    internal class CT_Camera : ISupportSetProperty
    {
        internal const int DefaultZoom = 100000;
        
        private CT_SphereCoords rotField;

        private ST_PresetCameraType prstField;

        private System.Nullable<int> fovField;

        private System.Nullable<int> zoomField;


        /// <summary>
        /// Initializes a new instance of CT_Camera.
        /// </summary>
        public CT_Camera()
        {
        }
        
        /// <summary>
        /// Gets or sets Rot.
        /// </summary>
        public CT_SphereCoords Rot
        {
            get
            {
                return this.rotField;
            }
            set
            {
                this.rotField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets Prst. Default Value is legacyObliqueTopLeft.
        /// </summary>
        public ST_PresetCameraType Prst
        {
            get
            {
                return this.prstField;
            }
            set
            {
                this.prstField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets Fov.
        /// </summary>
        public System.Nullable<int> Fov
        {
            get
            {
                return this.fovField;
            }
            set
            {
                this.fovField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets Zoom.
        /// </summary>
        public System.Nullable<int> Zoom
        {
            get
            {
                return this.zoomField;
            }
            set
            {
                this.zoomField = value;
            }
        }
        internal static CT_Camera Read(XmlPartManagerBase partManager)
        {
            CT_Camera result = default(CT_Camera);
			ST_PresetCameraType prst = ST_PresetCameraType.legacyObliqueTopLeft;
			System.Nullable<int> fov = default(System.Nullable<int>);
			System.Nullable<int> zoom = default(System.Nullable<int>);
			CT_Camera.Read(partManager, out prst, out fov, out zoom);
			result = new CT_Camera
			{
			    Prst = prst,
			    Fov = fov,
			    Zoom = zoom,
			};
			return result;

        }
        internal static void Read(XmlPartManagerBase partManager, out ST_PresetCameraType prst, out System.Nullable<int> fov, out System.Nullable<int> zoom)
        {
				prst = ST_PresetCameraType.legacyObliqueTopLeft;
				fov = default(System.Nullable<int>);
				zoom = default(System.Nullable<int>);
                foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
                {
                    var name = attribute.AttributeName;


            switch (name.GetStrictQualifiedName(partManager.DocumentManager))
			{
				case "prst":
					prst = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PresetCameraType>(attribute.Value,ST_PresetCameraType.legacyObliqueTopLeft);
					break;
				case "fov":
					fov = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
					break;
				case "zoom":
					zoom = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
					break;
			}
                }
        }
        internal static void Write(XmlPartManagerBase partManager, string elementName, System.Nullable<int> fov, System.Nullable<int> zoom, ST_PresetCameraType prst)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attrValue = null;
			string attrName = null;
			if (fov.HasValue)
			{
				attrName = "fov";
				attrValue = fov.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
			}
			if (zoom.HasValue)
			{
				attrName = "zoom";
				attrValue = zoom.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
			}
			// write attribute prst.
			attrName = "prst";
			attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PresetCameraType>(prst);
			partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
        }

        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
			switch (propId)
			{
				case ElementPropertyIds.Rot:
					this.Rot = value as CT_SphereCoords;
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
#endregion // CT_Camera
    
}
