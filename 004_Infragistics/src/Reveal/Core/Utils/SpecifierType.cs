/*
 * An internal choice between a date specifier and a time specifier.
 */
namespace Infragistics.Reveal.Core.Utils
{
  internal enum SpecifierType { Date, Time }
}
