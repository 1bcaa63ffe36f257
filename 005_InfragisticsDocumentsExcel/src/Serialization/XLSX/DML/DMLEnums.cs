/*
 * Enumerations for DrawingML colors, fills, bevels, materials, lighting, cameras, shadows,
 * blending, text shapes, numbering and animation builds. Every enum uses the default int backing,
 * so members count from 0 in declaration order and an uninitialized field holds the first member.
 * Reordering or inserting members changes the values of those after them.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	// DrawingML simple types; member names are the schema's literals (values are read and written by name).

	internal enum ST_ColorSchemeIndex
	{
		/// <summary>
		/// Twelve members: two dark and light pairs, six accents and two hyperlink colors; dk1 is 0
		/// and folHlink 11.
		/// </summary>
		dk1,
		lt1,
		dk2,
		lt2,
		accent1,
		accent2,
		accent3,
		accent4,
		accent5,
		accent6,
		hlink,
		folHlink,
	}

	internal enum ST_BevelPresetType
	{
		/// <summary>
		/// A bevel left unset reads as relaxedInset, value 0.
		/// </summary>
		relaxedInset,
		circle,
		slope,
		cross,
		angle,
		softRound,
		convex,
		coolSlant,
		divot,
		riblet,
		hardEdge,
		artDeco,
	}

	internal enum ST_LightRigDirection
	{
		/// <summary>
		/// Eight positions listed row by row from top-left, with no center: tl is 0, r is 4, br is
		/// 7.
		/// </summary>
		tl,
		t,
		tr,
		l,
		r,
		bl,
		b,
		br,
	}

	internal enum ST_PresetMaterialType
	{
		/// <summary>
		/// Four legacy materials come first, so matte is 4 and softmetal, the fifteenth member, is
		/// 14.
		/// </summary>
		legacyMatte,
		legacyPlastic,
		legacyMetal,
		legacyWireframe,
		matte,
		plastic,
		metal,
		warmMatte,
		translucentPowder,
		powder,
		dkEdge,
		softEdge,
		clear,
		flat,
		softmetal,
	}

	internal enum ST_PresetPatternVal
	{
		/// <summary>
		/// Values are positions, not percentages: pct5 is 0 and pct50 is 6.
		/// </summary>
		pct5,
		pct10,
		pct20,
		pct25,
		pct30,
		pct40,
		pct50,
		pct60,
		pct70,
		pct75,
		pct80,
		pct90,
		horz,
		vert,
		ltHorz,
		ltVert,
		dkHorz,
		dkVert,
		narHorz,
		narVert,
		dashHorz,
		dashVert,
		cross,
		dnDiag,
		upDiag,
		ltDnDiag,
		ltUpDiag,
		dkDnDiag,
		dkUpDiag,
		wdDnDiag,
		wdUpDiag,
		dashDnDiag,
		dashUpDiag,
		diagCross,
		smCheck,
		lgCheck,
		smGrid,
		lgGrid,
		dotGrid,
		smConfetti,
		lgConfetti,
		horzBrick,
		diagBrick,
		solidDmnd,
		openDmnd,
		dotDmnd,
		plaid,
		sphere,
		weave,
		divot,
		shingle,
		wave,
		trellis,
		zigZag,
	}

	internal enum ST_OnOffStyleType
	{
		/// <summary>
		/// on is 0, so an uninitialized value reads as on rather than def.
		/// </summary>
		on,
		off,
		def,
	}

	internal enum ST_PathShadeType
	{
		/// <summary>
		/// shape is 0 and becomes the default.
		/// </summary>
		shape,
		circle,
		rect,
	}

	internal enum ST_BlendMode
	{
		/// <summary>
		/// over is 0, so an unset blend mode reads as over.
		/// </summary>
		over,
		mult,
		screen,
		darken,
		lighten,
	}

	internal enum ST_EffectContainerType
	{
		/// <summary>
		/// sib is 0 and becomes the default.
		/// </summary>
		sib,
		tree,
	}

	internal enum ST_PresetShadowVal
	{
		/// <summary>
		/// shdw1 is 0 and shdw20 is 19, so each value is one less than the number in its name.
		/// </summary>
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
		shdw20,
	}

	internal enum ST_LightRigType
	{
		/// <summary>
		/// Twelve legacy rigs, four each of flat, normal and harsh, come first, so threePt is 12.
		/// </summary>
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
		brightRoom,
	}

	internal enum ST_PresetCameraType
	{
		/// <summary>
		/// Nine legacy oblique and nine legacy perspective cameras come first, so orthographicFront
		/// is 18.
		/// </summary>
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

	/// <summary>
	/// l is 0, so an unset tab alignment reads as left.
	/// </summary>
	internal enum ST_TextTabAlignType { l, ctr, r, dec }

	/// <summary>
	/// sp is 0 and bg is 1.
	/// </summary>
	internal enum ST_DgmBuildStep { sp, bg }

	/// <summary>
	/// A single member, so allAtOnce, 0, is the only defined value.
	/// </summary>
	internal enum ST_AnimationBuildType { allAtOnce }

	/// <summary>
	/// category is 0 and gridLegend, the sixth member, is 5.
	/// </summary>
	internal enum ST_ChartBuildStep { category, ptInCategory, series, ptInSeries, allPts, gridLegend }

	internal enum ST_TextShapeType
	{
		/// <summary>
		/// textNoShape is 0 and textPlain 1.
		/// </summary>
		textNoShape, textPlain, textStop, textTriangle, textTriangleInverted, textChevron, textChevronInverted,
		textRingInside, textRingOutside, textArchUp, textArchDown, textCircle, textButton, textArchUpPour,
		textArchDownPour, textCirclePour, textButtonPour, textCurveUp, textCurveDown, textCanUp, textCanDown,
		textWave1, textWave2, textDoubleWave1, textWave4, textInflate, textDeflate, textInflateBottom,
		textDeflateBottom, textInflateTop, textDeflateTop, textDeflateInflate, textDeflateInflateDeflate,
		textFadeRight, textFadeLeft, textFadeUp, textFadeDown, textSlantUp, textSlantDown, textCascadeUp,
		textCascadeDown,
	}

	internal enum ST_TextAutonumberScheme
	{
		/// <summary>
		/// alphaLcParenBoth is 0 and the default.
		/// </summary>
		alphaLcParenBoth, alphaUcParenBoth, alphaLcParenR, alphaUcParenR, alphaLcPeriod, alphaUcPeriod,
		arabicParenBoth, arabicParenR, arabicPeriod, arabicPlain, romanLcParenBoth, romanUcParenBoth,
		romanLcParenR, romanUcParenR, romanLcPeriod, romanUcPeriod, circleNumDbPlain, circleNumWdBlackPlain,
		circleNumWdWhitePlain, arabicDbPeriod, arabicDbPlain, ea1ChsPeriod, ea1ChsPlain, ea1ChtPeriod,
		ea1ChtPlain, ea1JpnChsDbPeriod, ea1JpnKorPlain, ea1JpnKorPeriod, arabic1Minus, arabic2Minus,
		hebrew2Minus, thaiAlphaPeriod, thaiAlphaParenR, thaiAlphaParenBoth, thaiNumPeriod, thaiNumParenR,
		thaiNumParenBoth, hindiAlphaPeriod, hindiNumPeriod, hindiNumParenR, hindiAlpha1Period,
	}

	/// <summary>
	/// one is 0 and the default.
	/// </summary>
	internal enum ST_AnimationDgmOnlyBuildType { one, lvlOne, lvlAtOnce }

	/// <summary>
	/// series is 0 and categoryEl 3.
	/// </summary>
	internal enum ST_AnimationChartOnlyBuildType { series, category, seriesEl, categoryEl }
}
