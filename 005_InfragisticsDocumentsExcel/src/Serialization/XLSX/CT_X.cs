/*
 * Holds one integer value, v, that defaults to 0, and reads and writes it as the v attribute of an
 * element. Read and Write use the invariant culture, so the text does not depend on the machine's
 * culture. Write always writes the attribute and leaves the element open.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX
{
	internal class CT_X
	{
		#region Constructor

		public CT_X()
		{
			this.V = DefaultV;
		}

		#endregion Constructor

		#region Constants

		internal const Int32 DefaultV = 0;
		#endregion Constants

		#region Properties

		public Int32 V
		{
			get;
			set;
		}
		#endregion Properties

		#region Methods

		#region Static

		internal static void Read(XmlPartManagerBase partManager, out Int32 v)
		{
			// If the element has no v attribute, the value stays 0.
			v = 0;

			foreach (AttributeValue attVal in partManager.XmlReadManager.CurrentElementAttributes)
			{
				String attribute;
				{
					QualifiedNameInfo tempName = attVal.AttributeName;

					attribute = tempName.GetStrictQualifiedName(partManager.DocumentManager);
				}

				switch (attribute)
				{
					case "v":
						// Int32.Parse throws when the text is not a valid integer in the Int32
						// range.
						v = Int32.Parse(attVal.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, Int32 v)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string attribute = null, value = null;

			attribute = "v";
			value = v.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attribute, value);
		}

		#endregion Static

		#region Misc

		public override string ToString()
		{
			Type t = this.GetType();
			return t != null ? t.Name : base.ToString();
		}
		#endregion Misc
		#endregion Methods
	}
}
