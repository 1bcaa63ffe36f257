// DrawingML, VML and shared Office Open XML simple types. Member names are the schema's literals
// (values are read and written by name); a leading underscore stands for a literal that is a C#
// keyword or starts with a digit.
namespace Infragistics.Documents.OfficeOpenXml.Core
{
    /// <summary>
    /// Shares its first ordinals with ST_BlackWhiteMode (color/clr is 0, auto is 1) but not later
    /// ones: ordinal 5 is grayOutline here and grayWhite there. Converting between the two by cast
    /// therefore gives the wrong mode, and this enum has twelve members to that one's eleven.
    /// </summary>
    internal enum ST_BWMode { color, auto, grayScale, lightGrayscale, inverseGray, grayOutline, highContrast, black, white, hide, undrawn, blackTextAndLines }

    internal enum ST_BlackWhiteMode { clr, auto, gray, ltGray, invGray, grayWhite, blackGray, blackWhite, black, white, hidden }

    /// <summary>
    /// default(ST_BlipCompression) is email, the first member, so an unset field reads as email
    /// rather than none.
    /// </summary>
    internal enum ST_BlipCompression { email, screen, print, hqprint, none }

    internal enum ST_CompoundLine { sng, dbl, thickThin, thinThick, tri }

    /// <summary>
    /// strict is ordinal 0, so an unset ST_ConformanceClass is strict, and
    /// OfficeDocumentDocPropsVTypes.GetNamespaceUri then returns the purl.oclc.org URI.
    /// </summary>
    internal enum ST_ConformanceClass { strict, transitional }

    /// <summary>
    /// none is ordinal 0 and so the default connection type.
    /// </summary>
    internal enum ST_ConnectType { none, rect, segments, custom }

    /// <summary>
    /// none is the default; straight is 1, elbow 2, curved 3.
    /// </summary>
    internal enum ST_ConnectorType { none, straight, elbow, curved }

    internal enum ST_Ext { view, edit, backwardCompatible }

    // linearsigma is written as "linear sigma" (see XmlNamespaceDefinitionBase.GetEnumAttributeString).
    internal enum ST_FillMethod { none, linear, sigma, any, linearsigma }

    /// <summary>
    /// solid is the default fill type.
    /// </summary>
    internal enum ST_FillType { solid, gradient, gradientRadial, tile, pattern, frame, gradientCenter, gradientUnscaled, background }

    internal enum ST_FontCollectionIndex { major, _minor, none }

    internal enum ST_HrAlign { left, right, center }

    internal enum ST_ImageAspect { ignore, atMost, atLeast }

    internal enum ST_InsetMode { auto, custom }

    /// <summary>
    /// The default is rnd, round caps; flat is the last member, not zero.
    /// </summary>
    internal enum ST_LineCap { rnd, sq, flat }

    /// <summary>
    /// ST_LineEndLength and ST_LineEndWidth have identical literals but are distinct types, so a
    /// length cannot be passed where a width is expected without a cast.
    /// </summary>
    internal enum ST_LineEndLength { sm, med, lg }

    /// <summary>
    /// none is the default, so a line end with no type set has no arrowhead.
    /// </summary>
    internal enum ST_LineEndType { none, triangle, stealth, diamond, oval, arrow }

    internal enum ST_LineEndWidth { sm, med, lg }

    /// <summary>
    /// none is the default; norm is 1.
    /// </summary>
    internal enum ST_PathFillMode { none, norm, lighten, lightenLess, darken, darkenLess }

    /// <summary>
    /// _in stands for the literal in, a C# keyword; ctr is the default.
    /// </summary>
    internal enum ST_PenAlignment { ctr, _in }

