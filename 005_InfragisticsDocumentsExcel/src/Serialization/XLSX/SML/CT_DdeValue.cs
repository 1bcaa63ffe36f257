/*
 * Maps one XML element, whose only attribute is t, to and from a value holding a string Val and an
 * optional ST_DdeValueType. Read and Write are static and work on the part manager's current
 * element. An instance is filled through SetProperty when child content is handed to it. Write
 * opens the element and adds the attribute but does not close it, so the caller writes any content
 * and the end tag.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.AttributeValue;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	/// <summary>
	/// ROString="CT_DdeValue"
	/// </summary>

	internal class CT_DdeValue : ISupportSetProperty
	{
		#region Constructors

		public CT_DdeValue()
		{
		}
		#endregion //Constructors
		#region Methods

		#region Internal Methods

		#region Read
		/// <summary>
		/// t stays null when the element has no t attribute, so the caller sees that it is absent
		/// rather than getting DefaultT. If t appears more than once, the last one wins because
		/// each pass of the loop overwrites it.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out ST_DdeValueType? t )
		{
			// set all out variables to their defaults
			//
			t = null;

			// pass out the values of the attributes
			//
			foreach (AttributeValue nextAttribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// Cache out the attribute name
				string attributeName;
				QualifiedNameInfo qualifiedAttributeName = nextAttribute.AttributeName;
				// The strict qualified name is the string the switch compares against; attributes
				// with any other name fall through and are ignored.
				attributeName = (qualifiedAttributeName.GetStrictQualifiedName(partManager.DocumentManager));

				switch ( attributeName )
				{
					case "t":
						// nil is passed as the parser's second argument for text it does not map
						// to an enum member.
						t = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DdeValueType>(nextAttribute.Value, ST_DdeValueType.nil);
						break;
				}
			}
		}
		#endregion //Read

		#region Write

		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_DdeValueType? t = null)
		{
			// write the start tag
			//
			partManager.XmlWriteManager.WriteStartElement( elementName );

			string attributeValue = null;
			string attributeName = null;

			// write the attributes
			//
			if ( t != null )
			{
				attributeName = "t";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_DdeValueType>(t.Value);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

		}
		#endregion //Write

		#endregion // Internal Methods

		#region Public Methods
		public void SetProperty( ElementPropertyIds propId, object value )
		{
			switch( propId )
			{
				case ElementPropertyIds.Val:
					// A value that is not a string becomes null through the as cast rather than
					// throwing.
					this.Val = value as string;
					break;
			}
		}
		#endregion // Public Methods

		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}

		#endregion // Methods

		#region Properties


		// DataType is 'string,System.String'

		public string Val
		{
			get;
			set;
		}


		// DataType is 'Nullable<Excel.Serialization.XLSX.SML.ST_DdeValueType>,System.Nullable`1[Infragistics.Documents.Excel.Serialization.XLSX.SML.ST_DdeValueType]'

		public Nullable<ST_DdeValueType> T
		{
			get;
			set;
		}


		#endregion //Properties

		#region Member Variables

		internal const ST_DdeValueType DefaultT = ST_DdeValueType.n;
		#endregion //Member Variables
	}
}
