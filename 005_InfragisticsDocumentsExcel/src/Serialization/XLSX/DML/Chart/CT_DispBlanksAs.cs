namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// Holds the blank-cell display mode of a chart element. The static Read and Write work on a
	/// bare ST_DispBlanksAs rather than on an instance.
	/// </summary>
	internal class CT_DispBlanksAs
	{
		internal const ST_DispBlanksAs DefaultVal = ST_DispBlanksAs.zero;
		private ST_DispBlanksAs valField;
		public ST_DispBlanksAs Val {
			get { return this.valField; }
			set { this.valField = value; }
		}
		public CT_DispBlanksAs()
		{
		}

		#region Generated methods
		internal static void Read( XmlPartManagerBase partManager, out ST_DispBlanksAs val )
		{
			// Read falls back to DefaultVal when the element has no "val" attribute.
			val = DefaultVal;
			foreach ( AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				string name;
				name = attributeValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
				if ( name == "val" )
				{
					// A value that does not parse also yields DefaultVal, so unknown text and a missing
					// attribute read the same way.
					val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DispBlanksAs>( attributeValue.Value, DefaultVal );
				}
			}
		}

		internal static void Write( XmlPartManagerBase partManager, string elementName, ST_DispBlanksAs val )
		{
			// Only the start element is written here. Closing the element is left to the caller.
			partManager.XmlWriteManager.WriteStartElement( elementName, "c" );
			// - Write Attributes. ---------------------------
			string w_val = null;
			string attrName = null;
			attrName = "val";
			w_val = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_DispBlanksAs>( val );
			partManager.XmlWriteManager.WriteAttribute( attrName, w_val );

		}

		public override string ToString()
		{
			var type = GetType();
			return (type != null) ? type.Name : base.ToString();
		}
		#endregion // Generated methods
	}
}
