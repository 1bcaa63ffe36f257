using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Class CT_PresetTextShape. Complex Type <c>CT_PresetTextShape</c> (xsd:complexType)
    /// </summary>
	internal class CT_PresetTextShape : ISupportSetProperty
	{

		/// <summary>
        /// Constructor for CT_PresetTextShape.
        /// </summary>
		/// <remarks><para class="body">Required Attributes: <c>yes</c></para></remarks>
		public CT_PresetTextShape()
		{
		}

		/// <summary>
        /// Property AvLst (Associated Clause: <c>CT_GeomGuideList</c>) (optional).
        /// </summary>
		public List<CT_GeomGuide>	AvLst
		{
			// AvLst is not touched by Read or SetProperty in this class, so it keeps whatever a
			// caller assigns, or null.
			get { return this.avLstField;}
			set { this.avLstField = value; }
		}
		/// <summary>
        /// Property Prst (Associated Attribute: <c>prst</c>).
        /// </summary>
		public ST_TextShapeType		Prst
		{
			get { return this.prstField;}
			set { this.prstField = value; }
		}

		#region <<< Implementation Code>>>
		
		#region <<< internal >>>

		#region <attribute reading>
		/// <summary>
		/// Read the contents of the current CT_PresetTextShape element
		/// </summary>
		/// <param name="partManager">the part manager being read</param>
		/// <param name="prst">the value of the prst attribute</param>
		internal static void Read( XmlPartManagerBase partManager
									  ,out ST_TextShapeType prst
									  )
		{
			//define the attribute's default values
			prst = ST_TextShapeType.textNoShape;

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
					case "prst": 
						// If the prst value cannot be parsed, textNoShape is used as the fallback
						// and no exception is thrown.
						prst = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextShapeType>(av.Value, ST_TextShapeType.textNoShape);
						break;
				}
			}
		}

		#endregion <attribute reading>
		
		#region <attribute writing>
		/// <summary>
		/// write out a CT_PresetTextShape element
		/// </summary>
		/// <param name="partManager">the part manager being write to</param>
		/// <param name="prst">the value of the prst attribute</param>
		/// <param name="elementName">the name of the element being written</param>
		internal static void Write(XmlPartManagerBase partManager
			,string elementName
			,ST_TextShapeType prst
			)
		{
			// The start tag is left open so the caller can write children such as avLst.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attribValue = null;
			string attribName = null;
			// prst is always written, so the default textNoShape is emitted explicitly.
			attribName = @"prst";
			attribValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(prst);
			partManager.XmlWriteManager.WriteAttribute(attribName, attribValue);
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
		/// The implementation of ISupportSetProperty.SetProperty for <c>CT_PresetTextShape</c>.
		/// </summary>
		/// <param name="propId">The element id </param>
		/// <param name="value">The element value  </param>
		void ISupportSetProperty.SetProperty(OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
		}
		#endregion <<ISupportSetProperty>>

		#endregion <<< Implementation Code>>>
		
		#region <<Backing Fields>>
		private List<CT_GeomGuide>	avLstField;
		private ST_TextShapeType	prstField;
		#endregion <<Backing Fields>>
		
	}
}