    /// <summary>
    /// Both spellings of gray and grey, and the short and long prefixes (dk and dark, lt and light,
    /// med and medium), are separate members that compare unequal. Code matching a colour by value
    /// must test each spelling.
    /// </summary>
    internal enum ST_PresetColorVal
    {
        aliceBlue, antiqueWhite, aqua, aquamarine, azure, beige, bisque, black, blanchedAlmond, blue, blueViolet, brown, burlyWood,
        cadetBlue, chartreuse, chocolate, coral, cornflowerBlue, cornsilk, crimson, cyan,
        darkBlue, darkCyan, darkGoldenrod, darkGray, darkGrey, darkGreen, darkKhaki, darkMagenta, darkOliveGreen, darkOrange, darkOrchid,
        darkRed, darkSalmon, darkSeaGreen, darkSlateBlue, darkSlateGray, darkSlateGrey, darkTurquoise, darkViolet,
        dkBlue, dkCyan, dkGoldenrod, dkGray, dkGrey, dkGreen, dkKhaki, dkMagenta, dkOliveGreen, dkOrange, dkOrchid,
        dkRed, dkSalmon, dkSeaGreen, dkSlateBlue, dkSlateGray, dkSlateGrey, dkTurquoise, dkViolet,
        deepPink, deepSkyBlue, dimGray, dimGrey, dodgerBlue, firebrick, floralWhite, forestGreen, fuchsia, gainsboro, ghostWhite, gold,
        goldenrod, gray, grey, green, greenYellow, honeydew, hotPink, indianRed, indigo, ivory, khaki, lavender, lavenderBlush, lawnGreen,
        lemonChiffon, lightBlue, lightCoral, lightCyan, lightGoldenrodYellow, lightGray, lightGrey, lightGreen, lightPink, lightSalmon,
        lightSeaGreen, lightSkyBlue, lightSlateGray, lightSlateGrey, lightSteelBlue, lightYellow,
        ltBlue, ltCoral, ltCyan, ltGoldenrodYellow, ltGray, ltGrey, ltGreen, ltPink, ltSalmon,
        ltSeaGreen, ltSkyBlue, ltSlateGray, ltSlateGrey, ltSteelBlue, ltYellow,
        lime, limeGreen, linen, magenta, maroon,
        medAquamarine, medBlue, medOrchid, medPurple, medSeaGreen, medSlateBlue, medSpringGreen, medTurquoise, medVioletRed,
        mediumAquamarine, mediumBlue, mediumOrchid, mediumPurple, mediumSeaGreen, mediumSlateBlue, mediumSpringGreen, mediumTurquoise, mediumVioletRed,
        midnightBlue, mintCream, mistyRose, moccasin, navajoWhite, navy, oldLace, olive, oliveDrab, orange, orangeRed, orchid,
        paleGoldenrod, paleGreen, paleTurquoise, paleVioletRed, papayaWhip, peachPuff, peru, pink, plum, powderBlue, purple, red,
        rosyBrown, royalBlue, saddleBrown, salmon, sandyBrown, seaGreen, seaShell, sienna, silver, skyBlue, slateBlue, slateGray,
        slateGrey, snow, springGreen, steelBlue, tan, teal, thistle, tomato, turquoise, violet, wheat, white, whiteSmoke, yellow, yellowGreen
    }

    /// <summary>
    /// solid is the default dash style.
    /// </summary>
    internal enum ST_PresetLineDashVal { solid, dot, dash, lgDash, dashDot, lgDashDot, lgDashDotDot, sysDash, sysDot, sysDashDot, sysDashDotDot }

    /// <summary>
    /// tl is the default; ctr is ordinal 4, the middle of the nine.
    /// </summary>
    internal enum ST_RectAlignment { tl, t, tr, l, ctr, r, bl, b, br }

    /// <summary>
    /// bg1/tx1 and lt1/dk1 are separate members with separate ordinals; phClr is the
    /// placeholder-colour literal.
    /// </summary>
    internal enum ST_SchemeColorVal { bg1, tx1, bg2, tx2, accent1, accent2, accent3, accent4, accent5, accent6, hlink, folHlink, phClr, dk1, lt1, dk2, lt2 }

