using System;
using System.Runtime.CompilerServices;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
#region CT_LightRig

    /// <summary>
    /// Represents the CT_LightRig schema type.
    /// </summary>
    internal class CT_LightRig : ISupportSetProperty
    {
        private CT_SphereCoords rotField;

        private ST_LightRigType rigField;

        private ST_LightRigDirection dirField;


        /// <summary>
        /// Initializes a new instance of CT_LightRig.
        /// </summary>
        public CT_LightRig()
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
        /// Gets or sets Rig. Default Value is legacyFlat1.
        /// </summary>
        public ST_LightRigType Rig
        {
            get
            {
                return this.rigField;
            }
            set
            {
                this.rigField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets Dir. Default Value is tl.
        /// </summary>
        public ST_LightRigDirection Dir
        {
            get
            {
                return this.dirField;
            }
            set
            {
                this.dirField = value;
            }
        }
        internal static void Read(XmlPartManagerBase partManager, out ST_LightRigType rig, out ST_LightRigDirection dir)
        {
				rig = ST_LightRigType.legacyFlat1;
				dir = ST_LightRigDirection.tl;
                foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
                {
                    var name = attribute.AttributeName;


            switch (name.GetStrictQualifiedName(partManager.DocumentManager))
			{
				case "rig":
					rig = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LightRigType>(attribute.Value,ST_LightRigType.legacyFlat1);
					break;
				case "dir":
					dir = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LightRigDirection>(attribute.Value,ST_LightRigDirection.tl);
					break;
			}
                }
        }
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_LightRigDirection dir, ST_LightRigType rig)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attrValue = null;
			string attrName = null;
			attrName = "dir";
			attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_LightRigDirection>(dir);
			partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
			attrName = "rig";
			attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_LightRigType>(rig);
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
#endregion // CT_LightRig
    
}
