/*
 * Minimal data source identity: an id and a title.
 */
namespace Reveal.Sdk.Data
{
  public interface IDataSource
  {
    string Id { get; }
    string Title { get; }
  }
}