    /// <summary>
    /// _double stands for double; single, ordinal 0, is the default.
    /// </summary>
    internal enum ST_ShadowType { single, _double, emboss, perspective, shaperelative, drawingrelative, ellipsoid }

    /// <summary>
    /// Numeric values follow declaration order: line is 0 and rect is 4. Inserting a member shifts
    /// every later ordinal, which matters wherever a value is kept as a number rather than by name.
    /// </summary>
    internal enum ST_ShapeType
    {
        line, lineInv, triangle, rtTriangle, rect, diamond, parallelogram, trapezoid, nonIsoscelesTrapezoid, pentagon, hexagon, heptagon,
        octagon, decagon, dodecagon, star4, star5, star6, star7, star8, star10, star12, star16, star24, star32, roundRect, round1Rect,
        round2SameRect, round2DiagRect, snipRoundRect, snip1Rect, snip2SameRect, snip2DiagRect, plaque, ellipse, teardrop, homePlate,
        chevron, pieWedge, pie, blockArc, donut, noSmoking, rightArrow, leftArrow, upArrow, downArrow, stripedRightArrow,
        notchedRightArrow, bentUpArrow, leftRightArrow, upDownArrow, leftUpArrow, leftRightUpArrow, quadArrow, leftArrowCallout,
        rightArrowCallout, upArrowCallout, downArrowCallout, leftRightArrowCallout, upDownArrowCallout, quadArrowCallout, bentArrow,
        uturnArrow, circularArrow, leftCircularArrow, leftRightCircularArrow, curvedRightArrow, curvedLeftArrow, curvedUpArrow,
        curvedDownArrow, swooshArrow, cube, can, lightningBolt, heart, sun, moon, smileyFace, irregularSeal1, irregularSeal2,
        foldedCorner, bevel, frame, halfFrame, corner, diagStripe, chord, arc, leftBracket, rightBracket, leftBrace, rightBrace,
        bracketPair, bracePair, straightConnector1, bentConnector2, bentConnector3, bentConnector4, bentConnector5, curvedConnector2,
        curvedConnector3, curvedConnector4, curvedConnector5, callout1, callout2, callout3, accentCallout1, accentCallout2,
        accentCallout3, borderCallout1, borderCallout2, borderCallout3, accentBorderCallout1, accentBorderCallout2,
        accentBorderCallout3, wedgeRectCallout, wedgeRoundRectCallout, wedgeEllipseCallout, cloudCallout, cloud, ribbon, ribbon2,
        ellipseRibbon, ellipseRibbon2, leftRightRibbon, verticalScroll, horizontalScroll, wave, doubleWave, plus, flowChartProcess,
        flowChartDecision, flowChartInputOutput, flowChartPredefinedProcess, flowChartInternalStorage, flowChartDocument,
        flowChartMultidocument, flowChartTerminator, flowChartPreparation, flowChartManualInput, flowChartManualOperation,
        flowChartConnector, flowChartPunchedCard, flowChartPunchedTape, flowChartSummingJunction, flowChartOr, flowChartCollate,
        flowChartSort, flowChartExtract, flowChartMerge, flowChartOfflineStorage, flowChartOnlineStorage, flowChartMagneticTape,
        flowChartMagneticDisk, flowChartMagneticDrum, flowChartDisplay, flowChartDelay, flowChartAlternateProcess,
        flowChartOffpageConnector, actionButtonBlank, actionButtonHome, actionButtonHelp, actionButtonInformation,
        actionButtonForwardNext, actionButtonBackPrevious, actionButtonEnd, actionButtonBeginning, actionButtonReturn,
        actionButtonDocument, actionButtonSound, actionButtonMovie, gear6, gear9, funnel, mathPlus, mathMinus, mathMultiply,
        mathDivide, mathEqual, mathNotEqual, cornerTabs, squareTabs, plaqueTabs, chartX, chartStar, chartPlus
    }

