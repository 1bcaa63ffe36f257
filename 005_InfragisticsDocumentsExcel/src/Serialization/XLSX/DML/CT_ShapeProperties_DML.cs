using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Class CT_ShapeProperties. Complex Type <c>CT_ShapeProperties</c> (xsd:complexType)
    /// </summary>
	internal class CT_ShapeProperties_DML : ISupportSetProperty
	{
        /// <summary>
        /// Constructor for CT_ShapeProperties.
        /// </summary>
		public CT_ShapeProperties_DML()
		{
		}

		/// <summary>
        /// Property Xfrm (Associated Element: <c>xfrm</c>) (optional).
        /// </summary>
		public OfficeOpenXml.Core.CT_Transform2D	Xfrm
		{
			get { return this.xfrmField;}
			set { this.xfrmField = value; }
		}
		/// <summary>
        /// Property Ln (Associated Element: <c>ln</c>) (optional).
        /// </summary>
		public CT_LineProperties_DML	Ln
		{
			get { return this.lnField;}
			set { this.lnField = value; }
		}
		/// <summary>
        /// Property Scene3d (Associated Element: <c>scene3d</c>) (optional).
        /// </summary>
		public CT_Scene3D	Scene3d
		{
			get { return this.scene3dField;}
			set { this.scene3dField = value; }
		}
		/// <summary>
        /// Property Sp3d (Associated Element: <c>sp3d</c>) (optional).
        /// </summary>
		public CT_Shape3D	Sp3d
		{
			get { return this.sp3dField;}
			set { this.sp3dField = value; }
		}
		/// <summary>
        /// Property ExtLst (Associated Element: <c>extLst</c>) (optional).
        /// </summary>
		public CT_OfficeArtExtensionList	ExtLst
		{
			get { return this.extLstField;}
			set { this.extLstField = value; }
		}
		/// <summary>
        /// Property BwMode (Associated Attribute: <c>bwMode</c>).
        /// </summary>
		public Nullable<OfficeOpenXml.Core.ST_BlackWhiteMode>	BwMode
		{
			get { return this.bwModeField;}
			set { this.bwModeField = value; }
		}

		/// <summary>
        /// Property Group1 (Associated Element<b>(s)</b> (optional - (<c>custGeom</c>, <c>prstGeom</c>))).
        /// </summary>
		public EG_Geometry	Group1
		{
			// Geometry, fill and effect groups are each created on first access, so Group1, Group2
			// and Group3 never return null.
			get { return this._group1 == null ? this._group1 = new EG_Geometry() : this._group1; }
		}
		/// <summary>
        /// Property Group2 (Associated Element<b>(s)</b> (optional - (<c>blipFill</c>, <c>gradFill</c>, <c>grpFill</c>, <c>noFill</c>, <c>pattFill</c>, <c>solidFill</c>))).
        /// </summary>
		public EG_FillProperties	Group2
		{
			get { return this._group2 == null ? this._group2 = new EG_FillProperties() : this._group2; }
		}
		/// <summary>
        /// Property Group3 (Associated Element<b>(s)</b> (optional - (<c>effectDag</c>, <c>effectLst</c>))).
        /// </summary>
		public EG_EffectProperties	Group3
		{
			get { return this._group3 == null ? this._group3 = new EG_EffectProperties() : this._group3; }
		}

		#region <<< Implementation Code>>>
		
		#region <<< internal >>>

		#region <attribute reading>
		/// <summary>
		/// Read the contents of the current CT_ShapeProperties element
		/// </summary>
		/// <param name="partManager">the part manager being read</param>
		/// <param name="bwMode">the value of the bwMode attribute</param>
		internal static void Read( XmlPartManagerBase partManager
									  ,out Nullable<OfficeOpenXml.Core.ST_BlackWhiteMode> bwMode
									  )
		{
			//define the attribute's default values
			bwMode = null;

			foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string	attributeName;
				QualifiedNameInfo attribNameInfo = av.AttributeName;
				attributeName = attribNameInfo.GetStrictQualifiedName( partManager.DocumentManager );

				// process the attribute; the result of calling GetStrictQualifiedName will
				// return the "strict" namespace equivalent for the attribute if it is known,
				// else it will return the qualified name of the attribute
				switch (attributeName)
				{
					case "bwMode": 
						// A bwMode value that is present but unrecognised becomes the enum default
						// rather than null. On a later write it is then emitted as that default.
						bwMode = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<OfficeOpenXml.Core.ST_BlackWhiteMode>(av.Value, default(OfficeOpenXml.Core.ST_BlackWhiteMode));
						break;
				}
			}
		}

		#endregion <attribute reading>
		
		#region <attribute writing>
		/// <summary>
		/// write out a CT_ShapeProperties element
		/// </summary>
		/// <param name="partManager">the part manager being write to</param>
		/// <param name="bwMode">the value of the bwMode attribute</param>
		/// <param name="elementName">the name of the element being written</param>
		internal static void Write(XmlPartManagerBase partManager
			,string elementName
			,Nullable<OfficeOpenXml.Core.ST_BlackWhiteMode> bwMode = null
			)
		{
			// Only the start tag and bwMode are written here. The caller closes the element.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attribValue = null;
			string attribName = null;
			if (bwMode.HasValue == true)
			{
				attribName = @"bwMode";
				attribValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(bwMode.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribValue);
			}
		}
		#endregion //attribute writing
		
		#endregion <<< internal >>>
		
		#region <<ISupportSetProperty Members>>
		/// <summary>
		/// Method that supports the setting of properties.
		/// </summary>
		/// <param name="propId">The xml element name id (<b>Enum ElementPropertyIds</b>)</param>
		/// <param name="value">The element value.</param>
		public void SetProperty(OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			// Named children are handled first. Only unmatched ids are offered to the choice
			// groups.
			switch (propId)
			{
				// element ln (Outline: This element specifies the outline properties of a given shape.).
				case ElementPropertyIds.ln:
					// A value of the wrong type becomes null through the as cast and clears Ln.
					this.Ln = value as CT_LineProperties_DML;
					break;
				// element xfrm (2D Transform for Individual Objects: This element specifies a 2D transform, including information about rotation, flipping, and offsets.).
				case ElementPropertyIds.xfrm:
					this.Xfrm = value as OfficeOpenXml.Core.CT_Transform2D;
					break;
				// element extLst (Extension List).
				case ElementPropertyIds.extLst:
					this.ExtLst = value as CT_OfficeArtExtensionList;
					break;
				// element scene3d (3D Scene Properties: This element specifies all of the camera and lighting information for the scene.).
				case ElementPropertyIds.scene3d:
					this.Scene3d = value as CT_Scene3D;
					break;
				// element sp3d (Apply 3D shape properties: This element allows for the application and customization of 3d properties to a particular shape.).
				case ElementPropertyIds.sp3d:
					this.Sp3d = value as CT_Shape3D;
					break;
				default:
					// The groups are checked in order geometry, fill, effect, and the first one
					// that claims the id takes it. If an id were claimed by more than one group,
					// only the earliest would receive it.
					if (this.Group1.HasProperty(propId)) // Group choice
					{
						this.Group1.SetProperty(propId, value);
						return;
					}
					// Calling HasProperty creates the group through the lazy getter, even when the
					// id does not match.
					if (this.Group2.HasProperty(propId)) // Group choice
					{
						this.Group2.SetProperty(propId, value);
						return;
					}
					if (this.Group3.HasProperty(propId)) // Group choice
					{
						this.Group3.SetProperty(propId, value);
						return;
					}
					// Ids that no group claims are ignored.
					break;
			}
		}
		#endregion <<ISupportSetProperty Members>>

		#region <<Object Methods>>
		/// <summary>
		/// Provides intelligible output for this object
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
		#endregion <<Object Methods>>

		#endregion <<< Implementation Code>>>
		
		#region <<Backing Fields>>
		private OfficeOpenXml.Core.CT_Transform2D	xfrmField;
		private CT_LineProperties_DML	lnField;
		private CT_Scene3D	scene3dField;
		private CT_Shape3D	sp3dField;
		private CT_OfficeArtExtensionList	extLstField;
		private Nullable<OfficeOpenXml.Core.ST_BlackWhiteMode>	bwModeField;
		private EG_Geometry _group1;
		private EG_FillProperties _group2;
		private EG_EffectProperties _group3;
		#endregion <<Backing Fields>>
		
	}
}
