/*
 * Carries one ST_LegendPos for a legend position element. Read starts from DefaultVal and replaces
 * it with the parsed val attribute when one is found among the current element's attributes. Write
 * opens an element named by the caller and writes the value back as val.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_LegendPos
	{
		internal const ST_LegendPos DefaultVal = ST_LegendPos.r;
		private ST_LegendPos valField;
		public ST_LegendPos Val {
			get { return this.valField; }
			set { this.valField = value; }
		}
		public CT_LegendPos()
		{
		}

		#region Generated methods
		internal static void Read( XmlPartManagerBase partManager, out ST_LegendPos val )
		{
			// A missing or unparseable "val" reads as DefaultVal (r).
			val = DefaultVal;
			foreach ( AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				string name;
				name = attributeValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
				// The comparison uses the name as resolved by GetStrictQualifiedName through the
				// document manager. If val is repeated, the last occurrence wins.
				if ( name == "val" )
				{
					val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LegendPos>( attributeValue.Value, DefaultVal );
				}
			}
		}

		internal static void Write( XmlPartManagerBase partManager, string elementName, ST_LegendPos val )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "c" );
			// - Write Attributes. ---------------------------
			string w_val = null;
			string attrName = null;
			attrName = "val";
			{
				// Write has no default handling, so DefaultVal is written out like any other
				// value.
				w_val = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_LegendPos>( val );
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
