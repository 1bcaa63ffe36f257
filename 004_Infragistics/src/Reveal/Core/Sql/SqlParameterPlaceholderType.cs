/*
 * Tells whether SQL parameters use no placeholders, positional ones, or named ones.
 */
namespace Infragistics.Reveal.Core.Sql
{
  public enum SqlParameterPlaceholderType
  {
    None,
    Positional,
    Named
  }
}
