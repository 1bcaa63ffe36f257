using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	// remarks
	/// <summary>
	/// This element specifies that the corresponding run of text shall normally autofit its size when text overflows the horizontal bounds of its parent's extents. Shapes in which text can autofit overflow normally by expanding the height of the shape so that all the text can continue to be contained within the parent's horizontal limits.
	/// </summary>
	internal class CT_TextNormalAutofit
	{
		/// <summary>
		/// The values are in thousandths of a percent, so 100000 means 100% (no shrinking) and 0
		/// means no line spacing reduction. Read does not apply these defaults.
		/// </summary>
		internal const int DefaultLnSpcReduction = 0;
		internal const int DefaultFontScale = 100000;




		#region fontScaleField

		private int? fontScaleField;

		// remarks
		/// <summary>
		/// (Font Scale) This attribute specifies the amount by which text shall be scaled downward in size when text is overflowing the shape.
		/// </summary>
		public int? FontScale
		{
			get
			{
				return this.fontScaleField;
			}
			set
			{
				this.fontScaleField = value;
			}

		}

		#endregion // fontScaleField

		#region lnSpcReductionField

		private int? lnSpcReductionField;

		// remarks
		/// <summary>
		/// (Line Spacing Reduction) This attribute specifies the amount by which to reduce the spacing between the lines of text when text overflows the shape.
		/// </summary>
		public int? LnSpcReduction
		{
			get
			{
				return this.lnSpcReductionField;
			}
			set
			{
				this.lnSpcReductionField = value;
			}

		}

		#endregion // lnSpcReductionField

		/// <summary>
		/// Both outputs stay null when their attribute is absent. int.Parse with InvariantCulture
		/// throws FormatException on non-numeric text and OverflowException outside the Int32
		/// range, and nothing here catches either. Example: "62500" gives 62500, which is 62.5%.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out int? fontScale, out int? lnSpcReduction)
		{
			fontScale = default(int?);
			lnSpcReduction = default(int?);
			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string strictQualifiedAttrName;
				QualifiedNameInfo qualifiedNameInfo = attributeValue.AttributeName;
				strictQualifiedAttrName = qualifiedNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
				switch ( strictQualifiedAttrName )
				{
					case "fontScale":
						fontScale = int.Parse( attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "lnSpcReduction":
						lnSpcReduction = int.Parse( attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, int? fontScale = default(int?), int? lnSpcReduction = default(int?) )
		{
			// Only opens the element, and the caller must close it. A null value writes no
			// attribute, so the defaults are never written out explicitly.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attributeString = null;
			string attributeName = null;
			if ( fontScale.HasValue )
			{
				attributeName = "fontScale";
				// InvariantCulture keeps the digits free of group separators, so 62500 is written
				// as "62500" in any locale.
				attributeString = fontScale.Value.ToString( System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeString );
			}
			if ( lnSpcReduction.HasValue )
			{
				attributeName = "lnSpcReduction";
				attributeString = lnSpcReduction.Value.ToString( System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeString );
			}
		}

		#region ToString

		public override string ToString()
		{
			Type type = this.GetType();
			if ( type == null )
				return base.ToString();

			return type.Name;
		} 

		#endregion // ToString
	}
}
