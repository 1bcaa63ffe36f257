/*
 * Carries one font name string in an element's val attribute. Read and Write pass the text through
 * without any conversion.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_FontName
	{
		#region Constructor

		public CT_FontName()
		{}
		#endregion // Constructor

		#region Properties

		public string Val
		{
			get;
			set;
		}


		#endregion // Properties

		#region Methods

		#region Read
		internal static void Read(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out string val) 
		{
			// Null marks an absent val attribute. Any value that is present is taken as-is, with
			// no trimming or validation.
			val = null;
			foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue item in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string staqn;
				Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo attributeName = item.AttributeName;
				staqn = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (staqn)
				{
					case "val":
						val = item.Value;
						break;
				}
			}
		}
		#endregion // Read

		#region Write

		internal static void Write(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string elementName,
			string val)
		{
			// A null val writes the element with no attribute. An empty string is still written as
			// an attribute, since only null is tested. Ending the element is left to later
			// write-manager calls.
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string valStr = null;
			string attributeName = null;
			// write out the val attribute

			if (val != null)
			{
				attributeName = "val";
				valStr = val;
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}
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
