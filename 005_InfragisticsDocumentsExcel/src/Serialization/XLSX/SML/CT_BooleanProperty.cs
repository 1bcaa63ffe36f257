/*
 * Holds one optional boolean taken from, or written to, an element's val attribute. A missing
 * attribute is kept as null and is only turned into true when ValResolved is asked. Read and Write
 * are static and work on the part manager's current element, so callers pass values in and out
 * rather than using an instance.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_BooleanProperty
	{
		#region Constants

		/// <summary>
		/// Specifies the default value for the 'val' attribute as a bool value.
		/// </summary>
		internal const bool DefaultVal = true;

		#endregion // Constants

		#region Constructor

		public CT_BooleanProperty()
		{
		}
		#endregion // Constructor

		#region Properties

		public bool? Val
		{
			get;
			set;
		}


		/// <summary>
		/// A null Val, as after reading an element with no val attribute, yields DefaultVal (true).
		/// An explicit false is returned unchanged.
		/// </summary>
		public bool ValResolved
		{
			get
			{
				if (false == this.Val.HasValue)
					return CT_BooleanProperty.DefaultVal;

				return this.Val.Value;
			}
		}

		#endregion // Properties

		#region Methods

		#region Read
		internal static void Read(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out bool? val) 
		{
			// Starts as null so an element without a val attribute reports "not set". The switch
			// skips every other attribute.
			val = null;
			foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue item in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string staqn;
				Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo attributeName = item.AttributeName;
				staqn = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (staqn)
				{
					case "val":
						val = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(item.Value);
						break;
				}
			}
		}
		#endregion // Read

		#region Write

		internal static void Write(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string elementName,
			bool? val = default(bool?))
		{
			// This only opens the element; ending it is left to later calls on the write manager.
			// A null val writes the element with no attribute at all.
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string valStr = null;
			string attributeName = null;
			// write out the val attribute

			if (val.HasValue == true)
			{
				attributeName = "val";
				valStr = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(val.Value);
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
