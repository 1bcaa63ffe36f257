/*
 * Chooses query collation: None, the default zero value, or NoCase.
 */
namespace Infragistics.Reveal.Core.Query
{
  public enum CollationType
  {
    None,
    NoCase
  }
}
