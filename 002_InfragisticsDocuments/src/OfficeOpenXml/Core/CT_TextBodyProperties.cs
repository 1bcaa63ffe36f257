/*
 * Full text body settings layered on CT_TextBodyPropertiesBase. Every setting except TextUpright
 * is nullable, so null means not specified; TextUpright is a plain bool that defaults to false.
 * GetOrCreate turns any base instance, or null, into a CT_TextBodyProperties a caller can fill in.
 */
using System.Runtime.ExceptionServices;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_TextBodyProperties : CT_TextBodyPropertiesBase
	{
		#region Public Properties

		public ST_TextAnchoringType? Anchor { get; set; }

		public bool? AnchorCenter { get; set; }

		public ST_Coordinate32? BottomInset { get; set; }

		public bool? CompatibleLineSpacing { get; set; }

		public bool? ForceAntiAlias { get; set; }

		public bool? FromWordArt { get; set; }

		public ST_Coordinate32? LeftInset { get; set; }

		public int? NumberOfColumns { get; set; }

		public bool? ParagraphSpacing { get; set; }

		public ST_Coordinate32? RightInset { get; set; }

		public int? Rotation { get; set; }

		public int? SpaceBetweenColumns { get; set; }
		
		public ST_TextHorzOverflowType? TextHorizontalOverflow { get; set; }

		public bool TextUpright { get; set; }

		public ST_TextVertOverflowType? TextVerticalOverflow { get; set; }

		public ST_TextWrappingType? TextWrappingType { get; set; }

		public ST_Coordinate32? TopInset { get; set; }

		public ST_TextVerticalType? VerticalText { get; set; }

		#endregion //Public Properties

		#region Methods

		/// <summary>
		/// Returns the same object when it already is a CT_TextBodyProperties, so later changes
		/// affect the caller's instance; for null input it returns a new empty instance.
		/// </summary>
		internal static CT_TextBodyProperties GetOrCreate(CT_TextBodyPropertiesBase properties)
		{
			CT_TextBodyProperties newProperties = null;
			if (properties != null)
			{
				newProperties = properties as CT_TextBodyProperties;
				if (newProperties == null)
				{
					// Only ColumnsRightToLeft is copied from a base-only instance into the new
					// object, and the passed object itself is left unchanged.
					newProperties = new CT_TextBodyProperties();
					newProperties.ColumnsRightToLeft = properties.ColumnsRightToLeft;
				}
			}
			// The ?? matters only for null input, since both other branches always assign a
			// non-null object.
			return newProperties ?? new CT_TextBodyProperties();
		}

		#endregion // Methods
	}
}
