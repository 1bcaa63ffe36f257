/*
 * Reads DrawingML and chart-style XML elements into model objects while a part is being loaded,
 * and also provides small conversion, escaping and lookup helpers for the XLSX serializer. Each
 * Load method reads the current element's attributes through the part manager and builds the
 * matching CT_ object. It then finds the parent among the objects already on the part manager's
 * ContextStack, attaches the new object there, and usually pushes it so that loaders for nested
 * elements can find it in turn. A parent is found either by type through Get<T> or, when several
 * parent types are allowed, through GetISupportSetPropertyImpl together with an ElementPropertyIds
 * key passed to SetProperty. Loaders therefore chain the same way the elements nest: LoadClrFrom
 * pushes a CT_Color_DML, LoadSrgbClr attaches to it and pushes a CT_SRgbColor_DML, and LoadLumMod
 * attaches a percentage to that color.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX
{
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Serialization.Excel2007;
    using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
    using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;
    using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Has no fields and only static members, so every bit of loading state lives in the
    /// ContextStack of the part manager passed to each call.
    /// </summary>
    internal static class SerializationUtils
    {
        /// <summary>
        /// Handles an alpha transform nested in a color element or a style color. The value is read
        /// before the parent lookup, so the element's attributes are consumed even when no parent
        /// matches. The new object is pushed in either case, unlike the blip-effect loaders further
        /// down, which return early. With isVariation true, the last allowed parent is
        /// CT_ColorStyleVariation instead of CT_StyleColor, so the same element can load inside a
        /// color-style variation.
        /// </summary>
        public static void LoadAlpha(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_PositiveFixedPercentage ele = DMLUtils.Read_CT_PositiveFixedPercentage(pm);
            // The first six types are exactly the objects pushed by LoadHslClr, LoadPrstClr,
            // LoadSrgbClr, LoadSchemeClr, LoadScrgbClr and LoadSysClr, which is how a transform
            // written inside a color element reaches that color.
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            // Matching is by exact runtime type, so an instance of a subclass of a listed type
            // would not be chosen.
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            // When nothing matches, the value is not attached anywhere but is still pushed below,
            // so any children it has still find a context object.
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_Alpha, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Same flow as LoadAlpha, but it reads a positive percentage and stores it under
        /// CT_Transform_AlphaMod. The DMLUtils reader changes from one transform to the next to
        /// match the value type of each element.
        /// </summary>
        public static void LoadAlphaMod(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_PositivePercentage ele = DMLUtils.Read_CT_PositivePercentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_AlphaMod, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// LoadAlphaOff is the only transform in this group that uses Read_CT_FixedPercentage.
        /// Otherwise it behaves as LoadAlpha, including the push when no parent is found.
        /// </summary>
        public static void LoadAlphaOff(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_FixedPercentage ele = DMLUtils.Read_CT_FixedPercentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_AlphaOff, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// The red, green and blue loaders, with their Mod and Off variants, all read a plain
        /// CT_Percentage. Only the property id passed to SetProperty tells the parent which channel
        /// and which kind of adjustment a value is.
        /// </summary>
        public static void LoadBlue(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_Percentage ele = DMLUtils.Read_CT_Percentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_Blue, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Differs from LoadBlue only in the id CT_Transform_BlueMod, which is what lets the parent
        /// tell the two values apart even though both are CT_Percentage objects.
        /// </summary>
        public static void LoadBlueMod(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_Percentage ele = DMLUtils.Read_CT_Percentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_BlueMod, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Stored under CT_Transform_BlueOff. The element is read before the lookup, and the object
        /// is pushed even if no color parent is on the stack.
        /// </summary>
        public static void LoadBlueOff(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_Percentage ele = DMLUtils.Read_CT_Percentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_BlueOff, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// The complement, gamma, gray, inverse and inverse-gamma transforms carry no attributes.
        /// The object is therefore constructed directly instead of being read through DMLUtils, yet
        /// it is still attached and pushed like the transforms that carry values.
        /// </summary>
        public static void LoadComp(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_ComplementTransform ele = new CT_ComplementTransform();
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_Complement, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Attribute-free like LoadComp. Only the type CT_GammaTransform and the id
        /// CT_Transform_Gamma differ.
        /// </summary>
        public static void LoadGamma(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_GammaTransform ele = new CT_GammaTransform();
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_Gamma, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Attribute-free as well. The parent records the grayscale transform through
        /// CT_Transform_Gray.
        /// </summary>
        public static void LoadGray(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_GrayscaleTransform ele = new CT_GrayscaleTransform();
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_Gray, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Green follows the same percentage pattern as blue. The channel is identified only by the
        /// CT_Transform_Green id.
        /// </summary>
        public static void LoadGreen(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_Percentage ele = DMLUtils.Read_CT_Percentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_Green, ele);
            pm.ContextStack.Push(ele);
        }

        public static void LoadGreenMod(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_Percentage ele = DMLUtils.Read_CT_Percentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_GreenMod, ele);
            pm.ContextStack.Push(ele);
        }

        public static void LoadGreenOff(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_Percentage ele = DMLUtils.Read_CT_Percentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_GreenOff, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Hue is the only transform here that is read as a positive fixed angle. HueOff below is
        /// read as a plain CT_Angle and hueMod as a positive percentage, so the three hue values
        /// have different types and separate ids.
        /// </summary>
        public static void LoadHue(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_PositiveFixedAngle ele = DMLUtils.Read_CT_PositiveFixedAngle(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_Hue, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Shares the positive-percentage reader with LoadAlphaMod. The CT_Transform_HueMod id
        /// keeps it apart from the alpha modulation.
        /// </summary>
        public static void LoadHueMod(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_PositivePercentage ele = DMLUtils.Read_CT_PositivePercentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_HueMod, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Reads a signed angle rather than the positive angle used by LoadHue.
        /// </summary>
        public static void LoadHueOff(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_Angle ele = DMLUtils.Read_CT_Angle(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_HueOff, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Inverse transform with no attributes; it is constructed, attached if a color parent is
        /// found, and pushed.
        /// </summary>
        public static void LoadInv(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_InverseTransform ele = new CT_InverseTransform();
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_Inv, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Inverse-gamma transform with no attributes. Its parent lookup and push work the same way
        /// as in LoadGamma.
        /// </summary>
        public static void LoadInvGamma(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_InverseGammaTransform ele = new CT_InverseGammaTransform();
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_InvGamma, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Lum, LumMod and LumOff, like Sat, SatMod and SatOff further down, all read
        /// CT_Percentage. Only the property id separates the six values on the parent color.
        /// </summary>
        public static void LoadLum(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_Percentage ele = DMLUtils.Read_CT_Percentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_Lum, ele);
            pm.ContextStack.Push(ele);
        }

        public static void LoadLumMod(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_Percentage ele = DMLUtils.Read_CT_Percentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_LumMod, ele);
            pm.ContextStack.Push(ele);
        }

        public static void LoadLumOff(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_Percentage ele = DMLUtils.Read_CT_Percentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_LumOff, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Red repeats the blue and green pattern. With isVariation false, a CT_StyleColor is
        /// accepted as parent in place of CT_ColorStyleVariation.
        /// </summary>
        public static void LoadRed(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_Percentage ele = DMLUtils.Read_CT_Percentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_Red, ele);
            pm.ContextStack.Push(ele);
        }

        public static void LoadRedMod(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_Percentage ele = DMLUtils.Read_CT_Percentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_RedMod, ele);
            pm.ContextStack.Push(ele);
        }

        public static void LoadRedOff(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_Percentage ele = DMLUtils.Read_CT_Percentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_RedOff, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Saturation uses the plain percentage reader. The id CT_Transform_Sat separates it from
        /// satMod and satOff.
        /// </summary>
        public static void LoadSat(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_Percentage ele = DMLUtils.Read_CT_Percentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_Sat, ele);
            pm.ContextStack.Push(ele);
        }

        public static void LoadSatMod(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_Percentage ele = DMLUtils.Read_CT_Percentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_SatMod, ele);
            pm.ContextStack.Push(ele);
        }

        public static void LoadSatOff(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_Percentage ele = DMLUtils.Read_CT_Percentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_SatOff, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Shade and tint share the positive fixed-percentage reader with LoadAlpha and differ from
        /// it only in their ids.
        /// </summary>
        public static void LoadShade(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_PositiveFixedPercentage ele = DMLUtils.Read_CT_PositiveFixedPercentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_Shade, ele);
            pm.ContextStack.Push(ele);
        }

        public static void LoadTint(XmlPartManagerBase pm, bool isVariation = false)
        {
            CT_PositiveFixedPercentage ele = DMLUtils.Read_CT_PositiveFixedPercentage(pm);
            Type[] parentTypes = new Type[] { typeof(CT_HslColor), typeof(CT_PresetColor), typeof(CT_SRgbColor_DML), typeof(CT_SchemeColor_DML), typeof(CT_ScRgbColor), typeof(CT_SystemColor), isVariation ? typeof(CT_ColorStyleVariation) : typeof(CT_StyleColor) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_Tint, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Creates an empty CT_Color_DML container instead of reading a value. The color element
        /// nested inside clrFrom is attached later by one of the color loaders, which list
        /// CT_Color_DML as a parent type. A CT_ColorChangeEffect, pushed by LoadClrChange, must be
        /// on the stack; without one the method returns before pushing, so nothing from this
        /// element is available for nested colors to attach to.
        /// </summary>
        public static void LoadClrFrom(XmlPartManagerBase pm)
        {
            CT_ColorChangeEffect ele = Get<CT_ColorChangeEffect>(pm);
            if (ele == null)
                return;

            CT_Color_DML colorDML = new CT_Color_DML();
            ele.ClrFrom = colorDML;
            pm.ContextStack.Push(colorDML);
        }

        /// <summary>
        /// Mirror of LoadClrFrom for the target color. Both assign to the CT_ColorChangeEffect
        /// found on the stack, so the order in which the two elements appear does not affect the
        /// result.
        /// </summary>
        public static void LoadClrTo(XmlPartManagerBase pm)
        {
            CT_ColorChangeEffect ele = Get<CT_ColorChangeEffect>(pm);
            if (ele == null)
                return;

            CT_Color_DML colorDML = new CT_Color_DML();
            ele.ClrTo = colorDML;
            pm.ContextStack.Push(colorDML);
        }

        /// <summary>
        /// Needs a CT_StretchInfoProperties on the stack. The rectangle is read from the element's
        /// attributes, stored as FillRect and pushed.
        /// </summary>
        public static void LoadFillRect(XmlPartManagerBase pm)
        {
            CT_StretchInfoProperties parent = Get<CT_StretchInfoProperties>(pm);
            if (parent == null)
                return;

            CT_RelativeRect ele = DMLUtils.Read_CT_RelativeRect(pm);
            parent.FillRect = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Stores the linear shade on parent.Group, the same object that LoadPath writes its Path
        /// to. Group is dereferenced without a check, so it must already exist on the gradient fill
        /// found on the stack.
        /// </summary>
        public static void LoadLin(XmlPartManagerBase pm)
        {
            CT_GradientFillProperties parent = Get<CT_GradientFillProperties>(pm);
            if (parent == null)
                return;

            int? ang;
            bool? scaled;
            // Angle and scaling come back through out parameters as nullables and are copied onto
            // a new object.
            CT_LinearShadeProperties.Read(pm, out ang, out scaled);
            var ele = new CT_LinearShadeProperties { Ang = ang, Scaled = scaled };
            parent.Group.Lin = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// The pushed CT_PathShadeProperties is what LoadFillToRect looks up when a fillToRect
        /// element follows inside path.
        /// </summary>
        public static void LoadPath(XmlPartManagerBase pm)
        {
            CT_GradientFillProperties parent = Get<CT_GradientFillProperties>(pm);
            if (parent == null)
                return;

            ST_PathShadeType? path;
            CT_PathShadeProperties.Read(pm, out path);
            var ele = new CT_PathShadeProperties { Path = path };
            parent.Group.Path = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// tileRect is stored on the gradient fill itself, not on its Group as lin and path are.
        /// </summary>
        public static void LoadTileRect(XmlPartManagerBase pm)
        {
            CT_GradientFillProperties parent = Get<CT_GradientFillProperties>(pm);
            if (parent == null)
                return;

            CT_RelativeRect ele = DMLUtils.Read_CT_RelativeRect(pm);
            parent.TileRect = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Each gs element appends one stop in document order. Two stops with the same position are
        /// kept as separate entries. The parent is the CT_GradientStopList wrapper pushed by
        /// LoadGsLst.
        /// </summary>
        public static void LoadGs(XmlPartManagerBase pm)
        {
            CT_GradientStopList parent = Get<CT_GradientStopList>(pm);
            if (parent == null)
                return;

            ST_PositiveFixedPercentage pos;
            // Pos is read as a non-nullable value, so the stop always carries a position.
            CT_GradientStop.Read(pm, out pos);
            var ele = new CT_GradientStop{Pos = pos};
            parent.Gs.Add(ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// The parent is the CT_PathShadeProperties pushed by LoadPath; the rectangle goes to its
        /// FillToRect.
        /// </summary>
        public static void LoadFillToRect(XmlPartManagerBase pm)
        {
            CT_PathShadeProperties parent = Get<CT_PathShadeProperties>(pm);
            if (parent == null)
                return;

            CT_RelativeRect ele = DMLUtils.Read_CT_RelativeRect(pm);
            parent.FillToRect = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Like LoadClrFrom, creates an empty color container for the pattern fill's background,
        /// and the actual color arrives through a nested color loader. It requires a
        /// CT_PatternFillProperties on the stack.
        /// </summary>
        public static void LoadBgClr(XmlPartManagerBase pm)
        {
            CT_PatternFillProperties parent = Get<CT_PatternFillProperties>(pm);
            if (parent == null)
                return;

            CT_Color_DML colorDML = new CT_Color_DML();
            parent.BgClr = colorDML;
            pm.ContextStack.Push(colorDML);
        }

        /// <summary>
        /// Does for the foreground what LoadBgClr does for the background; both write to the same
        /// pattern fill.
        /// </summary>
        public static void LoadFgClr(XmlPartManagerBase pm)
        {
            CT_PatternFillProperties parent = Get<CT_PatternFillProperties>(pm);
            if (parent == null)
                return;

            CT_Color_DML colorDML = new CT_Color_DML();
            parent.FgClr = colorDML;
            pm.ContextStack.Push(colorDML);
        }

        /// <summary>
        /// Reads the container's type and name and attaches the container to text run properties or
        /// shape properties through CT_BaseStyles_EffectDag. The container is pushed whether or not
        /// a parent matched.
        /// </summary>
        public static void LoadEffectDag(XmlPartManagerBase pm)
        {
            ST_EffectContainerType? type;
            string name;
            CT_EffectContainer.Read(pm, out type, out name);
            CT_EffectContainer ele = new CT_EffectContainer { Type = type, Name = name };
            Type[] parentTypes = new Type[] { typeof(CT_TextCharacterProperties_DML), typeof(CT_ShapeProperties_DML) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_BaseStyles_EffectDag, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// A gradient fill may sit under text run properties, a fill overlay effect, line
        /// properties or shape properties. Each of these receives it through the same
        /// CT_FillProperties_gradFill id. It is pushed even when no parent matched, so gsLst, lin,
        /// path and tileRect children still find a CT_GradientFillProperties to fill.
        /// </summary>
        public static void LoadGradFill(XmlPartManagerBase pm)
        {
            ST_TileFlipMode? flip;
            bool? rotWithShape;
            CT_GradientFillProperties.Read(pm, out flip, out rotWithShape);
            CT_GradientFillProperties ele = new CT_GradientFillProperties() { Flip = flip, RotWithShape = rotWithShape };
            Type[] parentTypes = new Type[] { typeof(CT_TextCharacterProperties_DML), typeof(CT_FillOverlayEffect), typeof(CT_LineProperties_DML), typeof(CT_ShapeProperties_DML) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_FillProperties_gradFill, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Creates an empty scene with no attributes. Its camera and lightRig children are attached
        /// by LoadCamera and LoadLightRig, which look the scene up by type.
        /// </summary>
        public static void LoadScene3d(XmlPartManagerBase pm)
        {
            Type[] parentTypes = new Type[] { typeof(CT_TextBodyProperties_DML), typeof(CT_ShapeProperties_DML), typeof(CT_EffectStyleItem) };
            CT_Scene3D ele = new CT_Scene3D();
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Scene3D_scene3d, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Reads z, extrusion height, contour width and material through Read_CT_Shape3D. Bevels
        /// and the contour and extrusion colors are attached later by the loaders that look up
        /// CT_Shape3D.
        /// </summary>
        public static void LoadSp3d(XmlPartManagerBase pm)
        {
            Type[] parentTypes = new Type[] { typeof(CT_TextBodyProperties_DML), typeof(CT_ShapeProperties_DML), typeof(CT_EffectStyleItem) };
            CT_Shape3D ele = Read_CT_Shape3D(pm);
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Shape3D_sp3d, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Glow is accepted only directly under a CT_EffectList. Without one, the element is
        /// skipped without reading its attributes and without pushing, so color children of the
        /// glow have no CT_GlowEffect from it to attach to.
        /// </summary>
        public static void LoadGlow(XmlPartManagerBase pm)
        {
            CT_EffectList parent = Get<CT_EffectList>(pm);
            if (parent == null)
                return;

            long? rad;
            CT_GlowEffect.Read(pm, out rad);
            var ele = new CT_GlowEffect { Rad = rad };
            parent.Glow = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// The blip-effect loaders take an optional parentTypes list that defaults to a blip alone,
        /// so callers can reuse them inside other containers. They look the parent up first and
        /// return before reading any attributes or pushing anything when none matches, which is the
        /// reverse order of the color transforms above.
        /// </summary>
        public static void LoadAlphaBiLevel(XmlPartManagerBase pm, Type[] parentTypes = null)
        {
            if (parentTypes == null) parentTypes = new Type[] { typeof(CT_Blip_DML) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance == null)
                return;

            int thresh;
            CT_AlphaBiLevelEffect.Read(pm, out thresh);
            CT_AlphaBiLevelEffect ele = new CT_AlphaBiLevelEffect { Thresh = thresh };
            instance.SetProperty(ElementPropertyIds.CT_Transform_AlphaBiLevel, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Attribute-free, so no reader is called. The object only records the element's presence
        /// on the parent under CT_Transform_AlphaCeiling.
        /// </summary>
        public static void LoadAlphaCeiling(XmlPartManagerBase pm, Type[] parentTypes = null)
        {
            if (parentTypes == null) parentTypes = new Type[] { typeof(CT_Blip_DML) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance == null)
                return;

            CT_AlphaCeilingEffect ele = new CT_AlphaCeilingEffect();
            instance.SetProperty(ElementPropertyIds.CT_Transform_AlphaCeiling, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Same shape as LoadAlphaCeiling, with CT_AlphaFloorEffect and its own id.
        /// </summary>
        public static void LoadAlphaFloor(XmlPartManagerBase pm, Type[] parentTypes = null)
        {
            if (parentTypes == null) parentTypes = new Type[] { typeof(CT_Blip_DML) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance == null)
                return;

            CT_AlphaFloorEffect ele = new CT_AlphaFloorEffect();
            instance.SetProperty(ElementPropertyIds.CT_Transform_AlphaFloor, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// CT_AlphaInverseEffect is also in the color loaders' parent list, so a color nested
        /// inside alphaInv attaches to the object pushed here.
        /// </summary>
        public static void LoadAlphaInv(XmlPartManagerBase pm, Type[] parentTypes = null)
        {
            if (parentTypes == null) parentTypes = new Type[] { typeof(CT_Blip_DML) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance == null)
                return;

            CT_AlphaInverseEffect ele = new CT_AlphaInverseEffect();
            instance.SetProperty(ElementPropertyIds.CT_Transform_AlphaInv, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// The amount is read as a nullable int and copied as it is onto the new effect before it
        /// is attached.
        /// </summary>
        public static void LoadAlphaModFix(XmlPartManagerBase pm, Type[] parentTypes = null)
        {
            if (parentTypes == null) parentTypes = new Type[] { typeof(CT_Blip_DML) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance == null)
                return;

            int? amt;
            CT_AlphaModulateFixedEffect.Read(pm, out amt);
            CT_AlphaModulateFixedEffect ele = new CT_AlphaModulateFixedEffect { Amt = amt };
            instance.SetProperty(ElementPropertyIds.CT_Transform_AlphaModFix, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// The replacement alpha is read as a plain int and copied onto the effect.
        /// </summary>
        public static void LoadAlphaRepl(XmlPartManagerBase pm, Type[] parentTypes = null)
        {
            if (parentTypes == null) parentTypes = new Type[] { typeof(CT_Blip_DML) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance == null)
                return;

            int a;
            CT_AlphaReplaceEffect.Read(pm, out a);
            CT_AlphaReplaceEffect ele = new CT_AlphaReplaceEffect { A = a };
            instance.SetProperty(ElementPropertyIds.CT_Transform_AlphaRepl, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Reads its threshold as a plain int, like LoadAlphaBiLevel, but is stored under
        /// CT_Transform_BiLevel.
        /// </summary>
        public static void LoadBiLevel(XmlPartManagerBase pm, Type[] parentTypes = null)
        {
            if (parentTypes == null) parentTypes = new Type[] { typeof(CT_Blip_DML) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance == null)
                return;

            int thresh;
            CT_BiLevelEffect.Read(pm, out thresh);
            CT_BiLevelEffect ele = new CT_BiLevelEffect  { Thresh = thresh };
            instance.SetProperty(ElementPropertyIds.CT_Transform_BiLevel, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Blur and fill overlay are the two loaders in this group whose default parents include
        /// CT_EffectList besides the blip, so the same element is accepted in a blip and in an
        /// effect list.
        /// </summary>
        public static void LoadBlur(XmlPartManagerBase pm, Type[] parentTypes = null)
        {
            if (parentTypes == null) parentTypes = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectList) }; 
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance == null)
                return;

            long? rad;
            bool? grow;
            CT_BlurEffect.Read(pm, out rad, out grow);
            CT_BlurEffect ele = new CT_BlurEffect { Grow = grow, Rad = rad };
            instance.SetProperty(ElementPropertyIds.CT_Transform_Blur, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// The pushed CT_ColorChangeEffect is the parent that LoadClrFrom and LoadClrTo look for,
        /// so clrChange must be loaded before its two children.
        /// </summary>
        public static void LoadClrChange(XmlPartManagerBase pm, Type[] parentTypes = null)
        {
            if (parentTypes == null) parentTypes = new Type[] { typeof(CT_Blip_DML) }; 
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance == null)
                return;

            Nullable<bool> useA;
            CT_ColorChangeEffect.Read(pm, out useA);
            CT_ColorChangeEffect ele = new CT_ColorChangeEffect { UseA = useA };
            instance.SetProperty(ElementPropertyIds.CT_Transform_ClrChange, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Carries no attributes. The replacement color arrives through a color loader, which lists
        /// CT_ColorReplaceEffect among its parents.
        /// </summary>
        public static void LoadClrRepl(XmlPartManagerBase pm, Type[] parentTypes = null)
        {
            if (parentTypes == null) parentTypes = new Type[] { typeof(CT_Blip_DML) }; 
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance == null)
                return;

            CT_ColorReplaceEffect ele = new CT_ColorReplaceEffect();
            instance.SetProperty(ElementPropertyIds.CT_Transform_ClrRepl, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Carries no attributes. The colors nested in duotone reach this object through the color
        /// loaders, which list CT_DuotoneEffect as a parent.
        /// </summary>
        public static void LoadDuotone(XmlPartManagerBase pm, Type[] parentTypes = null)
        {
            if (parentTypes == null) parentTypes = new Type[] { typeof(CT_Blip_DML) }; 
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance == null)
                return;

            CT_DuotoneEffect ele = new CT_DuotoneEffect();
            instance.SetProperty(ElementPropertyIds.CT_Transform_Duotone, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Unlike its neighbours, reads the blend mode before looking up the parent and pushes even
        /// when no parent matches. A fill nested inside the overlay therefore still finds a
        /// CT_FillOverlayEffect, which LoadGradFill and LoadFillHelper accept as a parent.
        /// </summary>
        public static void LoadFillOverlay(XmlPartManagerBase pm, Type[] parentTypes = null)
        {
            ST_BlendMode blend;
            CT_FillOverlayEffect.Read(pm, out blend);
            CT_FillOverlayEffect ele = new CT_FillOverlayEffect { Blend = blend };

            if (parentTypes == null) parentTypes = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectList) }; 
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Transform_FillOverlay, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Attribute-free. It is stored under ElementPropertyIds.GrayscaleEffect rather than a
        /// CT_Transform_ id.
        /// </summary>
        public static void LoadGrayscl(XmlPartManagerBase pm, Type[] parentTypes = null)
        {
            if (parentTypes == null) parentTypes = new Type[] { typeof(CT_Blip_DML) }; 
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance == null)
                return;

            CT_GrayscaleEffect ele = new CT_GrayscaleEffect();
            instance.SetProperty(ElementPropertyIds.GrayscaleEffect, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Hue, saturation and luminance are each read as nullable ints and copied onto one
        /// CT_HSLEffect.
        /// </summary>
        public static void LoadHsl(XmlPartManagerBase pm, Type[] parentTypes = null)
        {
            if (parentTypes == null) parentTypes = new Type[] { typeof(CT_Blip_DML) }; 
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance == null)
                return;

            int? hue;
            int? sat;
            int? lum;
            CT_HSLEffect.Read(pm, out hue, out sat, out lum);
            CT_HSLEffect ele = new CT_HSLEffect() { Hue = hue, Sat = sat, Lum = lum };
            instance.SetProperty(ElementPropertyIds.CT_Transform_Hsl, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Shadow and reflection effects accept only a CT_EffectList parent, found by type. Each
        /// assignment replaces any effect of the same kind already set on that list, so a repeated
        /// element leaves the last one in place.
        /// </summary>
        public static void LoadInnerShdw(XmlPartManagerBase pm)
        {
            CT_EffectList parent = Get<CT_EffectList>(pm);
            if (parent == null)
                return;

            long? blurRad;
            long? dist;
            int? dir;
            CT_InnerShadowEffect.Read(pm, out blurRad, out dist, out dir);
            var ele = new CT_InnerShadowEffect { BlurRad = blurRad, Dist = dist, Dir = dir };
            parent.InnerShdw = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Nine attributes are read in one call and copied across. The pushed object is also a
        /// parent type for nested colors, which is how the shadow gets its color.
        /// </summary>
        public static void LoadOuterShdw(XmlPartManagerBase pm)
        {
            CT_EffectList parent = Get<CT_EffectList>(pm);
            if (parent == null)
                return;

            long? blurRad;
            long? dist;
            int? dir;
            int? sx;
            int? sy;
            int? kx;
            int? ky;
            ST_RectAlignment? algn;
            bool? rotWithShape;
            CT_OuterShadowEffect.Read(pm, out blurRad, out dist, out dir, out sx, out sy, out kx, out ky, out algn, out rotWithShape);
            CT_OuterShadowEffect ele = new CT_OuterShadowEffect
            {
                Algn = algn,
                BlurRad = blurRad,
                Dir = dir,
                Dist = dist,
                Kx = kx,
                Ky = ky,
                RotWithShape = rotWithShape,
                Sx = sx,
                Sy = sy
            };
            parent.OuterShdw = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// The preset, distance and direction come from one read. The pushed effect is a parent
        /// type for the nested color, as with the other shadows.
        /// </summary>
        public static void LoadPrstShdw(XmlPartManagerBase pm)
        {
            CT_EffectList parent = Get<CT_EffectList>(pm);
            if (parent == null)
                return;

            ST_PresetShadowVal prst = ST_PresetShadowVal.shdw1;
            long? dist;
            int? dir;
            CT_PresetShadowEffect.Read(pm, out prst, out dist, out dir);
            var ele = new CT_PresetShadowEffect { Dir = dir, Dist = dist, Prst = prst };
            parent.PrstShdw = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Fourteen attributes are read in one call and copied across one to one. Like the other
        /// effect-list loaders, it returns without reading or pushing when no CT_EffectList is on
        /// the stack.
        /// </summary>
        public static void LoadReflection(XmlPartManagerBase pm)
        {
            CT_EffectList parent = Get<CT_EffectList>(pm);
            if (parent == null)
                return;

            long? blurRad;
            int? stA;
            int? endA;
            int? stPos;
            int? endPos;
            long? dist;
            int? dir;
            int? fadeDir;
            int? sx;
            int? sy;
            int? kx;
            int? ky;
            ST_RectAlignment? algn;
            bool? rotWithShape;
            CT_ReflectionEffect.Read(pm, out blurRad, out stA, out endA, out stPos, out endPos, out dist, out dir, out fadeDir, out sx, out sy, out kx, out ky, out algn, out rotWithShape);
            CT_ReflectionEffect ele = new CT_ReflectionEffect
            {
                Algn = algn,
                BlurRad = blurRad,
                Dir = dir,
                Dist = dist,
                EndA = endA,
                EndPos = endPos,
                FadeDir = fadeDir,
                Kx = kx,
                Ky = ky,
                RotWithShape = rotWithShape,
                StA = stA,
                StPos = stPos,
                Sx = sx,
                Sy = sy
            };
            parent.Reflection = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// The radius is a non-nullable long here, while the glow radius is nullable.
        /// </summary>
        public static void LoadSoftEdge(XmlPartManagerBase pm)
        {
            CT_EffectList parent = Get<CT_EffectList>(pm);
            if (parent == null)
                return;

            long rad;
            CT_SoftEdgesEffect.Read(pm, out rad);
            var ele = new CT_SoftEdgesEffect { Rad = rad };
            parent.SoftEdge = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Needs a CT_Scene3D, pushed by LoadScene3d. The pushed camera is one of the two parents
        /// that LoadRot accepts.
        /// </summary>
        public static void LoadCamera(XmlPartManagerBase pm)
        {
            CT_Scene3D parent = Get<CT_Scene3D>(pm);
            if (parent == null)
                return;

            ST_PresetCameraType prst;
            int? fov;
            int? zoom;
            CT_Camera.Read(pm, out prst, out fov, out zoom);
            var ele = new CT_Camera { Fov = fov, Prst = prst, Zoom = zoom };
            parent.Camera = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// The light rig is also a parent for LoadRot. A rotation goes to whichever of the camera
        /// or light rig the stack lookup returns.
        /// </summary>
        public static void LoadLightRig(XmlPartManagerBase pm)
        {
            CT_Scene3D parent = Get<CT_Scene3D>(pm);
            if (parent == null)
                return;

            ST_LightRigType rig;
            ST_LightRigDirection dir;
            CT_LightRig.Read(pm, out rig, out dir);
            var ele = new CT_LightRig { Dir = dir, Rig = rig };
            parent.LightRig = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Needs a CT_Backdrop on the stack. The three coordinates are read as longs and stored as
        /// the backdrop's anchor point.
        /// </summary>
        public static void LoadAnchor(XmlPartManagerBase pm)
        {
            CT_Backdrop parent = Get<CT_Backdrop>(pm);
            if (parent == null)
                return;

            long x = 0;
            long y = 0;
            long z = 0;
            CT_Point3D.Read(pm, out x, out y, out z);
            var ele = new CT_Point3D { X = x, Y = y, Z = z };
            parent.Anchor = ele;
            pm.ContextStack.Push(ele);
        }

        public static void LoadNorm(XmlPartManagerBase pm)
        {
            CT_Backdrop parent = Get<CT_Backdrop>(pm);
            if (parent == null)
                return;

            CT_Vector3D ele = Read_CT_Vector3D(pm);
            parent.Norm = ele;
        }

        /// <summary>
        /// Shares Read_CT_Vector3D with LoadNorm, and both vectors go to the same CT_Backdrop.
        /// </summary>
        public static void LoadUp(XmlPartManagerBase pm)
        {
            CT_Backdrop parent = Get<CT_Backdrop>(pm);
            if (parent == null)
                return;

            CT_Vector3D ele = Read_CT_Vector3D(pm);
            parent.Up = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Reads latitude, longitude and revolution before the lookup. The rotation is pushed
        /// whether or not a camera or light rig was found.
        /// </summary>
        public static void LoadRot(XmlPartManagerBase pm)
        {
            int lat = 0;
            int lon = 0;
            int rev = 0;
            CT_SphereCoords.Read(pm, out lat, out lon, out rev);
            var ele = new CT_SphereCoords { Lat = lat, Lon = lon, Rev = rev };

            Type[] parentTypes = new Type[] { typeof(CT_Camera), typeof(CT_LightRig) };

            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_SphereCoords_rot, ele);

            pm.ContextStack.Push(ele);
        }
        
        /// <summary>
        /// Bottom and top bevels are read the same way by CT_Bevel.Read and differ only in which
        /// property of the CT_Shape3D receives them.
        /// </summary>
        public static void LoadBevelB(XmlPartManagerBase pm)
        {
            CT_Shape3D parent = Get<CT_Shape3D>(pm);
            if (parent == null)
                return;

            long? w;
            long? h;
            ST_BevelPresetType? prst;
            CT_Bevel.Read(pm, out w, out h, out prst);
            var ele = new CT_Bevel { H = h, Prst = prst, W = w };
            parent.BevelB = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Top-bevel counterpart of LoadBevelB; it requires the same CT_Shape3D parent pushed by
        /// LoadSp3d.
        /// </summary>
        public static void LoadBevelT(XmlPartManagerBase pm)
        {
            CT_Shape3D parent = Get<CT_Shape3D>(pm);
            if (parent == null)
                return;

            long? w;
            long? h;
            ST_BevelPresetType? prst;
            CT_Bevel.Read(pm, out w, out h, out prst);
            var ele = new CT_Bevel { H = h, Prst = prst, W = w };
            parent.BevelT = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Empty color container like LoadClrFrom; the nested color element fills it in.
        /// </summary>
        public static void LoadContourClr(XmlPartManagerBase pm)
        {
            CT_Shape3D parent = Get<CT_Shape3D>(pm);
            if (parent == null)
                return;

            CT_Color_DML colorDML = new CT_Color_DML();
            parent.ContourClr = colorDML;
            pm.ContextStack.Push(colorDML);
        }

        /// <summary>
        /// Same as LoadContourClr, but the container becomes the shape's extrusion color.
        /// </summary>
        public static void LoadExtrusionClr(XmlPartManagerBase pm)
        {
            CT_Shape3D parent = Get<CT_Shape3D>(pm);
            if (parent == null)
                return;

            CT_Color_DML colorDML = new CT_Color_DML();
            parent.ExtrusionClr = colorDML;
            pm.ContextStack.Push(colorDML);
        }

        /// <summary>
        /// The six color loaders share one list of twelve parent types: the color container,
        /// color-bearing effects, gradient stops, solid fills and chart-style references. Each
        /// passes its own CT_Color_ id, so the parent knows which color model it received. The
        /// color is read before the lookup and is always pushed, so its transform children find it.
        /// </summary>
        public static void LoadHslClr(XmlPartManagerBase pm)
        {
            CT_HslColor ele = CT_HslColor.Read(pm);
            Type[] parentTypes = new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), 
                typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect),
                typeof(CT_GradientStop), typeof(CT_SolidColorFillProperties), typeof(CT_StyleReference), typeof(CT_FontReference_ChartStyle) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Color_hslClr, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Preset color, stored under CT_Color_prstClr. The pushed CT_PresetColor is a parent type
        /// for every color transform loader above.
        /// </summary>
        public static void LoadPrstClr(XmlPartManagerBase pm)
        {
            CT_PresetColor ele = CT_PresetColor.Read(pm);
            Type[] parentTypes = new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), 
                typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect),
                typeof(CT_GradientStop), typeof(CT_SolidColorFillProperties), typeof(CT_StyleReference), typeof(CT_FontReference_ChartStyle) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Color_prstClr, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Scheme color, stored under CT_Color_schemeClr. It is commonly followed by lumMod or
        /// lumOff children that attach to the object pushed here.
        /// </summary>
        public static void LoadSchemeClr(XmlPartManagerBase pm)
        {
            CT_SchemeColor_DML ele = CT_SchemeColor_DML.Read(pm);
            Type[] parentTypes = new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), 
                typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect),
                typeof(CT_GradientStop), typeof(CT_SolidColorFillProperties), typeof(CT_StyleReference), typeof(CT_FontReference_ChartStyle) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Color_schemeClr, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// scRGB color, stored under CT_Color_scrgbClr.
        /// </summary>
        public static void LoadScrgbClr(XmlPartManagerBase pm)
        {
            CT_ScRgbColor ele = CT_ScRgbColor.Read(pm);
            Type[] parentTypes = new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), 
                typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect),
                typeof(CT_GradientStop), typeof(CT_SolidColorFillProperties), typeof(CT_StyleReference), typeof(CT_FontReference_ChartStyle) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Color_scrgbClr, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// sRGB color, stored under CT_Color_srgbClr.
        /// </summary>
        public static void LoadSrgbClr(XmlPartManagerBase pm)
        {
            CT_SRgbColor_DML ele = CT_SRgbColor_DML.Read(pm);
            Type[] parentTypes = new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), 
                typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect),
                typeof(CT_GradientStop), typeof(CT_SolidColorFillProperties), typeof(CT_StyleReference), typeof(CT_FontReference_ChartStyle) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Color_srgbClr, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// System color, stored under CT_Color_sysClr.
        /// </summary>
        public static void LoadSysClr(XmlPartManagerBase pm)
        {
            CT_SystemColor ele = CT_SystemColor.Read(pm);
            Type[] parentTypes = new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), 
                typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect),
                typeof(CT_GradientStop), typeof(CT_SolidColorFillProperties), typeof(CT_StyleReference), typeof(CT_FontReference_ChartStyle) };
            ISupportSetProperty instance = GetISupportSetPropertyImpl(pm, parentTypes);
            if (instance != null)
                instance.SetProperty(ElementPropertyIds.CT_Color_sysClr, ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// The join loaders write to parent.Group_Join and the dash loaders to parent.Group_Dash.
        /// Bevel, Round and Miter all set a member of the same join group, as PrstDash and CustDash
        /// do on the dash group. Group_Join is used without a null check.
        /// </summary>
        public static void LoadBevel(XmlPartManagerBase pm)
        {
            CT_LineProperties_DML parent = Get<CT_LineProperties_DML>(pm);
            if (parent == null)
                return;

            CT_LineJoinBevel ele = new CT_LineJoinBevel();
            parent.Group_Join.Bevel = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// The pushed CT_DashStopList is the parent that LoadDs appends dash stops to.
        /// </summary>
        public static void LoadCustDash(XmlPartManagerBase pm)
        {
            CT_LineProperties_DML parent = Get<CT_LineProperties_DML>(pm);
            if (parent == null)
                return;

            CT_DashStopList ele = new CT_DashStopList();
            parent.Group_Dash.CustDash = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Head and tail ends share Read_CT_LineEndProperties and differ only in the property they
        /// fill on the line.
        /// </summary>
        public static void LoadHeadEnd(XmlPartManagerBase pm)
        {
            CT_LineProperties_DML parent = Get<CT_LineProperties_DML>(pm);
            if (parent == null)
                return;

            CT_LineEndProperties ele = DMLUtils.Read_CT_LineEndProperties(pm);
            parent.HeadEnd = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// The miter join is read from attributes, unlike bevel and round, which have none.
        /// </summary>
        public static void LoadMiter(XmlPartManagerBase pm)
        {
            CT_LineProperties_DML parent = Get<CT_LineProperties_DML>(pm);
            if (parent == null)
                return;

            CT_LineJoinMiterProperties ele = DMLUtils.Read_CT_LineJoinMiterProperties(pm);
            parent.Group_Join.Miter = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// The preset dash goes into the same Group_Dash object that LoadCustDash uses.
        /// </summary>
        public static void LoadPrstDash(XmlPartManagerBase pm)
        {
            CT_LineProperties_DML parent = Get<CT_LineProperties_DML>(pm);
            if (parent == null)
                return;

            CT_PresetLineDashProperties ele = DMLUtils.Read_CT_PresetLineDashProperties(pm);
            parent.Group_Dash.PrstDash = ele;
            pm.ContextStack.Push(ele);
        }
        
        public static void LoadRound(XmlPartManagerBase pm)
        {
            CT_LineProperties_DML parent = Get<CT_LineProperties_DML>(pm);
            if (parent == null)
                return;

            CT_LineJoinRound ele = new CT_LineJoinRound();
            parent.Group_Join.Round = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Tail-end counterpart of LoadHeadEnd, on the same CT_LineProperties_DML parent.
        /// </summary>
        public static void LoadTailEnd(XmlPartManagerBase pm)
        {
            CT_LineProperties_DML parent = Get<CT_LineProperties_DML>(pm);
            if (parent == null)
                return;

            CT_LineEndProperties ele = DMLUtils.Read_CT_LineEndProperties(pm);
            parent.TailEnd = ele;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Appends each ds element in document order. It relies on the list's Ds collection already
        /// existing, because nothing here creates it.
        /// </summary>
        public static void LoadDs(XmlPartManagerBase pm)
        {
            CT_DashStopList parent = Get<CT_DashStopList>(pm);
            if (parent == null)
                return;

            CT_DashStop ele = DMLUtils.Read_CT_DashStop(pm);
            parent.Ds.Add(ele);
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Gives the gradient fill the List itself rather than the wrapper, while the wrapper is
        /// what gets pushed. Both refer to the same List instance, so every stop LoadGs later adds
        /// to the wrapper's Gs appears in parent.GsLst without a copy. Assigning a new list
        /// replaces any stops from an earlier gsLst on the same fill.
        /// </summary>
        public static void LoadGsLst(XmlPartManagerBase pm)
        {
            CT_GradientFillProperties parent = Get<CT_GradientFillProperties>(pm);
            if (parent == null)
                return;

            CT_GradientStopList ele = new CT_GradientStopList { Gs = new List<CT_GradientStop>() };
            parent.GsLst = ele.Gs;
            pm.ContextStack.Push(ele);
        }

        /// <summary>
        /// Generic attach-and-push for fills in theme parts. The caller has already built instance
        /// and chooses the property id. The part manager must be an ObjectModelThemePartManager,
        /// because the cast result is used directly. The instance is pushed even when none of the
        /// four parent types matched.
        /// </summary>
        public static void LoadFillHelper<T>(XmlPartManagerBase partManager, T instance, ElementPropertyIds propId) where T : ISaveToXLSX
        {
            var pm = partManager as ObjectModelThemePartManager;
            Type[] parentTypes = new Type[] { typeof(CT_BackgroundFillStyleList), typeof(CT_FillOverlayEffect), typeof(CT_FillStyleList), typeof(CT_LineProperties_DML) };
            ISupportSetProperty setter = GetISupportSetPropertyImpl(pm, parentTypes);
            if (setter != null)
                setter.SetProperty(propId, instance);
            pm.ContextStack.Push(instance);
        }

        /// <summary>
        /// Adds the item to the existing list, or to a new list if there is none.
        /// </summary>
        /// <typeparam name="T">Type of list.</typeparam>
        /// <param name="item">Item to add to list.</param>
        /// <param name="existing">Existing list, if there is one.</param>
        /// <returns>List containing the item.</returns>
        public static List<T> ToList<T>(T item, List<T> existing) where T : class
        {
            // The existing list is changed and returned, so callers holding it see the addition; a
            // null list yields a new one-element list. For example, ToList(x, null) gives [x], and
            // passing that list with y gives [x, y] in the same instance.
            List<T> result = existing != null ? existing : new List<T>();
            result.Add(item);
            return result;
        }

        /// <summary>
        /// Returns the first element, or null for a null or empty list. Any later elements are
        /// ignored.
        /// </summary>
        public static T FromList<T>(List<T> list) where T : class
        {
            if (list == null)
            {
                return null;
            }
            if (list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// Delegates to the stack's typed lookup. Callers treat a null result as having no parent
        /// of that type and return early.
        /// </summary>
        public static T Get<T>(XmlPartManagerBase partManager, bool assert = true)
        {
            T result = partManager.ContextStack.Get<T>();
            if (assert && result == null)
            {
                string name = typeof(T).Name;
            }
            return result;
        }

        /// <summary>
        /// Finds a context object that implements ISupportSetProperty and whose runtime type equals
        /// one of types. The comparison is exact, so a base class or an interface listed in types
        /// never matches. An empty types array matches nothing and yields null. When several
        /// objects match, the stack's Get(filter) decides which one is returned.
        /// </summary>
        public static ISupportSetProperty GetISupportSetPropertyImpl(XmlPartManagerBase pm, Type[] types, bool assert = false)
        {
            Func<object, bool> filter = item =>
            {
                // Items that do not implement ISupportSetProperty are rejected first, since
                // nothing could be set on them.
                ISupportSetProperty setter = item as ISupportSetProperty;
                if (setter == null)
                    return false;
                // GetType gives the concrete class, which is where the exact-type rule comes from.
                System.Type objType = setter.GetType();
                foreach (var t in types)
                {
                    if (objType == t)
                        return true;
                }
                return false;
            };

            ISupportSetProperty instance = pm.ContextStack.Get(filter) as ISupportSetProperty;
            if (assert && instance == null)
            {
            }
            return instance;
        }

        /// <summary>
        /// Reads a SpreadsheetML CT_Color element named elementName from a chart-style part and
        /// copies auto, indexed, rgb, theme and tint into a ColorInfo. The reader decides which of
        /// these values are set.
        /// </summary>
        public static ColorInfo ReadColorInfo(ObjectModelChartStylePartManager pm, string elementName)
        {
            Nullable<bool> auto;
            Nullable<uint> indexed;
            Nullable<ST_UnsignedIntHex> rgb;
            Nullable<uint> theme;
            double tint = double.NaN;
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.ReadCT_ColorElement(pm, elementName, out auto, out indexed, out rgb, out theme, out tint);
            return new ColorInfo { Auto = auto, Indexed = indexed, RGB = rgb, Theme = theme, Tint = tint };
        }

        /// <summary>
        /// Gathers the nineteen bodyPr attributes through one out-parameter read and copies each
        /// onto a new object. Nothing is attached to a parent or pushed here; that is left to the
        /// caller.
        /// </summary>
        public static DML.CT_TextBodyProperties_DML Read_CT_TextBodyProperties_DML(XmlPartManagerBase partManager)
        {
            Nullable<int> rot;
            Nullable<bool> spcFirstLastPara;
            Nullable<ST_TextVertOverflowType> vertOverflow;
            Nullable<ST_TextHorzOverflowType> horzOverflow;
            Nullable<ST_TextVerticalType> vert;
            Nullable<ST_TextWrappingType> wrap;
            Nullable<int> lIns;
            Nullable<int> tIns;
            Nullable<int> rIns;
            Nullable<int> bIns;
            Nullable<int> numCol;
            Nullable<int> spcCol;
            Nullable<bool> rtlCol;
            Nullable<bool> fromWordArt;
            Nullable<ST_TextAnchoringType> anchor;
            Nullable<bool> anchorCtr;
            Nullable<bool> forceAA;
            Nullable<bool> upright;
            Nullable<bool> compatLnSpc;
            DML.CT_TextBodyProperties_DML.Read(partManager, out rot, out spcFirstLastPara, out vertOverflow, out horzOverflow, out vert, out wrap, out lIns, out tIns, out rIns, out bIns, out numCol, out spcCol, out rtlCol, out fromWordArt, out anchor, out anchorCtr, out forceAA, out upright, out compatLnSpc);
            var ele = new DML.CT_TextBodyProperties_DML
            {
                Anchor = anchor,
                AnchorCtr = anchorCtr,
                BIns = bIns,
                CompatLnSpc = compatLnSpc,
                ForceAA = forceAA,
                FromWordArt = fromWordArt,
                HorzOverflow = horzOverflow,
                LIns = lIns,
                NumCol = numCol,
                RIns = rIns,
                Rot = rot,
                RtlCol = rtlCol,
                SpcCol = spcCol,
                SpcFirstLastPara = spcFirstLastPara,
                TIns = tIns,
                Upright = upright,
                Vert = vert,
                VertOverflow = vertOverflow,
                Wrap = wrap
            };
            return ele;
        }

        /// <summary>
        /// Like the other Read_ helpers below, this only builds the object from the style index and
        /// modifier list; the caller attaches and pushes it.
        /// </summary>
        public static CT_StyleReference Read_CT_StyleReference(XmlPartManagerBase partManager)
        {
            uint idx = 0;
            ST_StyleReferenceModifierList mods = null;
            Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleReference.Read(partManager, out idx, out mods);
            return new CT_StyleReference { Idx = idx, Mods = mods };
        }

        /// <summary>
        /// A style entry carries only its modifier list, which is copied onto a new CT_StyleEntry.
        /// </summary>
        public static CT_StyleEntry Read_CT_StyleEntry(XmlPartManagerBase partManager)
        {
            ST_StyleEntryModifierList mods = null;
            Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleEntry.Read(partManager, out mods);
            return new CT_StyleEntry { Mods = mods };
        }

        /// <summary>
        /// The index is a font collection value and comes with the same kind of modifier list as a
        /// style reference.
        /// </summary>
        public static CT_FontReference_ChartStyle Read_CT_FontReference(XmlPartManagerBase partManager)
        {
            ST_FontCollectionIndex idx;
            ST_StyleReferenceModifierList mods;
            Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_FontReference_ChartStyle.Read(partManager, out idx, out mods);
            return new CT_FontReference_ChartStyle { Idx = idx, Mods = mods };
        }

        /// <summary>
        /// Used by LoadSp3d. It returns an object without bevels or colors, which arrive later from
        /// child elements.
        /// </summary>
        public static CT_Shape3D Read_CT_Shape3D(XmlPartManagerBase partManager)
        {
            Nullable<long> z;
            Nullable<long> extrusionH;
            Nullable<long> contourW;
            Nullable<ST_PresetMaterialType> prstMaterial;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Shape3D.Read(partManager, out z, out extrusionH, out contourW, out prstMaterial);
            var ele = new CT_Shape3D
            {
                ContourW = contourW,
                ExtrusionH = extrusionH,
                PrstMaterial = prstMaterial,
                Z = z
            };
            return ele;
        }

        /// <summary>
        /// Used by LoadNorm and LoadUp. The three components are read as longs.
        /// </summary>
        public static CT_Vector3D Read_CT_Vector3D(XmlPartManagerBase partManager)
        {
            long dx = 0;
            long dy = 0;
            long dz = 0;
            CT_Vector3D.Read(partManager, out dx, out dy, out dz);
            return new CT_Vector3D { Dx = dx, Dy = dy, Dz = dz };
        }

        /// <summary>
        /// Builds a message that names each allowed parent type, one per line, below a header line.
        /// </summary>
        public static void AssertMultipleParents(Type[] parentTypes)
        {
            StringBuilder message = new StringBuilder();
            message.AppendLine("Expecting an instance of one of the following types to be on the context stack:");
            message.AppendLine();
            foreach (var type in parentTypes)
            {
                message.AppendLine(type.Name);
            }
        }

        /// <summary>
        /// Conformance is read from the document manager reached through the part manager.
        /// </summary>
        public static ST_ConformanceClass GetConformance(XmlPartManagerBase partManager)
        {
            return partManager.DocumentManager.Conformance;
        }

        public static string GetShortPartName(Uri uri)
        {
            // The last non-empty segment after splitting on '/' is returned, so
            // '/xl/charts/style1.xml' gives 'style1.xml' and a trailing slash is ignored. A string
            // with no non-empty segment leaves strs empty, and indexing it throws
            // IndexOutOfRangeException.
            var strs = uri.ToString().Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            return strs[strs.Length - 1];
        }

        #region Escaping


        /// <summary>
        /// Returns an XML-escaped value.
        /// </summary>
        /// <param name="value">String to escape.</param>
        /// <returns>XML-escaped string.</returns>
        public static string EscapeXml(string value)
        {
            // Null and empty strings are returned unchanged.
            if (string.IsNullOrEmpty(value))
                return value;
            var escaped = new Dictionary<char,string>();
            escaped.Add('"', "&quot;");
            escaped.Add('\'', "&apos;");
            escaped.Add('<', "&lt;");
            escaped.Add('>', "&gt;");
            escaped.Add('&', "&amp;");
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                char ch = value[i];
                // These are the 5 XML-escaped characters:
                switch(ch)
                {
                    case '"':
                    case '\'':
                    case '<':
                    case '>':
                    case '&':
                        // Each character is handled once, so the "&" inside an emitted entity is
                        // never escaped again. For example, "a<b&c" becomes "a&lt;b&amp;c".
                        builder.Append(escaped[ch]);
                        break;
                        
                    default:
                        builder.Append(ch);
                        break;
                }

            }
            return builder.ToString();
        }

        /// <summary>
        /// Returns the unescaped version of an XML-escaped string.
        /// </summary>
        /// <param name="value">String to unescape.</param>
        /// <returns>Unescaped string.</returns>
        public static string UnescapeXml(string value)
        {
            // Null and empty inputs are returned as they are.
            if (string.IsNullOrEmpty(value))
                return value;
            // Each Replace scans the whole string, so the order of these five steps decides how
            // nested entities decode.
            value = value.Replace("&quot;", "\"");
            value = value.Replace("&apos;", "'");
            value = value.Replace("&lt;", "<");
            value = value.Replace("&gt;", ">");
            // "&amp;" is replaced last, so an escaped entity decodes only one level. For example,
            // "&amp;lt;" becomes "&lt;", not "<". Numeric character references are left unchanged.
            value = value.Replace("&amp;", "&");
            return value;
        }

        #endregion // Escaping

        /// <summary>
        /// Converts length specified in hundredth points (1/100th) to twips.
        /// </summary>
        /// <param name="hundredthPoints">Length in hundredth points.</param>
        /// <returns>Length in twips.</returns>
        public static int ToTwips(Int32 hundredthPoints)
        {
            // One point is 20 twips and 100 hundredths, so one twip is 5 hundredths. 100 becomes
            // 20, while 7 becomes 1 because integer division drops the remainder toward zero, and
            // -7 becomes -1.
            return hundredthPoints != 0 ? hundredthPoints / 5 : 0;
        }

        public static double TwipsToPoints(int twips)
        {
            // Dividing by 20.0 keeps fractions, so 30 twips become 1.5 points.
            return twips == 0 ? 0 :  twips / 20.0;
        }

        public static int TwipsToHundredthPoints(int twips)
        {
            // Reverses ToTwips up to truncation: 20 twips give 100, but 7 hundredths sent through
            // ToTwips and back come out as 5.
            return twips * 5;
        }

        internal static string RemoveEqualsSign(string formula)
        {
            // Only one leading '=' is removed, so '=SUM(A1)' becomes 'SUM(A1)' and '==A1' becomes
            // '=A1'. Null or empty input is returned as given, and an '=' anywhere else is kept.
            if (!String.IsNullOrEmpty(formula)){

                if (formula[0] == '=')
                    formula = formula.Substring(1);
            }

            return formula;
        }

        /// <summary>
        /// Returns true if the string can be converted to <see cref="System.Double"/>.
        /// </summary>
        /// <param name="s">String to convert</param>
        /// <returns>True if the string can be converted.</returns>
        public static bool IsNumber(string s)
        {
            double testDouble;
            int testInt;
            if (!String.IsNullOrEmpty(s))
            {
                // TryParse uses the invariant culture, as numbers are written in the markup.
                // Every string that int.TryParse accepts is also accepted by double.TryParse.
                if (double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out testDouble))
                    return true;
                else if (int.TryParse(s, out testInt))
                    return true;
            }

            // Null, empty and unparseable strings give false. The int fallback uses the overload
            // without a culture argument, which parses with the current culture.
            return false;
        }

        public static ExcelDefaultableBoolean ToExcelDefaultableBoolean(CT_Boolean value)
        {
            // A missing CT_Boolean means Default. Otherwise ValResolved selects True or False.
            return value == null ? ExcelDefaultableBoolean.Default : (!value.ValResolved ? ExcelDefaultableBoolean.False : ExcelDefaultableBoolean.True);
        }

        public static ExcelDefaultableBoolean ToExcelDefaultableBoolean(Nullable<bool> value)
        {
            // Same mapping for a nullable bool: null gives Default, true gives True and false
            // gives False.
            return value == null ? ExcelDefaultableBoolean.Default : (!(bool)value ? ExcelDefaultableBoolean.False : ExcelDefaultableBoolean.True);
        }



    }
}
