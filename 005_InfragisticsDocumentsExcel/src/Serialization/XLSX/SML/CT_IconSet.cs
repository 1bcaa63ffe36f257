namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	/// <summary>
	/// Holds an icon set's thresholds and attributes. Percent is a plain bool, unlike the other
	/// attributes, so it has no unset state.
	/// </summary>
	internal class CT_IconSet : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
		#region Constants

		/// <summary>
		/// Specifies the default value for the 'reverse' attribute as a bool value.
		/// </summary>
		internal const bool DefaultReverse = false;

		/// <summary>
		/// Specifies the default value for the 'percent' attribute as a bool value.
		/// </summary>
		internal const bool DefaultPercent = true;

		/// <summary>
		/// Specifies the default value for the 'showValue' attribute as a bool value.
		/// </summary>
		internal const bool DefaultShowValue = true;

		#endregion // Constants

		#region Constructor

		public CT_IconSet()
		{
			this.Cfvo = new System.Collections.Generic.List<CT_Cfvo>();
		}

		#endregion // Constructor

		#region Properties

        public System.Collections.Generic.List<CT_Cfvo> Cfvo
		{
			get;
			private set;
		}

		public Infragistics.Documents.OfficeOpenXml.Excel.ST_IconSetType? IconSet
		{
			get;
			set;
		}

		public bool? ShowValue
		{
			get;
			set;
		}

		public bool Percent
		{
			get;
			set;
		}

		public bool? Reverse
		{
			get;
			set;
		}

		#endregion // Properties

		#region Methods

		#region Read

		/// <summary>
		/// Attributes that are absent stay null, except percent, which becomes DefaultPercent.
		/// </summary>
		internal static void Read(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out Infragistics.Documents.OfficeOpenXml.Excel.ST_IconSetType? iconSet, 
			out bool? showValue, 
			out bool percent, 
			out bool? reverse) 
		{
			iconSet = default;
			showValue = default;
			// This is DefaultPercent (true), so a file that leaves out percent reads
			// back as true here.
			percent = DefaultPercent;
			reverse = default;
			foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue item in partManager.XmlReadManager.CurrentElementAttributes)
			{
				Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo attributeName = item.AttributeName;
				string staqn = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (staqn)
				{
					case "iconSet":
						// An iconSet text that cannot be matched is passed default(ST_IconSetType)
						// as its fallback.
						iconSet = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<Infragistics.Documents.OfficeOpenXml.Excel.ST_IconSetType>(item.Value, default(Infragistics.Documents.OfficeOpenXml.Excel.ST_IconSetType));
						break;
					case "showValue":
						showValue = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(item.Value);
						break;
					case "percent":
						percent = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(item.Value);
						break;
					case "reverse":
						reverse = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(item.Value);
						break;
				}
			}
		}
		#endregion // Read
		
		#region Write

		internal static void Write(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string elementName,
			Infragistics.Documents.OfficeOpenXml.Excel.ST_IconSetType? iconSet,
			bool? reverse,
			bool? showValue,
			bool percent)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string valStr = null;
			string attributeName = null;
			// write out the iconSet attribute

			if (iconSet.HasValue == true)
			{
				attributeName = "iconSet";
				valStr = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString(iconSet.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the reverse attribute

			if (reverse.HasValue == true)
			{
				attributeName = "reverse";
				valStr = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(reverse.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the showValue attribute

			if (showValue.HasValue == true)
			{
				attributeName = "showValue";
				valStr = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(showValue.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the percent attribute

			attributeName = "percent";
			valStr = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(percent);
			partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
		}

		#endregion // Write

		#region SetProperty

		/// <summary>
		/// Only cfvo children are collected, each one appended in parse order.
		/// </summary>
		public void SetProperty(OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch(propId)
			{
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)252: // CT_Cfvo
					this.Cfvo.Add(value as CT_Cfvo);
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
