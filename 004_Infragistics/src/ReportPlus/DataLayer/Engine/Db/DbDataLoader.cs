/*
 * Loads rows into a dataset storage obtained from the context, reusing one row object for every
 * record. Prepare creates the storage, its single row and a stats generator, then starts loading.
 * The caller fills PreparedRow and calls AppendRow for each record, which hands the row to the
 * storage, feeds the stats when they are enabled and counts the row; Finished then ends loading.
 * Secondary loaders copy this loader's settings and are folded back in by MergeSecondaryLoaders.
 */
using Infragistics.ReportPlus.DataLayer;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Db {
	
	public class DbDataLoader : IDataLoader {
		List<TableSchemaColumn> schema;
		IDbDatasetStorage dataset;
		DataRow row;
		InMemoryStatsGenerator statsGenerator;
		bool statsEnabled;
		IDataLayerContext context;
		int rowCount;
		readonly bool toBeCached;
		readonly IDataLayerUserContext userContext;

		public DbDataLoader(IDataLayerContext ctx, bool withStats, bool toBeCached, IDataLayerUserContext userContext) {
			this.statsEnabled = withStats;
			this.toBeCached = toBeCached;
			this.context = ctx;
            this.userContext = userContext;
		}

		#region IDataLoader Members
		/// <summary>
		/// Storage comes from the context argument rather than the stored field; when no storage is
		/// returned this returns null and nothing is prepared for the other members to use.
		/// </summary>
		public IDataRow Prepare(List<TableSchemaColumn> schema, IDataLayerContext context, DataLayerErrorBlock errorHandler) {
			this.schema = schema;
			this.dataset = context.Dataset.GetNewDatasetStorage(schema, toBeCached, userContext, errorHandler);
			if (this.dataset == null)
				return null;
			this.row = (DataRow)this.dataset.CreateRow();
			this.dataset.BeginLoading(errorHandler);
			this.statsGenerator = new InMemoryStatsGenerator();
			this.statsGenerator.Prepare(schema);
			return this.row;
		}
		/// <summary>
		/// A false return from the storage keeps the row out of both the count and the stats.
		/// </summary>
		public bool AppendRow(DataLayerErrorBlock errorHandler) {
			if (!this.dataset.RowFinished(this.row, errorHandler))
				return false;
			// The generator is created in Prepare even when stats are off, but it is only fed rows
			// when they are on.
			if (this.statsEnabled)
				this.statsGenerator.AppendRow(row.dataArray);
			this.rowCount++;
			return true;
		}
		public bool Finished(bool moreRows, DataLayerErrorBlock errorHandler) {
			return dataset == null || dataset.EndLoading(errorHandler);
		}
		public void Flush() {
		}
		public int GetRowCount() {
			return rowCount;
		}
		public IDataset GetDataset() {
			return new DbDataset(dataset);
		}
		public DatasetStats GetDatasetStats() {
			if (!this.statsEnabled)
				throw new Exception("DbDataLoader not created with stats enabled");
			return this.statsGenerator != null ? this.statsGenerator.GetDatasetStats() : this.dataset.GetStats(schema);
		}
		public IDataLoader CreateSecondaryLoader() {
			return new DbDataLoader(this.context, this.statsEnabled, this.toBeCached, this.userContext);
		}
		public bool SupportsSecondaryLoaders() {
			return this.dataset.SupportsSecondaryLoaders();
		}
		public void MergeSecondaryLoaders(List<object> secondaryLoaders) {
			// Each entry must be a DbDataLoader, since the foreach cast throws otherwise; row
			// counts add up, and stats merge only when this loader has a generator.
			foreach (DbDataLoader l in secondaryLoaders) {
				this.dataset.Merge(l.dataset);
				rowCount += l.GetRowCount();
				if (this.statsGenerator != null)
					this.statsGenerator.Merge(l.statsGenerator);
			}
		}
		public IDataRow PreparedRow { get { return this.row; } }
		#endregion
	}
}
