/*
 * Collects the children of one font as separate objects: name, integer properties, several
 * CT_BooleanProperty flags, color, size, underline, vertical alignment and scheme. The parser
 * passes each child to SetProperty with an id, and the matching property takes it. Each flag
 * object keeps its own nullable Val. A flag property that is null differs from one holding an
 * object with no val attribute, which resolves to true through ValResolved.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	using Infragistics.Documents.Excel.Serialization.Excel2007;

	internal class CT_Font : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
		#region Constructor

		public CT_Font()
		{}
		
		#endregion // Constructor

		#region Properties

		public CT_FontName Name
		{
			get;
			set;
		}

		/// <summary>
		/// Charset and Family share the CT_IntProperty type, so the id decides which of them a
		/// value lands in, not the value's type.
		/// </summary>
		public CT_IntProperty Charset
		{
			get;
			set;
		}

		public CT_IntProperty Family
		{
			get;
			set;
		}

		/// <summary>
		/// B, I, Strike, Outline, Shadow, Condense and Extend all take CT_BooleanProperty. A null
		/// here only means SetProperty never stored that child.
		/// </summary>
		public CT_BooleanProperty B
		{
			get;
			set;
		}

		public CT_BooleanProperty I
		{
			get;
			set;
		}

		public CT_BooleanProperty Strike
		{
			get;
			set;
		}

		public CT_BooleanProperty Outline
		{
			get;
			set;
		}

		public CT_BooleanProperty Shadow
		{
			get;
			set;
		}

		public CT_BooleanProperty Condense
		{
			get;
			set;
		}

		public CT_BooleanProperty Extend
		{
			get;
			set;
		}

		public ColorInfo Color
		{
			get;
			set;
		}

		public CT_FontSize Sz
		{
			get;
			set;
		}

		public CT_UnderlineProperty U
		{
			get;
			set;
		}

		public CT_VerticalAlignFontProperty VertAlign
		{
			get;
			set;
		}

		public CT_FontScheme_SML Scheme
		{
			get;
			set;
		}
		#endregion // Properties

		#region Methods

		#region SetProperty

		/// <summary>
		/// Every case converts with as and overwrites the previous value, so a repeated child keeps
		/// only the last one. An unlisted id is dropped silently.
		/// </summary>
		public void SetProperty(OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch(propId)
			{
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)1045:
					this.Name = value as CT_FontName;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)260:
					this.Charset = value as CT_IntProperty;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)617:
					this.Family = value as CT_IntProperty;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)86:
					this.B = value as CT_BooleanProperty;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)808:
					this.I = value as CT_BooleanProperty;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)1610:
					this.Strike = value as CT_BooleanProperty;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)1143:
					this.Outline = value as CT_BooleanProperty;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)1460:
					this.Shadow = value as CT_BooleanProperty;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)332:
					this.Condense = value as CT_BooleanProperty;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)600:
					this.Extend = value as CT_BooleanProperty;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)302:
					this.Color = value as ColorInfo;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)1653:
					this.Sz = value as CT_FontSize;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)1789:
					this.U = value as CT_UnderlineProperty;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)1836:
					this.VertAlign = value as CT_VerticalAlignFontProperty;
					break;
				case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)1428:
					this.Scheme = value as CT_FontScheme_SML;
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
