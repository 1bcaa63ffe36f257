/*
 * Holds one font scheme enum value and writes it as the val attribute of an element.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_FontScheme_SML
	{

		#region Constructor

		public CT_FontScheme_SML()
		{
		}

		#endregion // Constructor

		#region Properties

		public Infragistics.Documents.OfficeOpenXml.Excel.ST_FontScheme Val
		{
			get;
			set;
		}

		#endregion // Properties

		#region Methods

		#region Write

		internal static void Write(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string elementName,
			Infragistics.Documents.OfficeOpenXml.Excel.ST_FontScheme val)
		{
			// Val is a non-nullable enum, so the attribute is written on every call, including for
			// the enum's default member. GetEnumAttributeString turns the member into its
			// attribute text, and ending the element is left to later write-manager calls.
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string valStr = null;
			string attributeName = null;
			// write out the val attribute

			attributeName = "val";
			valStr = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString(val);
			partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
		}

		#endregion // Write

		#region ToString

		/// <summary>
		/// Returns a <see cref="string"/> that represents the class name.
		/// </summary>
		/// <returns>A <see cref="string"/> that represents the class name.</returns>
		public override string ToString()
		{
			System.Type thisType = this.GetType();

			if (thisType != null)
				return thisType.Name;

			return base.ToString();
		}

		#endregion // ToString
		
		#endregion // Methods
	}
}
