#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.OfficeOpenXml.Excel;

#endregion Using directives

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Shared boxed copies of common formatting values, so passing them as object does not allocate
	/// a new box each time. Sharing one box is harmless because a boxed enum or number cannot be
	/// changed through an object reference. Each field is boxed as its own declared type, so it
	/// must be unboxed to exactly that type; for example, casting Double_One to int throws
	/// InvalidCastException.
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "[Shipped before rule was applied]")]
	internal static class KnownBoxes
	{
		#region Object-Cached Values

		/// <summary>
		/// Cached boxing of value '1.0'.
		/// </summary>
		public static readonly object Double_One			= 1.0;
		/// <summary>
		/// Cached boxing of value '0.0'.
		/// </summary>
		public static readonly object Double_Zero			= 0.0;

		/// <summary>
		/// Cached boxing of value 'CellBorderLineStyle.Default'.
		/// </summary>
		public static readonly object CellBorderLineStyle_Default = CellBorderLineStyle.Default;
		/// <summary>
		/// Cached boxing of value 'CellBorderLineStyle.None'.
		/// </summary>
		public static readonly object CellBorderLineStyle_None = CellBorderLineStyle.None;
		/// <summary>
		/// Cached boxing of value 'CellBorderLineStyle.DashDot'.
		/// </summary>
		public static readonly object CellBorderLineStyle_DashDot = CellBorderLineStyle.DashDot;
		/// <summary>
		/// Cached boxing of value 'CellBorderLineStyle.DashDotDot'.
		/// </summary>
		public static readonly object CellBorderLineStyle_DashDotDot = CellBorderLineStyle.DashDotDot;
		/// <summary>
		/// Cached boxing of value 'CellBorderLineStyle.Dashed'.
		/// </summary>
		public static readonly object CellBorderLineStyle_Dashed = CellBorderLineStyle.Dashed;
		/// <summary>
		/// Cached boxing of value 'CellBorderLineStyle.Dotted'.
		/// </summary>
		public static readonly object CellBorderLineStyle_Dotted = CellBorderLineStyle.Dotted;
		/// <summary>
		/// Cached boxing of value 'CellBorderLineStyle.Double'.
		/// </summary>
		public static readonly object CellBorderLineStyle_Double = CellBorderLineStyle.Double;
		/// <summary>
		/// Cached boxing of value 'CellBorderLineStyle.Hair'.
		/// </summary>
		public static readonly object CellBorderLineStyle_Hair = CellBorderLineStyle.Hair;
		/// <summary>
		/// Cached boxing of value 'CellBorderLineStyle.Medium'.
		/// </summary>
		public static readonly object CellBorderLineStyle_Medium = CellBorderLineStyle.Medium;
		/// <summary>
		/// Cached boxing of value 'CellBorderLineStyle.MediumDashDot'.
		/// </summary>
		public static readonly object CellBorderLineStyle_MediumDashDot = CellBorderLineStyle.MediumDashDot;
		/// <summary>
		/// Cached boxing of value 'CellBorderLineStyle.MediumDashDotDot'.
		/// </summary>
		public static readonly object CellBorderLineStyle_MediumDashDotDot = CellBorderLineStyle.MediumDashDotDot;
		/// <summary>
		/// Cached boxing of value 'CellBorderLineStyle.MediumDashed'.
		/// </summary>
		public static readonly object CellBorderLineStyle_MediumDashed = CellBorderLineStyle.MediumDashed;
		/// <summary>
		/// Cached boxing of value 'CellBorderLineStyle.SlantedDashDot'.
		/// </summary>
		public static readonly object CellBorderLineStyle_SlantedDashDot = CellBorderLineStyle.SlantedDashDot;
		/// <summary>
		/// Cached boxing of value 'CellBorderLineStyle.Thick'.
		/// </summary>
		public static readonly object CellBorderLineStyle_Thick = CellBorderLineStyle.Thick;
		/// <summary>
		/// Cached boxing of value 'CellBorderLineStyle.Thin'.
		/// </summary>
		public static readonly object CellBorderLineStyle_Thin = CellBorderLineStyle.Thin;


		/// <summary>
		/// Cached boxing of value 'DiagonalBorders.Default'.
		/// </summary>
		public static readonly object DiagonalBorders_Default = DiagonalBorders.Default;
		/// <summary>
		/// Cached boxing of value 'DiagonalBorders.All'.
		/// </summary>
		public static readonly object DiagonalBorders_All = DiagonalBorders.All;
		/// <summary>
		/// Cached boxing of value 'DiagonalBorders.DiagonalDown'.
		/// </summary>
		public static readonly object DiagonalBorders_DiagonalDown = DiagonalBorders.DiagonalDown;
		/// <summary>
		/// Cached boxing of value 'DiagonalBorders.DiagonalUp'.
		/// </summary>
		public static readonly object DiagonalBorders_DiagonalUp = DiagonalBorders.DiagonalUp;
		/// <summary>
		/// Cached boxing of value 'DiagonalBorders.None'.
		/// </summary>
		public static readonly object DiagonalBorders_None = DiagonalBorders.None;


		/// <summary>
		/// Cached boxing of value 'ExcelDefaultableBoolean.Default'.
		/// </summary>
		public static readonly object ExcelDefaultableBoolean_Default = ExcelDefaultableBoolean.Default;
		/// <summary>
		/// Cached boxing of value 'ExcelDefaultableBoolean.False'.
		/// </summary>
		public static readonly object ExcelDefaultableBoolean_False = ExcelDefaultableBoolean.False;
		/// <summary>
		/// Cached boxing of value 'ExcelDefaultableBoolean.True'.
		/// </summary>
		public static readonly object ExcelDefaultableBoolean_True = ExcelDefaultableBoolean.True;


		/// <summary>
		/// Cached boxing of value 'FontSuperscriptSubscriptStyle.Default'.
		/// </summary>
		public static readonly object FontSuperscriptSubscriptStyle_Default = FontSuperscriptSubscriptStyle.Default;
		/// <summary>
		/// Cached boxing of value 'FontSuperscriptSubscriptStyle.None'.
		/// </summary>
		public static readonly object FontSuperscriptSubscriptStyle_None = FontSuperscriptSubscriptStyle.None;
		/// <summary>
		/// Cached boxing of value 'FontSuperscriptSubscriptStyle.Subscript'.
		/// </summary>
		public static readonly object FontSuperscriptSubscriptStyle_Subscript = FontSuperscriptSubscriptStyle.Subscript;
		/// <summary>
		/// Cached boxing of value 'FontSuperscriptSubscriptStyle.Superscript'.
		/// </summary>
		public static readonly object FontSuperscriptSubscriptStyle_Superscript = FontSuperscriptSubscriptStyle.Superscript;


		/// <summary>
		/// Cached boxing of value 'FontUnderlineStyle.Default'.
		/// </summary>
		public static readonly object FontUnderlineStyle_Default = FontUnderlineStyle.Default;
		/// <summary>
		/// Cached boxing of value 'FontUnderlineStyle.None'.
		/// </summary>
		public static readonly object FontUnderlineStyle_None = FontUnderlineStyle.None;
		/// <summary>
		/// Cached boxing of value 'FontUnderlineStyle.Double'.
		/// </summary>
		public static readonly object FontUnderlineStyle_Double = FontUnderlineStyle.Double;
		/// <summary>
		/// Cached boxing of value 'FontUnderlineStyle.DoubleAccounting'.
		/// </summary>
		public static readonly object FontUnderlineStyle_DoubleAccounting = FontUnderlineStyle.DoubleAccounting;
		/// <summary>
		/// Cached boxing of value 'FontUnderlineStyle.Single'.
		/// </summary>
		public static readonly object FontUnderlineStyle_Single = FontUnderlineStyle.Single;
		/// <summary>
		/// Cached boxing of value 'FontUnderlineStyle.SingleAccounting'.
		/// </summary>
		public static readonly object FontUnderlineStyle_SingleAccounting = FontUnderlineStyle.SingleAccounting;


		/// <summary>
		/// Cached boxing of value 'HorizontalCellAlignment.Default'.
		/// </summary>
		public static readonly object HorizontalCellAlignment_Default = HorizontalCellAlignment.Default;
		/// <summary>
		/// Cached boxing of value 'HorizontalCellAlignment.General'.
		/// </summary>
		public static readonly object HorizontalCellAlignment_General = HorizontalCellAlignment.General;
		/// <summary>
		/// Cached boxing of value 'HorizontalCellAlignment.Center'.
		/// </summary>
		public static readonly object HorizontalCellAlignment_Center = HorizontalCellAlignment.Center;
		/// <summary>
		/// Cached boxing of value 'HorizontalCellAlignment.CenterAcrossSelection'.
		/// </summary>
		public static readonly object HorizontalCellAlignment_CenterAcrossSelection = HorizontalCellAlignment.CenterAcrossSelection;
		/// <summary>
		/// Cached boxing of value 'HorizontalCellAlignment.Distributed'.
		/// </summary>
		public static readonly object HorizontalCellAlignment_Distributed = HorizontalCellAlignment.Distributed;
		/// <summary>
		/// Cached boxing of value 'HorizontalCellAlignment.Fill'.
		/// </summary>
		public static readonly object HorizontalCellAlignment_Fill = HorizontalCellAlignment.Fill;
		/// <summary>
		/// Cached boxing of value 'HorizontalCellAlignment.Justify'.
		/// </summary>
		public static readonly object HorizontalCellAlignment_Justify = HorizontalCellAlignment.Justify;
		/// <summary>
		/// Cached boxing of value 'HorizontalCellAlignment.Left'.
		/// </summary>
		public static readonly object HorizontalCellAlignment_Left = HorizontalCellAlignment.Left;
		/// <summary>
		/// Cached boxing of value 'HorizontalCellAlignment.Right'.
		/// </summary>
		public static readonly object HorizontalCellAlignment_Right = HorizontalCellAlignment.Right;


		/// <summary>
		/// Cached boxing of value '-1'.
		/// </summary>
		public static readonly object Int32_NegativeOne = -1;
		/// <summary>
		/// Cached boxing of value '0'.
		/// </summary>
		public static readonly object Int32_Zero = 0;


		/// <summary>
		/// Cached boxing of value 'ST_CellType.b'.
		/// </summary>
		public static readonly object ST_CellType_b = ST_CellType.b;
		/// <summary>
		/// Cached boxing of value 'ST_CellType.d'.
		/// </summary>
		public static readonly object ST_CellType_d = ST_CellType.d;
		/// <summary>
		/// Cached boxing of value 'ST_CellType.n'.
		/// </summary>
		public static readonly object ST_CellType_n = ST_CellType.n;
		/// <summary>
		/// Cached boxing of value 'ST_CellType.e'.
		/// </summary>
		public static readonly object ST_CellType_e = ST_CellType.e;
		/// <summary>
		/// Cached boxing of value 'ST_CellType.s'.
		/// </summary>
		public static readonly object ST_CellType_s = ST_CellType.s;
		/// <summary>
		/// Cached boxing of value 'ST_CellType.str'.
		/// </summary>
		public static readonly object ST_CellType_str = ST_CellType.str;
		/// <summary>
		/// Cached boxing of value 'ST_CellType.inlineStr'.
		/// </summary>
		public static readonly object ST_CellType_inlineStr = ST_CellType.inlineStr;


		/// <summary>
		/// Cached boxing of value 'VerticalCellAlignment.Default'.
		/// </summary>
		public static readonly object VerticalCellAlignment_Default = VerticalCellAlignment.Default;
		/// <summary>
		/// Cached boxing of value 'VerticalCellAlignment.Bottom'.
		/// </summary>
		public static readonly object VerticalCellAlignment_Bottom = VerticalCellAlignment.Bottom;
		/// <summary>
		/// Cached boxing of value 'VerticalCellAlignment.Center'.
		/// </summary>
		public static readonly object VerticalCellAlignment_Center = VerticalCellAlignment.Center;
		/// <summary>
		/// Cached boxing of value 'VerticalCellAlignment.Distributed'.
		/// </summary>
		public static readonly object VerticalCellAlignment_Distributed = VerticalCellAlignment.Distributed;
		/// <summary>
		/// Cached boxing of value 'VerticalCellAlignment.Justify'.
		/// </summary>
		public static readonly object VerticalCellAlignment_Justify = VerticalCellAlignment.Justify;
		/// <summary>
		/// Cached boxing of value 'VerticalCellAlignment.Top'.
		/// </summary>
		public static readonly object VerticalCellAlignment_Top = VerticalCellAlignment.Top;

		/// <summary>
		/// This is filled during static initialization and only read by the shown code afterwards.
		/// Dictionary allows concurrent readers as long as nothing writes to it.
		/// </summary>
		public static readonly Dictionary<int, object> _formatOptionBoxes = CreateFormatOptionsBoxes();

		#endregion Object-Cached Values

		#region Methods

		/// <summary>
		/// Returns a boxed instance for the specified <see cref="CellBorderLineStyle"/>
		/// </summary>
		public static object Get(CellBorderLineStyle value)
		{
			// The 15 named values return one shared box. Any other value, such as an integer cast
			// to the enum, reaches default and gets a new box on every call, so results must be
			// compared with Equals rather than by reference.
			switch (value)
			{
				case CellBorderLineStyle.Default:
					return CellBorderLineStyle_Default;
				case CellBorderLineStyle.None:
					return CellBorderLineStyle_None;
				case CellBorderLineStyle.DashDot:
					return CellBorderLineStyle_DashDot;
				case CellBorderLineStyle.DashDotDot:
					return CellBorderLineStyle_DashDotDot;
				case CellBorderLineStyle.Dashed:
					return CellBorderLineStyle_Dashed;
				case CellBorderLineStyle.Dotted:
					return CellBorderLineStyle_Dotted;
				case CellBorderLineStyle.Double:
					return CellBorderLineStyle_Double;
				case CellBorderLineStyle.Hair:
					return CellBorderLineStyle_Hair;
				case CellBorderLineStyle.Medium:
					return CellBorderLineStyle_Medium;
				case CellBorderLineStyle.MediumDashDot:
					return CellBorderLineStyle_MediumDashDot;
				case CellBorderLineStyle.MediumDashDotDot:
					return CellBorderLineStyle_MediumDashDotDot;
				case CellBorderLineStyle.MediumDashed:
					return CellBorderLineStyle_MediumDashed;
				case CellBorderLineStyle.SlantedDashDot:
					return CellBorderLineStyle_SlantedDashDot;
				case CellBorderLineStyle.Thick:
					return CellBorderLineStyle_Thick;
				case CellBorderLineStyle.Thin:
					return CellBorderLineStyle_Thin;

				default:
					return value;
			}
		}


		/// <summary>
		/// Returns a boxed instance for the specified <see cref="DiagonalBorders"/>
		/// </summary>
		public static object Get(DiagonalBorders value)
		{
			// The five named values are cached. Any value without its own case is boxed fresh on
			// each call.
			switch (value)
			{
				case DiagonalBorders.Default:
					return DiagonalBorders_Default;
				case DiagonalBorders.All:
					return DiagonalBorders_All;
				case DiagonalBorders.DiagonalDown:
					return DiagonalBorders_DiagonalDown;
				case DiagonalBorders.DiagonalUp:
					return DiagonalBorders_DiagonalUp;
				case DiagonalBorders.None:
					return DiagonalBorders_None;

				default:
					return value;
			}
		}


        /// <summary>
        /// Returns a boxed instance for the specified <see cref="ExcelDefaultableBoolean"/>
        /// </summary>
        public static object Get(ExcelDefaultableBoolean value)
        {
            // Only the three named values are cached. Any other cast value is boxed anew each
            // time.
            switch (value)
            {
                case ExcelDefaultableBoolean.Default:
                    return ExcelDefaultableBoolean_Default;
                case ExcelDefaultableBoolean.False:
                    return ExcelDefaultableBoolean_False;
                case ExcelDefaultableBoolean.True:
                    return ExcelDefaultableBoolean_True;

                default:
                    return value;
            }
        }


		/// <summary>
		/// Returns a boxed instance for the specified <see cref="FontSuperscriptSubscriptStyle"/>
		/// </summary>
		public static object Get(FontSuperscriptSubscriptStyle value)
		{
			// The four named values share boxes. Anything else falls through to a fresh box.
			switch (value)
			{
				case FontSuperscriptSubscriptStyle.Default:
					return FontSuperscriptSubscriptStyle_Default;
				case FontSuperscriptSubscriptStyle.None:
					return FontSuperscriptSubscriptStyle_None;
				case FontSuperscriptSubscriptStyle.Subscript:
					return FontSuperscriptSubscriptStyle_Subscript;
				case FontSuperscriptSubscriptStyle.Superscript:
					return FontSuperscriptSubscriptStyle_Superscript;

				default:
					return value;
			}
		}


		/// <summary>
		/// Returns a boxed instance for the specified <see cref="FontUnderlineStyle"/>
		/// </summary>
		public static object Get(FontUnderlineStyle value)
		{
			// The six named values share boxes. Other values are boxed fresh.
			switch (value)
			{
				case FontUnderlineStyle.Default:
					return FontUnderlineStyle_Default;
				case FontUnderlineStyle.None:
					return FontUnderlineStyle_None;
				case FontUnderlineStyle.Double:
					return FontUnderlineStyle_Double;
				case FontUnderlineStyle.DoubleAccounting:
					return FontUnderlineStyle_DoubleAccounting;
				case FontUnderlineStyle.Single:
					return FontUnderlineStyle_Single;
				case FontUnderlineStyle.SingleAccounting:
					return FontUnderlineStyle_SingleAccounting;

				default:
					return value;
			}
		}


		/// <summary>
		/// Returns a boxed instance for the specified <see cref="HorizontalCellAlignment"/>
		/// </summary>
		public static object Get(HorizontalCellAlignment value)
		{
			// The cases are listed in a different order than the fields, which has no effect; all
			// nine named values are cached.
			switch (value)
			{
				case HorizontalCellAlignment.Default:
					return HorizontalCellAlignment_Default;
				case HorizontalCellAlignment.General:
					return HorizontalCellAlignment_General;
				case HorizontalCellAlignment.Left:
					return HorizontalCellAlignment_Left;
				case HorizontalCellAlignment.Center:
					return HorizontalCellAlignment_Center;
				case HorizontalCellAlignment.Right:
					return HorizontalCellAlignment_Right;
				case HorizontalCellAlignment.Fill:
					return HorizontalCellAlignment_Fill;
				case HorizontalCellAlignment.Justify:
					return HorizontalCellAlignment_Justify;
				case HorizontalCellAlignment.CenterAcrossSelection:
					return HorizontalCellAlignment_CenterAcrossSelection;
				case HorizontalCellAlignment.Distributed:
					return HorizontalCellAlignment_Distributed;

				default:
					return value;
			}
		}


		/// <summary>
		/// Returns a boxed instance for the specified <see cref="Int32"/>
		/// </summary>
		public static object Get(int value)
		{
			// Only -1 and 0 are cached. For example, Get(1) returns a new box on every call.
			switch (value)
			{
				case -1: 
					return Int32_NegativeOne;
				case 0: 
					return Int32_Zero;

				default:
					return value;
			}
		}


		/// <summary>
		/// Returns a boxed instance for the specified <see cref="ST_CellType"/>
		/// </summary>
		public static object Get(ST_CellType value)
		{
			// The seven named values are cached, and other cast values are boxed fresh.
			switch (value)
			{
				case ST_CellType.b:
					return ST_CellType_b;
				case ST_CellType.d:
					return ST_CellType_d;
				case ST_CellType.n:
					return ST_CellType_n;
				case ST_CellType.e:
					return ST_CellType_e;
				case ST_CellType.s:
					return ST_CellType_s;
				case ST_CellType.str:
					return ST_CellType_str;
				case ST_CellType.inlineStr:
					return ST_CellType_inlineStr;

				default:
					return value;
			}
		}


		/// <summary>
		/// Returns a boxed instance for the specified <see cref="VerticalCellAlignment"/>
		/// </summary>
		public static object Get(VerticalCellAlignment value)
		{
			// The six named values are cached. Anything else falls through to a fresh box.
			switch (value)
			{
				case VerticalCellAlignment.Default:
					return VerticalCellAlignment_Default;
				case VerticalCellAlignment.Bottom:
					return VerticalCellAlignment_Bottom;
				case VerticalCellAlignment.Center:
					return VerticalCellAlignment_Center;
				case VerticalCellAlignment.Distributed:
					return VerticalCellAlignment_Distributed;
				case VerticalCellAlignment.Justify:
					return VerticalCellAlignment_Justify;
				case VerticalCellAlignment.Top:
					return VerticalCellAlignment_Top;

				default:
					return value;
			}
		}


		/// <summary>
		/// Builds one box for every integer from 0 through 63, 64 entries in all, so
		/// WorksheetCellFormatOptions values in that range, including ones with no named member,
		/// share a box.
		/// </summary>
		private static Dictionary<int, object> CreateFormatOptionsBoxes()
		{
			System.Collections.Generic.Dictionary<int, object> boxes = new System.Collections.Generic.Dictionary<int, object>();

			for (int i = 0; i <= 63; i++)
			{
				// The value is boxed as WorksheetCellFormatOptions rather than int, so callers can
				// unbox it to the enum type; only the dictionary key is an int.
				boxes.Add(i, (WorksheetCellFormatOptions)i);
			}

			return boxes;
		}


		/// <summary>
		/// Returns a boxed instance for the specified <see cref="WorksheetCellFormatOptions"/>
		/// </summary>
		public static object Get(WorksheetCellFormatOptions value)
		{
            object boxed;
            // The lookup uses the underlying integer, so a value outside 0 to 63 is not found.
            if (_formatOptionBoxes.TryGetValue((int)value, out boxed))
			    return boxed;

            // Values with no cached entry get a new box on every call.
            return value;
		}

		#endregion Methods
	}
}
