/*
 * Carries one ST_LayoutMode for a layout child element, with DefaultVal (factor) as the value used
 * when reading finds nothing usable. Read walks the current element's attributes looking for val.
 * Write opens an element named by the caller and writes val as its only attribute.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_LayoutMode
	{
		/// <summary>
		/// Read uses this constant both as the starting value and as the parse fallback, so
		/// changing it changes both cases.
		/// </summary>
		internal const ST_LayoutMode DefaultVal = ST_LayoutMode.factor;
		private ST_LayoutMode valField;
		public ST_LayoutMode Val {
			get { return this.valField; }
			set { this.valField = value; }
		}
		public CT_LayoutMode()
		{
		}

		#region Generated methods
		internal static void Read( XmlPartManagerBase partManager, out ST_LayoutMode val )
		{
			// A missing "val" reads as DefaultVal.
			val = DefaultVal;
			foreach ( AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				string name;
				// The attribute name is resolved through the document manager before the
				// comparison. If val occurs more than once, the last occurrence wins.
				name = attributeValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
				if ( name == "val" )
				{
					// Text that fails to parse also gives DefaultVal.
					val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LayoutMode>( attributeValue.Value, DefaultVal );
				}
			}
		}

		internal static void Write( XmlPartManagerBase partManager, string elementName, ST_LayoutMode val )
		{
			// The element name is supplied by the caller, while the attribute name is fixed as
			// val. The enum is turned into text by GetEnumAttributeString.
			partManager.XmlWriteManager.WriteStartElement( elementName, "c" );
			// - Write Attributes. ---------------------------
			string w_val = null;
			string attrName = null;
			attrName = "val";
			{
				w_val = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_LayoutMode>( val );
			}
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
