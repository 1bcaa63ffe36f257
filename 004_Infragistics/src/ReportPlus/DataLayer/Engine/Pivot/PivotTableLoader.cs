/*
 * Data loader that hands each loaded row to a PivotTableBuilder instead of building a dataset.
 * Prepare creates a single PivotDataRow that the caller fills and AppendRow passes on, so Prepare
 * must run first, and the same row object goes to the builder for every row. It reports the
 * appended row count but no dataset, stats or secondary loaders.
 */
using Infragistics.ReportPlus.DashboardModel;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
	public class PivotTableLoader : IDataLoader
	{
		private SummarizationSpec summarization;
		private PivotDataRow row;
		private PivotTableBuilder builder;
		private int rowCount;

		public PivotTableLoader(PivotTableBuilder pivotBuilder, SummarizationSpec spec)
		{
			this.summarization = spec;
			this.builder = pivotBuilder;
		}

		public IDataRow Prepare(List<TableSchemaColumn> schema, IDataLayerContext context, DataLayerErrorBlock errorHandler)
		{
			this.row = new PivotDataRow(schema);
			return this.PreparedRow;
		}

		public bool AppendRow(DataLayerErrorBlock errorHandler)
		{
			this.builder.AddRow(this.row);
			this.rowCount++;
			return true;
		}

		public bool Finished(bool moreRows, DataLayerErrorBlock errorHandler)
		{
			return true;
		}

		public void Flush()
		{
		}

		public int GetRowCount()
		{
			return this.rowCount;
		}

		public IDataset GetDataset()
		{
			return null;
		}

		public DatasetStats GetDatasetStats()
		{
			return null;
		}

		public IDataLoader CreateSecondaryLoader()
		{
			return null;
		}

		public bool SupportsSecondaryLoaders()
		{
			return false;
		}

		public void MergeSecondaryLoaders(List<object> secondaryLoaders)
		{
		}

		public IDataRow PreparedRow
		{
			get
			{
				return this.row;
			}
		}
	}
}
