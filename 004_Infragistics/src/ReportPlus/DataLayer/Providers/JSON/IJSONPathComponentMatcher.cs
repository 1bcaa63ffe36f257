/*
 * Declares one operation that takes a container object and returns a matched object.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
  public interface IJSONPathComponentMatcher
  {
    object Match(object container);
  }
}
