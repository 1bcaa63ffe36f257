/*
 * Holds the grouping, vary-colors, line-series, data-label and drop-line children of a line chart,
 * and writes them in a fixed order: grouping, varyColors, every ser, dLbls, dropLines. SetProperty
 * fills it while reading. HasProperty lets a caller check whether an element id belongs to this
 * group before delegating to it.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	internal class EG_LineChartShared
	{
		public EG_LineChartShared()
		{
			// Ser is created here and has a private setter, so it is never null and Save can
			// iterate it without a check.
			this.Ser = new List<CT_LineSer>();
		}

		public CT_Grouping Grouping { get; set; }

		public CT_Boolean VaryColors { get; set; }

		public List<CT_LineSer> Ser { get; private set; }

		public CT_DLbls DLbls { get; set; }

		public CT_ChartLines DropLines { get; set; }

		public void Save(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null)
		{
			//Optional for Line Charts
			if (this.Grouping != null)
				DMLChartExtensions.Save(this.Grouping, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/grouping");

			//Optional for Line Charts
			if (this.VaryColors != null)
				this.VaryColors.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/varyColors", "c");

			// Series are written in the order they were added. An empty list writes no ser
			// elements.
			foreach (var item in this.Ser)
				DMLChartExtensions.Save(item, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");

			//Optional for Line Charts
			if (this.DLbls != null)
				DMLChartExtensions.Save(this.DLbls, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			//Optional for Line Charts
			if (this.DropLines != null)
				DMLChartExtensions.Save(this.DropLines, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dropLines");
		}

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.DmlChartGrouping:
					this.Grouping = value as CT_Grouping;
					break;
				case ElementPropertyIds.DmlChartVaryColors:
					this.VaryColors = value as CT_Boolean;
					break;
				case ElementPropertyIds.DmlChartLineSeries:
					// Series accumulate, with each call appending one, while every other id
					// replaces its single value. A value that is not a CT_LineSer adds a null
					// entry.
					this.Ser.Add(value as CT_LineSer);
					break;
				case ElementPropertyIds.DmlChartdLbls:
					this.DLbls = value as CT_DLbls;
					break;
				case ElementPropertyIds.DmlChartDropLines:
					this.DropLines = value as CT_ChartLines;
					break;
			}
		}

		public bool HasProperty(ElementPropertyIds propId)
		{
			// Lists exactly the ids SetProperty handles, so the two switches must be kept in step
			// when an id is added.
			switch (propId)
			{
				case ElementPropertyIds.DmlChartGrouping:
				case ElementPropertyIds.DmlChartVaryColors:
				case ElementPropertyIds.DmlChartLineSeries:
				case ElementPropertyIds.DmlChartdLbls:
				case ElementPropertyIds.DmlChartDropLines:
					return true;
				default:
					return false;
			}
		}
	}
}
