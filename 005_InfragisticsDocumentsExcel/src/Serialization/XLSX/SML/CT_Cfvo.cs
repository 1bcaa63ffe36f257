namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	/// <summary>
	/// Holds one threshold value of a colour scale, data bar or icon set.
	/// </summary>
	internal class CT_Cfvo : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
		#region Constants

		/// <summary>
		/// Specifies the default value for the 'gte' attribute as a bool value.
		/// </summary>
		internal const bool DefaultGte = true;

		#endregion // Constants

		#region Constructor

		public CT_Cfvo()
		{}

		#endregion // Constructor

		#region Properties

		public CT_ExtensionList ExtLst
		{
			get;
			set;
		}

		public Infragistics.Documents.OfficeOpenXml.Excel.ST_CfvoType Type
		{
			get;
			set;
		}

		public string Val
		{
			get;
			set;
		}

		public bool? Gte
		{
			get;
			set;
		}

		#endregion // Properties

		#region Methods

		#region Write

		/// <summary>
		/// Only gte and val may be left out; type is always written. The caller closes the element.
		/// </summary>
		internal static void Write(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string elementName,
			bool? gte,
			string val,
			Infragistics.Documents.OfficeOpenXml.Excel.ST_CfvoType type)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string valStr = null;
			string attributeName = null;
			// write out the gte attribute

			if (gte.HasValue == true)
			{
				attributeName = "gte";
				valStr = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(gte.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the val attribute

			if (val != null)
			{
				attributeName = "val";
				valStr = val;
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the type attribute

			attributeName = "type";
			valStr = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString(type);
			partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
		}

		#endregion // Write

		#region SetProperty

		/// <summary>
		/// Only an extension-list child is stored; any other id is ignored.
		/// </summary>
		public void SetProperty(OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch(propId)
			{
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)601:
					this.ExtLst = value as CT_ExtensionList;
					break;
			}
		}

		#endregion // SetProperty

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
