/*
 * Exposes per-request attributes, here just the user's time zone as a string.
 */
namespace Infragistics.Reveal.Core
{
  public interface IRequestAttributes
  {
    string UserTimeZone { get; }
  }
}
