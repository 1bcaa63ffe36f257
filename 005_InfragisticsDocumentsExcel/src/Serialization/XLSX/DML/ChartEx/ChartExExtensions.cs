/*
 * Turns the extended chart model (the CT_ and ST_ types of the chartex schema) into XML through
 * XmlWriteManager, and converts between schema values and the workbook's public chart enums in
 * both directions. Saving starts at the chart-space root and walks down through overloaded Save
 * extension methods, each writing one element and then its children in a fixed order, skipping any
 * null child. Many methods open their element through a type's static Write call, which also
 * supplies the attributes, and then close it themselves with WriteEndElement, so every such Write
 * must be matched by exactly one closing call. List helpers write nothing at all for a null or
 * empty list; some wrap their items in a container element and others place the items directly
 * under the caller's element. InitializeFrom fills CT_Axis objects from a WorksheetChart's axes so
 * that the CT_Axis Save can later write them.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.IO;
using Infragistics.Documents.OfficeOpenXml;
using System.Xml;
using System.Globalization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    #region CT_Text

    /// <summary>
    /// Holds every chartex Save overload and conversion helper as static extension methods. C#
    /// chooses among the Save overloads by the static type of the first argument, so changing a
    /// model property's type quietly sends its call to a different overload, or to none, and can
    /// change which element name and wrapper are written.
    /// </summary>
    internal static class ChartExExtensions
    {
		#region Methods

		#region CT_ChartSpaceEx

		/// <summary>
		/// Writes the root element of the chartex part. The DrawingML main namespace is declared on
		/// this root, which puts it in scope for every descendant, including the DrawingML shape
		/// and text properties written far down the tree. The children follow in the order
		/// chartData, chart, spPr, txPr, clrMapOvr, fmtOvrs, printSettings, extLst. The order of
		/// the calls is the order of the elements in the output, so a new child has to be placed at
		/// its position in that sequence rather than appended.
		/// </summary>
		public static void Save( this CT_ChartSpaceEx instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			writer.WriteStartElement( elementName, "cx" );

			// Must come straight after WriteStartElement and before any child is started, because
			// a namespace declaration is an attribute of this element and attributes cannot be
			// written once content has begun.
			writer.WriteNamespaceDeclaration( DrawingMLMain.Instance, false );

			// Each child is guarded by its own null check, so a model with only Chart set produces
			// a root holding a single chart element and nothing else.
			if ( null != instance.ChartData )
				ChartExExtensions.Save( instance.ChartData, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/chartData" );
			if ( null != instance.Chart )
				ChartExExtensions.Save( instance.Chart, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/chart" );
			// Shape properties go through DMLExtensions called explicitly, while the text
			// properties below use the extension-method form; both get a chartex element name, so
			// the DrawingML content is written under a cx-named element.
			if ( null != instance.SpPr )
				DMLExtensions.Save( instance.SpPr, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr" );
			if ( null != instance.TxPr )
				instance.TxPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr" );

			// The colour map override is handed to the CT_ColorMapping overload further down,
			// which writes twelve colour attributes and an extLst in the DrawingML namespace.
			if ( null != instance.ClrMapOvr )
				ChartExExtensions.Save( instance.ClrMapOvr, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/clrMapOvr" );

			if ( null != instance.FmtOvrs )
				ChartExExtensions.Save( instance.FmtOvrs, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/fmtOvrs" );

			if ( null != instance.PrintSettings )
				ChartExExtensions.Save( instance.PrintSettings, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/printSettings" );
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_ChartSpaceEx

		#region CT_ChartData

		/// <summary>
		/// Writes the chartData element: an optional externalData reference first, then the data
		/// entries, then extLst. The element is opened here unconditionally, so a CT_ChartData with
		/// no data still yields an empty chartData element.
		/// </summary>
		public static void Save( this CT_ChartData instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.ExternalData )
				ChartExExtensions.Save( instance.ExternalData, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/externalData" );
			if ( null != instance.Data )
			{
				// No element name is passed, so this call resolves to one of the list helpers near
				// the end of the class; those helpers pick their own element names and write
				// nothing when the list is empty.
				ChartExExtensions.Save( instance.Data, partManager, saveManager, writer );
			}

			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_ChartData

		#region CT_ChartEx

		/// <summary>
		/// Writes the chart element with title, plotArea, legend and extLst in that order. Each
		/// child is optional, so a chart with no title and no legend writes only its plot area.
		/// </summary>
		public static void Save( this CT_ChartEx instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.Title )
				ChartExExtensions.Save( instance.Title, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/title" );
			if ( null != instance.PlotArea )
				ChartExExtensions.Save( instance.PlotArea, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/plotArea" );
			if ( null != instance.Legend )
				ChartExExtensions.Save( instance.Legend, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/legend" );

			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_ChartEx

		#region CT_FormatOverrides

		/// <summary>
		/// Opens fmtOvrs before looking at its content, so even a null FmtOvr produces an empty
		/// fmtOvrs element. Compare the List&lt;CT_FormatOverride&gt; helper, which writes no
		/// wrapper at all for an empty list.
		/// </summary>
		public static void Save( this CT_FormatOverrides instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.FmtOvr )
				ChartExExtensions.Save( instance.FmtOvr, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/fmtOvr" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_FormatOverrides

		#region CT_PrintSettingsEx

		public static void Save( this CT_PrintSettingsEx instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
		}

		#endregion //CT_PrintSettingsEx

		#region CT_ExternalDataEx

		/// <summary>
		/// The element is opened, with Id as its attribute, by CT_ExternalData.Write and closed by
		/// the WriteEndElement below, so the autoUpdate child must be written between those two
		/// calls to land inside it.
		/// </summary>
		public static void Save( this CT_ExternalDataEx instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_ExternalData.Write( partManager, elementName, instance.Id );

			// AutoUpdate is saved through an overload that takes the namespace prefix as an extra
			// argument, so "cx" is passed explicitly here rather than being fixed inside the
			// callee.
			if ( null != instance.AutoUpdate )
				instance.AutoUpdate.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/autoUpdate", "cx" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_ExternalDataEx

		#region CT_Data

		/// <summary>
		/// Writes one data entry: its dimensions, then extLst, inside an element opened by
		/// CT_Data.Write with the Id attribute. Numeric and colour string dimensions are exclusive
		/// here, while StrDim is written independently. Example: NumDim null, StrDimColor and
		/// StrDim both set gives two strDim elements, the colour one first; NumDim set gives numDim
		/// followed by StrDim's strDim, and StrDimColor is skipped even when present.
		/// </summary>
		public static void Save( this CT_Data instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_Data.Write( partManager, elementName, instance.Id );

			// The numeric dimension takes precedence: once NumDim is written, the else branch is
			// never reached, whatever StrDimColor holds.
			if ( null != instance.NumDim )
			{
				ChartExExtensions.Save( instance.NumDim, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/numDim" );
			}
			else if ( null != instance.StrDimColor )
			{
				// StrDimColor is written under the same strDim element name as StrDim, so in the
				// output the two can only be told apart by their position and their own
				// attributes.
				ChartExExtensions.Save( instance.StrDimColor, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/strDim" );
			}

			if ( null != instance.StrDim )
				ChartExExtensions.Save( instance.StrDim, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/strDim" );

			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_Data

		#region CT_NumericDimension

		/// <summary>
		/// Writes a numeric dimension: the Type attribute comes through CT_NumericDimension.Write,
		/// then the formula, the number format and the levels follow as children. The element is
		/// left open by Write and closed at the end of this method.
		/// </summary>
		public static void Save( this CT_NumericDimension instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_NumericDimension.Write( partManager, elementName, instance.Type );

			if ( null != instance.F )
				ChartExExtensions.Save( instance.F, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/f" );
			if ( null != instance.Nf )
				ChartExExtensions.Save( instance.Nf, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/nf" );
			// Lvl is passed without an element name, so the call goes to a list helper that writes
			// each level as its own lvl element directly under this dimension, with no wrapping
			// element, and nothing at all for an empty list.
			if ( null != instance.Lvl )
				ChartExExtensions.Save( instance.Lvl, partManager, saveManager, writer );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_NumericDimension

		#region CT_StringDimension

		/// <summary>
		/// Same shape as the numeric dimension: Type attribute, then f, nf and the levels, with the
		/// levels again written through a list helper that adds no wrapper.
		/// </summary>
		public static void Save( this CT_StringDimension instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_StringDimension.Write( partManager, elementName, instance.Type );

			if ( null != instance.F )
				ChartExExtensions.Save( instance.F, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/f" );
			if ( null != instance.Nf )
				ChartExExtensions.Save( instance.Nf, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/nf" );
			if ( null != instance.Lvl )
				ChartExExtensions.Save( instance.Lvl, partManager, saveManager, writer );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_StringDimension

		#region CT_Formula

		/// <summary>
		/// Writes a formula element whose text is the formula itself. CT_Formula.Write takes the
		/// Dir attribute before the element name, the reverse of most Write calls here, so the
		/// argument order has to be kept when editing.
		/// </summary>
		public static void Save( this CT_Formula instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_Formula.Write( partManager, instance.Dir, elementName );

			// The text goes in after Write because the attributes must all be on the element
			// before any content is written; moving this line above Write would fail.
			writer.WriteValue( instance.Value );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_Formula

		#region CT_StringValue

		/// <summary>
		/// Writes one string point: the Idx attribute through CT_StringValue.Write, then the string
		/// as text content, then the closing tag.
		/// </summary>
		public static void Save( this CT_StringValue instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_StringValue.Write( partManager, instance.Idx, elementName );

			writer.WriteValue( instance.Value );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_StringValue

		#region CT_NumericValue

		/// <summary>
		/// Writes one numeric point with its Idx attribute and its value as text.
		/// </summary>
		public static void Save( this CT_NumericValue instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_NumericValue.Write( partManager, instance.Idx, elementName );

			// Formatting with the invariant culture keeps the decimal separator a period whatever
			// the thread's culture. Example: 1234.5 is written as "1234.5"; under a culture that
			// uses a comma separator a plain ToString would give "1234,5".
			writer.WriteValue( instance.Value.ToString( CultureInfo.InvariantCulture ) );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_NumericValue

		#region CT_NumericLevel

		/// <summary>
		/// Writes a numeric level. FormatCode, Name and PtCount go through CT_NumericLevel.Write as
		/// attributes, then each point follows as a pt element. PtCount is taken from the property,
		/// not counted from Pt, so the two must be kept in step by whoever fills the model. Unlike
		/// the string level, a null Pt still yields an lvl element, just with no pt children.
		/// </summary>
		public static void Save( this CT_NumericLevel instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_NumericLevel.Write( partManager, elementName, instance.FormatCode, instance.Name, instance.PtCount );

			if ( null != instance.Pt )
			{
				// Points are written in list order; the position in the list is not written, so
				// the Idx carried by each point is what ties it to its index.
				foreach ( CT_NumericValue val in instance.Pt )
				{
					ChartExExtensions.Save( val, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/pt" );
				}
			}

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_NumericLevel

		#region CT_ChartTitle

		/// <summary>
		/// Writes the chart title: align, overlay and pos attributes, then the text (tx), shape
		/// properties, text properties and extLst in that order.
		/// </summary>
		public static void Save( this CT_ChartTitle instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_ChartTitle.Write( partManager, elementName, instance.Align, instance.Overlay, instance.Pos );

			if ( null != instance.Tx )
				ChartExExtensions.Save( instance.Tx, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/tx" );
			if ( null != instance.SpPr )
				instance.SpPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr" );
			if ( null != instance.TxPr )
				instance.TxPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr" );
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_ChartTitle

		#region CT_PlotAreaEx

		/// <summary>
		/// Writes the plot area: the region holding the series comes first, then one axis element
		/// per axis, then shape properties and extLst. Axes are written as siblings with no
		/// wrapper, in list order.
		/// </summary>
		public static void Save( this CT_PlotAreaEx instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			writer.WriteStartElement( elementName, "cx" );
			if ( null != instance.PlotAreaRegion )
				ChartExExtensions.Save( instance.PlotAreaRegion, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/plotAreaRegion" );
			// A null list and an empty list are handled the same way: no axis elements are
			// written.
			if ( null != instance.Axes && instance.Axes.Count > 0 )
			{
				foreach ( CT_Axis a in instance.Axes )
				{
					ChartExExtensions.Save( a, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/axis" );
				}
			}
			if ( null != instance.SpPr )
				instance.SpPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr" );
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_PlotAreaEx

		#region CT_LegendEx

		/// <summary>
		/// Writes the legend with the same three attributes as the title (align, overlay, pos).
		/// Unlike the title it has no text child, only shape and text properties and extLst.
		/// FromLegendPosition produces the pos and align pair that the model keeps in these
		/// attributes.
		/// </summary>
		public static void Save( this CT_LegendEx instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_LegendEx.Write( partManager, elementName, instance.Align, instance.Overlay, instance.Pos );

			if ( null != instance.SpPr )
				instance.SpPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr" );
			if ( null != instance.TxPr )
				instance.TxPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr" );
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

#endregion //CT_LegendEx

		#region CT_Text

		/// <summary>
		/// Writes a text container that can hold a data-bound text (txData) and a rich text body
		/// (rich). Both are written when both are set, txData first; nothing here makes them
		/// exclusive.
		/// </summary>
		public static void Save( this CT_Text instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.TxData )
				ChartExExtensions.Save( instance.TxData, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txData" );
			if ( null != instance.Rich )
				instance.Rich.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/rich" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_Text

		#region CT_TextData

		/// <summary>
		/// Writes bound text data: the formula (f) first, then the cached value (v), each only when
		/// present.
		/// </summary>
		public static void Save( this CT_TextData instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.F )
				ChartExExtensions.Save( instance.F, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/f" );
			if ( null != instance.V )
				ChartExExtensions.Save( instance.V, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/v" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_TextData

		#region CT_PlotAreaRegion

		/// <summary>
		/// Writes the plot area region: the plot surface, then one series element per series in
		/// list order, then extLst.
		/// </summary>
		public static void Save( this CT_PlotAreaRegion instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.PlotSurface )
				ChartExExtensions.Save( instance.PlotSurface, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/plotSurface" );
			if ( null != instance.Series )
			{
				// Series go out as siblings with no wrapper; an empty list writes the region with
				// no series.
				foreach ( CT_Series ser in instance.Series )
				{
					ChartExExtensions.Save( ser, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/series" );
				}
			}
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_PlotAreaRegion

		#region CT_Axis

		/// <summary>
		/// Writes one axis. The Hidden and Id attributes go through CT_Axis.Write, then up to
		/// thirteen optional children in a fixed order: the two scalings, title, units, major and
		/// minor gridlines, major and minor tick marks, tick labels, number format, spPr, txPr and
		/// extLst. InitializeFrom below fills only one of the two scalings, so an axis built there
		/// writes either catScaling or valScaling, never both.
		/// </summary>
		public static void Save( this CT_Axis instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_Axis.Write( partManager, elementName, instance.Hidden, instance.Id );

			if ( null != instance.CatScaling )
				ChartExExtensions.Save( instance.CatScaling, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/catScaling" );
			if ( null != instance.ValScaling )
				ChartExExtensions.Save( instance.ValScaling, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/valScaling" );
			if ( null != instance.Title )
				ChartExExtensions.Save( instance.Title, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/title" );
			if ( null != instance.Units )
				ChartExExtensions.Save( instance.Units, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/units" );
			if ( null != instance.MajorGridlines )
				ChartExExtensions.Save( instance.MajorGridlines, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/majorGridlines" );
			if ( null != instance.MinorGridlines )
				ChartExExtensions.Save( instance.MinorGridlines, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/minorGridlines" );
			if ( null != instance.MajorTickMarks )
				ChartExExtensions.Save( instance.MajorTickMarks, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/majorTickMarks" );
			if ( null != instance.MinorTickMarks )
				ChartExExtensions.Save( instance.MinorTickMarks, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/minorTickMarks" );
			if ( null != instance.TickLabels )
				ChartExExtensions.Save( instance.TickLabels, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/tickLabels" );
			if ( null != instance.NumFmt )
				ChartExExtensions.Save( instance.NumFmt, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/numFmt" );
			if ( null != instance.SpPr )
				instance.SpPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr" );
			if ( null != instance.TxPr )
				instance.TxPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr" );
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_Axis

		#region CT_AxisTitle

		/// <summary>
		/// Writes an axis title with the same child order as the chart title (tx, spPr, txPr,
		/// extLst) but without align, overlay or pos attributes.
		/// </summary>
		public static void Save( this CT_AxisTitle instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			writer.WriteStartElement( elementName, null );

			if ( null != instance.Tx )
				ChartExExtensions.Save( instance.Tx, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/tx" );
			if ( null != instance.SpPr )
				instance.SpPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr" );
			if ( null != instance.TxPr )
				instance.TxPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr" );
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_AxisTitle

		#region CT_PlotSurface

		/// <summary>
		/// Writes the plot surface, which carries only shape properties and extLst.
		/// </summary>
		public static void Save( this CT_PlotSurface instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.SpPr )
				instance.SpPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr" );
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_PlotSurface

		#region CT_Series

		/// <summary>
		/// Writes one series. Five attributes (formatIdx, hidden, ownerIdx, uniqueId, layoutId) go
		/// through CT_Series.Write, then the children in this order: tx, spPr, valueColors,
		/// valueColorPositions, the per-point dataPt elements, dataLabels, dataId, layoutPr, the
		/// axisId references and extLst.
		/// </summary>
		public static void Save( this CT_Series instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_Series.Write( partManager, elementName, instance.FormatIdx, instance.Hidden, instance.OwnerIdx, instance.UniqueId, instance.LayoutId );

			if ( null != instance.Tx )
				ChartExExtensions.Save( instance.Tx, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/tx" );
			if ( null != instance.SpPr )
				instance.SpPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr" );
			if ( null != instance.ValueColors )
				ChartExExtensions.Save( instance.ValueColors, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/valueColors" );
			if ( null != instance.ValueColorPositions )
				ChartExExtensions.Save( instance.ValueColorPositions, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/valueColorPositions" );

			if ( instance.DataPoints != null )
			{
				// One dataPt element per entry, each carrying its own index, so only points that
				// differ from the series need an entry.
				foreach ( CT_DataPoint dp in instance.DataPoints )
					ChartExExtensions.Save( dp, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/dataPt" );
			}

			if ( null != instance.DataLabels )
				ChartExExtensions.Save( instance.DataLabels, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/dataLabels" );
			if ( null != instance.DataId )
				ChartExExtensions.Save( instance.DataId, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/dataId" );
			if ( null != instance.LayoutPr )
				ChartExExtensions.Save( instance.LayoutPr, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/layoutPr" );
			// AxisIds goes through a list helper without an element name; it writes each id as an
			// axisId element straight under the series and nothing at all when the list is empty.
			if ( null != instance.AxisIds )
				ChartExExtensions.Save( instance.AxisIds, partManager, saveManager, writer );

			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_Series

		#region CT_ValueColors

		/// <summary>
		/// Writes the three value colours in the order min, mid, max. Each is saved through its own
		/// type's Save, so only the element name is decided here.
		/// </summary>
		public static void Save( this CT_ValueColors instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.MinColor )
				instance.MinColor.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/minColor" );
			if ( null != instance.MidColor )
				instance.MidColor.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/midColor" );
			if ( null != instance.MaxColor )
				instance.MaxColor.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/maxColor" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_ValueColors

		#region CT_ValueColorPositions

		/// <summary>
		/// Writes the colour positions: the Count attribute through CT_ValueColorPositions.Write,
		/// then the min, mid and max positions. Count is written from the property, not derived
		/// from how many of the three are present.
		/// </summary>
		public static void Save( this CT_ValueColorPositions instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_ValueColorPositions.Write( partManager, elementName, instance.Count );

			if ( null != instance.Min )
				ChartExExtensions.Save( instance.Min, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/min" );
			if ( null != instance.Mid )
				ChartExExtensions.Save( instance.Mid, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/mid" );
			if ( null != instance.Max )
				ChartExExtensions.Save( instance.Max, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/max" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_ValueColorPositions

		#region CT_DataPoint

		/// <summary>
		/// Writes a single data point override: the Idx attribute, then spPr and extLst.
		/// </summary>
		public static void Save( this CT_DataPoint instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_DataPoint.Write( partManager, elementName, instance.Idx );

			if ( null != instance.SpPr )
				instance.SpPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr" );
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_DataPoint

		#region CT_DataLabels

		/// <summary>
		/// Writes the series-wide label settings: the pos attribute, then numFmt, spPr, txPr,
		/// visibility and separator, followed by the per-label overrides, the hidden labels and
		/// extLst. The overrides come after the shared settings, so a reader sees the defaults
		/// before the exceptions.
		/// </summary>
		public static void Save( this CT_DataLabels instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_DataLabels.Write( partManager, elementName, instance.Pos );

			if ( null != instance.NumFmt )
				ChartExExtensions.Save( instance.NumFmt, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/numFmt" );
			if ( null != instance.SpPr )
				instance.SpPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr" );
			if ( null != instance.TxPr )
				instance.TxPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr" );
			if ( null != instance.Visibility )
				ChartExExtensions.Save( instance.Visibility, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/visibility" );
			if ( null != instance.Separator )
				ChartExExtensions.Save( instance.Separator, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/separator" );

			// Null and empty both mean no dataLabel elements; each override is written as its own
			// element carrying its own index.
			if ( null != instance.DataLabels )
			{
				if ( instance.DataLabels.Count > 0 )
				{
					foreach ( CT_DataLabel label in instance.DataLabels )
					{
						ChartExExtensions.Save( label, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/dataLabel" );
					}
				}
			}

			// Hidden labels follow all dataLabel overrides, never interleaved with them, whatever
			// order the points have.
			if ( null != instance.HiddenDataLabels )
			{
				if ( instance.HiddenDataLabels.Count > 0 )
				{
					foreach ( CT_DataLabelHidden label in instance.HiddenDataLabels )
					{
						ChartExExtensions.Save( label, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/dataLabelHidden" );
					}
				}
			}

			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_DataLabels

		#region CT_DataId

		/// <summary>
		/// Writes the dataId element with its single Val attribute and no children.
		/// </summary>
		public static void Save( this CT_DataId instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_DataId.Write( partManager, elementName, instance.Val );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_DataId

		#region CT_SeriesLayoutProperties

		/// <summary>
		/// Writes the series layout properties in the order parentLabelLayout, regionLabelLayout,
		/// visibility, aggregation, binning, geography, statistics, subtotals, extLst. Every child
		/// is optional and independent; nothing here checks that the children fit the chart type.
		/// </summary>
		public static void Save( this CT_SeriesLayoutProperties instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.ParentLabelLayout )
				ChartExExtensions.Save( instance.ParentLabelLayout, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/parentLabelLayout" );
			if ( null != instance.RegionLabelLayout )
				ChartExExtensions.Save( instance.RegionLabelLayout, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/regionLabelLayout" );
			if ( null != instance.Visibility )
				ChartExExtensions.Save( instance.Visibility, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/visibility" );
			if ( null != instance.Aggregation )
				ChartExExtensions.Save( instance.Aggregation, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/aggregation" );

			if ( null != instance.Binning )
				ChartExExtensions.Save( instance.Binning, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/binning" );
			if ( null != instance.Geography )
				ChartExExtensions.Save( instance.Geography, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geography" );
			if ( null != instance.Statistics )
				ChartExExtensions.Save( instance.Statistics, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/statistics" );
			if ( null != instance.Subtotals )
				ChartExExtensions.Save( instance.Subtotals, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/subtotals" );
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_SeriesLayoutProperties

		#region CT_SeriesElementVisibilities

		/// <summary>
		/// Writes an element made only of five visibility attributes (connector lines, mean line,
		/// mean marker, non-outliers, outliers); it has no children.
		/// </summary>
		public static void Save( this CT_SeriesElementVisibilities instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_SeriesElementVisibilities.Write( partManager, elementName, instance.ConnectorLines, instance.MeanLine, instance.MeanMarker, instance.Nonoutliers, instance.Outliers );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_SeriesElementVisibilities

		#region CT_ValueColorEndPosition

		/// <summary>
		/// Writes an end position with up to three children: extremeValue, number and percent. All
		/// present children are written; this method does not enforce that only one is chosen.
		/// </summary>
		public static void Save( this CT_ValueColorEndPosition instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.ExtremeValue )
				ChartExExtensions.Save( instance.ExtremeValue, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extremeValue" );
			if ( null != instance.Number )
				ChartExExtensions.Save( instance.Number, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/number" );
			if ( null != instance.Percent )
				ChartExExtensions.Save( instance.Percent, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/percent" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_ValueColorEndPosition

		#region CT_ValueColorMiddlePosition

		/// <summary>
		/// Same as the end position but without the extremeValue option: number, then percent.
		/// </summary>
		public static void Save( this CT_ValueColorMiddlePosition instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.Number )
				ChartExExtensions.Save( instance.Number, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/number" );
			if ( null != instance.Percent )
				ChartExExtensions.Save( instance.Percent, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/percent" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_ValueColorMiddlePosition

		#region CT_ExtremeValueColorPosition

		/// <summary>
		/// Writes an empty element with no attributes and no children; the instance's contents are
		/// not read.
		/// </summary>
		public static void Save( this CT_ExtremeValueColorPosition instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_ExtremeValueColorPosition

		#region CT_NumberColorPosition

		/// <summary>
		/// Writes the element with its single Val attribute through CT_NumberColorPosition.Write
		/// and closes it.
		/// </summary>
		public static void Save( this CT_NumberColorPosition instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_NumberColorPosition.Write( partManager, elementName, instance.Val );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_NumberColorPosition

		#region CT_PercentageColorPosition

		/// <summary>
		/// Same pattern as the number position, with the Val attribute written through
		/// CT_PercentageColorPosition.Write.
		/// </summary>
		public static void Save( this CT_PercentageColorPosition instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_PercentageColorPosition.Write( partManager, elementName, instance.Val );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_PercentageColorPosition

		#region CT_NumberFormat

		/// <summary>
		/// Writes a number format as two attributes, sourceLinked and formatCode. InitializeFrom
		/// fills these from the axis tick labels' format and linked flag.
		/// </summary>
		public static void Save( this CT_NumberFormat instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_NumberFormat.Write( partManager, elementName, instance.SourceLinked, instance.FormatCode );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_NumberFormat

		#region CT_DataLabelVisibilities

		/// <summary>
		/// Writes label visibility as three attributes: category name, series name and value.
		/// </summary>
		public static void Save( this CT_DataLabelVisibilities instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_DataLabelVisibilities.Write( partManager, elementName, instance.CategoryName, instance.SeriesName, instance.Value );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_DataLabelVisibilities

		#region string : separator

		public static void Save( this string instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			writer.WriteStartElement( elementName, "cx" );

			writer.WriteValue( instance );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //string : separator

		#region CT_DataLabel

		/// <summary>
		/// Writes one label override: pos and idx attributes, then the same children as the
		/// series-wide labels (numFmt, spPr, txPr, visibility, separator, extLst) but without the
		/// nested label lists.
		/// </summary>
		public static void Save( this CT_DataLabel instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_DataLabel.Write( partManager, elementName, instance.Pos, instance.Idx );

			if ( null != instance.NumFmt )
				ChartExExtensions.Save( instance.NumFmt, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/numFmt" );
			if ( null != instance.SpPr )
				instance.SpPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr" );
			if ( null != instance.TxPr )
				instance.TxPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr" );
			if ( null != instance.Visibility )
				ChartExExtensions.Save( instance.Visibility, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/visibility" );
			if ( null != instance.Separator )
				ChartExExtensions.Save( instance.Separator, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/separator" );
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_DataLabel

		#region CT_DataLabelHidden

		/// <summary>
		/// Writes a hidden-label marker holding only its Idx attribute.
		/// </summary>
		public static void Save( this CT_DataLabelHidden instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_DataLabelHidden.Write( partManager, elementName, instance.Idx );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_DataLabelHidden

		#region CT_ParentLabelLayout

		/// <summary>
		/// Writes the parent label layout as a single Val attribute; ToParentLabelLayout and
		/// To_ST_ParentLabelLayout below convert that value to and from the public enum.
		/// </summary>
		public static void Save( this CT_ParentLabelLayout instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_ParentLabelLayout.Write( partManager, elementName, instance.Val );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_ParentLabelLayout

		#region CT_RegionLabelLayout

		/// <summary>
		/// Writes the region label layout as a single Val attribute; To_GeographicMapLabels and
		/// To_ST_RegionLabelLayout below handle the conversion.
		/// </summary>
		public static void Save( this CT_RegionLabelLayout instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_RegionLabelLayout.Write( partManager, elementName, instance.Val );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_RegionLabelLayout

		#region CT_Aggregation

		/// <summary>
		/// Writes an empty aggregation element; the instance's contents are not read, only the
		/// element's presence is written.
		/// </summary>
		public static void Save( this CT_Aggregation instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_Aggregation

		#region CT_Binning

		/// <summary>
		/// Writes binning settings: intervalClosed, overflow and underflow attributes, then binSize
		/// and binCount. Both children are written when both are set; nothing here picks one over
		/// the other.
		/// </summary>
		public static void Save( this CT_Binning instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_Binning.Write( partManager, elementName, instance.IntervalClosed, instance.Overflow, instance.Underflow );
			if ( null != instance.BinSize )
				instance.BinSize.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/binSize", "cx" );
			if ( null != instance.BinCount )
				instance.BinCount.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/binCount", "cx" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_Binning

		#region CT_Geography

		/// <summary>
		/// Writes geography settings: projection type, viewed region type, attribution and the
		/// culture language and region as attributes, then the optional geoCache child.
		/// </summary>
		public static void Save( this CT_Geography instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_Geography.Write( partManager, elementName, instance.ProjectionType, instance.ViewedRegionType, instance.Attribution, instance.CultureLanguage, instance.CultureRegion );

			if ( null != instance.GeoCache )
				ChartExExtensions.Save( instance.GeoCache, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoCache" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_Geography

		#region CT_Statistics

		/// <summary>
		/// Writes statistics as a single quartileMethod attribute.
		/// </summary>
		public static void Save( this CT_Statistics instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_Statistics.Write( partManager, elementName, instance.QuartileMethod );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_Statistics

		#region CT_Subtotals

		/// <summary>
		/// Writes the subtotal point indexes. Each uint is wrapped in a fresh CT_UnsignedInt so
		/// that its shared Save can write it as an idx element with the cx prefix.
		/// </summary>
		public static void Save( this CT_Subtotals instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.Idx )
			{
				foreach ( uint item in instance.Idx )
				{
					// Example: Idx holding 0 and 3 gives two idx elements whose values are 0 and
					// 3, in list order; duplicates are written as they are.
					CT_UnsignedInt ui = new CT_UnsignedInt() { Val = item } ;
					ui.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/idx", "cx" );
				}
			}

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_Subtotals

		#region CT_GeoCache

		/// <summary>
		/// Writes the geo cache: provider attribute, then the binary and clear children, each only
		/// when present.
		/// </summary>
		public static void Save( this CT_GeoCache instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_GeoCache.Write( partManager, elementName, instance.Provider );

			if ( null != instance.Binary )
				ChartExExtensions.Save( instance.Binary, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/binary" );
			if ( null != instance.Clear )
				ChartExExtensions.Save( instance.Clear, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/clear" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoCache

		#region CT_Clear

		/// <summary>
		/// Writes the clear form of the geo cache: up to four query-result collections. Each is
		/// passed without an element name, so it goes to a list helper that writes its own results
		/// wrapper and nothing when the list is empty.
		/// </summary>
		public static void Save( this CT_Clear instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.GeoLocationQueryResults )
				ChartExExtensions.Save( instance.GeoLocationQueryResults, partManager, saveManager, writer );
			if ( null != instance.GeoDataEntityQueryResults )
				ChartExExtensions.Save( instance.GeoDataEntityQueryResults, partManager, saveManager, writer );
			if ( null != instance.GeoDataPointToEntityQueryResults )
				ChartExExtensions.Save( instance.GeoDataPointToEntityQueryResults, partManager, saveManager, writer );
			if ( null != instance.GeoChildEntitiesQueryResults )
				ChartExExtensions.Save( instance.GeoChildEntitiesQueryResults, partManager, saveManager, writer );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_Clear

		#region CT_GeoLocationQueryResults

		/// <summary>
		/// Opens the results wrapper and hands the inner collection, without an element name, to
		/// the matching list helper.
		/// </summary>
		public static void Save( this CT_GeoLocationQueryResults instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.GeoLocationQueryResult )
				ChartExExtensions.Save( instance.GeoLocationQueryResult, partManager, saveManager, writer );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoLocationQueryResults

		#region CT_GeoDataEntityQueryResults

		/// <summary>
		/// Opens the results wrapper and hands the inner collection, without an element name, to
		/// the matching list helper.
		/// </summary>
		public static void Save( this CT_GeoDataEntityQueryResults instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.GeoDataEntityQueryResult )
				ChartExExtensions.Save( instance.GeoDataEntityQueryResult, partManager, saveManager, writer );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoDataEntityQueryResults

		#region CT_GeoDataPointToEntityQueryResults

		/// <summary>
		/// Opens the results wrapper and hands the inner collection, without an element name, to
		/// the matching list helper.
		/// </summary>
		public static void Save( this CT_GeoDataPointToEntityQueryResults instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.GeoDataPointToEntityQueryResult )
				ChartExExtensions.Save( instance.GeoDataPointToEntityQueryResult, partManager, saveManager, writer );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoDataPointToEntityQueryResults

		#region CT_GeoChildEntitiesQueryResults

		/// <summary>
		/// Opens the results wrapper and hands the inner collection, without an element name, to
		/// the matching list helper.
		/// </summary>
		public static void Save( this CT_GeoChildEntitiesQueryResults instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.GeoChildEntitiesQueryResult )
				ChartExExtensions.Save( instance.GeoChildEntitiesQueryResult, partManager, saveManager, writer );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoChildEntitiesQueryResults

		#region CT_GeoLocationQueryResult

		/// <summary>
		/// Writes one location query result: the query that was asked (geoLocationQuery), then the
		/// locations found (geoLocations).
		/// </summary>
		public static void Save( this CT_GeoLocationQueryResult instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.GeoLocationQuery )
				ChartExExtensions.Save( instance.GeoLocationQuery, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocationQuery" );
			if ( null != instance.GeoLocations )
				ChartExExtensions.Save( instance.GeoLocations, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocations" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoLocationQueryResult

		#region CT_GeoLocationQuery

		/// <summary>
		/// Writes a location query made only of attributes: two admin districts, country or region,
		/// postal code and entity type.
		/// </summary>
		public static void Save( this CT_GeoLocationQuery instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_GeoLocationQuery.Write( partManager, elementName, instance.AdminDistrict1, instance.AdminDistrict2, instance.CountryRegion, instance.PostalCode, instance.EntityType );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoLocationQuery

		#region CT_GeoLocations

		/// <summary>
		/// Writes the geoLocations container with its geoLocation child when one is present.
		/// </summary>
		public static void Save( this CT_GeoLocations instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.GeoLocation )
				ChartExExtensions.Save( instance.GeoLocation, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocation" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoLocations

		#region CT_GeoLocation

		/// <summary>
		/// Writes one location: latitude, longitude, entity name and entity type as attributes,
		/// then the optional address child.
		/// </summary>
		public static void Save( this CT_GeoLocation instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_GeoLocation.Write( partManager, elementName, instance.Latitude, instance.Longitude, instance.EntityName, instance.EntityType );

			if ( null != instance.Address )
				ChartExExtensions.Save( instance.Address, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/address" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoLocation

		#region CT_Address

		/// <summary>
		/// Writes an address made only of seven attributes: address line, two admin districts,
		/// country or region, ISO country code, locality and postal code.
		/// </summary>
		public static void Save( this CT_Address instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_Address.Write( partManager, elementName, instance.Address1, instance.AdminDistrict1, instance.AdminDistrict2, instance.CountryRegion, instance.IsoCountryCode, instance.Locality, instance.PostalCode );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_Address

		#region CT_GeoDataEntityQueryResult

		/// <summary>
		/// Writes one entity query result: the query (geoDataEntityQuery), then the data it
		/// returned (geoData).
		/// </summary>
		public static void Save( this CT_GeoDataEntityQueryResult instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.GeoDataEntityQuery )
				ChartExExtensions.Save( instance.GeoDataEntityQuery, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataEntityQuery" );
			if ( null != instance.GeoData )
				ChartExExtensions.Save( instance.GeoData, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoData" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoDataEntityQueryResult

		#region CT_GeoDataEntityQuery

		/// <summary>
		/// Writes an entity query made of its entity id and entity type attributes.
		/// </summary>
		public static void Save( this CT_GeoDataEntityQuery instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_GeoDataEntityQuery.Write( partManager, elementName, instance.EntityId, instance.EntityType );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoDataEntityQuery

		#region CT_GeoData

		public static void Save( this CT_GeoData instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_GeoData.Write( partManager, elementName, instance.East, instance.EntityId, instance.EntityName, instance.North, instance.South, instance.West );

			if ( null != instance.GeoPolygons )
				ChartExExtensions.Save( instance.GeoPolygons, partManager, saveManager, writer );
			if ( null != instance.Copyrights )
				ChartExExtensions.Save( instance.Copyrights, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/copyrights", "http://schemas.microsoft.com/office/drawing/2014/chartex/copyright", "cx" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoData

		#region CT_GeoPolygons

		/// <summary>
		/// Writes nothing for a null or empty polygon list; otherwise the list helper writes the
		/// geoPolygons wrapper itself. elementName is not passed on, so the wrapper's name is fixed
		/// by that helper whatever the caller passes here.
		/// </summary>
		public static void Save( this CT_GeoPolygons instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName = "http://schemas.microsoft.com/office/drawing/2014/chartex/geoPolygons" )
		{
			List<CT_GeoPolygon> listValues = instance.GeoPolygon;
			if ( listValues == null || listValues.Count == 0 )
				return;

			ChartExExtensions.Save( listValues, partManager, saveManager, writer );
		}

		#endregion //CT_GeoPolygons

		#region CT_Copyrights

		public static void Save( this CT_Copyrights instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.Copyright )
				ChartExExtensions.Save( instance.Copyright, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/copyright", null, null );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_Copyrights

		#region CT_GeoPolygon

		/// <summary>
		/// Writes one polygon made only of three attributes: numPoints, pcaRings and polygonId.
		/// </summary>
		public static void Save( this CT_GeoPolygon instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_GeoPolygon.Write( partManager, elementName, instance.NumPoints, instance.PcaRings, instance.PolygonId );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoPolygon

		#region CT_GeoDataPointToEntityQueryResult

		/// <summary>
		/// Writes a point-to-entity result: the point query first (geoDataPointQuery), then the
		/// entity query (geoDataPointToEntityQuery).
		/// </summary>
		public static void Save( this CT_GeoDataPointToEntityQueryResult instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.GeoDataPointQuery )
				ChartExExtensions.Save( instance.GeoDataPointQuery, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointQuery" );
			if ( null != instance.GeoDataPointToEntityQuery )
				ChartExExtensions.Save( instance.GeoDataPointToEntityQuery, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointToEntityQuery" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoDataPointToEntityQueryResult

		#region CT_GeoDataPointQuery

		/// <summary>
		/// Writes a point query made of entity type, latitude and longitude attributes.
		/// </summary>
		public static void Save( this CT_GeoDataPointQuery instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_GeoDataPointQuery.Write( partManager, elementName, instance.EntityType, instance.Latitude, instance.Longitude );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoDataPointQuery

		#region CT_GeoDataPointToEntityQuery

		/// <summary>
		/// Writes a point-to-entity query made of its entity id and entity type attributes.
		/// </summary>
		public static void Save( this CT_GeoDataPointToEntityQuery instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_GeoDataPointToEntityQuery.Write( partManager, elementName, instance.EntityId, instance.EntityType );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoDataPointToEntityQuery

		#region CT_GeoChildEntitiesQueryResult

		/// <summary>
		/// Writes a child-entities result: the query, then the entities found. The entities go to
		/// the List&lt;CT_GeoHierarchyEntity&gt; helper with a container name, so they come out
		/// wrapped in geoChildEntities.
		/// </summary>
		public static void Save( this CT_GeoChildEntitiesQueryResult instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.GeoChildEntitiesQuery )
				ChartExExtensions.Save( instance.GeoChildEntitiesQuery, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntitiesQuery" );
			if ( null != instance.GeoChildEntities )
				ChartExExtensions.Save( instance.GeoChildEntities, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntities", "cx" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoChildEntitiesQueryResult

		#region CT_GeoChildEntitiesQuery

		/// <summary>
		/// Writes a child-entities query: the EntityId attribute, then one entityType element per
		/// requested child type, placed directly under the query with no wrapper.
		/// </summary>
		public static void Save( this CT_GeoChildEntitiesQuery instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_GeoChildEntitiesQuery.Write( partManager, elementName, instance.EntityId );

			if ( null != instance.GeoChildTypes )
			{
				foreach ( ST_EntityType item in instance.GeoChildTypes )
				{
					ChartExExtensions.Save( item, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/entityType" );
				}
			}

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoChildEntitiesQuery

		#region CT_GeoChildEntities

		/// <summary>
		/// Writes the geoChildEntities container with one geoHierarchyEntity per item, in list
		/// order.
		/// </summary>
		public static void Save( this CT_GeoChildEntities instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.GeoHierarchyEntity )
			{
				foreach ( CT_GeoHierarchyEntity item in instance.GeoHierarchyEntity )
				{
					ChartExExtensions.Save( item, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoHierarchyEntity" );
				}
			}

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoChildEntities

		#region CT_GeoChildTypes

		/// <summary>
		/// Writes the child-types container with one entityType element per entry.
		/// </summary>
		public static void Save( this CT_GeoChildTypes instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );
			if ( null != instance.EntityType )
			{
				foreach ( ST_EntityType item in instance.EntityType )
				{
					ChartExExtensions.Save( item, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/entityType" );
				}
			}

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoChildTypes

		#region ST_EntityType : enumeration of strings

		/// <summary>
		/// Writes an entity type as element text. Enum ToString gives the member's name, so the
		/// text written is exactly the C# member name; renaming a member changes what is written to
		/// the file.
		/// </summary>
		public static void Save( this ST_EntityType instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			writer.WriteStartElement( elementName, "cx" );

			writer.WriteValue( instance.ToString() ) ;

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //ST_EntityType : enumeration of strings

		#region CT_GeoHierarchyEntity

		/// <summary>
		/// Writes a hierarchy entity made of entity id, name and type attributes.
		/// </summary>
		public static void Save( this CT_GeoHierarchyEntity instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_GeoHierarchyEntity.Write( partManager, elementName, instance.EntityId, instance.EntityName, instance.EntityType );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_GeoHierarchyEntity

		#region CT_CategoryAxisScaling

		/// <summary>
		/// Writes category-axis scaling as a single gapWidth attribute. InitializeFrom fills it
		/// with a ratio, not a percentage.
		/// </summary>
		public static void Save( this CT_CategoryAxisScaling instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_CategoryAxisScaling.Write( partManager, elementName, instance.GapWidth );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_CategoryAxisScaling

		#region CT_ValueAxisScaling

		/// <summary>
		/// Writes value-axis scaling as four attributes: majorUnit, max, min and minorUnit.
		/// InitializeFrom sets only Max and Min and leaves them null when the axis scale is
		/// automatic.
		/// </summary>
		public static void Save( this CT_ValueAxisScaling instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_ValueAxisScaling.Write( partManager, elementName, instance.MajorUnit, instance.Max, instance.Min, instance.MinorUnit );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_ValueAxisScaling

		#region CT_AxisUnits

		/// <summary>
		/// Writes the display units: the unit attribute, then an optional unitsLabel and extLst.
		/// </summary>
		public static void Save( this CT_AxisUnits instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_AxisUnits.Write( partManager, elementName, instance.Unit );
			if ( null != instance.UnitsLabel )
				ChartExExtensions.Save( instance.UnitsLabel, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/unitsLabel" );
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_AxisUnits

		#region CT_Gridlines

		/// <summary>
		/// Writes gridlines, which carry only shape properties and extLst.
		/// </summary>
		public static void Save( this CT_Gridlines instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.SpPr )
				instance.SpPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr" );
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_Gridlines

		#region CT_TickMarks

		/// <summary>
		/// Writes tick marks with a single type attribute and an optional extLst; major and minor
		/// tick marks both use this overload under different element names.
		/// </summary>
		public static void Save( this CT_TickMarks instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_TickMarks.Write( partManager, elementName, instance.Type );
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_TickMarks

		#region CT_TickLabels

		/// <summary>
		/// Writes tick labels with only an optional extLst. InitializeFrom always creates one, so
		/// every axis built there writes a tickLabels element, even an empty one.
		/// </summary>
		public static void Save( this CT_TickLabels instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_TickLabels

		#region CT_AxisUnitsLabel

		/// <summary>
		/// Writes the units label: tx, spPr, txPr and extLst in that order. To_CT_AxisUnitsLabel
		/// fills either Tx or TxPr, never both.
		/// </summary>
		public static void Save( this CT_AxisUnitsLabel instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			writer.WriteStartElement( elementName, "cx" );

			if ( null != instance.Tx )
				ChartExExtensions.Save( instance.Tx, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/tx" );
			if ( null != instance.SpPr )
				instance.SpPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr" );
			if ( null != instance.TxPr )
				instance.TxPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/txPr" );
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_AxisUnitsLabel

		#region CT_FormatOverride

		/// <summary>
		/// Writes a format override: the Idx attribute, then spPr and extLst.
		/// </summary>
		public static void Save( this CT_FormatOverride instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_FormatOverride.Write( partManager, elementName, instance.Idx );

			if ( null != instance.SpPr )
				instance.SpPr.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/spPr" );
			if ( null != instance.ExtLst )
				ChartExExtensions.Save( instance.ExtLst, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_FormatOverride

		#region CT_HeaderFooter

		/// <summary>
		/// Writes header and footer settings: three flags as attributes, then up to six strings
		/// through the string overload, in the order odd, even, first, each header before its
		/// footer.
		/// </summary>
		public static void Save( this CT_HeaderFooter instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			CT_HeaderFooter.Write( partManager, elementName, instance.AlignWithMargins, instance.DifferentFirst, instance.DifferentOddEven );

			if ( null != instance.OddHeader )
				ChartExExtensions.Save( instance.OddHeader, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/oddHeader" );
			if ( null != instance.OddFooter )
				ChartExExtensions.Save( instance.OddFooter, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/oddFooter" );
			if ( null != instance.EvenHeader )
				ChartExExtensions.Save( instance.EvenHeader, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/evenHeader" );
			if ( null != instance.EvenFooter )
				ChartExExtensions.Save( instance.EvenFooter, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/evenFooter" );
			if ( null != instance.FirstHeader )
				ChartExExtensions.Save( instance.FirstHeader, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/firstHeader" );
			if ( null != instance.FirstFooter )
				ChartExExtensions.Save( instance.FirstFooter, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/firstFooter" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_HeaderFooter

		#region CT_PageMargins

		/// <summary>
		/// Writes page margins made only of attributes, passed to Write in the order b, footer,
		/// header, l, r, t.
		/// </summary>
		public static void Save( this CT_PageMargins instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			CT_PageMargins.Write( partManager, elementName, instance.B, instance.Footer, instance.Header, instance.L, instance.R, instance.T );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_PageMargins

		#region CT_PageSetup

		/// <summary>
		/// Writes page setup made only of attributes: the nine settings passed to
		/// CT_PageSetup.Write.
		/// </summary>
		public static void Save( this CT_PageSetup instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			// Start the element.
			//
			CT_PageSetup.Write( partManager, elementName, instance.BlackAndWhite, instance.Copies, instance.Draft, instance.FirstPageNumber, instance.HorizontalDpi, instance.Orientation, instance.PaperSize, instance.UseFirstPageNumber, instance.VerticalDpi );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_PageSetup

		#region CT_Extension

		/// <summary>
		/// Writes an extension entry with only its uri attribute; no extension content is written.
		/// </summary>
		public static void Save( this CT_Extension instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			CT_Extension.Write( partManager, elementName, instance.Uri );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_Extension

		#region CT_StringLevel

		/// <summary>
		/// Unlike the numeric level, a string level with no points is left out completely,
		/// including its name and ptCount attributes, because the method returns before anything is
		/// written.
		/// </summary>
		public static void Save( this CT_StringLevel instance, 
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName )
		{
			List<CT_StringValue> listValues = instance.Pt;
			if ( listValues == null || listValues.Count == 0 )
				return;

			// Start the element.
			//
			CT_StringLevel.Write( partManager, elementName, instance.Name, instance.PtCount );

			// Points go out in list order; each pt carries its own idx, written by the
			// CT_StringValue overload.
			foreach ( CT_StringValue pt in listValues )
			{
				ChartExExtensions.Save( pt, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/pt" );
			}

			// End the element.
			//
			writer.WriteEndElement();

		}

		#endregion //CT_StringLevel

		#region CT_ColorMapping

		/// <summary>
		/// Writes the colour mapping with twelve attributes (six accents, two backgrounds, two
		/// hyperlink colours and two text colours). Its extLst is saved through the ExtLst type's
		/// own Save under the DrawingML main namespace, not the chartex one used everywhere else.
		/// </summary>
		public static void Save( this CT_ColorMapping instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName )
		{
			CT_ColorMapping.Write( partManager, elementName, instance.Accent1, instance.Accent2, instance.Accent3, instance.Accent4, instance.Accent5, instance.Accent6, instance.Bg1, instance.Bg2, instance.FolHlink, instance.Hlink, instance.Tx1, instance.Tx2 );

			if ( null != instance.ExtLst )
				instance.ExtLst.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst" );

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //CT_ColorMapping

		#region Helper Methods

		#region List<CT_FormatOverride> - 'fmtOvrs'

		/// <summary>
		/// Writes the fmtOvrs wrapper with one fmtOvr per item. A null or empty list writes no
		/// wrapper at all, in contrast to the CT_FormatOverrides overload.
		/// </summary>
		internal static void Save( this List<CT_FormatOverride> instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName = "http://schemas.microsoft.com/office/drawing/2014/chartex/fmtOvrs" )
		{
			if ( instance == null || instance.Count == 0 )
				return;

			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			foreach ( CT_FormatOverride item in instance )
			{
				ChartExExtensions.Save( item, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/fmtOvr" );
			}

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //List<CT_FormatOverride> - 'fmtOvrs'

		#region List<CT_Extension> - 'extLst'

		/// <summary>
		/// Writes the extLst wrapper with one ext element per extension. A null or empty list
		/// writes nothing, so an empty extension list never appears in the output.
		/// </summary>
		internal static void Save( this List<CT_Extension> instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, string elementName = "http://schemas.microsoft.com/office/drawing/2014/chartex/extLst" )
		{
			if ( instance == null || instance.Count == 0 )
				return;

			// Start the element.
			//
			writer.WriteStartElement( elementName, "cx" );

			foreach ( CT_Extension item in instance )
			{
				ChartExExtensions.Save( item, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/ext" );
			}

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //List<CT_Extension> - 'extLst'

		#region List<CT_Data> - 'data'

		/// <summary>
		/// Writes each data entry as a data element directly under the caller's element, with no
		/// wrapper; a null or empty list writes nothing.
		/// </summary>
		internal static void Save( this List<CT_Data> instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer )
		{
			if ( instance == null || instance.Count == 0 )
				return;

			foreach ( CT_Data item in instance )
			{
				ChartExExtensions.Save( item, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/data" );
			}
		}

		#endregion //List<CT_Data> - 'data'

		#region List<CT_NumericLevel> - 'lvl'

		/// <summary>
		/// Writes each numeric level as an lvl element with no wrapper. Each level is written even
		/// when it has no points, unlike string levels.
		/// </summary>
		internal static void Save( this List<CT_NumericLevel> instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer )
		{
			if ( instance == null || instance.Count == 0 )
				return;

			foreach ( CT_NumericLevel item in instance )
			{
				ChartExExtensions.Save( item, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/lvl" );
			}
		}

		#endregion //List<CT_NumericLevel> - 'lvl'


		#region List<CT_StringLevel> - 'lvl'

		/// <summary>
		/// Writes each string level as an lvl element with no wrapper. Levels with no points are
		/// dropped by the CT_StringLevel overload, so the number of lvl elements can be smaller
		/// than the list's count.
		/// </summary>
		internal static void Save( this List<CT_StringLevel> instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer )
		{
			if ( instance == null || instance.Count == 0 )
				return;

			foreach ( CT_StringLevel item in instance )
			{
				ChartExExtensions.Save( item, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/lvl" );
			}
		}

		#endregion //List<CT_StringLevel> - 'lvl'

		#region List<uint> - 'axisId'

		/// <summary>
		/// Writes each axis id as an axisId element through ST_AxisId's own Save; a null or empty
		/// list writes nothing.
		/// </summary>
		internal static void Save( this List<ST_AxisId> instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer )
		{
			if ( instance == null || instance.Count == 0 )
				return;

			foreach ( ST_AxisId item in instance )
			{
				item.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/axisId" );
			}
		}

		#endregion //List<uint> - 'axisId'

		#region List<CT_GeoLocationQueryResult> - 'geoLocationQueryResults'

		/// <summary>
		/// Writes the geoLocationQueryResults wrapper with one geoLocationQueryResult per item; a
		/// null or empty list writes no wrapper.
		/// </summary>
		internal static void Save( this List<CT_GeoLocationQueryResult> instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer )
		{
			if ( instance == null || instance.Count == 0 )
				return;

			// Start the element.
			//
			writer.WriteStartElement( "http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocationQueryResults", "cx" );

			foreach ( CT_GeoLocationQueryResult item in instance )
			{
				ChartExExtensions.Save( item, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocationQueryResult" );
			}

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //List<CT_GeoLocationQueryResult> - 'geoLocationQueryResults'

		#region List<CT_GeoDataEntityQueryResult> - 'geoDataEntityQueryResults'

		/// <summary>
		/// Writes the geoDataEntityQueryResults wrapper with one geoDataEntityQueryResult per item;
		/// a null or empty list writes no wrapper.
		/// </summary>
		internal static void Save( this List<CT_GeoDataEntityQueryResult> instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer )
		{
			if ( instance == null || instance.Count == 0 )
				return;

			// Start the element.
			//
			writer.WriteStartElement( "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataEntityQueryResults", "cx" );

			foreach ( CT_GeoDataEntityQueryResult item in instance )
			{
				ChartExExtensions.Save( item, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataEntityQueryResult" );
			}

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //List<CT_GeoDataEntityQueryResult> - 'geoDataEntityQueryResults'

		#region List<CT_GeoDataPointToEntityQueryResult> - 'geoDataPointToEntityQueryResults'

		/// <summary>
		/// Writes the geoDataPointToEntityQueryResults wrapper with one result element per item; a
		/// null or empty list writes no wrapper.
		/// </summary>
		internal static void Save( this List<CT_GeoDataPointToEntityQueryResult> instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer )
		{
			if ( instance == null || instance.Count == 0 )
				return;

			// Start the element.
			//
			writer.WriteStartElement( "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointToEntityQueryResults", "cx" );

			foreach ( CT_GeoDataPointToEntityQueryResult item in instance )
			{
				ChartExExtensions.Save( item, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointToEntityQueryResult" );
			}

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //List<CT_GeoDataPointToEntityQueryResult> - 'geoDataPointToEntityQueryResults'

		#region List<CT_GeoChildEntitiesQueryResult> - 'geoChildEntitiesQueryResults'

		/// <summary>
		/// Writes the geoChildEntitiesQueryResults wrapper with one result element per item; a null
		/// or empty list writes no wrapper.
		/// </summary>
		internal static void Save( this List<CT_GeoChildEntitiesQueryResult> instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer )
		{
			if ( instance == null || instance.Count == 0 )
				return;

			// Start the element.
			//
			writer.WriteStartElement( "http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntitiesQueryResults", "cx" );

			foreach ( CT_GeoChildEntitiesQueryResult item in instance )
			{
				ChartExExtensions.Save( item, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntitiesQueryResult" );
			}

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //List<CT_GeoChildEntitiesQueryResult> - 'geoChildEntitiesQueryResults'

		#region List<CT_GeoHierarchyEntity> - 'geoChildEntities'

		/// <summary>
		/// Writes hierarchy entities, optionally wrapped. The container name and its prefix come
		/// from the caller, while the item name is fixed as geoHierarchyEntity.
		/// </summary>
		internal static void Save( this List<CT_GeoHierarchyEntity> instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer,
			string listElementName,
			string nsPrefix )
		{
			if ( instance == null || instance.Count == 0 )
				return;

			// A null or empty container name switches the wrapper off, so the entities land
			// directly under the caller's open element; the start and end calls are guarded by the
			// same flag, which keeps them paired.
			bool hasList = !string.IsNullOrEmpty( listElementName );

			if ( hasList )
				writer.WriteStartElement( listElementName, nsPrefix );

			foreach ( CT_GeoHierarchyEntity item in instance )
			{
				ChartExExtensions.Save( item, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoHierarchyEntity" );
			}

			if ( hasList )
				writer.WriteEndElement();
		}

		#endregion //List<CT_GeoHierarchyEntity> - 'geoChildEntities'

		#region List<CT_GeoPolygon> - 'geoPolygons'

		/// <summary>
		/// Writes the geoPolygons wrapper with one geoPolygon per item; a null or empty list writes
		/// no wrapper.
		/// </summary>
		internal static void Save( this List<CT_GeoPolygon> instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer )
		{
			if ( instance == null || instance.Count == 0 )
				return;

			// Start the element.
			//
			writer.WriteStartElement( "http://schemas.microsoft.com/office/drawing/2014/chartex/geoPolygons", "cx" );

			foreach ( CT_GeoPolygon item in instance )
			{
				ChartExExtensions.Save( item, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/geoPolygon" );
			}

			// End the element.
			//
			writer.WriteEndElement();
		}

		#endregion //List<CT_GeoPolygon> - 'geoPolygons'

		#region List<string> - string 'copyrights'

		/// <summary>
		/// Writes strings, optionally wrapped: the item name applies to every string and the
		/// container is written only when listElementname is non-empty. The start and end of the
		/// container are guarded by the same flag, so they stay paired.
		/// </summary>
		internal static void Save( this List<string> instance,
			XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer,
			string itemElementName, string listElementname, string nsPrefix )
		{
			if ( instance == null || instance.Count == 0 )
				return;

			bool hasList = !string.IsNullOrEmpty( listElementname );

			if ( hasList )
				writer.WriteStartElement( listElementname, nsPrefix );

			foreach ( string item in instance )
			{
				ChartExExtensions.Save( item, partManager, saveManager, writer, itemElementName );
			}

			if ( hasList )
				writer.WriteEndElement();
		}

		#endregion //List<string> - string 'copyrights'

		#region ST_DataLabelPos

		/// <summary>
		/// Maps schema label positions to the public enum. Any value not listed, including ones
		/// added to the schema enum later, becomes DataLabelPosition.Default rather than causing an
		/// error.
		/// </summary>
		public static DataLabelPosition ToDataLabelPosition( this ST_DataLabelPos instance )
		{
			switch ( instance )
			{
				case ST_DataLabelPos.b:     return DataLabelPosition.Below;
				case ST_DataLabelPos.bestFit: return DataLabelPosition.BestFit;
				case ST_DataLabelPos.ctr:     return DataLabelPosition.Center;
				case ST_DataLabelPos.inBase:  return DataLabelPosition.InsideBase;
				case ST_DataLabelPos.inEnd: return DataLabelPosition.InsideEnd;
				case ST_DataLabelPos.l: return DataLabelPosition.Left;
				case ST_DataLabelPos.outEnd: return DataLabelPosition.OutsideEnd;
				case ST_DataLabelPos.r: return DataLabelPosition.Right;
				case ST_DataLabelPos.t: return DataLabelPosition.Above;

				default:
					return DataLabelPosition.Default;
			}
		}

		/// <summary>
		/// Maps public label positions back to schema values. OutsideEnd has no case of its own and
		/// reaches outEnd through the default, as does Default, so Default becomes outEnd and reads
		/// back as OutsideEnd: Default does not survive a round trip, while the other positions do.
		/// </summary>
		public static ST_DataLabelPos To_ST_DataLabelPos( this DataLabelPosition instance )
		{
			switch ( instance )
			{
				case DataLabelPosition.Above: return ST_DataLabelPos.t;
				case DataLabelPosition.Below: return ST_DataLabelPos.b;
				case DataLabelPosition.BestFit: return ST_DataLabelPos.bestFit;
				case DataLabelPosition.Center: return ST_DataLabelPos.ctr;
				case DataLabelPosition.InsideBase: return ST_DataLabelPos.inBase;
				case DataLabelPosition.InsideEnd: return ST_DataLabelPos.inEnd;
				case DataLabelPosition.Left: return ST_DataLabelPos.l;
				case DataLabelPosition.Right: return ST_DataLabelPos.r;

				default: return ST_DataLabelPos.outEnd;
			}
		}

		#endregion //ST_DataLabelPos

		#region ST_SidePos

		/// <summary>
		/// Combines side and alignment into one legend position. Alignment matters only on the left
		/// and right sides: l with max gives BottomLeft, l with min gives TopLeft and l with any
		/// other alignment gives Left. Bottom ignores alignment, and every other side, t included,
		/// gives Top.
		/// </summary>
		public static LegendPosition ToLegendPosition( this ST_SidePos pos, ST_PosAlign align )
		{
			switch ( pos )
			{
				case ST_SidePos.b:		return LegendPosition.Bottom;
				case ST_SidePos.l:
					switch ( align )
					{
						case ST_PosAlign.max:	return LegendPosition.BottomLeft;
						case ST_PosAlign.min:	return LegendPosition.TopLeft;
						default:			return LegendPosition.Left;
					}
				case ST_SidePos.r:
					switch ( align )
					{
						case ST_PosAlign.max: return LegendPosition.BottomRight;
						case ST_PosAlign.min: return LegendPosition.TopRight;
						default: return LegendPosition.Right;
					}
				default:return LegendPosition.Top;
			}
		}

		/// <summary>
		/// Splits a legend position into side and alignment for writing; the inverse of
		/// ToLegendPosition for the eight fixed positions. Example: TopRight gives (r, min), and
		/// ToLegendPosition(r, min) gives TopRight again. Custom and Default return null, so a
		/// caller must check for null before using the tuple.
		/// </summary>
		public static Tuple<ST_SidePos, ST_PosAlign> FromLegendPosition(this LegendPosition instance)
		{
			// These starting values are what any position not named in the switch ends up with, so
			// an unlisted value is written as a bottom, centred legend.
			ST_SidePos pos = ST_SidePos.b;
			ST_PosAlign align = ST_PosAlign.ctr;

			switch ( instance )
			{
				case LegendPosition.Custom:
				case LegendPosition.Default:
					return null;

				case LegendPosition.Bottom:
						pos = ST_SidePos.b;
						align = ST_PosAlign.ctr;
						break;
				case LegendPosition.BottomLeft:
						pos = ST_SidePos.l;
						align = ST_PosAlign.max;
						break;
				case LegendPosition.BottomRight:
						pos = ST_SidePos.r;
						align = ST_PosAlign.max;
						break;
				case LegendPosition.Left:
						pos = ST_SidePos.l;
						align = ST_PosAlign.ctr;
						break;
				case LegendPosition.Right:
						pos = ST_SidePos.r;
						align = ST_PosAlign.ctr;
						break;
				case LegendPosition.Top:
						pos = ST_SidePos.t;
						align = ST_PosAlign.ctr;
						break;
				case LegendPosition.TopLeft:
						pos = ST_SidePos.l;
						align = ST_PosAlign.min;
						break;
				case LegendPosition.TopRight:
						pos = ST_SidePos.r;
						align = ST_PosAlign.min;
						break;

			}

			return Tuple.Create( pos, align );
		}
		#endregion //ST_SidePos

		#region ST_TickMarksType

		/// <summary>
		/// Maps schema tick marks to the public enum; none and any unlisted value become
		/// TickMark.None.
		/// </summary>
		public static TickMark ToTickMark( this ST_TickMarksType instance )
		{
			switch ( instance )
			{
				case ST_TickMarksType.cross:		return TickMark.Cross;
				case ST_TickMarksType._in:		return TickMark.Inside;
				case ST_TickMarksType._out:		return TickMark.Outside;
				default:						return TickMark.None;
			}
		}

		/// <summary>
		/// Maps public tick marks to schema values; None and any unlisted value become none, so the
		/// two methods round-trip for the four listed kinds.
		/// </summary>
		public static ST_TickMarksType To_ST_TickMarksType( this TickMark instance )
		{
			switch ( instance )
			{
				case TickMark.Cross:	return ST_TickMarksType.cross;
				case TickMark.Inside:	return ST_TickMarksType._in;
				case TickMark.Outside:	return ST_TickMarksType._out;
				case TickMark.None:		return ST_TickMarksType.none;
				default:				return ST_TickMarksType.none;
			}
		}

		#endregion //ST_TickMarksType

		#region ST_AxisUnit

		/// <summary>
		/// Maps schema display units to the public enum. The public enum counts in thousands and
		/// millions, so billions becomes ThousandMillions and trillions becomes MillionMillions. An
		/// unlisted value becomes None.
		/// </summary>
		public static DisplayUnit ToDisplayUnit( this ST_AxisUnit instance )
		{
			switch ( instance )
			{
				case ST_AxisUnit.billions:			return DisplayUnit.ThousandMillions;
				case ST_AxisUnit.hundredMillions:	return DisplayUnit.HundredMillions;
				case ST_AxisUnit.hundreds:			return DisplayUnit.Hundreds;
				case ST_AxisUnit.hundredThousands:	return DisplayUnit.HundredThousands;
				case ST_AxisUnit.millions:			return DisplayUnit.Millions;
				case ST_AxisUnit.percentage:		return DisplayUnit.Percentage;
				case ST_AxisUnit.tenMillions:		return DisplayUnit.TenMillions;
				case ST_AxisUnit.tenThousands:		return DisplayUnit.TenThousands;
				case ST_AxisUnit.thousands:			return DisplayUnit.Thousands;
				case ST_AxisUnit.trillions:			return DisplayUnit.MillionMillions;
				default:							return DisplayUnit.None;
			}
		}

		#endregion //ST_AxisUnit

		#region CT_Text

		/// <summary>
		/// Builds a chart text from an extended chart text; a null input gives null. Only Rich is
		/// carried over, so any bound text data (TxData) on the source is dropped.
		/// </summary>
		public static CT_Tx To_CT_Tx( this CT_Text instance )
		{
			if ( null == instance )
				return null;

			return new CT_Tx() { Rich = instance.Rich};
		}

		#endregion //CT_Text

		#region ST_ParentLabelLayout

		/// <summary>
		/// Maps the schema parent label layout to the public enum: none and banner map directly,
		/// and every other value, overlapping included, becomes Overlapping.
		/// </summary>
		public static ParentLabelLayout ToParentLabelLayout( this ST_ParentLabelLayout instance )
		{
			switch ( instance )
			{
				case ST_ParentLabelLayout.none: return ParentLabelLayout.None;
				case ST_ParentLabelLayout.banner: return ParentLabelLayout.Banner;
				default: return ParentLabelLayout.Overlapping;
			}
		}

		#endregion //ST_ParentLabelLayout

		#region To_ST_ParentLabelLayout

		/// <summary>
		/// Reverse of ToParentLabelLayout: None and Banner map directly, and every other value
		/// becomes overlapping, so all three values round-trip.
		/// </summary>
		public static ST_ParentLabelLayout To_ST_ParentLabelLayout(this ParentLabelLayout instance)
		{
			switch ( instance )
			{
				case ParentLabelLayout.None: return ST_ParentLabelLayout.none;
				case ParentLabelLayout.Banner: return ST_ParentLabelLayout.banner;
				default: return ST_ParentLabelLayout.overlapping;
			}
		}

		#endregion //To_ST_ParentLabelLayout

		#region To_ST_SeriesLayout

		/// <summary>
		/// Chooses the series layout written for a chart type. Box and whisker, Pareto, sunburst,
		/// treemap, waterfall, funnel and region map each have their own layout; ColumnClustered
		/// and every other type, Histogram included, get clusteredColumn.
		/// </summary>
		public static ST_SeriesLayout To_ST_SeriesLayout( this ChartType instance )
		{
			switch ( instance )
			{
				case ChartType.BoxAndWhisker: return ST_SeriesLayout.boxWhisker;
				case ChartType.Pareto: return ST_SeriesLayout.paretoLine;

				case ChartType.Sunburst: return ST_SeriesLayout.sunburst;
				case ChartType.Treemap: return ST_SeriesLayout.treemap;
				case ChartType.Waterfall: return ST_SeriesLayout.waterfall;
				case ChartType.Funnel: return ST_SeriesLayout.funnel;
				case ChartType.RegionMap: return ST_SeriesLayout.regionMap;

				// The rest of the chart types should be ok.
				//
				case ChartType.ColumnClustered:
				default:
					return ST_SeriesLayout.clusteredColumn;
			}
		}

		#endregion //To_ST_SeriesLayout

		#region InitializeFrom - List<CT_Axis>

		/// <summary>
		/// Rebuilds the axis list from a chart. The list is cleared first, so a second call
		/// replaces the axes rather than adding to them. The axes taken depend on the chart type:
		/// primary category and value axes for most types, plus the secondary value axis for
		/// Pareto, and none for the hierarchy and map types.
		/// </summary>
		public static void InitializeFrom(this List<CT_Axis> instance, WorksheetChart igChart, Sheet sheet, WorkbookSaveManagerExcel2007 saveManager)
		{
			if ( null == instance )
				return;

			// Always clear out anything that is in there.
			//
			instance.Clear();

			// Prepare the list of axes.
			//
			List<Axis> listAxis = new List<Axis>();

			// A chart type missing from this switch adds no axes, so the count check further down
			// returns and leaves the list empty.
			switch ( igChart.ChartType )
			{
				case ChartType.BoxAndWhisker:
				case ChartType.Histogram:
				case ChartType.Waterfall:
					listAxis.Add( igChart.AxisCollection[AxisType.Category, AxisGroup.Primary] );
					listAxis.Add( igChart.AxisCollection[AxisType.Value, AxisGroup.Primary] );
					break;

				case ChartType.Pareto:
					listAxis.Add( igChart.AxisCollection[AxisType.Category, AxisGroup.Primary] );
					listAxis.Add( igChart.AxisCollection[AxisType.Value, AxisGroup.Primary] );
					// Pareto is the only type given a third axis, the secondary value axis, so its
					// axis list has three entries when all three exist.
					listAxis.Add( igChart.AxisCollection[AxisType.Value, AxisGroup.Secondary] );
					break;

				case ChartType.Funnel:
					listAxis.Add( igChart.AxisCollection[AxisType.Category, AxisGroup.Primary] );
					listAxis.Add( igChart.AxisCollection[AxisType.Value, AxisGroup.Primary] );
					break;

				// These types have no axes; returning here leaves the already cleared list empty,
				// so no axis element is written for them.
				case ChartType.Sunburst:
				case ChartType.Treemap:
				case ChartType.RegionMap:
					return;
			}

			// No actual axes were returned so just return.
			//
			if ( listAxis.Count == 0 )
				return;

			// Create the axis representation for each axis.
			//
			foreach ( Axis axis in listAxis )
			{
				// The collection lookup can produce null for an axis the chart lacks; such entries
				// are skipped instead of writing an empty axis, so the output can hold fewer axes
				// than the switch asked for.
				if ( null == axis )
					continue;

				CT_Axis ctAxis = new CT_Axis();
				ChartExExtensions.InitializeFrom( ctAxis, axis, igChart, sheet, saveManager );

				instance.Add( ctAxis );
			}
		}

		#endregion //InitializeFrom - List<CT_Axis>

		#region InitializeFrom - CT_Axis

		/// <summary>
		/// Fills one CT_Axis from a public axis. A null axis returns at once and leaves the CT_Axis
		/// untouched. Category axes get only category scaling; all other axes get value scaling
		/// and, when a display unit is set, units. Gridlines, number format, shape and text
		/// properties, tick marks and the title follow.
		/// </summary>
		public static void InitializeFrom(this CT_Axis instance, Axis igAxis, WorksheetChart igChart, Sheet sheet, WorkbookSaveManagerExcel2007 saveManager)
		{
			if ( null == igAxis )
				return;

			instance.Id = (uint)igAxis.AxisID;
			// The model stores visibility while the schema stores a hidden flag, so the value is
			// inverted: a visible axis is written with Hidden false.
			instance.Hidden = !igAxis.Visible;

			#region Scaling

			if ( igAxis.Type == AxisType.Category )
			{
				double? gapWidth = null;
				// The public gap width is a percentage and the schema takes a ratio, so the value
				// is divided by 100. Example: 150 becomes 1.5. A missing gap width stays null, yet
				// CatScaling is still created with a null value.
				if (igAxis.GapWidth.HasValue)
					gapWidth = igAxis.GapWidth.Value / 100.0;

				// Create the representation for the category axis scaling.
				//
				instance.CatScaling = new CT_CategoryAxisScaling()
				{
					GapWidth = new ST_GapWidthRatio() { Value = gapWidth }
				};
			}
			else
			{
				double? max = null;
				double? min = null;

				// Only a manually set bound is carried over. Example: MaximumScaleIsAuto true
				// leaves max null, and the written scaling leaves the maximum automatic even if
				// MaximumScale holds a number.
				if ( igAxis.MaximumScaleIsAuto == false )
					max =igAxis.MaximumScale;

				if ( igAxis.MinimumScaleIsAuto == false )
					min = igAxis.MinimumScale;

				// Create the representation for the value axis scaling.
				//
				instance.ValScaling = new CT_ValueAxisScaling()
				{
					Max = new ST_DoubleOrAutomatic() { Value = max },
					Min = new ST_DoubleOrAutomatic() { Value = min }
				};

				// Get the value axis units representation.
				//
				ST_AxisUnit? dispUnit = To_ST_AxisUnit( igAxis.DisplayUnit );

				// To_ST_AxisUnit returns null only for None and unlisted units, so an axis with no
				// display unit writes no units element and no units label.
				if ( dispUnit.HasValue )
				{
					instance.Units = new CT_AxisUnits() { Unit = dispUnit.Value };

					// If a custom display unit was specified then create the
					// display unit custom representation.
					//
					if ( igAxis.DisplayUnitLabel != null)
					{
						// The label is built only when the axis has a DisplayUnitLabel object;
						// To_CT_AxisUnitsLabel then chooses whether the label gets text or only
						// text properties.
						instance.Units.UnitsLabel = To_CT_AxisUnitsLabel( igAxis, sheet, saveManager );
					}
				}
			}

			#endregion //Scaling

			#region Gridlines

			// Take care of the gridlines first.
			//
			if ( null != igAxis.MajorGridLines )
			{
				// Gridline shape properties are built from the gridline's own line format; an axis
				// without major or minor gridlines leaves the matching property null, and no
				// element is written.
				instance.MajorGridlines = new CT_Gridlines()
				{
					SpPr = ChartSerializer.To_CT_ShapeProperties_DML( sheet, null, igAxis.MajorGridLines, null )
				};
			}
			if ( null != igAxis.MinorGridLines )
			{
				instance.MinorGridlines = new CT_Gridlines()
				{
					SpPr = ChartSerializer.To_CT_ShapeProperties_DML( sheet, null, igAxis.MinorGridLines, null )
				};
			}

			#endregion //Gridlines

			#region NumberFormat

			// The number format is always created from the tick labels' format and linked flag, so
			// every axis built here writes a numFmt element.
			instance.NumFmt = new CT_NumberFormat()
			{
				FormatCode = igAxis.TickLabels.NumberFormat,
				SourceLinked = igAxis.TickLabels.NumberFormatLinked
			};

			#endregion //NumberFormat

			#region Shape Properties

			if ( null != igAxis.TickLines )
			{
				instance.SpPr = ChartSerializer.To_CT_ShapeProperties_DML( sheet, null, igAxis.TickLines, null );
			}
			// Text properties are set only when the tick labels report that their text settings
			// need saving; otherwise TxPr stays null and no txPr element is written.
			if ( igAxis.TickLabels.ShouldSerializeTextProperties() )
			{
				TickLabels tls = igAxis.TickLabels ;

				double rotation = -1000;

				CT_TextBodyProperties_DML wd = ChartSerializer.To_CT_TextBodyProperties_DML( sheet, rotation, null, TextVerticalOverflow.Ellipsis, TextDirection.Horizontal, true, VerticalTitleAlignment.Center );
				instance.TxPr = ChartSerializer.To_CT_TextBody_DML( wd, tls.FontResolved, null, tls.ReadingOrder, sheet, null, true );
			}

			#endregion //Shape Properties

			#region TickLabels

			// Always created empty, so every axis built here writes a tickLabels element.
			instance.TickLabels = new CT_TickLabels();

			// Both tick mark kinds are always written, including when the mark is None, which is
			// written as type none.
			ST_TickMarksType minor = igAxis.MinorTickMark.To_ST_TickMarksType();
			ST_TickMarksType major = igAxis.MajorTickMark.To_ST_TickMarksType();

			instance.MajorTickMarks = new CT_TickMarks() { Type = major };
			instance.MinorTickMarks = new CT_TickMarks() { Type = minor };

			#endregion //TickLabels

			#region Title

			ChartTitle t = igAxis.AxisTitle;
			if ( null != t )
			{
				// The axis title is converted by the chart-ex serializer; an axis without a title
				// leaves Title null, and no title element is written.
				instance.Title = ChartExSerializer.To_CT_AxisTitle( t, sheet );
			}

			#endregion //Title
		}

		#endregion //InitializeFrom - CT_Axis

		#region To_ST_AxisUnit

		/// <summary>
		/// Maps a public display unit to a schema unit, or to null meaning no units element. None
		/// and unlisted values give null. Custom has no schema equivalent and is written as
		/// hundreds, with its actual number carried by the label text built in
		/// To_CT_AxisUnitsLabel; read back through ToDisplayUnit, it becomes Hundreds.
		/// </summary>
		public static ST_AxisUnit? To_ST_AxisUnit( DisplayUnit instance )
		{
			switch ( instance )
			{
				case DisplayUnit.None: return null;
				case DisplayUnit.TenThousands: return ST_AxisUnit.tenThousands;
				case DisplayUnit.HundredThousands: return ST_AxisUnit.hundredThousands;
				case DisplayUnit.Millions: return ST_AxisUnit.millions;
				case DisplayUnit.TenMillions: return ST_AxisUnit.tenMillions;
				case DisplayUnit.HundredMillions: return ST_AxisUnit.hundredMillions;
				case DisplayUnit.Thousands: return ST_AxisUnit.thousands;
				case DisplayUnit.ThousandMillions: return ST_AxisUnit.billions;
				case DisplayUnit.MillionMillions: return ST_AxisUnit.trillions;
				case DisplayUnit.Percentage: return ST_AxisUnit.percentage;
				case DisplayUnit.Hundreds:
				case DisplayUnit.Custom:
					return ST_AxisUnit.hundreds;
				default:
					return null;
			}
		}

		#endregion To_ST_AxisUnit

		#region To_CT_AxisUnitsLabel

		/// <summary>
		/// Builds the units label for an axis, or returns null when the axis or its label is null.
		/// Fill and border become shape properties. The text comes from the label itself, otherwise
		/// from the custom unit or the localized unit name; when none is found, only text
		/// properties are written.
		/// </summary>
		private static CT_AxisUnitsLabel To_CT_AxisUnitsLabel( Axis igAxis, Sheet sheet, WorkbookSaveManagerExcel2007 saveManager )
		{
			DisplayUnitLabel label = null == igAxis ? null : igAxis.DisplayUnitLabel;
			if ( null == label )
				return null;

			CT_TextBodyProperties_DML wd = ChartSerializer.To_CT_TextBodyProperties_DML( sheet, label.Rotation, TextHorizontalOverflow.Clip, TextVerticalOverflow.Clip, label.TextDirection, label.WrapText, null );

			CT_AxisUnitsLabel ctValue = new CT_AxisUnitsLabel()
			{
				SpPr = ChartSerializer.To_CT_ShapeProperties_DML( sheet, label.Fill, label.Border, null )
			};

			// Get the value of the label 
			//
			FormattedString txt = label.Text;
			if ( null == txt )
			{
				if ( igAxis.DisplayUnit == DisplayUnit.Custom )
				{
					// The custom unit number is formatted with the current culture, not the
					// invariant culture used for numeric points. Example: 2.5 becomes "2,5" under
					// a culture that uses a comma decimal separator.
					txt = new FormattedString( igAxis.DisplayUnitCustom.ToString( CultureInfo.CurrentCulture ) );
				}
				else
				{
					// The save manager supplies a localized name for the unit; a null result
					// leaves txt null, so the label falls through to the text-properties-only
					// branch.
					string localText = saveManager.GetLocalizedDisplayUnitDisplayString( igAxis.DisplayUnit ); ;
					if ( null != localText )
						txt = new FormattedString( localText );
				}
			}

			if ( null != txt )
			{
				// With text present, the content becomes a rich body under Tx and TxPr stays null,
				// so the label writes tx and no txPr.
				CT_TextBody_DML content = ChartSerializer.To_CT_TextBody_DML( wd, label.DefaultFont, txt, label.ReadingOrder, sheet, null, false );
				ctValue.Tx = new CT_Text() { Rich = content};
			}
			else
			{
				ctValue.TxPr = ChartSerializer.To_CT_TextBody_DML( wd, label.DefaultFont, null, label.ReadingOrder, sheet, null, false );
			}

			return ctValue;
		}

		#endregion //To_CT_AxisUnitsLabel

		#region To_GeographicMapProjection

		/// <summary>
		/// Maps schema map projections to the public enum: mercator, miller and robinson map
		/// directly, and albers and every unlisted value become Albers.
		/// </summary>
		public static GeographicMapProjection To_GeographicMapProjection(this ST_GeoProjectionType instance )
		{
			switch ( instance )
			{
				case ST_GeoProjectionType.mercator: return GeographicMapProjection.Mercator;
				case ST_GeoProjectionType.miller: return GeographicMapProjection.Miller;
				case ST_GeoProjectionType.robinson: return GeographicMapProjection.Robinson;
				default: return GeographicMapProjection.Albers;
			}
		}

		/// <summary>
		/// Reverse of the projection mapping: Albers and every unlisted value become albers, so the
		/// four projections round-trip.
		/// </summary>
		public static ST_GeoProjectionType To_ST_GeoProjectionType(this GeographicMapProjection instance )
		{
			switch ( instance )
			{
				case GeographicMapProjection.Mercator: return ST_GeoProjectionType.mercator;
				case GeographicMapProjection.Miller: return ST_GeoProjectionType.miller;
				case GeographicMapProjection.Robinson: return ST_GeoProjectionType.robinson;
				default: return ST_GeoProjectionType.albers;
			}
		}

		#endregion //To_GeographicMapProjection

		#region To_GeographicMappingArea

		/// <summary>
		/// Maps the schema mapping level to the public area. countryRegion has no case of its own
		/// and, with any unlisted value, becomes CountryOrRegion through the default.
		/// </summary>
		public static GeographicMappingArea To_GeographicMappingArea(this ST_GeoMappingLevel instance )
		{
			switch ( instance )
			{
				case ST_GeoMappingLevel.countryRegionList: return GeographicMappingArea.MultipleCountriesOrRegions;
				case ST_GeoMappingLevel.county: return GeographicMappingArea.County;
				case ST_GeoMappingLevel.dataOnly: return GeographicMappingArea.DataOnly;
				case ST_GeoMappingLevel.postalCode: return GeographicMappingArea.PostalCode;
				case ST_GeoMappingLevel.state: return GeographicMappingArea.State;
				case ST_GeoMappingLevel.world: return GeographicMappingArea.World;
				default: return GeographicMappingArea.CountryOrRegion;
			}
		}

		/// <summary>
		/// Reverse of the area mapping: DataOnly reaches dataOnly through the default, as does any
		/// unlisted value, so the seven areas round-trip.
		/// </summary>
		public static ST_GeoMappingLevel To_ST_GeoMappingLevel(this GeographicMappingArea instance )
		{
			switch ( instance )
			{
				case GeographicMappingArea.CountryOrRegion: return ST_GeoMappingLevel.countryRegion;
				case GeographicMappingArea.County: return ST_GeoMappingLevel.county;
				case GeographicMappingArea.MultipleCountriesOrRegions: return ST_GeoMappingLevel.countryRegionList;
				case GeographicMappingArea.PostalCode: return ST_GeoMappingLevel.postalCode;
				case GeographicMappingArea.State: return ST_GeoMappingLevel.state;
				case GeographicMappingArea.World: return ST_GeoMappingLevel.world;
				default: return ST_GeoMappingLevel.dataOnly;
			}
		}

		#endregion //To_GeographicMappingArea

		#region To_GeographicMapLabels

		/// <summary>
		/// Maps the schema region label layout to public map labels: bestFitOnly and showAll map
		/// directly, and none or any unlisted value becomes None.
		/// </summary>
		public static GeographicMapLabels To_GeographicMapLabels(this ST_RegionLabelLayout instance )
		{
			switch ( instance )
			{
				case ST_RegionLabelLayout.bestFitOnly: return GeographicMapLabels.BestFit;
				case ST_RegionLabelLayout.showAll: return GeographicMapLabels.ShowAll;
				default: return GeographicMapLabels.None;
			}
		}

		/// <summary>
		/// Reverse of the label mapping: None and any unlisted value become none, so all three
		/// values round-trip.
		/// </summary>
		public static ST_RegionLabelLayout To_ST_RegionLabelLayout(this GeographicMapLabels instance )
		{
			switch ( instance )
			{
				case GeographicMapLabels.BestFit: return ST_RegionLabelLayout.bestFitOnly;
				case GeographicMapLabels.ShowAll: return ST_RegionLabelLayout.showAll;
				default: return ST_RegionLabelLayout.none;
			}
		}

		#endregion //To_GeographicMapLabels

		#endregion //Helper Methods

		#endregion //Methods
	}

	#endregion //CT_Text

}
