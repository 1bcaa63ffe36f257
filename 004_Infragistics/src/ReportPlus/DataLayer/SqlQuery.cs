namespace Infragistics.ReportPlus.DataLayer;

using Engine;
using System.Collections.Generic;

/// <summary>
/// Simple query wrapper around a SQL string
/// </summary>
/// <param name="sql">generated sql string</param>
public class SqlQuery(string sql, List<DatasetField> fields) : IQuery
{
	/// <summary>
	/// The SQL text and its result fields are kept as given and cannot be changed after
	/// construction.
	/// </summary>
	public string Query { get; private set; } = sql;
	
	public List<DatasetField> ResultFields { get; private set; } = fields;
}
