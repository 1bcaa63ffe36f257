/*
 * Holds the 3-D settings of a table cell for DrawingML serialization. The bevel, light rig and
 * extension list arrive as parsed child objects through SetProperty. The prstMaterial attribute is
 * handled by the static Read and Write helpers, which act on the part manager's current element.
 * Read's nullable output stays null when the attribute is absent, and Write emits the attribute
 * only when a value is given.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class CT_Cell3D : ISupportSetProperty
	{
		/// <summary>
		/// PrstMaterial stays null when no attribute was read; neither Read nor Write substitutes
		/// this constant for a missing value.
		/// </summary>
		internal const ST_PresetMaterialType DefaultPrstMaterial = ST_PresetMaterialType.plastic;




		#region bevelField

		private CT_Bevel bevelField;

		// remarks
		/// <summary>
		/// Bevel
		/// </summary>
		public CT_Bevel Bevel
		{
			get
			{
				return this.bevelField;
			}
			set
			{
				this.bevelField = value;
			}

		}

		#endregion // bevelField

		#region lightRigField

		private CT_LightRig lightRigField;

		// remarks
		/// <summary>
		/// Light Rig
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

		#endregion // lightRigField

		#region extLstField

		private CT_OfficeArtExtensionList extLstField;

		// remarks
		/// <summary>
		/// Extension List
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

		#endregion // extLstField

		#region prstMaterialField

		private ST_PresetMaterialType? prstMaterialField;

		public ST_PresetMaterialType? PrstMaterial
		{
			get
			{
				return this.prstMaterialField;
			}
			set
			{
				this.prstMaterialField = value;
			}

		}

		#endregion // prstMaterialField

		internal static void Read(XmlPartManagerBase partManager, out ST_PresetMaterialType? prstMaterial)
		{
			// Starts as null so that a missing attribute leaves the output unset; any attribute
			// other than prstMaterial falls through the switch and is ignored.
			prstMaterial = default(ST_PresetMaterialType?);
			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string strictQualifiedAttrName;
				QualifiedNameInfo qualifiedNameInfo = attributeValue.AttributeName;
				strictQualifiedAttrName = qualifiedNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
				switch ( strictQualifiedAttrName )
				{
					case "prstMaterial":
						prstMaterial = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PresetMaterialType>( attributeValue.Value, ST_PresetMaterialType.legacyMatte );
						break;
				}
			}
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_PresetMaterialType? prstMaterial = default(ST_PresetMaterialType?) )
		{
			// Only the start tag is written, with the "a" prefix; no end tag is emitted here, so
			// child elements can follow before the element is ended.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string enumAttributeString = null;
			string attributeName = null;
			// A null material writes no attribute at all rather than a default string.
			if ( prstMaterial.HasValue )
			{
				attributeName = "prstMaterial";
				enumAttributeString = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PresetMaterialType>( prstMaterial.Value );
				partManager.XmlWriteManager.WriteAttribute( attributeName, enumAttributeString );
			}
		}

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Each child arrives as object, and the as cast stores null when the value has another
			// type; ids not listed here are dropped by the default branch.
			switch ( propId )
			{
				default:
					break;
				case ElementPropertyIds.extLst:
				
					this.ExtLst = value as CT_OfficeArtExtensionList;
					break;

				case ElementPropertyIds.bevel:
				
					this.Bevel = value as CT_Bevel;
					break;

				case ElementPropertyIds.lightRig:
				
					this.LightRig = value as CT_LightRig;
					break;
			}
		}

		#region ToString

		/// <summary>
		/// Returns the class name, for example "CT_Cell3D", so debugger views and logs show the
		/// element type.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			if ( type == null )
				return base.ToString();

			return type.Name;
		} 

		#endregion // ToString
	}
}
