namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    #region ItemsChoiceType

    /// <summary>
    /// Tells which path command element an entry in a path's item list stands for. Member names are
    /// spelled as those element names, so renaming one breaks the match.
    /// </summary>
    internal enum ItemsChoiceType
    {
        close,
        moveTo,
        lnTo,
        arcTo,
        quadBezTo,
        cubicBezTo
    }

    #endregion //ItemsChoiceType

    #region ST_AnimationBuildType_IGEXT

    /// <summary>
    /// Holds allAtOnce from ST_AnimationBuildType together with the three values of
    /// ST_AnimationDgmOnlyBuildType in a single type. Here allAtOnce is 0 and one through lvlAtOnce
    /// are 1 to 3, so the ordinals differ from those in ST_AnimationDgmOnlyBuildType, where one is
    /// 0.
    /// </summary>
    internal enum ST_AnimationBuildType_IGEXT
    {
        allAtOnce,
        one,
        lvlOne,
        lvlAtOnce
    }

    #endregion //ST_AnimationBuildType_IGEXT

    #region ST_LightRigType

    /// <summary>
    /// The twelve legacy rigs come first, taking ordinals 0 to 11, and threePt starts the rest at
    /// 12. Append new members at the end so these numbers stay fixed.
    /// </summary>
    internal enum ST_LightRigType
    {
        legacyFlat1,
        legacyFlat2,
        legacyFlat3,
        legacyFlat4,
        legacyNormal1,
        legacyNormal2,
        legacyNormal3,
        legacyNormal4,
        legacyHarsh1,
        legacyHarsh2,
        legacyHarsh3,
        legacyHarsh4,
        threePt,
        balanced,
        soft,
        harsh,
        flood,
        contrasting,
        morning,
        sunrise,
        sunset,
        chilly,
        freezing,
        flat,
        twoPt,
        glow,
        brightRoom
    }

    #endregion //ST_LightRigType

    #region ST_OnOffStyleType

    /// <summary>
    /// Three states rather than a bool, because def is kept apart from on and off.
    /// </summary>
    internal enum ST_OnOffStyleType
    {
        on,
        off,
        def
    }

    #endregion //ST_OnOffStyleType

    #region ST_PresetCameraType

    /// <summary>
    /// Legacy oblique and perspective presets take ordinals 0 to 17, and orthographicFront is 18.
    /// The order is that of declaration, not of any grouping used elsewhere.
    /// </summary>
    internal enum ST_PresetCameraType
    {
        legacyObliqueTopLeft,
        legacyObliqueTop,
        legacyObliqueTopRight,
        legacyObliqueLeft,
        legacyObliqueFront,
        legacyObliqueRight,
        legacyObliqueBottomLeft,
        legacyObliqueBottom,
        legacyObliqueBottomRight,
        legacyPerspectiveTopLeft,
        legacyPerspectiveTop,
        legacyPerspectiveTopRight,
        legacyPerspectiveLeft,
        legacyPerspectiveFront,
        legacyPerspectiveRight,
        legacyPerspectiveBottomLeft,
        legacyPerspectiveBottom,
        legacyPerspectiveBottomRight,
        orthographicFront,
        isometricTopUp,
        isometricTopDown,
        isometricBottomUp,
        isometricBottomDown,
        isometricLeftUp,
        isometricLeftDown,
        isometricRightUp,
        isometricRightDown,
        isometricOffAxis1Left,
        isometricOffAxis1Right,
        isometricOffAxis1Top,
        isometricOffAxis2Left,
        isometricOffAxis2Right,
        isometricOffAxis2Top,
        isometricOffAxis3Left,
        isometricOffAxis3Right,
        isometricOffAxis3Bottom,
        isometricOffAxis4Left,
        isometricOffAxis4Right,
        isometricOffAxis4Bottom,
        obliqueTopLeft,
        obliqueTop,
        obliqueTopRight,
        obliqueLeft,
        obliqueRight,
        obliqueBottomLeft,
        obliqueBottom,
        obliqueBottomRight,
        perspectiveFront,
        perspectiveLeft,
        perspectiveRight,
        perspectiveAbove,
        perspectiveBelow,
        perspectiveAboveLeftFacing,
        perspectiveAboveRightFacing,
        perspectiveContrastingLeftFacing,
        perspectiveContrastingRightFacing,
        perspectiveHeroicLeftFacing,
        perspectiveHeroicRightFacing,
        perspectiveHeroicExtremeLeftFacing,
        perspectiveHeroicExtremeRightFacing,
        perspectiveRelaxed,
        perspectiveRelaxedModerately,
    }
    #endregion //ST_PresetCameraType

    #region ST_PresetShadowVal

    /// <summary>
    /// The ordinal is the number in the name minus one, for example shdw1 = 0 and shdw20 = 19.
    /// Inserting a member would break that relation.
    /// </summary>
    internal enum ST_PresetShadowVal
    {
        shdw1,
        shdw2,
        shdw3,
        shdw4,
        shdw5,
        shdw6,
        shdw7,
        shdw8,
        shdw9,
        shdw10,
        shdw11,
        shdw12,
        shdw13,
        shdw14,
        shdw15,
        shdw16,
        shdw17,
        shdw18,
        shdw19,
        shdw20
    }

    #endregion //ST_PresetShadowVal

    #region ST_TextShapeType

    /// <summary>
    /// textNoShape is first and so is the default value, 0.
    /// </summary>
    internal enum ST_TextShapeType
    {
        textNoShape,
        textPlain,
        textStop,
        textTriangle,
        textTriangleInverted,
        textChevron,
        textChevronInverted,
        textRingInside,
        textRingOutside,
        textArchUp,
        textArchDown,
        textCircle,
        textButton,
        textArchUpPour,
        textArchDownPour,
        textCirclePour,
        textButtonPour,
        textCurveUp,
        textCurveDown,
        textCanUp,
        textCanDown,
        textWave1,
        textWave2,
        textDoubleWave1,
        textWave4,
        textInflate,
        textDeflate,
        textInflateBottom,
        textDeflateBottom,
        textInflateTop,
        textDeflateTop,
        textDeflateInflate,
        textDeflateInflateDeflate,
        textFadeRight,
        textFadeLeft,
        textFadeUp,
        textFadeDown,
        textSlantUp,
        textSlantDown,
        textCascadeUp,
        textCascadeDown
    }

    #endregion //ST_TextShapeType

    #region ST_ChartBuildStep

    /// <summary>
    /// Chart build steps. Compare ST_AnimationChartOnlyBuildType, which uses a different set and
    /// order of names.
    /// </summary>
    internal enum ST_ChartBuildStep
    {
        category,
        ptInCategory,
        series,
        ptInSeries,
        allPts,
        gridLegend
    }

    #endregion //ST_ChartBuildStep

    #region ST_DgmBuildStep

    /// <summary>
    /// The short names sp and bg are kept as they stand.
    /// </summary>
    internal enum ST_DgmBuildStep
    {
        sp,
        bg
    }

    #endregion //ST_DgmBuildStep  

    #region ST_EffectContainerType

    internal enum ST_EffectContainerType
    {
        /// <summary>
        /// List of contained elements treated as a list.
        /// </summary>
        sib,

        /// <summary>
        /// List of contained elements treated as a tree.
        /// </summary>
        tree
    }

    #endregion //ST_EffectContainerType


    #region ST_AnimationBuildType

    /// <summary>
    /// Holds only allAtOnce. The diagram-only and chart-only build types are separate enums, and
    /// ST_AnimationBuildType_IGEXT merges this one with the diagram-only set.
    /// </summary>
    internal enum ST_AnimationBuildType
    {
        allAtOnce
    }

    #endregion //ST_AnimationBuildType

    #region ST_AnimationChartOnlyBuildType 

    /// <summary>
    /// Here series is 0 and category is 1, the reverse of ST_ChartBuildStep, where category is 0
    /// and series is 2. The ordinals of these two enums cannot be used interchangeably.
    /// </summary>
    internal enum ST_AnimationChartOnlyBuildType
    {
        series,
        category,
        seriesEl,
        categoryEl
    }

    #endregion //ST_AnimationChartOnlyBuildType 

    #region ST_AnimationDgmOnlyBuildType  

    /// <summary>
    /// These three names also appear in ST_AnimationBuildType_IGEXT, where each ordinal is one
    /// higher.
    /// </summary>
    internal enum ST_AnimationDgmOnlyBuildType
    {
        one,
        lvlOne,
        lvlAtOnce
    }

    #endregion //ST_AnimationDgmOnlyBuildType

    #region ST_TextTabAlignType

    internal enum ST_TextTabAlignType
    {
        /// <summary>
        ///  align left
        /// </summary>
        l,

        /// <summary>
        /// center
        /// </summary>
        ctr,

        /// <summary>
        ///  align right
        /// </summary>
        r,

        /// <summary>
        /// align on decimal
        /// </summary>
        dec
    }

    #endregion //ST_TextTabAlignType

    #region ST_TextAutonumberScheme

    /// <summary>
    /// Declared in the order listed, with alphaLcParenBoth = 0. Numbers are assigned only
    /// implicitly, so append new schemes at the end.
    /// </summary>
    internal enum ST_TextAutonumberScheme
    {
        alphaLcParenBoth,

        alphaUcParenBoth,

        alphaLcParenR,

        alphaUcParenR,

        alphaLcPeriod,

        alphaUcPeriod,

        arabicParenBoth,

        arabicParenR,

        arabicPeriod,

        arabicPlain,

        romanLcParenBoth,

        romanUcParenBoth,

        romanLcParenR,

        romanUcParenR,

        romanLcPeriod,

        romanUcPeriod,

        circleNumDbPlain,

        circleNumWdBlackPlain,

        circleNumWdWhitePlain,

        arabicDbPeriod,

        arabicDbPlain,

        ea1ChsPeriod,

        ea1ChsPlain,

        ea1ChtPeriod,

        ea1ChtPlain,

        ea1JpnChsDbPeriod,

        ea1JpnKorPlain,

        ea1JpnKorPeriod,

        arabic1Minus,

        arabic2Minus,

        hebrew2Minus,

        thaiAlphaPeriod,

        thaiAlphaParenR,

        thaiAlphaParenBoth,

        thaiNumPeriod,

        thaiNumParenR,

        thaiNumParenBoth,

        hindiAlphaPeriod,

        hindiNumPeriod,

        hindiNumParenR,

        hindiAlpha1Period,
    }

    #endregion //ST_TextAutonumberScheme

    #region ST_BlendMode

    /// <summary>
    /// over is the default value, 0.
    /// </summary>
    internal enum ST_BlendMode
    {
        over,
        mult,
        screen,
        darken,
        lighten
    }

    #endregion //ST_BlendMode

    #region ST_PathShadeType 

    /// <summary>
    /// shape is the default value. circle and rect follow as 1 and 2.
    /// </summary>
    internal enum ST_PathShadeType
    {
        shape,
        circle,
        rect
    }

    #endregion //ST_PathShadeType
}
