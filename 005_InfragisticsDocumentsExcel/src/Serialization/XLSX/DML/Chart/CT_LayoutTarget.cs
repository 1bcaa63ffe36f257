/*
 * Carries one ST_LayoutTarget for a layout target element, defaulting to DefaultVal (outer). Read
 * looks through the current element's attributes for val and parses it into the enum. Write opens
 * an element under the caller's name and emits val as its single attribute.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_LayoutTarget
	{
		/// <summary>
		/// Only Read consults this constant. Write emits whatever value it is given, including
		/// outer.
		/// </summary>
		internal const ST_LayoutTarget DefaultVal = ST_LayoutTarget.outer;
		private ST_LayoutTarget valField;
		public ST_LayoutTarget Val {
			get { return this.valField; }
			set { this.valField = value; }
		}
		public CT_LayoutTarget()
		{
		}

		#region Generated methods
		internal static void Read( XmlPartManagerBase partManager, out ST_LayoutTarget val )
		{
			// A missing "val" reads as DefaultVal.
			val = DefaultVal;
			foreach ( AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				string name;
				name = attributeValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
				// The name is compared only after GetStrictQualifiedName resolves it through the
				// document manager. If val occurs more than once, the last occurrence wins.
				if ( name == "val" )
				{
					// Unparseable text also becomes DefaultVal rather than raising an error.
					val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LayoutTarget>( attributeValue.Value, DefaultVal );
				}
			}
		}

		internal static void Write( XmlPartManagerBase partManager, string elementName, ST_LayoutTarget val )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "c" );
			// - Write Attributes. ---------------------------
			string w_val = null;
			string attrName = null;
			attrName = "val";
			{
				w_val = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_LayoutTarget>( val );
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
