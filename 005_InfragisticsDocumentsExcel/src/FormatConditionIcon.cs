namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Icons that can be used for a format condition icon.
    /// </summary>
    public enum FormatConditionIcon
    {
        /// <summary>
        /// Green up-arrow icon
        /// </summary>
        GreenUpArrow = 0x1,

        /// <summary>
        /// Yellow side-arrow icon
        /// </summary>
        YellowSideArrow = 0x2,

        /// <summary>
        /// Red down-arrow icon
        /// </summary>
        RedDownArrow = 0x3,

        /// <summary>
        /// Gray up-arrow icon
        /// </summary>
        GrayUpArrow = 0x4,

        /// <summary>
        /// Gray side-arrow icon
        /// </summary>
        GraySideArrow = 0x5,

        /// <summary>
        /// Gray down-arrow icon
        /// </summary>
        GrayDownArrow = 0x6,

        /// <summary>
        /// Green flag icon
        /// </summary>
        GreenFlag = 0x7,

        /// <summary>
        /// Yellow flag icon
        /// </summary>
        YellowFlag = 0x8,

        /// <summary>
        /// Red flag icon
        /// </summary>
        RedFlag = 0x9,

        /// <summary>
        /// Green circle icon
        /// </summary>
        GreenCircle = 0xa,

        /// <summary>
        /// Yellow circle icon
        /// </summary>
        YellowCircle = 0xb,

        /// <summary>
        /// Red circle with border icon
        /// </summary>
        RedCircleWithBorder = 0xc,

        /// <summary>
        /// Black circle with border icon
        /// </summary>
        BlackCircleWithBorder = 0xd,

        /// <summary>
        /// Green traffic light icon
        /// </summary>
        GreenTrafficLight = 0xe,

        /// <summary>
        /// Yellow traffic light icon
        /// </summary>
        YellowTrafficLight = 0xF,

        /// <summary>
        /// Red traffic light icon
        /// </summary>
        RedTrafficLight = 0x10,

        /// <summary>
        /// Yellow triangle icon
        /// </summary>
        YellowTriangle = 0x11,

        /// <summary>
        /// Red diamond icon
        /// </summary>
        RedDiamond = 0x12,

        /// <summary>
        /// Green check symbol icon
        /// </summary>
        GreenCheckSymbol = 0x13,

        /// <summary>
        /// Yellow exclamation symbol icon
        /// </summary>
        YellowExclamationSymbol = 0x14,

        /// <summary>
        /// Red cross symbol icon
        /// </summary>
        RedCrossSymbol = 0x15,

        /// <summary>
        /// Green check icon
        /// </summary>
        GreenCheck = 0x16,

        /// <summary>
        /// Yellow exclamation icon
        /// </summary>
        YellowExclamation = 0x17,

        /// <summary>
        /// Red cross icon
        /// </summary>
        RedCross = 0x18,

        /// <summary>
        /// Yellow up-incline arrow icon
        /// </summary>
        YellowUpInclineArrow = 0x19,

        /// <summary>
        /// Yellow down-incline arrow icon
        /// </summary>
        YellowDownInclineArrow = 0x1a,

        /// <summary>
        /// Gray up-incline arrow icon
        /// </summary>
        GrayUpInclineArrow = 0x1b,

        /// <summary>
        /// Gray down-incline arrow icon
        /// </summary>
        GrayDownInclineArrow = 0x1c,

        /// <summary>
        /// Red circle icon
        /// </summary>
        RedCircle = 0x1d,

        /// <summary>
        /// Pink circle icon
        /// </summary>
        PinkCircle = 0x1e,

        /// <summary>
        /// Gray circle icon
        /// </summary>
        GrayCircle = 0x1f,

        /// <summary>
        /// Black circle icon
        /// </summary>
        BlackCircle = 0x20,

        /// <summary>
        /// Circle with 1 white quarter icon
        /// </summary>
        CircleWithOneWhiteQuarter = 0x21,

        /// <summary>
        /// Circle with 2 white quarters icon
        /// </summary>
        CircleWithTwoWhiteQuarters = 0x22,

        /// <summary>
        /// Circle with 3 white quarters
        /// </summary>
        CircleWithThreeWhiteQuarters = 0x23,

        /// <summary>
        /// White circle with all white quarters
        /// </summary>
        WhiteCircleAllWhiteQuarters = 0x24,

        /// <summary>
        /// Zero Bars icon
        /// </summary>
        ZeroBars = 0x25,

        /// <summary>
        /// One Bar icon
        /// </summary>
        OneBar = 0x26,

        /// <summary>
        /// Two Bars icon
        /// </summary>
        TwoBars = 0x27,

        /// <summary>
        /// Three Bars icon
        /// </summary>
        ThreeBars = 0x28,

        /// <summary>
        /// Four Bars icon
        /// </summary>
        FourBars = 0x29,

        /// <summary>
        /// Gold star icon
        /// </summary>
        GoldStar = 0x2a,

        /// <summary>
        /// Half gold star icon
        /// </summary>
        HalfGoldStar = 0x2b,

        /// <summary>
        /// Silver star icon
        /// </summary>
        SilverStar = 0x2c,

        /// <summary>
        /// Green up triangle icon
        /// </summary>
        GreenUpTriangle = 0x2d,

        /// <summary>
        /// Yellow dash icon
        /// </summary>
        YellowDash = 0x2e,

        /// <summary>
        /// Red down triangle icon
        /// </summary>
        RedDownTriangle = 0x2f,

        /// <summary>
        /// Four filled boxes icon
        /// </summary>
        FourFilledBoxes = 0x30,

        /// <summary>
        /// Three filled boxes icon
        /// </summary>
        ThreeFilledBoxes = 0x31,

        /// <summary>
        /// Two filled boxes icon
        /// </summary>
        TwoFilledBoxes = 0x32,

        /// <summary>
        /// One filled box icon
        /// </summary>
        OneFilledBox = 0x33,

        /// <summary>
        /// Zero filled box icon
        /// </summary>
        ZeroFilledBoxes = 0x34,

        /// <summary>
        /// Icon indicating clear cell icon variant of format condition
        /// </summary>
        NoCellIcon = -1,
    }
}
