/*
 * Holds one ST_AxPos value and converts it between an element's val attribute and the enum. Read
 * scans the current element's attributes and returns the value through an out parameter. Write
 * opens an element under the caller's name and writes the value as its single val attribute.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using Core = Infragistics.Documents.OfficeOpenXml.Core;
    using Core_NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Core_PartManagers = Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_AxPos
	{
		private ST_AxPos valField;
		public ST_AxPos Val {
			get { return this.valField; }
			set { this.valField = value; }
		}
		public CT_AxPos()
		{
		}

		#region Generated methods
		internal static void Read( Core_PartManagers.XmlPartManagerBase partManager, out ST_AxPos val )
		{
			// Starting at ST_AxPos.b means an element with no val attribute still yields b.
			val = ST_AxPos.b; 
			foreach ( Core.AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				string name;
				name = attributeValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
				if ( name == "val" )
				{
					// b is also passed to ParseAttributeEnumValue as the fallback value. If val
					// appears more than once, the last occurrence wins.
					val = Core_NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_AxPos>( attributeValue.Value, ST_AxPos.b );
				}
			}
		}

		internal static void Write( Core_PartManagers.XmlPartManagerBase partManager, string elementName, ST_AxPos val )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "c" );
			// - Write Attributes. ---------------------------
			string w_val = null;
			string attrName = null;
			attrName = "val";
			{
				w_val = Core_NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_AxPos>( val );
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
