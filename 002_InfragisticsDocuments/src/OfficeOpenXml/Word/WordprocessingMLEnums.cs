// WordprocessingML simple types. Member names are the schema's literals (values are read and
// written by name); a leading underscore stands for a literal that is a C# keyword or starts with
// a digit.
namespace Infragistics.Documents.OfficeOpenXml.Word
{
    /// <summary>
    /// nil is 0 and the default, separate from none at 1; each parses from its own literal. _double
    /// reads and writes as "double".
    /// </summary>
    internal enum ST_Border
    {
        nil, none, single, thick, _double, dotted, dashed, dotDash, dotDotDash, triple, thinThickSmallGap, thickThinSmallGap,
        thinThickThinSmallGap, thinThickMediumGap, thickThinMediumGap, thinThickThinMediumGap, thinThickLargeGap, thickThinLargeGap,
        thinThickThinLargeGap, wave, doubleWave, dashSmallGap, dashDotStroked, threeDEmboss, threeDEngrave, outset, inset
    }

    internal enum ST_BrClear { none, left, right, all }

    internal enum ST_BrType { page, column, textWrapping }

    internal enum ST_DropCap { none, drop, margin }

    internal enum ST_Em { none, dot, comma, circle, underDot }

    internal enum ST_FldCharType { begin, separate, end }

    internal enum ST_HAnchor { text, margin, page }

    internal enum ST_HeightRule { auto, exact, atLeast }

    /// <summary>
    /// none is last, at 16, so an unassigned highlight holds black, value 0.
    /// </summary>
    internal enum ST_HighlightColor { black, blue, cyan, green, magenta, red, yellow, white, darkBlue, darkCyan, darkGreen, darkMagenta, darkRed, darkYellow, darkGray, lightGray, none }

    /// <summary>
    /// _default is the literal "default" and is value 0.
    /// </summary>
    internal enum ST_Hint { _default, eastAsia, cs }

    /// <summary>
    /// Both the start/end literals and the left/right literals are members. Parsing keeps whichever
    /// literal was written, so start and left stay distinct values.
    /// </summary>
    internal enum ST_Jc { start, center, end, both, mediumKashida, distribute, numTab, highKashida, lowKashida, thaiDistribute, left, right }

    internal enum ST_JcTable { center, end, start, left, right }

    internal enum ST_LevelSuffix { tab, space, nothing }

    internal enum ST_LineSpacingRule { auto, exact, atLeast }

    /// <summary>
    /// _continue is the literal "continue" and is the default, so an unassigned value is _continue
    /// rather than restart.
    /// </summary>
    internal enum ST_Merge { _continue, restart }

    internal enum ST_MultiLevelType { singleLevel, multilevel, hybridMultilevel }

    /// <summary>
    /// _decimal, written "decimal", is 0 and the default; custom is last.
    /// </summary>
    internal enum ST_NumberFormat
    {
        _decimal, upperRoman, lowerRoman, upperLetter, lowerLetter, ordinal, cardinalText, ordinalText, hex, chicago,
        ideographDigital, japaneseCounting, aiueo, iroha, decimalFullWidth, decimalHalfWidth, japaneseLegal, japaneseDigitalTenThousand,
        decimalEnclosedCircle, decimalFullWidth2, aiueoFullWidth, irohaFullWidth, decimalZero, bullet, ganada, chosung,
        decimalEnclosedFullstop, decimalEnclosedParen, decimalEnclosedCircleChinese, ideographEnclosedCircle, ideographTraditional,
        ideographZodiac, ideographZodiacTraditional, taiwaneseCounting, ideographLegalTraditional, taiwaneseCountingThousand,
        taiwaneseDigital, chineseCounting, chineseLegalSimplified, chineseCountingThousand, koreanDigital, koreanCounting,
        koreanLegal, koreanDigital2, vietnameseCounting, russianLower, russianUpper, none, numberInDash, hebrew1, hebrew2,
        arabicAlpha, arabicAbjad, hindiVowels, hindiConsonants, hindiNumbers, hindiCounting, thaiLetters, thaiNumbers, thaiCounting,
        bahtText, dollarText, custom
    }

    /// <summary>
    /// As in ST_Border, nil is 0 and the default, ahead of clear.
    /// </summary>
    internal enum ST_Shd
    {
        nil, clear, solid, horzStripe, vertStripe, reverseDiagStripe, diagStripe, horzCross, diagCross, thinHorzStripe,
        thinVertStripe, thinReverseDiagStripe, thinDiagStripe, thinHorzCross, thinDiagCross, pct5, pct10, pct12, pct15, pct20,
        pct25, pct30, pct35, pct37, pct40, pct45, pct50, pct55, pct60, pct62, pct65, pct70, pct75, pct80, pct85, pct87, pct90, pct95
    }

    internal enum ST_StyleType { paragraph, character, table, numbering }

    /// <summary>
    /// clear is the default. _decimal is the literal "decimal", and both start/end and left/right
    /// appear, as in ST_Jc.
    /// </summary>
    internal enum ST_TabJc { clear, start, center, end, _decimal, bar, num, left, right }

    internal enum ST_TabTlc { none, dot, hyphen, underscore, heavy, middleDot }

    /// <summary>
    /// _fixed is the literal "fixed" and the default, ahead of autofit.
    /// </summary>
    internal enum ST_TblLayoutType { _fixed, autofit }

    internal enum ST_TblOverlap { never, overlap }

    internal enum ST_TblStyleOverrideType { wholeTable, firstRow, lastRow, firstCol, lastCol, band1Vert, band2Vert, band1Horz, band2Horz, neCell, nwCell, seCell, swCell }

    /// <summary>
    /// nil is the default, so an unassigned width type is nil rather than auto.
    /// </summary>
    internal enum ST_TblWidth { nil, pct, dxa, auto }

    internal enum ST_TextAlignment { top, center, baseline, bottom, auto }

    /// <summary>
    /// tb is the default, value 0.
    /// </summary>
    internal enum ST_TextDirection { tb, rl, lr, tbV, rlV, lrV, btLr, lrTb, lrTbV, tbLrV, tbRl, tbRlV }

    internal enum ST_Theme { majorEastAsia, majorBidi, majorAscii, majorHAnsi, minorEastAsia, minorBidi, minorAscii, minorHAnsi }

    /// <summary>
    /// none sits at 12, between followedHyperlink and background1, so it is neither the default
    /// (dark1) nor the last member (text2).
    /// </summary>
    internal enum ST_ThemeColor { dark1, light1, dark2, light2, accent1, accent2, accent3, accent4, accent5, accent6, hyperlink, followedHyperlink, none, background1, text1, background2, text2 }

    /// <summary>
    /// The default is single, not none, which is last at 17; _double reads and writes as "double".
    /// </summary>
    internal enum ST_Underline { single, words, _double, thick, dotted, dottedHeavy, dash, dashedHeavy, dashLong, dashLongHeavy, dotDash, dashDotHeavy, dotDotDash, dashDotDotHeavy, wave, wavyHeavy, wavyDouble, none }

    /// <summary>
    /// This type has the same literals as ST_HAnchor, but it is a separate type, so converting
    /// between them needs a cast.
    /// </summary>
    internal enum ST_VAnchor { text, margin, page }

    internal enum ST_VerticalJc { top, center, both, bottom }

    internal enum ST_Wrap { auto, notBeside, around, tight, through, none }

    internal enum ST_XAlign { left, center, right, inside, outside }

    /// <summary>
    /// inline is the default, value 0.
    /// </summary>
    internal enum ST_YAlign { inline, top, center, bottom, inside, outside }
}
