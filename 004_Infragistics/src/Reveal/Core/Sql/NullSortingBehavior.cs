/*
 * Tells how a database orders nulls when sorting; Unknown is the default value.
 */
namespace Infragistics.Reveal.Core.Sql
{
  public enum NullSortingBehavior
  {
    Unknown,
    NullIsSmallestValue
  }
}