    /// <summary>
    /// _short and _long stand for the keyword literals short and long; medium is ordinal 1 both
    /// here and in ST_StrokeArrowWidth.
    /// </summary>
    internal enum ST_StrokeArrowLength { _short, medium, _long }

    internal enum ST_StrokeArrowType { none, block, classic, oval, diamond, open }

    internal enum ST_StrokeArrowWidth { narrow, medium, wide }

    internal enum ST_StrokeEndCap { flat, square, round }

    /// <summary>
    /// round is 0 and therefore the default join style.
    /// </summary>
    internal enum ST_StrokeJoinStyle { round, bevel, miter }

    internal enum ST_StrokeLineStyle { single, thinThin, thinThick, thickThin, thickBetweenThin }

    internal enum ST_SystemColorVal
    {
        scrollBar, background, activeCaption, inactiveCaption, menu, window, windowFrame, menuText, windowText, captionText,
        activeBorder, inactiveBorder, appWorkspace, highlight, highlightText, btnFace, btnShadow, grayText, btnText,
        /// <summary>
        /// _3dDkShadow and _3dLight stand for literals starting with the digit 3, which a C#
        /// identifier cannot begin with.
        /// </summary>
        inactiveCaptionText, btnHighlight, _3dDkShadow, _3dLight, infoText, infoBk, hotLight, gradientActiveCaption,
        gradientInactiveCaption, menuHighlight, menuBar
    }

    /// <summary>
    /// l, left alignment, is the default.
    /// </summary>
    internal enum ST_TextAlignType { l, ctr, r, just, justLow, dist, thaiDist }

    internal enum ST_TextAnchoringType { t, ctr, b, just, dist }

    internal enum ST_TextCapsType { none, small, all }

    /// <summary>
    /// _base stands for base, a C# keyword; auto is the default.
    /// </summary>
    internal enum ST_TextFontAlignType { auto, t, ctr, _base, b }

    internal enum ST_TextHorzOverflowType { overflow, clip }

    internal enum ST_TextStrikeType { noStrike, sngStrike, dblStrike }

    /// <summary>
    /// none is 0 and so the default; sng is 2, after words.
    /// </summary>
    internal enum ST_TextUnderlineType { none, words, sng, dbl, heavy, dotted, dottedHeavy, dash, dashHeavy, dashLong, dashLongHeavy, dotDash, dotDashHeavy, dotDotDash, dotDotDashHeavy, wavy, wavyHeavy, wavyDbl }

    internal enum ST_TextVertOverflowType { overflow, ellipsis, clip }

    internal enum ST_TextVerticalType { horz, vert, vert270, wordArtVert, eaVert, mongolianVert, wordArtVertRtl }

    internal enum ST_TextWrappingType { none, square }

    /// <summary>
    /// xy is its own literal. Its value 3 equals x (1) | y (2) only numerically, since the type is
    /// not marked [Flags].
    /// </summary>
    internal enum ST_TileFlipMode { none, x, y, xy }

    /// <summary>
    /// pc and pi keep short names while the other four units are spelled out.
    /// </summary>
    internal enum ST_UniversalMeasure_UnitType { centimeters, millimeters, inches, points, pc, pi }

    // Shared by SpreadsheetML and WordprocessingML run properties.
    internal enum ST_VerticalAlignRun { baseline, superscript, subscript }
    /// <summary>
    /// variant is ordinal 0, the default. OfficeDocumentDocPropsVTypes loads items only from lpstr,
    /// lpwstr and i4 elements, and when saving it writes ints as i4 and all other values as lpstr,
    /// or lpwstr for an lpwstr vector. A vector of another base type, such as filetime or _bool,
    /// therefore gets lpstr value elements.
    /// </summary>
    internal enum ST_VectorBaseType { variant, i1, i2, i4, i8, ui1, ui2, ui4, ui8, r4, r8, lpstr, lpwstr, bstr, date, filetime, _bool, cy, error, clsid }
}
