/*
 * Carries one ST_Orientation for an orientation element. Read gets the raw val text through
 * ChartValAttribute instead of walking the attributes itself, and then parses it. Write opens an
 * element named by the caller and writes the enum back as val.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
	using Infragistics.Documents.OfficeOpenXml.Excel;

	internal class CT_Orientation
	{
		private ST_Orientation valField;
		public ST_Orientation Val {
			get { return this.valField; }
			set { this.valField = value; }
		}
		public CT_Orientation()
		{
		}

		#region Generated methods
		/// <summary>Reads the val attribute; a missing or unknown value is minMax (the schema default).</summary>
		internal static void Read( XmlPartManagerBase partManager, out ST_Orientation val )
		{
			string text = ChartValAttribute.Read( partManager );
			// Null text goes straight to minMax without calling the parser. Otherwise minMax is
			// also passed as the parse fallback.
			val = text == null
				? ST_Orientation.minMax
				: XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_Orientation>( text, ST_Orientation.minMax );
		}

		internal static void Write( XmlPartManagerBase partManager, string elementName, ST_Orientation val )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "c" );
			// - Write Attributes. ---------------------------
			string w_val = null;
			string attrName = null;
			attrName = "val";
			{
				// minMax is written explicitly like any other value; no value is left out of the
				// output.
				w_val = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_Orientation>( val );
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
