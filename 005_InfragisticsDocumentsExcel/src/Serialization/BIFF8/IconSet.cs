/*
 * Icon set kinds valued 0 to 16, each carrying its text name in a Description attribute; members
 * start with an underscore because C# identifiers cannot begin with a digit.
 */
using System.ComponentModel;

namespace Infragistics.Documents.Excel.Serialization.BIFF8;

internal enum IconSet
{
    [Description("3Arrows")]    _3Arrows,
    [Description("3ArrowsGray")] _3ArrowsGray,
    [Description("3Flags")] _3Flags,
    [Description("3TrafficLights1")] _3TrafficLights1,
    [Description("3TrafficLights2")] _3TrafficLights2,
    [Description("3Signs")] _3Signs,
    [Description("3Symbols")] _3Symbols,
    [Description("3Symbols2")] _3Symbols2,
    [Description("4Arrows")] _4Arrows,
    [Description("4ArrowsGray")] _4ArrowsGray,
    [Description("4RedToBlack")] _4RedToBlack,
    /// <summary>
    /// The text is 4Rating while the member is _4Ratings, so trimming the underscore from the
    /// member name gives the wrong text; read the Description.
    /// </summary>
    [Description("4Rating")] _4Ratings,
    [Description("4TrafficLights")] _4TrafficLights,
    [Description("5Arrows")] _5Arrows,
    [Description("5ArrowsGray")] _5ArrowsGray,
    /// <summary>
    /// Same mismatch as _4Ratings: the member ends in Ratings, the text in Rating.
    /// </summary>
    [Description("5Rating")] _5Ratings,
    [Description("5Quarters")] _5Quarters,
}
