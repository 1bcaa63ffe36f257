namespace Infragistics.ReportPlus.DataLayer;

using Engine;
using System.Collections.Generic;

/// <summary>
/// A simple adapter class implementing the <see cref="IDataLoader" /> interface. Adapters are expected to extend this class and only override methods than they need for their operation.
/// </summary>
public class DataLoaderAdapterBase : IDataLoader
{
	/// <summary>
	/// Return the prepared row currently being worked on
	/// </summary>
	public virtual IDataRow PreparedRow
	{
		get
		{
			// Every member returns a neutral default so subclasses override only what they use.
			return null;
		}
	}

	/// <summary>
	/// Called to prepare a new row for working on with the provided schema of columns this new row will have.
	/// </summary>
	/// <param name="schema">Column schema for this row</param>
	/// <param name="context">Current request context that can be used to load more values needed by the adapter.</param>
	/// <param name="errorHandler">Errors that occur during the row preparation can be communicated by calling this block.</param>
	/// <returns>An <see cref="IDataRow" /> instance, presumably wrapping a native row, the adapter will use internally or null if no preparation needed at this point.</returns>
	public virtual IDataRow Prepare(List<TableSchemaColumn> schema, IDataLayerContext context, DataLayerErrorBlock errorHandler)
	{
		// Null means no row preparation is needed.
		return null;
	}

    /// <summary>
    /// Called to flush the currently prepared row to the loader.
    /// </summary>
    /// <param name="errorHandler">Errors that occur during row append can be communicated by calling this block.</param>
    /// <returns>True if appending the row succeeded without any errors</returns>
    public virtual bool AppendRow(DataLayerErrorBlock errorHandler)
	{
		// The default reports failure, so an adapter that takes rows must override this.
		return false;
    }

    /// <summary>
    /// Called to communicate back that the reading has been done and the loader should finish it's operation.
    /// </summary>
    /// <param name="moreRows">A flag indicating that the load operation has been stopped before it was complete by some limit put on the number of rows to read. The source can potentially have more rows available.</param>
    /// <param name="errorHandler">Errors that occur during finalization can be communicated by calling this block.</param>
    /// <returns>True if no error occurred and the operation was completed succesfully.</returns>
    public virtual bool Finished(bool moreRows, DataLayerErrorBlock errorHandler)
	{
		// The default reports failure, so an adapter must override this to signal success.
		return false;
    }

    /// <summary>
    /// Called in the case when the reading failed for some reason and the loader should stop working and cleanup any native resources it might have.
    /// </summary>
    public virtual void Flush()
	{
    }

    /// <summary>
    /// Called to get the number of rows that this loader has created.
    /// </summary>
    /// <returns>The number of rows in the resulting dataset, -1 if the loader had some serious failure and couldn't determine it.</returns>
    public virtual int GetRowCount()
	{
		// -1 is the failure value, meaning the row count could not be determined.
		return -1;
    }

    /// <summary>
    /// Called to create an actual <see cref="IDataset" /> object by the loader if this is necessary. Datasources that don't require special preprocessing of the extracted data can simply use a standard <see cref="LoadedDataSource" /> as their loader output.
    /// </summary>
    /// <returns>An <see cref="IDataset" />, the loader created or null if the loader will be consumed directly by the recipient.</returns>
    public virtual IDataset GetDataset()
	{
		// Null means the loader itself is consumed directly by the recipient.
		return null;
    }

    /// <summary>
    /// Called to get access to the Dataset statistic produced by the loader or null if no statistic was requested.
    /// </summary>
    /// <returns>A <see cref="DatasetStats" /> instance with the requested column stats</returns>
    public virtual DatasetStats GetDatasetStats()
	{
		// Null means no statistics were requested.
		return null;
    }

    /// <summary>
    /// Called to check if this Loader wants to create secondary loaders that they can use to distribute the workload between threads.
    /// </summary>
    /// <returns>A flag indicating if the loader wants to create secondary loaders.</returns>
    public virtual bool SupportsSecondaryLoaders()
	{
		// Secondary loaders are off by default, so CreateSecondaryLoader and MergeSecondaryLoaders
		// are not expected to run.
		return false;
    }

    /// <summary>
    /// Called to allow the loader to create an object that will be passed to the <see cref="MergeSecondaryLoaders" /> call.
    /// </summary>
    /// <returns>An adapter-defined loader object containing temporary results that is passed to <see cref="MergeSecondaryLoaders" />.</returns>
    public virtual IDataLoader CreateSecondaryLoader()
	{
		// Returns null, consistent with SupportsSecondaryLoaders being false.
		return null;
    }

    /// <summary>
    /// Called after parallel loaders finish loading their parts to merge any subresults they had into the main loader.
    /// </summary>
    /// <param name="secondaryLoaders">List of the same objects returned by the loader's <see cref="CreateSecondaryLoader" /> method, one for each finished thread.</param>
    public virtual void MergeSecondaryLoaders(List<object> secondaryLoaders)
	{
    }
}
