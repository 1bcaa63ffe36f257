/*
 * A data source item with an id, a title and a data source.
 */
using Reveal.Sdk;

namespace Reveal.Sdk.Data
{
  public interface IDataSourceItem
  {
    string Id { get; }
    string Title { get; }
    IDataSource IDataSource { get; }
  }
}
