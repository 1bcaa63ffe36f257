using Infragistics.Documents.OfficeOpenXml.Core;
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Class CT_DefaultShapeDefinition. Complex Type <c>CT_DefaultShapeDefinition</c> (xsd:complexType)
    /// </summary>
	internal class CT_DefaultShapeDefinition : ISupportSetProperty
	{

		/// <summary>
        /// Constructor for CT_DefaultShapeDefinition.
        /// </summary>
		public CT_DefaultShapeDefinition()
		{
		}

		/// <summary>
        /// Property SpPr (Associated Element: <c>spPr</c>).
        /// </summary>
		public CT_ShapeProperties_DML	SpPr
		{
			// SpPr, BodyPr and LstStyle are nullable references here, and nothing in this class
			// requires them to be set.
			get { return this.spPrField;}
			set { this.spPrField = value; }
		}
		/// <summary>
        /// Property BodyPr (Associated Element: <c>bodyPr</c>).
        /// </summary>
		public CT_TextBodyProperties_DML	BodyPr
		{
			get { return this.bodyPrField;}
			set { this.bodyPrField = value; }
		}
		/// <summary>
        /// Property LstStyle (Associated Element: <c>lstStyle</c>).
        /// </summary>
		public CT_TextListStyle_DML	LstStyle
		{
			get { return this.lstStyleField;}
			set { this.lstStyleField = value; }
		}
		/// <summary>
        /// Property Style (Associated Element: <c>style</c>) (optional).
        /// </summary>
		public OfficeOpenXml.Core.CT_ShapeStyle	Style
		{
			get { return this.styleField;}
			set { this.styleField = value; }
		}
		/// <summary>
        /// Property ExtLst (Associated Element: <c>extLst</c>) (optional).
        /// </summary>
		public CT_OfficeArtExtensionList	ExtLst
		{
			get { return this.extLstField;}
			set { this.extLstField = value; }
		}

		#region <<< Implementation Code>>>
		
		#region <<ISupportSetProperty Members>>
		/// <summary>
		/// Method that supports the setting of properties.
		/// </summary>
		/// <param name="propId">The xml element name id (<b>Enum ElementPropertyIds</b>)</param>
		/// <param name="value">The element value.</param>
		public void SetProperty(OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			// Only these five ids are handled. A repeated id replaces the earlier value, and
			// unknown ids are ignored.
			switch (propId)
			{
				// element spPr (Shape Properties: This element contains the shape properties.).
				case ElementPropertyIds.spPr:
					// A value of the wrong type becomes null through the as cast.
					this.SpPr = value as CT_ShapeProperties_DML;
					break;
				// element bodyPr (Body Properties: This element specifies the body properties for the text body within a given shape.).
				case ElementPropertyIds.bodyPr:
					this.BodyPr = value as CT_TextBodyProperties_DML;
					break;
				// element lstStyle (Text List Style: This element specifies a list of text styles.).
				case ElementPropertyIds.lstStyle:
					this.LstStyle = value as CT_TextListStyle_DML;
					break;
				// element style (Style).
				case ElementPropertyIds.style:
					// style is a CT_ShapeStyle from the Core namespace, not from this one.
					this.Style = value as OfficeOpenXml.Core.CT_ShapeStyle;
					break;
				// element extLst (Extension List).
				case ElementPropertyIds.extLst:
					// A mismatched value type clears ExtLst.
					this.ExtLst = value as CT_OfficeArtExtensionList;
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
		private CT_ShapeProperties_DML	spPrField;
		private CT_TextBodyProperties_DML	bodyPrField;
		private CT_TextListStyle_DML	lstStyleField;
		private OfficeOpenXml.Core.CT_ShapeStyle	styleField;
		private CT_OfficeArtExtensionList	extLstField;
		#endregion <<Backing Fields>>
		
	}
}
