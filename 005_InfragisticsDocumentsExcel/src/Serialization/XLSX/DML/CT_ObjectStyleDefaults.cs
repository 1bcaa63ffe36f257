using Infragistics.Documents.OfficeOpenXml.Core;
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Class CT_ObjectStyleDefaults. Complex Type <c>CT_ObjectStyleDefaults</c> (xsd:complexType)
    /// </summary>
	internal class CT_ObjectStyleDefaults : ISupportSetProperty
	{

		/// <summary>
        /// Constructor for CT_ObjectStyleDefaults.
        /// </summary>
		public CT_ObjectStyleDefaults()
		{
		}

		/// <summary>
        /// Property SpDef (Associated Element: <c>spDef</c>) (optional).
        /// </summary>
		public CT_DefaultShapeDefinition	SpDef
		{
			// spDef, lnDef and txDef share one type. Only the property that receives the value
			// tells the three apart.
			get { return this.spDefField;}
			set { this.spDefField = value; }
		}
		/// <summary>
        /// Property LnDef (Associated Element: <c>lnDef</c>) (optional).
        /// </summary>
		public CT_DefaultShapeDefinition	LnDef
		{
			get { return this.lnDefField;}
			set { this.lnDefField = value; }
		}
		/// <summary>
        /// Property TxDef (Associated Element: <c>txDef</c>) (optional).
        /// </summary>
		public CT_DefaultShapeDefinition	TxDef
		{
			get { return this.txDefField;}
			set { this.txDefField = value; }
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
			// Each id maps to its own property. A repeated id keeps the last value, and unknown
			// ids are ignored.
			switch (propId)
			{
				// element spDef (Shape Definition: This element defines the default shape definition to be stored within a feature style.).
				case ElementPropertyIds.spDef:
					// A value that is not a CT_DefaultShapeDefinition leaves SpDef null.
					this.SpDef = value as CT_DefaultShapeDefinition;
					break;
				// element lnDef (Line Definition: This element defines the default line definition to be stored within a feature style.).
				case ElementPropertyIds.lnDef:
					// A value that is not a CT_DefaultShapeDefinition leaves LnDef null.
					this.LnDef = value as CT_DefaultShapeDefinition;
					break;
				// element txDef (Text Box Definition: This element defines the default textbox definition to be stored within a feature style.).
				case ElementPropertyIds.txDef:
					// A value that is not a CT_DefaultShapeDefinition leaves TxDef null.
					this.TxDef = value as CT_DefaultShapeDefinition;
					break;
				// element extLst (Extension List).
				case ElementPropertyIds.extLst:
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
		private CT_DefaultShapeDefinition	spDefField;
		private CT_DefaultShapeDefinition	lnDefField;
		private CT_DefaultShapeDefinition	txDefField;
		private CT_OfficeArtExtensionList	extLstField;
		#endregion <<Backing Fields>>
		
	}
}
