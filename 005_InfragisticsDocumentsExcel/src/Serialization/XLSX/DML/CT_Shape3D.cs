/*
 * Maps a 3-D shape element. Four numeric or enum attributes are read and written by the static
 * methods, while five child objects (two bevels, two colors and an extension list) are stored
 * through SetProperty. Read(partManager) builds a new instance that holds only the attribute
 * values, so the child fields start null and must be filled afterwards through SetProperty or the
 * property setters. Write emits only the opening tag and its attributes; child content and the
 * closing tag come from the caller's later calls. The nullable fields keep absent attributes apart
 * from their Default values.
 */
using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class CT_Shape3D : ISupportSetProperty
	{

		#region Constants

		/// <summary>
		/// These defaults are not substituted by Read, so a missing attribute remains null rather
		/// than taking one of these values.
		/// </summary>
		internal const ST_PresetMaterialType DefaultPrstMaterial = ST_PresetMaterialType.warmMatte;
		internal const long DefaultContourW = 0L;
		internal const long DefaultExtrusionH = 0L;
		internal const long DefaultZ = 0L;

		#endregion // Constants

		#region Member Variables

		/// <summary>
		/// Top and bottom bevels share the CT_Bevel type; which field a bevel lands in depends only
		/// on the property id passed to SetProperty.
		/// </summary>
		private CT_Bevel bevelTField;
		private CT_Bevel bevelBField;
		private CT_Color_DML extrusionClrField;
		private CT_Color_DML contourClrField;
		private CT_OfficeArtExtensionList extLstField;
		private long? zField;
		private long? extrusionHField;
		private long? contourWField;
		private ST_PresetMaterialType? prstMaterialField;

		#endregion // Member Variables

		#region Public Properties

		#region BevelT

		public CT_Bevel BevelT
		{
			get
			{
				return this.bevelTField;
			}
			set
			{
				this.bevelTField = value;
			}
		}
		#endregion //BevelT

		#region BevelB

		public CT_Bevel BevelB
		{
			get
			{
				return this.bevelBField;
			}
			set
			{
				this.bevelBField = value;
			}
		}
		#endregion //BevelB

		#region ExtrusionClr

		public CT_Color_DML ExtrusionClr
		{
			get
			{
				return this.extrusionClrField;
			}
			set
			{
				this.extrusionClrField = value;
			}
		}
		#endregion //ExtrusionClr

		#region ContourClr

		public CT_Color_DML ContourClr
		{
			get
			{
				return this.contourClrField;
			}
			set
			{
				this.contourClrField = value;
			}
		}
		#endregion //ContourClr

		#region ExtLst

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
		#endregion //ExtLst

		#region Z

		public long? Z
		{
			get
			{
				return this.zField;
			}
			set
			{
				this.zField = value;
			}
		}
		#endregion //Z

		#region ExtrusionH

		public long? ExtrusionH
		{
			get
			{
				return this.extrusionHField;
			}
			set
			{
				this.extrusionHField = value;
			}
		}
		#endregion //ExtrusionH

		#region ContourW

		public long? ContourW
		{
			get
			{
				return this.contourWField;
			}
			set
			{
				this.contourWField = value;
			}
		}
		#endregion //ContourW

		#region PrstMaterial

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
		#endregion //PrstMaterial

		#endregion // Public Properties

		#region ISupportSetProperty Members

		/// <summary>
		/// Stores a parsed child object by its id. The cast uses "as", so a value of the wrong
		/// type, or null, clears the field instead of throwing. Ids not listed, including those of
		/// the attributes, change nothing.
		/// </summary>
		public void SetProperty( ElementPropertyIds propId, object value )
		{
			switch ( propId )
			{
				case ElementPropertyIds.BevelT:
					this.bevelTField = value as CT_Bevel;
					break;

				case ElementPropertyIds.BevelB:
					this.bevelBField = value as CT_Bevel;
					break;

				case ElementPropertyIds.ExtrusionClr:
					this.extrusionClrField = value as CT_Color_DML;
					break;

				case ElementPropertyIds.ContourClr:
					this.contourClrField = value as CT_Color_DML;
					break;

				case ElementPropertyIds.ExtLst:
					this.extLstField = value as CT_OfficeArtExtensionList;
					break;

			}

		}

		#endregion

		#region Methods


		#region Internal Methods

		#region Read

		/// <summary>
		/// Only the four attributes are copied into the new object; ExtrusionH, ContourW,
		/// PrstMaterial and Z become null when their attributes are missing.
		/// </summary>
		internal static CT_Shape3D Read( XmlPartManagerBase partManager )
		{
			long? z, extrusionH, contourW;
			ST_PresetMaterialType? prstMaterial;
			
			Read( partManager, out z, out extrusionH, out contourW, out prstMaterial );
			return new CT_Shape3D() { ExtrusionH = extrusionH, ContourW = contourW, PrstMaterial = prstMaterial, Z = z };
		}

		/// <summary>
		/// Each out value starts null and is set by its matching attribute name. Unknown attributes
		/// are passed over, and a name seen twice keeps its last value. Lengths go through
		/// long.Parse with the invariant culture, so z="-12700" gives -12700, and malformed or
		/// overflowing text throws.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out long? z, out long? extrusionH, out long? contourW, out ST_PresetMaterialType? prstMaterial )
		{
			z = null;
			extrusionH = null;
			contourW = null;
			prstMaterial = null;
			foreach ( AttributeValue tag in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( tag.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "z":
						z = long.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
					case "extrusionH":
						extrusionH = long.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
					case "contourW":
						contourW = long.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
					case "prstMaterial":
						// The preset-material text goes to the shared enum helper with legacyMatte
						// as its second argument; the helper decides what unmatched text becomes.
						prstMaterial = NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PresetMaterialType>( tag.Value, ST_PresetMaterialType.legacyMatte );
						break;
						
				}

			}
		} 
		#endregion //Read

		#region Write

		/// <summary>
		/// Attributes are written in contourW, extrusionH, prstMaterial, z order, and each is
		/// skipped when null. Write(pm, name, z: 0) writes z="0", because zero is a value, not
		/// absence. The element stays open.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, long? contourW = null, long? extrusionH = null, ST_PresetMaterialType? prstMaterial = null, long? z = null )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "a" );
			string attributeValue = null;
			string attributeName = null;
			if ( contourW.HasValue )
			{
				attributeName = "contourW";
				attributeValue = contourW.Value.ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( extrusionH.HasValue )
			{
				attributeName = "extrusionH";
				attributeValue = extrusionH.Value.ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( prstMaterial.HasValue )
			{
				attributeName = "prstMaterial";
				attributeValue = NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString( prstMaterial.Value );
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( z.HasValue )
			{
				attributeName = "z";
				attributeValue = z.Value.ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

		} 

		#endregion //Write 

		#endregion // Internal Methods


		#region Overrides

		#region ToString
		public override string ToString( )
		{
			Type type = this.GetType( );
			if ( type != null )
				return type.Name;

			return base.ToString( );
		}

		#endregion //ToString 

		#endregion // Overrides
		#endregion // Methods
	}
}
