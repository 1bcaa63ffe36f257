namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	/// <summary>
	/// Holds one conditional-formatting rule: its formula texts, an optional colour scale, data bar
	/// or icon set, and the attributes written by Write.
	/// </summary>
	internal class CT_CfRule : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
		#region Constants

		/// <summary>
		/// Specifies the default value for the 'equalAverage' attribute as a bool value.
		/// </summary>
		internal const bool DefaultEqualAverage = false;		

		/// <summary>
		/// Specifies the default value for the 'bottom' attribute as a bool value.
		/// </summary>
		internal const bool DefaultBottom = false;

		/// <summary>
		/// Specifies the default value for the 'percent' attribute as a bool value.
		/// </summary>
		internal const bool DefaultPercent = false;

		/// <summary>
		/// Specifies the default value for the 'aboveAverage' attribute as a bool value.
		/// </summary>
		internal const bool DefaultAboveAverage = true;

		/// <summary>
		/// Specifies the default value for the 'stopIfTrue' attribute as a bool value.
		/// </summary>
		internal const bool DefaultStopIfTrue = false;

		#endregion // Constants

		#region Constructor

		/// <summary>
		/// Formula starts empty and only grows, since its setter is private.
		/// </summary>
		public CT_CfRule()
		{
			this.Formula = new System.Collections.Generic.List<string>();
		}

		#endregion // Constructor

		#region Properties

		public System.Collections.Generic.List<string> Formula
		{
			get;
			private set;
		}

		public CT_ColorScale ColorScale
		{
			get;
			set;
		}

		public CT_DataBar DataBar
		{
			get;
			set;
		}

		public CT_IconSet IconSet
		{
			get; 
			set;
		}

		public CT_ExtensionList ExtLst
		{
			get; 
			set;
		}

		public Infragistics.Documents.OfficeOpenXml.Excel.ST_CfType Type
		{
			get;
			set;
		}

		/// <summary>
		/// Null means no dxfId attribute is written; it is not replaced by a default.
		/// </summary>
		public uint? DxfId
		{
			get;
			set;
		}

		public int Priority
		{
			get;
			set;
		}

		public bool? StopIfTrue
		{
			get;
			set;
		}

		public bool? AboveAverage
		{
			get;
			set;
		}

		public bool? Percent
		{
			get;
			set;
		}

		public bool? Bottom
		{
			get;
			set;
		}

		public Infragistics.Documents.OfficeOpenXml.Excel.ST_ConditionalFormattingOperator? Operator
		{
			get;
			set;
		}

		public string Text
		{
			get;
			set;
		}

		public Infragistics.Documents.OfficeOpenXml.Excel.ST_TimePeriod? TimePeriod
		{
			get;
			set;
		}

		public uint? Rank
		{
			get;
			set;
		}

		public int? StdDev
		{
			get;
			set;
		}

		public bool? EqualAverage
		{
			get;
			set;
		}

		#endregion // Properties

		#region Methods

		#region Write

		/// <summary>
		/// Writes only the start tag and attributes; the caller adds child elements and closes the
		/// element.
		/// </summary>
		internal static void Write(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string elementName,
			Infragistics.Documents.OfficeOpenXml.Excel.ST_ConditionalFormattingOperator? @operator,
			bool? aboveAverage,
			bool? bottom,
			uint? dxfId,
			bool? equalAverage,
			bool? percent,
			uint? rank,
			int? stdDev,
			bool? stopIfTrue,
			string text,
			Infragistics.Documents.OfficeOpenXml.Excel.ST_TimePeriod? timePeriod,
			int priority,
			Infragistics.Documents.OfficeOpenXml.Excel.ST_CfType type)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string valStr = null;
			string attributeName = null;
			// write out the operator attribute

			if (@operator.HasValue == true)
			{
				attributeName = "operator";
				valStr = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString(@operator.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the aboveAverage attribute

			if (aboveAverage.HasValue == true)
			{
				attributeName = "aboveAverage";
				valStr = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(aboveAverage.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the bottom attribute

			if (bottom.HasValue == true)
			{
				attributeName = "bottom";
				valStr = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(bottom.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the dxfId attribute

			if (dxfId.HasValue == true)
			{
				attributeName = "dxfId";
				// Invariant culture keeps the number free of group separators or other
				// culture-specific digits, whatever culture the thread uses.
				valStr = dxfId.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the equalAverage attribute

			if (equalAverage.HasValue == true)
			{
				attributeName = "equalAverage";
				valStr = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(equalAverage.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the percent attribute

			if (percent.HasValue == true)
			{
				attributeName = "percent";
				valStr = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(percent.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the rank attribute

			if (rank.HasValue == true)
			{
				attributeName = "rank";
				valStr = rank.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the stdDev attribute

			if (stdDev.HasValue == true)
			{
				attributeName = "stdDev";
				valStr = stdDev.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the stopIfTrue attribute

			if (stopIfTrue.HasValue == true)
			{
				attributeName = "stopIfTrue";
				valStr = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(stopIfTrue.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the text attribute

			if (text != null)
			{
				attributeName = "text";
				valStr = text;
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the timePeriod attribute

			if (timePeriod.HasValue == true)
			{
				attributeName = "timePeriod";
				valStr = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString(timePeriod.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the priority attribute

			attributeName = "priority";
			valStr = priority.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);

			// write out the type attribute

			attributeName = "type";
			valStr = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString(type);
			partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
		}

		#endregion // Write

		#region SetProperty

		/// <summary>
		/// Formula children are appended in parse order; a single colour scale, data bar, icon set
		/// or extension list replaces any earlier one. Unknown ids are ignored.
		/// </summary>
		public void SetProperty(OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch(propId)
			{
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)677:
					this.Formula.Add(value as string);
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)310:
					this.ColorScale = value as CT_ColorScale;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)411:
					this.DataBar = value as CT_DataBar;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)815:
					this.IconSet = value as CT_IconSet;
					break;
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
