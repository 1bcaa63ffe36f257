namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	#region Using Directives

	using System;
	using Infragistics.Documents.Excel.Serialization.XLSX.DML;
	using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
	using Infragistics.Documents.Excel.Serialization.XLSX;

	using Infragistics.Documents.OfficeOpenXml.Core;
	#endregion //Using Directives

	internal partial class ChartExDeserializer
	{
		#region LoadAlphaRepl

		/// <summary>
		/// Load element alphaRepl in W3C XML Schema 2004.
		/// </summary>
		public static void LoadAlphaRepl(XmlPartManagerBase partManager)
		{
			// alphaRepl is accepted only under a blip or an effect container. Unlike blur, it is
			// not accepted under an effect list.
			Type[] validAfters = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// Get the member value
			Int32 av;
			CT_AlphaReplaceEffect.Read(oomPartManager, out av);

			CT_AlphaReplaceEffect ctObj = new CT_AlphaReplaceEffect();
			ctObj.A = av;

			// The false argument is passed the same way in every lookup in this file. A null
			// result means none of the validAfters types is the current parent, and the effect is
			// then dropped silently.
			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.AlphaRepl, ctObj);
			}
		}
		#endregion //LoadAlphaRepl

		#region LoadBiLevel

		/// <summary>
		/// Load element biLevel in W3C XML Schema 2004.
		/// </summary>
		public static void LoadBiLevel(XmlPartManagerBase partManager)
		{
			Type[] validAfters = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// Get the member value
			Int32 thresh;
			CT_BiLevelEffect.Read(oomPartManager, out thresh);

			CT_BiLevelEffect ctObj = new CT_BiLevelEffect();
			ctObj.Thresh = thresh;

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.BiLevel, ctObj);
			}
		}
		#endregion //LoadBiLevel

		#region LoadBlur

		/// <summary>
		/// Load element blur.
		/// </summary>
		public static void LoadBlur(XmlPartManagerBase partManager)
		{
			// Blur, fillOverlay, glow, the shadows, reflection and softEdge also accept
			// CT_EffectList. The blip-only colour effects do not.
			Type[] validAfters = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer), typeof(CT_EffectList) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// Get the member value
			long? rad;
			// Both attributes are nullable so that a missing attribute stays distinguishable from
			// an explicit zero or false.
			bool? grow;
			CT_BlurEffect.Read(oomPartManager, out rad, out grow);

			CT_BlurEffect ctObj = new CT_BlurEffect();
			ctObj.Rad = rad;
			ctObj.Grow = grow;

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.Blur, ctObj);
			}
		}
		#endregion //LoadBlur

		#region LoadClrChange

		/// <summary>
		/// Load element clrChange in W3C XML Schema 2004.
		/// </summary>
		public static void LoadClrChange(XmlPartManagerBase partManager)
		{
			Type[] validAfters = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// Get the member value
			bool? useA;
			CT_ColorChangeEffect.Read(oomPartManager, out useA);

			CT_ColorChangeEffect ctObj = new CT_ColorChangeEffect();
			ctObj.UseA = useA;

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.ClrChange, ctObj);
			}

			// Push this on the stack to allow its child to load.
			Push(oomPartManager, ctObj);
		}
		#endregion //LoadClrChange

		#region LoadClrRepl

		/// <summary>
		/// Load element clrRepl in W3C XML Schema 2004.
		/// </summary>
		public static void LoadClrRepl(XmlPartManagerBase partManager)
		{
			Type[] validAfters = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// clrRepl and duotone read no attributes themselves. Their colours come only from
			// child elements that load after the push.
			CT_ColorReplaceEffect ctObj = new CT_ColorReplaceEffect();

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.ClrRepl, ctObj);
			}

			// Push this on the stack to allow its child to load.
			Push(oomPartManager, ctObj);
		}
		#endregion //LoadClrRepl

		#region LoadDuotone

		/// <summary>
		/// Load element duotone in W3C XML Schema 2004.
		/// </summary>
		public static void LoadDuotone(XmlPartManagerBase partManager)
		{
			Type[] validAfters = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			CT_DuotoneEffect ctObj = new CT_DuotoneEffect();

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.Duotone, ctObj);
			}

			// Push this on the stack to allow its child to load.
			Push(oomPartManager, ctObj);
		}
		#endregion //LoadDuotone

		#region LoadFillOverlay

		/// <summary>
		/// Load element fillOverlay in W3C XML Schema 2004.
		/// </summary>
		public static void LoadFillOverlay(XmlPartManagerBase partManager)
		{
			Type[] validAfters = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer), typeof(CT_EffectList) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// Get the member value
			ST_BlendMode blend;
			CT_FillOverlayEffect.Read(oomPartManager, out blend);

			CT_FillOverlayEffect ctObj = new CT_FillOverlayEffect();
			ctObj.Blend = blend;

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				// fillOverlay is pushed for the same reason. CT_FillOverlayEffect appears in the
				// fill loaders' validAfters, which lets its fill child attach.
				parentObj.SetProperty(ElementPropertyIds.FillOverlay, ctObj);
			}

			// Push this on the stack to allow its child to load.
			Push(oomPartManager, ctObj);
		}
		#endregion //LoadFillOverlay

		#region LoadGrayscl

		/// <summary>
		/// Load element grayscl in W3C XML Schema 2004.
		/// </summary>
		public static void LoadGrayscl(XmlPartManagerBase partManager)
		{
			Type[] validAfters = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer) };

			// grayscl has no attributes and is not pushed, so an empty instance is all that is
			// stored.
			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			CT_GrayscaleEffect ctObj = new CT_GrayscaleEffect();

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.Grayscl, ctObj);
			}
		}
		#endregion //LoadGrayscl

		#region LoadHsl

		/// <summary>
		/// Load element hsl in W3C XML Schema 2004.
		/// </summary>
		public static void LoadHsl(XmlPartManagerBase partManager)
		{
			Type[] validAfters = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// Get the member value
			Int32? hue;
			Int32? sat;
			Int32? lum;
			// Each of hue, sat and lum may be absent independently. Null is kept instead of being
			// replaced with a default.
			CT_HSLEffect.Read(oomPartManager, out hue, out sat, out lum);

			CT_HSLEffect ctObj = new CT_HSLEffect();
			ctObj.Hue = hue;
			ctObj.Sat = sat;
			ctObj.Lum = lum;

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.Hsl, ctObj);
			}
		}
		#endregion //LoadHsl

		#region LoadCont

		/// <summary>
		/// Load element cont in W3C XML Schema 2004.
		/// </summary>
		public static void LoadCont(XmlPartManagerBase partManager)
		{
			Type[] validAfters = new Type[] { typeof(CT_AlphaModulateEffect), typeof(CT_EffectContainer), typeof(CT_BlendEffect) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// The container is read through the base partManager rather than the cast one, unlike
			// the other readers in this file, which all use oomPartManager.
			CT_EffectContainer ctObj = CT_EffectContainer.Read(partManager);

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.Cont, ctObj);
			}

			// Push this on the stack to allow its child to load.
			Push(oomPartManager, ctObj);
		}
		#endregion //LoadCont

		#region LoadEffect

		/// <summary>
		/// Load element effect in W3C XML Schema 2004.
		/// </summary>
		public static void LoadEffect(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// Passing true to Get looks up the nearest CT_EffectContainer on the stack. If none is
			// found the element is dropped and nothing is read from it.
			CT_EffectContainer parentObj = Get<CT_EffectContainer>(oomPartManager, true);

			if (null == parentObj)
				return;

			// Get the member value
			String effectRefRef;
			CT_EffectReference.Read(oomPartManager, out effectRefRef);

			CT_EffectReference effectRefCtObj = new CT_EffectReference();
			effectRefCtObj.Ref = effectRefRef;

			// The container holds a single Effect slot in its Group, so a second effect reference
			// in the same container replaces the first.
			parentObj.Group.Effect = effectRefCtObj;
		}
		#endregion //LoadEffect

		#region LoadAlphaOutset

		/// <summary>
		/// Load element alphaOutset in W3C XML Schema 2004.
		/// </summary>
		public static void LoadAlphaOutset(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			CT_EffectContainer parentObj = Get<CT_EffectContainer>(oomPartManager, true);

			if (null == parentObj)
				return;

			// Get the member value
			long? rad;
			CT_AlphaOutsetEffect.Read(oomPartManager, out rad);

			CT_AlphaOutsetEffect ctObj = new CT_AlphaOutsetEffect();
			ctObj.Rad = rad;

			// alphaOutset and relOff write straight into the container's Group, and a repeated
			// element overwrites the earlier one.
			parentObj.Group.AlphaOutset = ctObj;
		}
		#endregion //LoadAlphaOutset

		#region LoadBlend

		/// <summary>
		/// Load element blend in W3C XML Schema 2004.
		/// </summary>
		public static void LoadBlend(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			CT_EffectContainer parentObj = Get<CT_EffectContainer>(oomPartManager, true);

			if (null == parentObj)
				return;

			// Get the member value
			ST_BlendMode blend;
			CT_BlendEffect.Read(oomPartManager, out blend);

			CT_BlendEffect ctObj = new CT_BlendEffect();
			ctObj.Blend = blend;

			// Blend attaches directly to the container's Group instead of going through
			// SetProperty. It is pushed so that its child cont element, listed in LoadCont's
			// validAfters as CT_BlendEffect, can attach to it.
			parentObj.Group.Blend = ctObj;

			// Push this on the stack to allow its child to load.
			Push(oomPartManager, ctObj);
		}
		#endregion //LoadBlend

		#region LoadFill

		/// <summary>
		/// Load element fill in W3C XML Schema 2004.
		/// </summary>
		public static void LoadFill(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			CT_EffectContainer parentObj = Get<CT_EffectContainer>(oomPartManager, true);

			if (null == parentObj)
				return;

			CT_FillEffect ctObj = new CT_FillEffect();

			// The fill effect is pushed so that a child solidFill or noFill can find
			// CT_FillEffect, which is the first type in their validAfters lists.
			parentObj.Group.Fill = ctObj;

			// Push this on the stack to allow its child to load.
			Push(oomPartManager, ctObj);
		}
		#endregion //LoadFill

		#region LoadGlow

		/// <summary>
		/// Load element glow in W3C XML Schema 2004.
		/// </summary>
		public static void LoadGlow(XmlPartManagerBase partManager)
		{
			Type[] validAfters = new Type[] { typeof(CT_EffectContainer), typeof(CT_EffectList) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// Get the member value
			long? rad;
			CT_GlowEffect.Read(oomPartManager, out rad);

			CT_GlowEffect ctObj = new CT_GlowEffect();
			ctObj.Rad = rad;

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.Glow, ctObj);
			}

			// Push this on the stack to allow its child to load.
			Push(oomPartManager, ctObj);
		}
		#endregion //LoadGlow

		#region LoadInnerShdw

		/// <summary>
		/// Load element innerShdw in W3C XML Schema 2004.
		/// </summary>
		public static void LoadInnerShdw(XmlPartManagerBase partManager)
		{
			Type[] validAfters = new Type[] { typeof(CT_EffectContainer), typeof(CT_EffectList) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// Get the member value
			long? blurRad; long? dist; Int32? dir;
			CT_InnerShadowEffect.Read(oomPartManager, out blurRad, out dist, out dir);

			CT_InnerShadowEffect ctObj = new CT_InnerShadowEffect();
			ctObj.BlurRad = blurRad;
			ctObj.Dist = dist;
			ctObj.Dir = dir;

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.InnerShdw, ctObj);
			}

			// Push this on the stack to allow its child to load.
			Push(oomPartManager, ctObj);
		}
		#endregion //LoadInnerShdw

		#region LoadOuterShdw

		/// <summary>
		/// Load element outerShdw in W3C XML Schema 2004.
		/// </summary>
		public static void LoadOuterShdw(XmlPartManagerBase partManager)
		{
			Type[] validAfters = new Type[] { typeof(CT_EffectContainer), typeof(CT_EffectList) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// Get the member value
			CT_OuterShadowEffect osCtObj = CT_OuterShadowEffect.Read(oomPartManager);

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.OuterShdw, osCtObj);
			}

			// Push this on the stack to allow its child to load.
			Push(oomPartManager, osCtObj);
		}
		#endregion //LoadOuterShdw

		#region LoadPrstShdw

		/// <summary>
		/// Load element prstShdw in W3C XML Schema 2004.
		/// </summary>
		public static void LoadPrstShdw(XmlPartManagerBase partManager)
		{
			Type[] validAfters = new Type[] { typeof(CT_EffectContainer), typeof(CT_EffectList) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// Get the member value
			ST_PresetShadowVal prst; long? dist; Int32? dir;
			CT_PresetShadowEffect.Read(oomPartManager, out prst, out dist, out dir);

			CT_PresetShadowEffect ctObj = new CT_PresetShadowEffect();
			ctObj.Prst = prst;
			ctObj.Dist = dist;
			ctObj.Dir = dir;

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.PrstShdw, ctObj);
			}

			// Push this on the stack to allow its child to load.
			Push(oomPartManager, ctObj);
		}
		#endregion //LoadPrstShdw

		#region LoadReflection

		/// <summary>
		/// Load element reflection in W3C XML Schema 2004.
		/// </summary>
		public static void LoadReflection(XmlPartManagerBase partManager)
		{
			Type[] validAfters = new Type[] { typeof(CT_EffectContainer), typeof(CT_EffectList) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// Get the member value
			CT_ReflectionEffect osCtObj = CT_ReflectionEffect.Read(oomPartManager);

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.Reflection, osCtObj);
			}
		}
		#endregion //LoadReflection

		#region LoadRelOff

		/// <summary>
		/// Load element relOff in W3C XML Schema 2004.
		/// </summary>
		public static void LoadRelOff(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			CT_EffectContainer parentObj = Get<CT_EffectContainer>(oomPartManager, true);

			if (null == parentObj)
				return;

			// Get the member value
			Int32? tx; Int32? ty;
			CT_RelativeOffsetEffect.Read(oomPartManager, out tx, out ty);

			CT_RelativeOffsetEffect ctObj = new CT_RelativeOffsetEffect();
			ctObj.Tx = tx;
			ctObj.Ty = ty;

			parentObj.Group.RelOff = ctObj;
		}
		#endregion //LoadRelOff

		#region LoadSoftEdge

		/// <summary>
		/// Load element softEdge in W3C XML Schema 2004.
		/// </summary>
		public static void LoadSoftEdge(XmlPartManagerBase partManager)
		{
			Type[] validAfters = new Type[] { typeof(CT_EffectContainer), typeof(CT_EffectList) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// Get the member value
			long rad;
			CT_SoftEdgesEffect.Read(oomPartManager, out rad);

			CT_SoftEdgesEffect ctObj = new CT_SoftEdgesEffect();
			ctObj.Rad = rad;

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.SoftEdge, ctObj);
			}
		}
		#endregion //LoadSoftEdge

		#region LoadXfrm

		/// <summary>
		/// Like the other container-only effects, xfrm is ignored unless a CT_EffectContainer is on
		/// the stack.
		/// </summary>
		public static void LoadXfrm(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			CT_EffectContainer parentObj = Get<CT_EffectContainer>(oomPartManager, true);

			if (null == parentObj)
				return;

			// Get the member value
			CT_TransformEffect xfrmCtObj = CT_TransformEffect.Read(oomPartManager);

			// Assigning Group.Xfrm replaces any transform read earlier in the same container.
			parentObj.Group.Xfrm = xfrmCtObj;
		}
		#endregion //LoadXfrm

		#region LoadNoFill

		/// <summary>
		/// Load element noFill in W3C XML Schema 2006 Main
		/// </summary>
		public static void LoadNoFill(XmlPartManagerBase partManager)
		{
			// noFill can attach to fill effects, text, line, underline-fill and shape properties,
			// whichever of these is the nearest fitting parent.
			Type[] validAfters = new Type[] { typeof(CT_FillEffect), typeof(CT_FillOverlayEffect), typeof(CT_TextCharacterProperties_DML), typeof(CT_LineProperties_DML), typeof(CT_TextUnderlineFillGroupWrapper), typeof(CT_ShapeProperties_DML) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// noFill has no attributes or children, so it is neither read nor pushed.
			CT_NoFillProperties ctObj = new CT_NoFillProperties();

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.NoFill, ctObj);
			}
		}
		#endregion //LoadNoFill

		#region LoadSolidFill

		/// <summary>
		/// Load element solidFill in W3C XML Schema 2006 Main
		/// </summary>
		public static void LoadSolidFill(XmlPartManagerBase partManager)
		{
			Type[] validAfters = new Type[] { typeof(CT_FillEffect), typeof(CT_FillOverlayEffect), typeof(CT_TextCharacterProperties_DML), typeof(CT_LineProperties_DML), typeof(CT_TextUnderlineFillGroupWrapper), typeof(CT_ShapeProperties_DML) };

			ObjectModelChartExPartManager oomPartManager = partManager as ObjectModelChartExPartManager;

			// solidFill is pushed because its colour child needs it on the stack. A solid fill
			// with no colour child stays an empty CT_SolidColorFillProperties.
			CT_SolidColorFillProperties solidFillCtObj = new CT_SolidColorFillProperties();

			ISupportSetProperty parentObj = SerializationUtils.GetISupportSetPropertyImpl(oomPartManager, validAfters, false);

			// We found an object to set this on
			if (null != parentObj)
			{
				parentObj.SetProperty(ElementPropertyIds.SolidFill, solidFillCtObj);
			}

			// Push this on the stack to allow its child to load.
			Push(oomPartManager, solidFillCtObj);
		}
		#endregion //LoadSolidFill
	}
}
