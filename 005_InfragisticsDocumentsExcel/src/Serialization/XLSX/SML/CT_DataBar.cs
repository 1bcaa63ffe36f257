/*
 * Holds one data bar's settings. minLength, maxLength and showValue come from attributes through
 * Read and go out through Write, while child value objects and one color arrive through
 * SetProperty. Read leaves absent attributes null rather than applying DefaultMinLength (10),
 * DefaultMaxLength (90) or DefaultShowValue. This keeps "not in the file" distinct from an
 * explicit value.
 */
using Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_DataBar : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
		#region Constants

		/// <summary>
		/// Specifies the default value for the 'showValue' attribute as a bool value.
		/// </summary>
		internal const bool DefaultShowValue = true;

		/// <summary>
		/// Specifies the default value for the 'maxLength' attribute as a uint value.
		/// </summary>
		internal const uint DefaultMaxLength = 90;

		/// <summary>
		/// Specifies the default value for the 'minLength' attribute as a uint value.
		/// </summary>
		internal const uint DefaultMinLength = 10;

		#endregion // Constants

		#region Constructor

		public CT_DataBar()
		{
			// Created empty here so SetProperty can append without a null check. The setter is
			// private, so the list object itself is never swapped.
			this.Cfvo = new global::System.Collections.Generic.List<CT_Cfvo>();
		}

		#endregion // Constructor

		#region Properties

		public global::System.Collections.Generic.List<CT_Cfvo> Cfvo
		{
			get;
			private set;
		}

		/// <summary>
		/// Unlike the value list, a second color replaces the first instead of adding to it.
		/// </summary>
		public ColorInfo Color
		{
			get;
			set;
		}

		public uint? MinLength
		{
			get;
			set;
		}

		public uint? MaxLength
		{
			get;
			set;
		}

		public bool? ShowValue
		{
			get;
			set;
		}

		#endregion // Properties

		#region Methods

		#region Read
		/// <summary>
		/// The out parameters come in the order minLength, maxLength, showValue, but Write takes
		/// maxLength first. Callers must match the arguments carefully.
		/// </summary>
		internal static void Read(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out uint? minLength, 
			out uint? maxLength, 
			out bool? showValue) 
		{
			minLength = null;
			maxLength = null;
			showValue = null;
			foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue item in partManager.XmlReadManager.CurrentElementAttributes)
			{
				Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo attributeName = item.AttributeName;
				string staqn = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (staqn)
				{
					case "minLength":
						// uint.Parse with the invariant culture throws FormatException for text
						// such as "abc" and OverflowException for "-5" or anything above
						// 4294967295. For minLength="0" maxLength="100", the outs become 0 and
						// 100, and showValue stays null.
						minLength = uint.Parse(item.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "maxLength":
						maxLength = uint.Parse(item.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "showValue":
						showValue = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(item.Value);
						break;
				}
			}
		}
		#endregion // Read

		#region Write

		internal static void Write(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string elementName,
			uint? maxLength = default,
			uint? minLength = default,
			bool? showValue = default)
		{
			// Only non-null arguments become attributes, written in the order maxLength,
			// minLength, showValue. A call with all defaults writes a bare element, and ending the
			// element is left to later write-manager calls.
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string valStr = null;
			string attributeName = null;
			// write out the maxLength attribute

			if (maxLength.HasValue == true)
			{
				attributeName = "maxLength";
				valStr = maxLength.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the minLength attribute

			if (minLength.HasValue == true)
			{
				attributeName = "minLength";
				valStr = minLength.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}

			// write out the showValue attribute

			if (showValue.HasValue == true)
			{
				attributeName = "showValue";
				valStr = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(showValue.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, valStr);
			}
		}

		#endregion // Write

		#region SetProperty

		public void SetProperty(OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
			case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)252:  // cfvo
				this.Cfvo.Add(value as CT_Cfvo);
				break;
			case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)302:  // color
				this.Color = value as ColorInfo;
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
