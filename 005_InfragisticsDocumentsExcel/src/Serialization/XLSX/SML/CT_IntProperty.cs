/*
 * Carries one integer in an element's val attribute. Read parses it from the current element, and
 * Write emits it as text.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_IntProperty
	{
		#region Constructor

		public CT_IntProperty()
		{}
		#endregion // Constructor

		#region Properties

		public int Val
		{
			get;
			set;
		}


		#endregion // Properties

		#region Methods

		#region Read
		internal static void Read(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out int val) 
		{
			// An absent val yields 0, which cannot be told apart from an explicit val="0".
			// int.Parse with the invariant culture throws FormatException for "1.5" and
			// OverflowException for "3000000000".
			val = 0;
			foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue item in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string staqn;
				Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo attributeName = item.AttributeName;
				staqn = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (staqn)
				{
					case "val":
						val = int.Parse(item.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}
		#endregion // Read

		#region Write

		internal static void Write(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string elementName,
			int val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string valStr = null;
			string attributeName = null;
			// write out the val attribute

			attributeName = "val";
			// Always written, even when the value is 0. The invariant culture keeps a value like
			// -12 written as "-12" whatever the current culture is.
			valStr = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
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
