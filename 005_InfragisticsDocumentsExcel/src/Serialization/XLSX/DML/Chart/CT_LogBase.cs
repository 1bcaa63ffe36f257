/*
 * Carries a double for a logarithm base element, reading it from and writing it to the element's
 * val attribute as invariant-culture number text.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_LogBase
	{
		private double valField;
		public double Val {
			get { return this.valField; }
			set { this.valField = value; }
		}
		public CT_LogBase()
		{
		}

		#region Generated methods
		internal static void Read( XmlPartManagerBase partManager, out double val )
		{
			// Without a val attribute the result is 0, and there is no other default.
			val = 0; 
			foreach ( AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				string name;
				name = attributeValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
				if ( name == "val" )
				{
					// Invariant culture keeps '.' as the decimal separator on every locale. Text
					// that is not a number makes double.Parse throw rather than fall back to a
					// default.
					val = double.Parse( attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture );
				}
			}
		}

		internal static void Write( XmlPartManagerBase partManager, string elementName, double val )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "c" );
			// - Write Attributes. ---------------------------
			string w_val = null;
			string attrName = null;
			attrName = "val";
			// The R format produces text that parses back to the same double; for example, 10
			// becomes "10" and 2.5 becomes "2.5".
			w_val = val.ToString( "R", System.Globalization.CultureInfo.InvariantCulture );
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
