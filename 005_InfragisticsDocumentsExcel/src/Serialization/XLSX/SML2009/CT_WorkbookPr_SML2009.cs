/*
 * Maps the three attributes of the 2009 workbook-properties element (image dpi, image-edit-data
 * discarding and accuracy version) to typed values. Read starts each out value at its Default
 * constant and overwrites it only for attributes present on the current element, so the result
 * never carries a "not set" state. Write always emits all three attributes in a fixed order after
 * opening the named element. The instance properties are plain holders that neither static method
 * reads or fills.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// A CT_WorkbookPr_SML2009 element
	/// </summary>
	internal class CT_WorkbookPr_SML2009
	{
		// Fields
		internal const uint DefaultAccuracyVersion = 0;
		internal const bool DefaultDiscardImageEditData = false;
		/// <summary>
		/// Read falls back to this value, but Write never compares against it and writes
		/// defaultImageDpi even when it equals 220.
		/// </summary>
		internal const uint DefaultDefaultImageDpi = 220;
		private uint defaultImageDpiField;
		private bool discardImageEditDataField;
		private uint accuracyVersionField;

		/// <summary>
		/// Creates a new CT_WorkbookPr_SML2009 instance.
		/// </summary>
		public CT_WorkbookPr_SML2009()
		{
		}

		// Properties
		/// <summary>
		/// Gets or sets the value of the defaultImageDpi attribute
		/// </summary>
		public uint DefaultImageDpi
		{
			get { return this.defaultImageDpiField; }
			set { this.defaultImageDpiField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the discardImageEditData attribute
		/// </summary>
		public bool DiscardImageEditData
		{
			get { return this.discardImageEditDataField; }
			set { this.discardImageEditDataField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the accuracyVersion attribute
		/// </summary>
		public uint AccuracyVersion
		{
			get { return this.accuracyVersionField; }
			set { this.accuracyVersionField = value; }
		}

		#region Methods

		#region Internal Methods

		#region Read

		internal static void Read(XmlPartManagerBase partManager, out uint defaultImageDpi, out bool discardImageEditData, out uint accuracyVersion)
		{
			// The dpi starts at DefaultDefaultImageDpi, which is 220, so a missing
			// defaultImageDpi attribute reads back as 220.
			defaultImageDpi = CT_WorkbookPr_SML2009.DefaultDefaultImageDpi;
			discardImageEditData = CT_WorkbookPr_SML2009.DefaultDiscardImageEditData;
			accuracyVersion = CT_WorkbookPr_SML2009.DefaultAccuracyVersion;

			foreach (AttributeValue attribValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attribName = attribValue.AttributeName;
				switch (attribName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "defaultImageDpi":
					{
						// uint.Parse throws FormatException on text that is not an unsigned
						// integer, and OverflowException above 4294967295 or on a negative value
						// such as -1. Either exception ends Read before the loop finishes.
						defaultImageDpi = uint.Parse(attribValue.Value, CultureInfo.InvariantCulture);
						break;
					}
					case "discardImageEditData":
					{
						discardImageEditData = ST_OnOff.ParseBool(attribValue.Value);
						break;
					}
					case "accuracyVersion":
					{
						accuracyVersion = uint.Parse(attribValue.Value, CultureInfo.InvariantCulture);
						break;
					}
				}
			}
		}

		#endregion Read

		#region Write

		internal static void Write(XmlPartManagerBase partManager, string elementName, uint accuracyVersion, uint defaultImageDpi, bool discardImageEditData)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string attribVal = null;
			string attribName = null;

			// Unlike the Read side, nothing is optional here. The attributes go out in the order
			// accuracyVersion, defaultImageDpi, discardImageEditData, so an accuracyVersion of 0
			// is still written.
			attribName = "accuracyVersion";
			attribVal = accuracyVersion.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			attribName = "defaultImageDpi";
			attribVal = defaultImageDpi.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			attribName = "discardImageEditData";
			attribVal = ST_OnOff.ToString(discardImageEditData);
			partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
		} 

		#endregion Write

		#endregion Internal Methods

		#endregion Methods
	}
}
