using System.ComponentModel; 

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Icon Set displayed by the format condition
    /// </summary>
    public enum FormatConditionIconSet
    {
        /// <summary>
        /// No Icon
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        IconSetNoIcon = -1,

        /// <summary>
        /// 3 arrow icons
        /// </summary>
        IconSet3Arrows = 1,

        /// <summary>
        /// 3 arrow icons in gray
        /// </summary>
        IconSet3ArrowsGray = 2,

        /// <summary>
        /// 3 flags
        /// </summary>
        IconSet3Flags = 3,

        /// <summary>
        /// 3 traffic lights
        /// </summary>
        IconSet3TrafficLights1 = 4,

        /// <summary>
        /// 3 traffic lights
        /// </summary>
        IconSet3TrafficLights2 = 5,

        /// <summary>
        /// 3 sign icons
        /// </summary>
        IconSet3Signs = 6,

        /// <summary>
        /// 3 Symbol icons
        /// </summary>
        IconSet3Symbols = 7,

        /// <summary>
        /// Symbols variant #2
        /// </summary>
        IconSet3Symbols2 = 8,

        /// <summary>
        /// 4 arrows icons
        /// </summary>
        IconSet4Arrows = 9,

        /// <summary>
        /// 4 arrows icons in gray
        /// </summary>
        IconSet4ArrowsGray = 10,

        /// <summary>
        /// 4 arrows icons red - black
        /// </summary>
        IconSet4RedToBlack = 11,

        /// <summary>
        /// 4 rating icons
        /// </summary>
        IconSet4Rating = 12,

        /// <summary>
        /// 4 traffic lights icons
        /// </summary>
        IconSet4TrafficLights = 13,

        /// <summary>
        /// 5 arrows
        /// </summary>
        IconSet5Arrows = 14,

        /// <summary>
        /// 5 arrows in gray
        /// </summary>
        IconSet5ArrowsGray = 15,

        /// <summary>
        /// 5 ratings
        /// </summary>
        IconSet5Rating = 16,

        /// <summary>
        /// 5 quarter icons
        /// </summary>
        IconSet5Quarters = 17,

        /// <summary>
        /// 3 stars
        /// </summary>
        IconSet3Stars = 18,

        /// <summary>
        /// 3 triangles
        /// </summary>
        IconSet3Triangles = 19,

        /// <summary>
        /// 5 boxes
        /// </summary>
        IconSet5Boxes = 20,
    }
}
