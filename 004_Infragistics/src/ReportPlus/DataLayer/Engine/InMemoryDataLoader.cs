/*
 * Keeps the rows of a dataset in a list while gathering per-column statistics. Prepare must come
 * first: it creates the DataRow the caller fills, along with the stats arrays. Each AppendRow then
 * stores the row's DataArray and feeds it to InMemoryStatsGenerator, which tracks date ranges,
 * numeric ranges and distinct counts capped at DistinctValuesThreshold. GetDataset and
 * GetDatasetStats read the collected state. A hard and a soft row limit decide when appends fail
 * or are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine {

	public class InMemoryDataLoader : IDataLoader {

		/// <summary>
		/// Distinct-value cap: above 20, numeric columns stop being category columns and string
		/// columns are ignored.
		/// </summary>
		public const int DistinctValuesThreshold = 20;

		private List<Object> data;
		private List<TableSchemaColumn> schema;
		private DataRow row;
		/// <summary>
		/// Hard limit, where 0 disables it; reaching it makes AppendRow report an error.
		/// </summary>
		private readonly int maxRows;
		/// <summary>
		/// Soft limit, where 0 disables it; reaching it drops further rows without error and sets
		/// SoftMaxRowsExceeded.
		/// </summary>
		private readonly int softMaxRows;
		private InMemoryStatsGenerator statsGenerator;

		public bool SoftMaxRowsExceeded { get; private set; }

		public InMemoryDataLoader() : this(0, 0) { }

		public InMemoryDataLoader(int rowLimit, int softMaxRows) {
			this.maxRows = rowLimit;
			this.softMaxRows = softMaxRows;
			statsGenerator = new InMemoryStatsGenerator();
		}

		/// <summary>
		/// Replaces the data list and the row on each call, so earlier rows are discarded; the
		/// returned row is the one AppendRow reads.
		/// </summary>
		public IDataRow Prepare(List<TableSchemaColumn> schema, IDataLayerContext context, DataLayerErrorBlock errorHandler) {
			this.schema = schema;
			data = new List<object>();
			row = new DataRow(schema);
			statsGenerator.Prepare(schema);
			return row;
		}

		public bool AppendRow(DataLayerErrorBlock errorHandler) {
			// Checked before the soft limit, so when both limits are equal the hard one wins. With
			// maxRows 100, the 101st call fails and 100 rows stay stored.
			if (maxRows > 0 && data.Count == maxRows) {
				errorHandler(new ReportPlusError("Maximum number of in-memory data has been reached."));
				return false;
			}

			// With softMaxRows 1000, the 1001st and later calls return true but store nothing and
			// skip stats, so GetRowCount stays at 1000.
			if (softMaxRows > 0 && data.Count == softMaxRows) {
				SoftMaxRowsExceeded = true;
				return true;
			}

			var arr = row.DataArray;

			statsGenerator.AppendRow(arr);

			data.Add(arr);
			return true;
		}

		public int GetRowCount() {
			return data.Count;
		}

		/// <summary>
		/// Rows are kept in memory as they arrive, so finishing and flushing have no work to do.
		/// </summary>
		public bool Finished(bool moreRows, DataLayerErrorBlock errorHandler) {
			return true;
		}

		public void Flush() { }

		/// <summary>
		/// Returns the first column of the first row, or null when there are no rows or no columns.
		/// </summary>
		public object GetScalar() {
			if (data.Count == 0) {
				return null;
			}

			var row = (object[])data[0];

			return row.Length == 0 ? null : row[0];
		}

		/// <summary>
		/// Builds a new dataset over the same row list on each call.
		/// </summary>
		public IDataset GetDataset() {
			return new InMemoryDataset(schema, data);
		}

		public DatasetStats GetDatasetStats() {
			return statsGenerator.GetDatasetStats();
		}

		public IDataLoader CreateSecondaryLoader() {
			throw new NotSupportedException();
		}

		public void MergeSecondaryLoaders(List<object> secondaryLoaders) {
			throw new NotSupportedException();
		}

		public bool SupportsSecondaryLoaders() {
			return false;
		}


		public IDataRow PreparedRow => row;

		/// <summary>
		/// Returns one column of the whole dataset as boxed doubles, taken from a freshly built
		/// dataset's column values.
		/// </summary>
		internal List<object> GetAllValues(int colIndex) {
			double[] rawData;
			rawData = ((InMemoryDataset)GetDataset()).GetTabularData(Int32.MaxValue).GetDataColumn(colIndex).values;
			var values = new List<Object>();
			for (int i = 0; i < rawData.Length; i++) {
				values.Add(rawData[i]);
			}
			return values;
		}
	}

	/// <summary>
	/// Per-column statistics for a stream of rows. Prepare sets up one stats object and one
	/// distinct-value set per schema column; AppendRow and Merge update them, and GetDatasetStats
	/// exposes them.
	/// </summary>
	internal class InMemoryStatsGenerator {
		private BaseColumnStats[] stats;
		private HashSet<Object>[] distinctValues;
		private TableSchemaColumn[] schema;
		private List<TableSchemaColumn> schemaList;
		private int fieldCount;
		private int rowCount;
		/// <summary>
		/// Column types cached so AddStats can switch on them without going through the schema.
		/// </summary>
		private DashboardDataType[] columnType;

		internal InMemoryStatsGenerator() {
		}

		internal void Prepare(List<TableSchemaColumn> schemaList) {
			this.schemaList = schemaList;
			fieldCount = schemaList.Count;
			schema = new TableSchemaColumn[fieldCount];
			distinctValues = new HashSet<Object>[fieldCount];
			stats = new BaseColumnStats[fieldCount];
			columnType = new DashboardDataType[fieldCount];
			for (int i = 0; i < fieldCount; i++) {
				TableSchemaColumn column = schemaList[i];
				schema[i] = column;
				BaseColumnStats stat;
				DashboardDataType type = column.Type;
				columnType[i] = type;
				switch (type) {
					case DashboardDataType.Date:
					case DashboardDataType.DateTime:
					case DashboardDataType.Time:
						stat = new ColumnDateStats();
						break;
					case DashboardDataType.Number:
						// Numeric columns start as category columns and lose that flag once their
						// distinct values pass the threshold.
						stat = new ColumnNumericStats { isCategoryColumn = true };
						break;
					case DashboardDataType.String:
					default:
						// Any type not listed is treated as a string column.
						stat = new ColumnStringStats();
						break;
				}
				stat.column = column;
				stats[i] = stat;
				distinctValues[i] = new HashSet<Object>();
			}
			rowCount = 0;
		}

		/// <summary>
		/// Reads the first fieldCount entries of dataArray, one per schema column, and counts the
		/// row even when values are skipped.
		/// </summary>
		internal void AppendRow(object[] dataArray) {
			for (int col = 0; col < fieldCount; col++) {
				Object value = dataArray[col];
				AddStats(stats[col], col, value);
			}
			rowCount++;
		}

		internal DatasetStats GetDatasetStats() {
			// The list holds the same stats objects, so appends made later change what the
			// returned stats show.
			return new DatasetStats(schemaList) { ColumnStats = new List<Object>(stats), RowCount = rowCount, ColumnCount = fieldCount };
		}

		/// <summary>
		/// Folds another generator over the same schema into this one. A column ignored on either
		/// side stays ignored, and numeric ranges take the min and max. Distinct sets are unioned
		/// and recounted: 12 and 10 values sharing 3 give 19, which stays under the threshold. Date
		/// ranges are widened, and an empty side takes the other's range.
		/// </summary>
		internal void Merge(InMemoryStatsGenerator other) {
			for (int i = 0; i < fieldCount; i++) {
				BaseColumnStats currentStats = stats[i];
				if (!currentStats.isIgnored) {
					BaseColumnStats otherStats = other.stats[i];
					if (otherStats.isIgnored) {
						currentStats.isIgnored = true;
					} else if (currentStats is ColumnNumericStats) {
						ColumnNumericStats current = (ColumnNumericStats)currentStats;
						ColumnNumericStats otherNumericStats = (ColumnNumericStats)otherStats;
						current.minValue = Math.Min(current.minValue, otherNumericStats.minValue);
						current.maxValue = Math.Max(current.maxValue, otherNumericStats.maxValue);
						if (current.isCategoryColumn) {
							if (!otherNumericStats.isCategoryColumn) {
								current.isCategoryColumn = false;
							} else {
								distinctValues[i].UnionWith(other.distinctValues[i]);
								current.distinctValuesCount = distinctValues[i].Count;
								if (current.distinctValuesCount > InMemoryDataLoader.DistinctValuesThreshold) {
									current.isCategoryColumn = false;
								}
							}
						}
					} else if (currentStats is ColumnStringStats) {
						ColumnStringStats current = (ColumnStringStats)currentStats;
						ColumnStringStats otherStringStats = (ColumnStringStats)otherStats;
						distinctValues[i].UnionWith(other.distinctValues[i]);
						current.distinctValuesCount = distinctValues[i].Count;
						if (current.distinctValuesCount > InMemoryDataLoader.DistinctValuesThreshold) {
							current.isIgnored = true;
						}
					} else if (currentStats is ColumnDateStats) {
						ColumnDateStats current = (ColumnDateStats)currentStats;
						ColumnDateStats otherDateStats = (ColumnDateStats)otherStats;
						if (current.isEmpty) {
							if (!otherDateStats.isEmpty) {
								current.isEmpty = false;
								current.minDate = otherDateStats.minDate;
								current.maxDate = otherDateStats.maxDate;
							}
						} else if (!otherDateStats.isEmpty) {
							current.minDate = (current.minDate < otherDateStats.minDate) ? current.minDate : otherDateStats.minDate;
							current.maxDate = (current.maxDate > otherDateStats.maxDate) ? current.maxDate : otherDateStats.maxDate;
						}
					}
				}
			}
		}

		/// <summary>
		/// Values whose runtime type does not match the column type, such as null, leave the stats
		/// unchanged.
		/// </summary>
		private void AddStats(BaseColumnStats stats, int columnIndex, Object value) {
			if (stats.isIgnored) {
				return;
			}
			switch (columnType[columnIndex]) {
				case DashboardDataType.Date:
				case DashboardDataType.DateTime:
				case DashboardDataType.Time:
					if (value is DateTime) {
						((ColumnDateStats)stats).AddValue((DateTime)value);
					}
					break;
				case DashboardDataType.Number:
					if (value is Double) {
						ColumnNumericStats nStats = (ColumnNumericStats)stats;
						double v = (double)value;
						nStats.AddValue(v);
						// Once the flag is cleared the set stops growing, so distinctValuesCount
						// stays at 21 for such columns.
						if (nStats.isCategoryColumn) {
							HashSet<Object> set = distinctValues[columnIndex];
							set.Add(value);
							int distinctCount = set.Count;
							nStats.distinctValuesCount = distinctCount;
							if (distinctCount > InMemoryDataLoader.DistinctValuesThreshold) {
								nStats.isCategoryColumn = false;
							}
						}
					}
					break;
				case DashboardDataType.String:
				default:
					// The set grows to at most 21 entries; the 21st distinct string marks the
					// column ignored, and later calls return early at the top.
					if (value is String) {
						HashSet<Object> set = distinctValues[columnIndex];
						if (set.Count <= InMemoryDataLoader.DistinctValuesThreshold) { // will not calculate if there is already more than 20 distinct values
							set.Add(value);
							if (set.Count > InMemoryDataLoader.DistinctValuesThreshold) { // if after adding, there are more than 20, this column is ignored
								stats.isIgnored = true;
							}
						}
						((ColumnStringStats)stats).distinctValuesCount = set.Count;
					}
					break;
			}
		}
	}
}
