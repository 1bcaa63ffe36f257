using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Class CT_OfficeStyleSheet. Complex Type <c>CT_OfficeStyleSheet</c> (xsd:complexType)
    /// </summary>
	internal class CT_OfficeStyleSheet : ISupportSetProperty
	{

		/// <summary>
        /// Constructor for CT_OfficeStyleSheet.
        /// </summary>
		public CT_OfficeStyleSheet()
		{
		}

		/// <summary>
        /// Property ThemeElements (Associated Element: <c>themeElements</c>).
        /// </summary>
		public CT_BaseStyles	ThemeElements
		{
			// None of the child properties here are filled by this class's SetProperty, so they
			// hold only what a caller assigns.
			get { return this.themeElementsField;}
			set { this.themeElementsField = value; }
		}
		/// <summary>
        /// Property ObjectDefaults (Associated Element: <c>objectDefaults</c>) (optional).
        /// </summary>
		public CT_ObjectStyleDefaults	ObjectDefaults
		{
			get { return this.objectDefaultsField;}
			set { this.objectDefaultsField = value; }
		}
		/// <summary>
        /// Property ExtraClrSchemeLst (Associated Clause: <c>CT_ColorSchemeList</c>) (optional).
        /// </summary>
		public List<CT_ColorSchemeAndMapping>	ExtraClrSchemeLst
		{
			// These lists are null until a caller assigns them. Nothing here creates an empty
			// list.
			get { return this.extraClrSchemeLstField;}
			set { this.extraClrSchemeLstField = value; }
		}
		/// <summary>
        /// Property CustClrLst (Associated Clause: <c>CT_CustomColorList</c>) (optional).
        /// </summary>
		public List<CT_CustomColor>	CustClrLst
		{
			get { return this.custClrLstField;}
			set { this.custClrLstField = value; }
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
        /// Property Name (Associated Attribute: <c>name</c>).
        /// </summary>
		public string	Name
		{
			get { return this.nameField;}
			set { this.nameField = value; }
		}

		#region <<< Implementation Code>>>
		
		#region <<< internal >>>

		#region <attribute reading>
		/// <summary>
		/// Read the contents of the current CT_OfficeStyleSheet element
		/// </summary>
		/// <param name="partManager">the part manager being read</param>
		/// <param name="name">the value of the name attribute</param>
		internal static void Read( XmlPartManagerBase partManager
									  ,out string name
									  )
		{
			//define the attribute's default values
			name = null;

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
					case "name": 
						// The raw attribute text is stored as-is. An empty name stays empty, not
						// null.
						name = av.Value;
						break;
				}
			}
		}

		#endregion <attribute reading>
		
		#region <attribute writing>
		/// <summary>
		/// write out a CT_OfficeStyleSheet element
		/// </summary>
		/// <param name="partManager">the part manager being write to</param>
		/// <param name="name">the value of the name attribute</param>
		/// <param name="elementName">the name of the element being written</param>
		internal static void Write(XmlPartManagerBase partManager
			,string elementName
			,string name = null
			)
		{
			// Only the start tag and name are written. Child elements and the end tag are left to
			// the caller.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attribValue = null;
			string attribName = null;
			// Only null suppresses the attribute. An empty string is still written as name="".
			if (name != null)
			{
				attribName = @"name";
				attribValue = name;
				partManager.XmlWriteManager.WriteAttribute(attribName, attribValue);
			}
		}
		#endregion //attribute writing
		
		#endregion <<< internal >>>
		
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
		
		#region <<ISupportSetProperty>>
		/// <summary>
		/// The implementation of ISupportSetProperty.SetProperty for <c>CT_OfficeStyleSheet</c>.
		/// </summary>
		/// <param name="propId">The element id </param>
		/// <param name="value">The element value  </param>
		void ISupportSetProperty.SetProperty(OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
		}
		#endregion <<ISupportSetProperty>>

		#endregion <<< Implementation Code>>>
		
		#region <<Backing Fields>>
		private CT_BaseStyles	themeElementsField;
		private CT_ObjectStyleDefaults	objectDefaultsField;
		private List<CT_ColorSchemeAndMapping>	extraClrSchemeLstField;
		private List<CT_CustomColor>	custClrLstField;
		private CT_OfficeArtExtensionList	extLstField;
		private string	nameField;
		#endregion <<Backing Fields>>
		
	}
}
