/*
 * Maps DrawingML shape markup in a drawing part to an in-memory object model and back. Loading is
 * driven by callbacks: RegisterLoadCallbacks ties each strict element name to a Load method. Each
 * Load method looks up its parent object on partManager.ContextStack, reads the element's
 * attributes through DrawingMLMain or the document's drawing-properties namespace reader, attaches
 * a new model object to that parent, and usually pushes it so the element's children can find it.
 * Saving walks the model the other way: each Save method opens its element through a writer call,
 * writes its children in a fixed order, then closes the element with WriteEndElement. Polymorphic
 * members such as shapes, geometries, fills, colours and colour transforms go through the
 * stateless DrawingSerializationHelper visitor, which routes each concrete type back to its Save
 * method.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    using System;
    using System.Linq;
    using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

    /// <summary>
    /// Every member is static, and nothing is kept between callbacks except what the part manager
    /// holds. A load callback learns where it is in the document only from ContextStack. A save
    /// method learns it only from the model object it is handed and from the open elements of the
    /// XmlWriteManager.
    /// </summary>
    internal static class DrawingPartManagerHelpers
    {
        /// <summary>
        /// Turns a polymorphic model value into XML. Accept on a shape, geometry, text run, colour,
        /// fill, colour transform or fill mode calls the matching Visit method here, with the part
        /// manager as the argument. Each Visit method forwards to the Save method for that concrete
        /// type. The class has no fields, so one shared object serves every Save call, including
        /// the recursive ones made for nested group shapes and alternate-content choices.
        /// </summary>
        private class DrawingSerializationHelper :
            IGraphicalObjectContentVisitor<XmlPartManagerBase, bool>
            , IEG_GeometryVisitor<XmlPartManagerBase, bool>
            , IEG_LineDashPropertiesVisitor<XmlPartManagerBase, bool>
            , IEG_LineJoinPropertiesVisitor<XmlPartManagerBase, bool>
            , IEG_TextRunVisitor<XmlPartManagerBase, bool>
            , IEG_ColorChoiceVisitor<XmlPartManagerBase, bool>
            , IEG_FillPropertiesVisitor<XmlPartManagerBase, bool>
            , IEG_ColorTransformVisitor<XmlPartManagerBase, bool>
            , IEG_FillModePropertiesVisitor<XmlPartManagerBase, bool>
            , IEG_LineFillPropertiesVisitor<XmlPartManagerBase, bool>
        {
            /// <summary>
            /// Private, so Instance is the only object of this type; callers always pass
            /// DrawingSerializationHelper.Instance to Accept.
            /// </summary>
            private DrawingSerializationHelper()
            {

            }

            /// <summary>
            /// Reused across nested and recursive Accept calls, which works because the visitor
            /// keeps no per-call state and writes only through the part manager it is given.
            /// </summary>
            public static readonly DrawingSerializationHelper Instance = new DrawingSerializationHelper();

            #region VisitAlternateGraphicalObjectContent
            /// <summary>
            /// Alternate content holds several renderings of one object.
            /// SaveAlternateContentElement writes each choice and the fallback by visiting them
            /// again with this same Instance, so any shape kind handled below can appear inside a
            /// choice.
            /// </summary>
            bool IGraphicalObjectContentVisitor<XmlPartManagerBase, bool>.VisitAlternateGraphicalObjectContent(AlternateGraphicalObjectContent value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveAlternateContentElement(partManager, value);
                return true;
            }
            #endregion // VisitAlternateGraphicalObjectContent

            #region VisitCT_Connector
            /// <summary>
            /// Connector shapes in a group or at the top level come here through Accept and are
            /// written as cxnSp by SaveCxnSpElement.
            /// </summary>
            bool IGraphicalObjectContentVisitor<XmlPartManagerBase, bool>.VisitCT_Connector(CT_Connector value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveCxnSpElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_Connector

            #region VisitCT_GraphicalObjectFrame
            /// <summary>
            /// Graphic frames carry charts and slicers through their graphic element;
            /// SaveGraphicFrameElement writes the frame and then descends into SaveGraphicElement.
            /// </summary>
            bool IGraphicalObjectContentVisitor<XmlPartManagerBase, bool>.VisitCT_GraphicalObjectFrame(CT_GraphicalObjectFrame value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveGraphicFrameElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_GraphicalObjectFrame

            #region VisitCT_GroupShape
            /// <summary>
            /// Reached both from top-level content and from SaveGrpSpElement for a group nested
            /// inside another group. This is what makes group saving recursive.
            /// </summary>
            bool IGraphicalObjectContentVisitor<XmlPartManagerBase, bool>.VisitCT_GroupShape(CT_GroupShape value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveGrpSpElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_GroupShape

            #region VisitCT_Picture
            /// <summary>
            /// Pictures are written by SavePicElement. That method calls SaveBlipFillElement
            /// directly with true instead of going through the fill visit further down.
            /// </summary>
            bool IGraphicalObjectContentVisitor<XmlPartManagerBase, bool>.VisitCT_Picture(CT_Picture value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SavePicElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_Picture

            #region VisitCT_Shape
            /// <summary>
            /// Ordinary shapes, including those with a text body, are written by SaveSpElement.
            /// </summary>
            bool IGraphicalObjectContentVisitor<XmlPartManagerBase, bool>.VisitCT_Shape(CT_Shape value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveSpElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_Shape

            #region VisitCT_PresetGeometry2D
            /// <summary>
            /// Reached from SaveSpPrElement when the shape properties' Geom is a preset geometry;
            /// SavePrstGeomElement also writes the adjust-value list beneath it.
            /// </summary>
            bool IEG_GeometryVisitor<XmlPartManagerBase, bool>.VisitCT_PresetGeometry2D(CT_PresetGeometry2D value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SavePrstGeomElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_PresetGeometry2D

            #region VisitCT_CustomGeometry2D
            /// <summary>
            /// Custom geometry is not rebuilt from model fields; SaveCustGeomElement copies the
            /// geometry's cached XML straight into the output.
            /// </summary>
            bool IEG_GeometryVisitor<XmlPartManagerBase, bool>.VisitCT_CustomGeometry2D(CT_CustomGeometry2D value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveCustGeomElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_CustomGeometry2D

            #region VisitCT_DashStopList
            bool IEG_LineDashPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_DashStopList(CT_DashStopList value, XmlPartManagerBase partManager)
            {
                return true;
            }
            #endregion // VisitCT_DashStopList

            #region VisitCT_PresetLineDashProperties
            bool IEG_LineDashPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_PresetLineDashProperties(CT_PresetLineDashProperties value, XmlPartManagerBase partManager)
            {
                return true;
            }
            #endregion // VisitCT_PresetLineDashProperties

            #region VisitCT_LineJoinBevel
            bool IEG_LineJoinPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_LineJoinBevel(CT_LineJoinBevel value, XmlPartManagerBase partManager)
            {
                return true;
            }
            #endregion // VisitCT_LineJoinBevel

            #region VisitCT_LineJoinMiterProperties
            bool IEG_LineJoinPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_LineJoinMiterProperties(CT_LineJoinMiterProperties value, XmlPartManagerBase partManager)
            {
                return true;
            }
            #endregion // VisitCT_LineJoinMiterProperties

            #region VisitCT_LineJoinRound
            bool IEG_LineJoinPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_LineJoinRound(CT_LineJoinRound value, XmlPartManagerBase partManager)
            {
                return true;
            }
            #endregion // VisitCT_LineJoinRound

            #region VisitCT_RegularTextRun
            /// <summary>
            /// Every run in a paragraph's R list goes through here. That includes the runs
            /// LoadFldElement creates for fld elements, so those are written back as r elements.
            /// </summary>
            bool IEG_TextRunVisitor<XmlPartManagerBase, bool>.VisitCT_RegularTextRun(CT_RegularTextRun value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveRElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_RegularTextRun

            #region VisitCT_SchemeColor
            /// <summary>
            /// Scheme colours can sit under solid fills, style matrix references, font references
            /// or a blip's colour change. SaveSchemeClrElement writes the colour's transform list
            /// inside the element.
            /// </summary>
            bool IEG_ColorChoiceVisitor<XmlPartManagerBase, bool>.VisitCT_SchemeColor(CT_SchemeColor value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveSchemeClrElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_SchemeColor

            #region VisitCT_SRgbColor
            /// <summary>
            /// An sRGB colour and its transforms are written by SaveSrgbClrElement in the same
            /// layout as the other colour kinds.
            /// </summary>
            bool IEG_ColorChoiceVisitor<XmlPartManagerBase, bool>.VisitCT_SRgbColor(CT_SRgbColor value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveSrgbClrElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_SRgbColor

            #region VisitCT_SysColor
            /// <summary>
            /// System colours carry both a value and a last-known RGB colour, and SaveSysClrElement
            /// writes both.
            /// </summary>
            bool IEG_ColorChoiceVisitor<XmlPartManagerBase, bool>.VisitCT_SysColor(CT_SysColor value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveSysClrElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_SysColor

            #region VisitCT_PresetColor
            /// <summary>
            /// Preset colours use the CT_PresetColor_Core model type produced by
            /// LoadPrstClrElement, so a loaded preset colour is routed back here.
            /// </summary>
            bool IEG_ColorChoiceVisitor<XmlPartManagerBase, bool>.VisitCT_PresetColor(CT_PresetColor_Core value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SavePrstClrElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_PresetColor

            #region VisitCT_BlipFillProperties
            /// <summary>
            /// Passes false, so a blip fill reached as a generic fill is written in the main
            /// DrawingML namespace. Pictures skip this visit and pass true to SaveBlipFillElement
            /// so the fill is written in the drawing-properties namespace.
            /// </summary>
            bool IEG_FillPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_BlipFillProperties(CT_BlipFillProperties value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveBlipFillElement(partManager, value, false);
                return true;
            }
            #endregion // VisitCT_BlipFillProperties

            #region VisitCT_GroupFillProperties
            bool IEG_FillPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_GroupFillProperties(CT_GroupFillProperties value, XmlPartManagerBase partManager)
            {
                // do nothing for group fill.
                return true;
            }
            #endregion // VisitCT_GroupFillProperties

            #region VisitCT_NoFillProperties
            /// <summary>
            /// The same Save method serves this fill visit and the line-fill visit below, because
            /// CT_NoFillProperties can sit on shape properties, character properties or line
            /// properties.
            /// </summary>
            bool IEG_FillPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_NoFillProperties(CT_NoFillProperties value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveNoFillElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_NoFillProperties

            #region VisitCT_SolidFillProperties
            /// <summary>
            /// Shared with the line-fill visitor. A solid fill on a shape, a text run or a line is
            /// written the same way, with its colour child inside.
            /// </summary>
            bool IEG_FillPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_SolidFillProperties(CT_SolidFillProperties value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveSolidFillElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_SolidFillProperties

            #region VisitColorTransform_Alpha
            /// <summary>
            /// The colour transform visits return false, while the other Visit methods that write
            /// or skip return true. SaveSchemeClrElement, SaveSrgbClrElement, SaveSysClrElement and
            /// SavePrstClrElement call these through ForEach lambdas and discard the result.
            /// </summary>
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Alpha(ColorTransform_Alpha value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveAlphaElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_Alpha

            #region VisitColorTransform_AlphaMod
            /// <summary>
            /// alphaMod's value is written exactly as stored; the list order set during loading
            /// decides where it appears among its sibling transforms.
            /// </summary>
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_AlphaMod(ColorTransform_AlphaMod value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveAlphaModElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_AlphaMod

            #region VisitColorTransform_AlphaOff
            /// <summary>
            /// alphaOff is written through its own DrawingMLMain writer, which takes the
            /// fixed-percentage value read by LoadAlphaOffElement.
            /// </summary>
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_AlphaOff(ColorTransform_AlphaOff value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveAlphaOffElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_AlphaOff

            #region VisitColorTransform_Blue
            /// <summary>
            /// The red, green and blue transforms and their Mod and Off variants all use
            /// ST_Percentage values and follow this pattern.
            /// </summary>
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Blue(ColorTransform_Blue value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveBlueElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_Blue

            #region VisitColorTransform_BlueMod
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_BlueMod(ColorTransform_BlueMod value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveBlueModElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_BlueMod

            #region VisitColorTransform_BlueOff
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_BlueOff(ColorTransform_BlueOff value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveBlueOffElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_BlueOff

            #region VisitColorTransform_Comp
            /// <summary>
            /// comp has no value, so SaveCompElement writes an empty element that is opened and
            /// closed at once.
            /// </summary>
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Comp(ColorTransform_Comp value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveCompElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_Comp

            #region VisitColorTransform_Gray
            /// <summary>
            /// gray, like comp and inv, carries no value; only its presence and its position in the
            /// transform list matter.
            /// </summary>
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Gray(ColorTransform_Gray value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveGrayElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_Gray

            #region VisitColorTransform_Green
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Green(ColorTransform_Green value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveGreenElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_Green

            #region VisitColorTransform_GreenMod
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_GreenMod(ColorTransform_GreenMod value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveGreenModElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_GreenMod

            #region VisitColorTransform_GreenOff
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_GreenOff(ColorTransform_GreenOff value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveGreenOffElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_GreenOff

            #region VisitColorTransform_Hue
            /// <summary>
            /// hue's value is an angle type rather than a percentage; LoadHueElement reads it as
            /// ST_PositiveFixedAngle.
            /// </summary>
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Hue(ColorTransform_Hue value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveHueElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_Hue

            #region VisitColorTransform_HueMod
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_HueMod(ColorTransform_HueMod value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveHueModElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_HueMod

            #region VisitColorTransform_HueOff
            /// <summary>
            /// hueOff is read as ST_Angle, a different type from hue's positive fixed angle.
            /// </summary>
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_HueOff(ColorTransform_HueOff value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveHueOffElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_HueOff

            #region VisitColorTransform_Inv
            /// <summary>
            /// inv is one of the three value-less transforms; SaveInvElement writes an empty
            /// element.
            /// </summary>
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Inv(ColorTransform_Inv value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveInvElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_Inv

            #region VisitColorTransform_Lum
            /// <summary>
            /// The luminance transforms (lum, lumMod, lumOff) store ST_Percentage values and follow
            /// this pattern.
            /// </summary>
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Lum(ColorTransform_Lum value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveLumElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_Lum

            #region VisitColorTransform_LumMod
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_LumMod(ColorTransform_LumMod value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveLumModElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_LumMod

            #region VisitColorTransform_LumOff
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_LumOff(ColorTransform_LumOff value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveLumOffElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_LumOff

            #region VisitColorTransform_Red
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Red(ColorTransform_Red value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveRedElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_Red

            #region VisitColorTransform_RedMod
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_RedMod(ColorTransform_RedMod value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveRedModElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_RedMod

            #region VisitColorTransform_RedOff
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_RedOff(ColorTransform_RedOff value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveRedOffElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_RedOff

            #region VisitColorTransform_Sat
            /// <summary>
            /// The saturation transforms (sat, satMod, satOff) mirror the luminance ones: one
            /// ST_Percentage value each.
            /// </summary>
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Sat(ColorTransform_Sat value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveSatElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_Sat

            #region VisitColorTransform_SatMod
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_SatMod(ColorTransform_SatMod value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveSatModElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_SatMod
 
            #region VisitColorTransform_SatOff
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_SatOff(ColorTransform_SatOff value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveSatOffElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_SatOff

            #region VisitColorTransform_Shade
            /// <summary>
            /// shade and tint both use ST_PositiveFixedPercentage values, as read by
            /// LoadShadeElement and LoadTintElement.
            /// </summary>
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Shade(ColorTransform_Shade value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveShadeElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_Shade

            #region VisitColorTransform_Tint
            bool IEG_ColorTransformVisitor<XmlPartManagerBase, bool>.VisitColorTransform_Tint(ColorTransform_Tint value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveTintElement(partManager, value);
                return false;
            }
            #endregion // VisitColorTransform_Tint

            #region VisitCT_StretchInfoProperties
            /// <summary>
            /// Reached from SaveBlipFillElement when the blip fill's FillMode is set.
            /// SaveStretchElement writes stretch and its fillRect child.
            /// </summary>
            bool IEG_FillModePropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_StretchInfoProperties(CT_StretchInfoProperties value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveStretchElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_StretchInfoProperties

            #region VisitCT_TileInfoProperties
            bool IEG_FillModePropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_TileInfoProperties(CT_TileInfoProperties value, XmlPartManagerBase partManager)
            {
                return true;
            }
            #endregion // VisitCT_TileInfoProperties

            #region VisitCT_NoFillProperties
            /// <summary>
            /// Line fills reuse the fill Save methods, so a line without a fill is written as
            /// noFill inside ln.
            /// </summary>
            bool IEG_LineFillPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_NoFillProperties(CT_NoFillProperties value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveNoFillElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_NoFillProperties

            #region VisitCT_SolidFillProperties
            /// <summary>
            /// A solid line fill is written as solidFill inside ln, through the same method that
            /// writes shape fills.
            /// </summary>
            bool IEG_LineFillPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_SolidFillProperties(CT_SolidFillProperties value, XmlPartManagerBase partManager)
            {
                DrawingPartManagerHelpers.SaveSolidFillElement(partManager, value);
                return true;
            }
            #endregion // VisitCT_SolidFillProperties
        }

        /// <summary>
        /// Binds element names to the Load methods that build the model. The registrations do not
        /// depend on their order here. The reader fires the callbacks in document order, and each
        /// callback finds its parent through ContextStack rather than through any order kept in
        /// this method. Names are strict, namespace-qualified element names, the same form
        /// GetStrictQualifiedName produces in LoadGraphicFrameLocksElement.
        /// </summary>
        public static void RegisterLoadCallbacks(XmlPartManagerBase partManager)
        {
            // Main DrawingML names are registered unconditionally. An element that turns up
            // without its expected parent object in scope is ignored inside its own Load method,
            // not here.
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alpha", LoadAlphaElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaMod", LoadAlphaModElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaOff", LoadAlphaOffElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/avLst", LoadAvLstElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blip", LoadBlipElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrChange", LoadClrChangeElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrFrom", LoadClrFromElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrTo", LoadClrToElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blipFill", LoadBlipFillElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blue", LoadBlueElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blueMod", LoadBlueModElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blueOff", LoadBlueOffElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bodyPr", LoadBodyPrElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/chExt", LoadChExtElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/chOff", LoadChOffElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/comp", LoadCompElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cs", LoadCsElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/defRPr", LoadDefRPrElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ea", LoadEaElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/effectRef", LoadEffectRefElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ext", LoadExtElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/extLst", LoadExtLstElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillRect", LoadFillRectElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillRef", LoadFillRefElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fld", LoadFldElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fontRef", LoadFontRefElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gd", LoadGdElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/graphic", LoadGraphicElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/graphicData", LoadGraphicDataElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/graphicFrameLocks", LoadGraphicFrameLocksElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gray", LoadGrayElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/green", LoadGreenElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/greenMod", LoadGreenModElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/greenOff", LoadGreenOffElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/grpFill", LoadGroupFillElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/headEnd", LoadHeadEndElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hue", LoadHueElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hueMod", LoadHueModElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hueOff", LoadHueOffElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/inv", LoadInvElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/latin", LoadLatinElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ln", LoadLnElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lnRef", LoadLnRefElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lstStyle", LoadLstStyleElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lum", LoadLumElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lumMod", LoadLumModElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lumOff", LoadLumOffElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl1pPr", LoadLvl1pPrElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/noFill", LoadNoFillElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/off", LoadOffElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/p", LoadPElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/picLocks", LoadPicLocksElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pPr", LoadPPrElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstClr", LoadPrstClrElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstGeom", LoadPrstGeomElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/r", LoadRElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/red", LoadRedElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/redMod", LoadRedModElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/redOff", LoadRedOffElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/rPr", LoadRPrElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sat", LoadSatElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/satMod", LoadSatModElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/satOff", LoadSatOffElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/schemeClr", LoadSchemeClrElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/shade", LoadShadeElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/solidFill", LoadSolidFillElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spLocks", LoadSpLocksElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/srcRect", LoadSrcRectElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/srgbClr", LoadSrgbClrElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/stretch", LoadStretchElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sysClr", LoadSysClrElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/t", LoadTElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tailEnd", LoadTailEndElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tint", LoadTintElement, true);
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/xfrm", LoadXfrmElement, true);

            // The two chart names go to separate loaders, so a chart reference keeps the namespace
            // it was read in. LoadChartElement also checks the enclosing graphicData URI before
            // choosing the name it stores.
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/chart/chart", LoadChartElement, true);
            partManager.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/chart", LoadChartElementEx, true);

            // Slicer references inside graphicData are loaded only for their name; see
            // LoadSlicerElement.
            partManager.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2010/slicer/slicer", LoadSlicerElement, true);

            // The drawing-properties namespace supplies names for elements that live in the host
            // drawing part's own namespace, such as shape containers, non-visual properties, spPr
            // and txBody. When it is null, only the main-namespace names above are handled.
            var p = partManager.DocumentManager.DrawingPropertiesNamespace;

            if (p != null)
            {
                // blipFill and xfrm are registered again under this namespace, and each pair of
                // registrations shares one Load method. That method picks its reader and its
                // parent from the context stack, not from the namespace the element came from.
                partManager.RegisterOnElementLoadedCallback(p.blipFill, LoadBlipFillElement, true);
                partManager.RegisterOnElementLoadedCallback(p.cNvCxnSpPr, LoadCNvCxnSpPrElement, true);
                partManager.RegisterOnElementLoadedCallback(p.cNvGraphicFramePr, LoadCNvGraphicFramePrElement, true);
                partManager.RegisterOnElementLoadedCallback(p.cNvGrpSpPr, LoadCNvGrpSpPrElement, true);
                partManager.RegisterOnElementLoadedCallback(p.cNvPicPr, LoadCNvPicPrElement, true);
                partManager.RegisterOnElementLoadedCallback(p.cNvPr, LoadCNvPrElement, true);
                partManager.RegisterOnElementLoadedCallback(p.cNvSpPr, LoadCNvSpPrElement, true);
                partManager.RegisterOnElementLoadedCallback(p.cxnSp, LoadCxnSpElement, true);
                partManager.RegisterOnElementLoadedCallback(p.cxnSpLocks, LoadCxnSpLocksElement, true);
                partManager.RegisterOnElementLoadedCallback(p.endCxn, LoadEndCxnElement, true);
                partManager.RegisterOnElementLoadedCallback(p.graphicFrame, LoadGraphicFrameElement, true);
                partManager.RegisterOnElementLoadedCallback(p.grpSp, LoadGrpSpElement, true);
                partManager.RegisterOnElementLoadedCallback(p.grpSpLocks, LoadGrpSpLocksElement, true);
                partManager.RegisterOnElementLoadedCallback(p.grpSpPr, LoadGrpSpPrElement, true);
                partManager.RegisterOnElementLoadedCallback(p.nvCxnSpPr, LoadNvCxnSpPrElement, true);
                partManager.RegisterOnElementLoadedCallback(p.nvGraphicFramePr, LoadNvGraphicFramePrElement, true);
                partManager.RegisterOnElementLoadedCallback(p.nvGrpSpPr, LoadNvGrpSpPrElement, true);
                partManager.RegisterOnElementLoadedCallback(p.nvPicPr, LoadNvPicPrElement, true);
                partManager.RegisterOnElementLoadedCallback(p.nvSpPr, LoadNvSpPrElement, true);
                partManager.RegisterOnElementLoadedCallback(p.pic, LoadPicElement, true);
                partManager.RegisterOnElementLoadedCallback(p.sp, LoadSpElement, true);
                partManager.RegisterOnElementLoadedCallback(p.spPr, LoadSpPrElement, true);
                partManager.RegisterOnElementLoadedCallback(p.stCxn, LoadStCxnElement, true);
                partManager.RegisterOnElementLoadedCallback(p.style, LoadStyleElement, true);
                partManager.RegisterOnElementLoadedCallback(p.txBody, LoadTxBodyElement, true);
                partManager.RegisterOnElementLoadedCallback(p.xfrm, LoadXfrmElement, true);
            }
        }

        /// <summary>
        /// Attaches a newly read colour to its owner. The checks run in a fixed order: CT_Color,
        /// then CT_SolidFillProperties, then CT_StyleMatrixReference, then CT_FontReference. The
        /// first one found wins. For example, an srgbClr under clrFrom in a blip goes to the
        /// CT_Color pushed by LoadClrFromElement. When none is found, the colour is attached
        /// nowhere, but the caller has already pushed it, so its transform children still collect
        /// on it.
        /// </summary>
        private static void ApplyColoChoiceToCurrent(XmlPartManagerBase partManager, EG_ColorChoice colorChoice)
        {
            var color = partManager.ContextStack.Get<CT_Color>();
            if (color != null)
            {
                color.Value = colorChoice;
                return;
            }
            var solidFill = partManager.ContextStack.Get<CT_SolidFillProperties>();
            if (solidFill != null)
            {
                solidFill.Value = colorChoice;
                return;
            }
            var styleMatrixReference = partManager.ContextStack.Get<CT_StyleMatrixReference>();
            if (styleMatrixReference != null)
            {
                styleMatrixReference.Color = colorChoice;
                return;
            }
            var fontReference = partManager.ContextStack.Get<CT_FontReference>();
            if (fontReference != null)
            {
                fontReference.Color = colorChoice;
                return;
            }
        }

        /// <summary>
        /// Used for noFill and solidFill, whose model types implement both fill interfaces. Only
        /// ContextStack.Current is checked, which is the most recently pushed object, not any
        /// ancestor. On line properties the value becomes the line fill; on shape or character
        /// properties it becomes the fill. Under any other parent nothing is attached, although the
        /// caller still pushes the value.
        /// </summary>
        private static void ApplyFillOrLineFillProperties<T>(XmlPartManagerBase partManager, T fillProperties)
            where T : IEG_FillProperties, IEG_LineFillProperties
        {
            var lineProperties = partManager.ContextStack.Current as CT_LineProperties;
            if (lineProperties != null)
            {
                // The generic constraint guarantees both interface casts succeed, so one instance
                // can serve as either a line fill or a shape fill.
                lineProperties.Fill = (IEG_LineFillProperties)fillProperties;
                return;
            }
            var shapeProperties = partManager.ContextStack.Current as CT_ShapePropertiesBase;
            if (shapeProperties != null)
            {
                shapeProperties.Fill = (IEG_FillProperties)fillProperties;
                return;
            }
            // Character properties are checked last, so rPr or defRPr receives a fill only when
            // neither ln nor spPr-style properties are on top of the stack.
            var txtCharProps = partManager.ContextStack.Current as CT_TextCharacterProperties;
            if (txtCharProps != null)
            {
                txtCharProps.Fill = (IEG_FillProperties)fillProperties;
                return;
            }
        }

        /// <summary>
        /// Used for blipFill and grpFill, which are fill-only types. Like the method above it looks
        /// only at the top of the stack, and it attaches only to a CT_ShapePropertiesBase.
        /// Otherwise the value is just pushed by the caller.
        /// </summary>
        private static void ApplyFillProperties<T>(XmlPartManagerBase partManager, T fillProperties)
            where T : IEG_FillProperties
        {
            var shapeProperties = partManager.ContextStack.Current as CT_ShapePropertiesBase;
            if (shapeProperties != null)
            {
                shapeProperties.Fill = (IEG_FillProperties)fillProperties;
                return;
            }
        }

        /// <summary>
        /// Colour transforms are appended to the nearest EG_ColorChoice in document order. The Save
        /// methods write ColorTransforms in list order, so the sequence of transforms survives a
        /// load and save. Without a colour in scope the element is dropped. Nothing is pushed,
        /// because these transforms have no children that this class reads.
        /// </summary>
        private static void LoadAlphaElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_PositiveFixedPercentage value;
            DrawingMLMain.ReadAlphaElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_Alpha()
            {
                Value = value
            });
        }

        /// <summary>
        /// Same pattern as alpha, but the value type is ST_PositivePercentage; the element is
        /// dropped when no colour is in scope.
        /// </summary>
        private static void LoadAlphaModElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_PositivePercentage value;
            DrawingMLMain.ReadAlphaModElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_AlphaMod()
            {
                Value = value
            });
        }

        /// <summary>
        /// alphaOff reads an ST_FixedPercentage and appends it after any transforms already on the
        /// colour.
        /// </summary>
        private static void LoadAlphaOffElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_FixedPercentage value;
            DrawingMLMain.ReadAlphaOffElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_AlphaOff()
            {
                Value = value
            });
        }

        /// <summary>
        /// Creates the adjust-value list on the enclosing preset geometry and pushes it so each gd
        /// child can add a guide. Without a preset geometry nothing is pushed, so the gd children
        /// also find no list and are dropped.
        /// </summary>
        private static void LoadAvLstElement(XmlPartManagerBase partManager)
        {
            var presetGeometry2D = partManager.ContextStack.Get<CT_PresetGeometry2D>();
            if (presetGeometry2D == null)
            {
                return;
            }
            var geomGuideList = new CT_GeomGuideList();
            presetGeometry2D.AvLst = geomGuideList;
            partManager.ContextStack.Push(geomGuideList);
        }

        /// <summary>
        /// Reads embed, link and compression, then hangs the blip on the nearest blip fill. Setting
        /// blipFillProperties.Blip before the push matters. clrFrom and clrTo under clrChange reach
        /// the blip through the blip fill's Blip property, not through the stack.
        /// </summary>
        private static void LoadBlipElement(XmlPartManagerBase partManager)
        {
            var blipFillProperties = partManager.ContextStack.Get<CT_BlipFillProperties>();
            if (blipFillProperties == null)
            {
                return;
            }
            string embed;
            string link;
            ST_BlipCompression? compress;
            DrawingMLMain.ReadBlipElement(
                partManager,
                out embed,
                out link,
                out compress
                );

            var value = new CT_Blip
            {
                Embed = embed,
                Link = link,
                CState = compress.Value
            };

            blipFillProperties.Blip = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Handles both registrations of blipFill. When a CT_Picture is in scope, the attributes
        /// are read with the drawing-properties reader and the fill becomes the picture's BlipFill.
        /// Otherwise the main-namespace reader is used and the fill is offered to the enclosing
        /// shape properties. Both branches push the fill so blip, srcRect and stretch can attach to
        /// it.
        /// </summary>
        private static void LoadBlipFillElement(XmlPartManagerBase partManager)
        {
            var pictureNonVisual = partManager.ContextStack.Get<CT_Picture>();
            if (pictureNonVisual != null)
            {
                uint? dpi;
                bool? rotWithShape;
                partManager.DocumentManager.DrawingPropertiesNamespace.ReadBlipFillElement(
                    partManager,
                    out dpi,
                    out rotWithShape);

                var value = new CT_BlipFillProperties()
                {
                    Dpi = dpi,
                    RotWithShape = rotWithShape
                };
                pictureNonVisual.BlipFill = value;
                partManager.ContextStack.Push(value);

                // Returning here keeps the picture's fill from also being offered to shape
                // properties through the main-namespace path below.
                return;
            }

            // Reached when no picture is in scope, for example for a blip fill inside ordinary
            // shape properties.
            uint? dpiForMain;
            bool? rotWithShapeForMain;
            DrawingMLMain.ReadBlipFillElement(
                partManager,
                out dpiForMain,
                out rotWithShapeForMain);

            var valueForMain = new CT_BlipFillProperties()
            {
                Dpi = dpiForMain,
                RotWithShape = rotWithShapeForMain
            };

            // ApplyFillProperties attaches only when shape properties are on top of the stack. The
            // push below happens either way, so the fill's children still load even if the fill
            // ends up unowned.
            ApplyFillProperties(partManager, valueForMain);
            partManager.ContextStack.Push(valueForMain);
        }

        private static void LoadClrChangeElement(XmlPartManagerBase partManager)
        {

        }

        /// <summary>
        /// clrFrom sits inside clrChange, which pushes nothing of its own. The blip fill is
        /// therefore found on the stack and the blip through its Blip property, and the element is
        /// ignored if either is missing. The pushed CT_Color receives the colour child, because
        /// ApplyColoChoiceToCurrent checks CT_Color before any other owner.
        /// </summary>
        private static void LoadClrFromElement(XmlPartManagerBase partManager)
        {
            var blipFill = partManager.ContextStack.Get<CT_BlipFillProperties>();
            if (blipFill == null)
            {
                return;
            }
            var blip = blipFill.Blip;
            if (blip == null)
            {
                return;
            }

            var value = new CT_Color();
            blip.ClrFrom = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Mirror of clrFrom for the target colour. SaveBlipElement writes both back inside a
        /// single clrChange element.
        /// </summary>
        private static void LoadClrToElement(XmlPartManagerBase partManager)
        {
            var blipFill = partManager.ContextStack.Get<CT_BlipFillProperties>();
            if (blipFill == null)
            {
                return;
            }
            var blip = blipFill.Blip;
            if (blip == null)
            {
                return;
            }

            var value = new CT_Color();
            blip.ClrTo = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// blue reads an ST_Percentage; like every colour-component transform it is appended, never
        /// merged with an existing one.
        /// </summary>
        private static void LoadBlueElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_Percentage value;
            DrawingMLMain.ReadBlueElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_Blue()
            {
                Value = value
            });
        }

        /// <summary>
        /// blueMod follows the blue pattern; several blueMod elements on one colour each become a
        /// separate list entry.
        /// </summary>
        private static void LoadBlueModElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_Percentage value;
            DrawingMLMain.ReadBlueModElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_BlueMod()
            {
                Value = value
            });
        }

        /// <summary>
        /// blueOff is read and stored like blue and blueMod; only the transform class differs.
        /// </summary>
        private static void LoadBlueOffElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_Percentage value;
            DrawingMLMain.ReadBlueOffElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_BlueOff()
            {
                Value = value
            });
        }

        /// <summary>
        /// Reads all body properties in one call and replaces any earlier BodyProperties on the
        /// enclosing text body. upright is the one output that is not nullable, so TextUpright
        /// always gets a value, while every other property is nullable.
        /// </summary>
        private static void LoadBodyPrElement(XmlPartManagerBase partManager)
        {
            var textBody = partManager.ContextStack.Get<CT_TextBody>();
            if (textBody == null)
            {
                return;
            }

            int? rotation;
            bool? paragraphSpacing;
            ST_TextVertOverflowType? textVertOverflowType;
            ST_TextHorzOverflowType? textHorizOverflowType;
            ST_TextVerticalType? verticalText;
            ST_TextWrappingType? textWrapType;
            ST_Coordinate32? leftInset;
            ST_Coordinate32? topInset;
            ST_Coordinate32? rightInset;
            ST_Coordinate32? bottomInset;
            int? numCols;
            int? spcCol;
            bool? rtlCol;
            bool? fromWordArt;
            ST_TextAnchoringType? anchor;
            bool? anchorCtr;
            bool? forceAA;
            bool upright;
            bool? compatLnSpc;

            DrawingMLMain.ReadBodyPrElement(
                partManager,
                out rotation,
                out paragraphSpacing,
                out textVertOverflowType,
                out textHorizOverflowType,
                out verticalText,
                out textWrapType,
                out leftInset,
                out topInset,
                out rightInset,
                out bottomInset,
                out numCols,
                out spcCol,
                out rtlCol,
                out fromWordArt,
                out anchor,
                out anchorCtr,
                out forceAA,
                out upright,
                out compatLnSpc
                );

            textBody.BodyProperties = new CT_TextBodyProperties
            {
                Rotation = rotation,
                ParagraphSpacing = paragraphSpacing,
                TextVerticalOverflow = textVertOverflowType,
                TextHorizontalOverflow = textHorizOverflowType,
                VerticalText = verticalText,
                TextWrappingType = textWrapType,
                LeftInset = leftInset,
                TopInset = topInset,
                RightInset = rightInset,
                BottomInset = bottomInset,
                NumberOfColumns = numCols,
                SpaceBetweenColumns = spcCol,
                ColumnsRightToLeft = rtlCol,
                FromWordArt = fromWordArt,
                Anchor = anchor,
                AnchorCenter = anchorCtr,
                ForceAntiAlias = forceAA,
                TextUpright = upright,
                CompatibleLineSpacing = compatLnSpc,
            };

            // The pushed object is the context for the body properties' children.
            partManager.ContextStack.Push(textBody.BodyProperties);
        }

        /// <summary>
        /// Stores the chart's relationship id under a strict element name that
        /// SaveGraphicDataContent later switches on. The name defaults to the chart namespace. It
        /// switches to the chartex name when the enclosing graphicData URI is the 2014
        /// chart-extension URI, so such a reference is written back through DrawingMLChart2014.
        /// Without graphicData in scope the element is ignored; nothing is pushed.
        /// </summary>
        private static void LoadChartElement(XmlPartManagerBase partManager)
        {
            var graphicData = partManager.ContextStack.Get<CT_GraphicalObjectData>();
            if (graphicData == null)
            {
                return;
            }

            string relationshipId;
            DrawingMLChart.ReadChartElement(
                partManager,
                out relationshipId
                );

            var ns = "http://purl.oclc.org/ooxml/drawingml/chart/chart";
            if (graphicData.Uri == "http://schemas.microsoft.com/office/drawing/2014/chartex")
            {
                ns = "http://schemas.microsoft.com/office/drawing/2014/chartex/chart";
            }
            // Each chart reference adds one entry, so ContentByStrictElementName keeps references
            // in document order for SaveGraphicDataElement.
            graphicData.ContentByStrictElementName.Add(new Tuple<string, object>(ns,
                new CT_RelId { Id = relationshipId }));
        }

        /// <summary>
        /// Reads with the 2014 chart reader and always files the id under the chartex name,
        /// whatever the enclosing graphicData URI says.
        /// </summary>
        private static void LoadChartElementEx(XmlPartManagerBase partManager)
        {
            var graphicData = partManager.ContextStack.Get<CT_GraphicalObjectData>();
            if (graphicData == null)
            {
                return;
            }

            string relationshipId;
            DrawingMLChart2014.ReadChartElement(
                partManager,
                out relationshipId
                );

            graphicData.ContentByStrictElementName.Add(new Tuple<string, object>(
                "http://schemas.microsoft.com/office/drawing/2014/chartex/chart",
                new CT_RelId { Id = relationshipId }));
        }

        /// <summary>
        /// Child extents attach only to a CT_GroupTransform2D, which LoadXfrmElement creates in its
        /// group-shape branch. Without one the element is ignored and nothing is pushed.
        /// </summary>
        private static void LoadChExtElement(XmlPartManagerBase partManager)
        {
            var groupTransform2D = partManager.ContextStack.Get<CT_GroupTransform2D>();
            if (groupTransform2D == null)
            {
                return;
            }
            ST_PositiveCoordinate cx;
            ST_PositiveCoordinate cy;
            DrawingMLMain.ReadChExtElement(
                partManager,
                out cx,
                out cy);
            var positiveSize2D = new CT_PositiveSize2D
            {
                CX = cx,
                CY = cy
            };
            groupTransform2D.ChildExtents = positiveSize2D;
            partManager.ContextStack.Push(positiveSize2D);
        }

        /// <summary>
        /// Child offset, like chExt, needs a group transform in scope. SaveXfrmElement's group
        /// overload writes it back after off and ext.
        /// </summary>
        private static void LoadChOffElement(XmlPartManagerBase partManager)
        {
            var groupTransform = partManager.ContextStack.Get<CT_GroupTransform2D>();
            if (groupTransform == null)
            {
                return;
            }
            ST_Coordinate x;
            ST_Coordinate y;
            DrawingMLMain.ReadChOffElement(
                partManager,
                out x,
                out y);
            var point2D = new CT_Point2D
            {
                X = x,
                Y = y
            };
            groupTransform.ChildOffset = point2D;
            partManager.ContextStack.Push(point2D);
        }

        /// <summary>
        /// Creates the connector-specific non-visual properties so cxnSpLocks, stCxn and endCxn
        /// have a parent. This element's own attributes are not read.
        /// </summary>
        private static void LoadCNvCxnSpPrElement(XmlPartManagerBase partManager)
        {
            var connectorNonVisual = partManager.ContextStack.Get<CT_ConnectorNonVisual>();
            if (connectorNonVisual == null)
            {
                return;
            }

            var value = new CT_NonVisualConnectorProperties();
            connectorNonVisual.CNvCxnSpPr = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Creates the frame's non-visual properties object. Its graphicFrameLocks child is handled
        /// by LoadGraphicFrameLocksElement, which checks a support attribute instead of filling
        /// this object.
        /// </summary>
        private static void LoadCNvGraphicFramePrElement(XmlPartManagerBase partManager)
        {
            var graphicalObjectFrameNonVisual = partManager.ContextStack.Get<CT_GraphicalObjectFrameNonVisual>();
            if (graphicalObjectFrameNonVisual == null)
            {
                return;
            }

            var value = new CT_NonVisualGraphicFrameProperties();
            graphicalObjectFrameNonVisual.CNvGraphicFramePr = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Gives grpSpLocks a parent to attach to; the group's own non-visual container must
        /// already be in scope.
        /// </summary>
        private static void LoadCNvGrpSpPrElement(XmlPartManagerBase partManager)
        {
            var groupShapeNonVisual = partManager.ContextStack.Get<CT_GroupShapeNonVisual>();
            if (groupShapeNonVisual == null)
            {
                return;
            }

            var value = new CT_NonVisualGroupDrawingShapeProps();
            groupShapeNonVisual.CNvGrpSpPr = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Reads only preferRelativeResize, through the drawing-properties reader, and pushes the
        /// result so picLocks can attach.
        /// </summary>
        private static void LoadCNvPicPrElement(XmlPartManagerBase partManager)
        {
            var pictureNonVisual = partManager.ContextStack.Get<CT_PictureNonVisual>();
            if (pictureNonVisual == null)
            {
                return;
            }

            bool preferRelativeResize;
            partManager.DocumentManager.DrawingPropertiesNamespace.ReadCNvPicPrElement(
                partManager,
                out preferRelativeResize);

            var value = new CT_NonVisualPictureProperties
            {
                PreferRelativeResize = preferRelativeResize
            };
            pictureNonVisual.CNvPicPr = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// cNvPr appears under every kind of non-visual container. The parent is therefore found
        /// through the CT_NonVisualBase base type, so one loader serves shapes, pictures,
        /// connectors, groups and frames. Id, name, description, hidden flag and title are copied
        /// as read.
        /// </summary>
        private static void LoadCNvPrElement(XmlPartManagerBase partManager)
        {
            var nonVisualBase = partManager.ContextStack.Get<CT_NonVisualBase>();
            if (nonVisualBase == null)
            {
                return;
            }

            ST_DrawingElementId id;
            string name;
            string descr;
            bool hidden;
            string title;
            partManager.DocumentManager.DrawingPropertiesNamespace.ReadCNvPrElement(
                partManager,
                out id,
                out name,
                out descr,
                out hidden,
                out title);

            var value = new CT_NonVisualDrawingProps
            {
                Id = id,
                Name = name,
                Descr = descr,
                Hidden = hidden,
                Title = title
            };
            nonVisualBase.CNvPr = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Reads the txBox flag into the shape's non-visual properties and pushes them so spLocks
        /// can attach.
        /// </summary>
        private static void LoadCNvSpPrElement(XmlPartManagerBase partManager)
        {
            var shapeNonVisual = partManager.ContextStack.Get<CT_ShapeNonVisual>();
            if (shapeNonVisual == null)
            {
                return;
            }

            bool isTextBox;
            partManager.DocumentManager.DrawingPropertiesNamespace.ReadCNvSpPrElement(
                partManager,
                out isTextBox);

            var value = new CT_NonVisualDrawingShapeProps
            {
                TxBox = isTextBox
            };
            shapeNonVisual.CNvSpPr = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Shape-level loaders do not return early. The connector is always pushed so its children
        /// load, but it joins the drawing only when an IShapesOwner is in scope. AddShape receives
        /// the DocumentManager along with the shape.
        /// </summary>
        private static void LoadCxnSpElement(XmlPartManagerBase partManager)
        {
            var parentOwner = partManager.ContextStack.Get<IShapesOwner>();

            string macro;
            bool fPublished;
            partManager.DocumentManager.DrawingPropertiesNamespace.ReadCxnSpElement(
                partManager,
                out macro,
                out fPublished
                );

            var value = new CT_Connector
            {
                Macro = macro,
                FPublished = fPublished
            };
            if (parentOwner != null)
            {
                parentOwner.AddShape(partManager.DocumentManager, value);
            }

            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// comp, gray and inv carry no attribute, so nothing is read and a new transform is simply
        /// appended to the colour in scope.
        /// </summary>
        private static void LoadCompElement(XmlPartManagerBase partManager)
        {
            var colorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
            if (colorChoice == null)
            {
                return;
            }

            var colorTransform = new ColorTransform_Comp();
            colorChoice.ColorTransforms.Add(colorTransform);
        }

        /// <summary>
        /// cs, ea and latin each fill one font slot on the nearest character properties and share
        /// the CT_TextFont type. Here charset comes back nullable. The ea and latin readers return
        /// a plain sbyte, so those slots always get a Charset. The font is pushed as the context
        /// for its children.
        /// </summary>
        private static void LoadCsElement(XmlPartManagerBase partManager)
        {
            var txtCharProps = partManager.ContextStack.Get<CT_TextCharacterProperties>();
            if (txtCharProps == null)
            {
                return;
            }
            string typeface;
            ST_Panose panose;
            sbyte? pitchFamily;
            sbyte? charset;
            DrawingMLMain.ReadCsElement(
                partManager,
                out typeface,
                out panose,
                out pitchFamily,
                out charset);
            var textFont = new CT_TextFont
            {
                Typeface = typeface,
                Panose = panose,
                PitchFamily = pitchFamily,
                Charset = charset
            };
            txtCharProps.Cs = textFont;
            partManager.ContextStack.Push(textFont);
        }

        /// <summary>
        /// Connector locks are ten plain booleans read in one call and copied one-to-one; the
        /// object is pushed after being attached.
        /// </summary>
        private static void LoadCxnSpLocksElement(XmlPartManagerBase partManager)
        {
            var connectorNonVisual = partManager.ContextStack.Get<CT_NonVisualConnectorProperties>();
            if (connectorNonVisual == null)
            {
                return;
            }

            bool noGroup;
            bool noSelect;
            bool noRot;
            bool noChangeAspect;
            bool noMove;
            bool noResize;
            bool noEditPoints;
            bool noAdjustHandles;
            bool noChangeArrowheads;
            bool noChangeShapeType;
            partManager.DocumentManager.DrawingPropertiesNamespace.ReadCxnSpLocksElement(
                partManager,
                out noGroup,
                out noSelect,
                out noRot,
                out noChangeAspect,
                out noMove,
                out noResize,
                out noEditPoints,
                out noAdjustHandles,
                out noChangeArrowheads,
                out noChangeShapeType);

            var value = new CT_ConnectorLocking
            {
                NoGrp = noGroup,
                NoSelect = noSelect,
                NoRot = noRot,
                NoChangeAspect = noChangeAspect,
                NoMove = noMove,
                NoResize = noResize,
                NoEditPoints = noEditPoints,
                NoAdjustHandles = noAdjustHandles,
                NoChangeArrowheads = noChangeArrowheads,
                NoChangeShapeType = noChangeShapeType
            };

            connectorNonVisual.CxnSpLocks = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// East Asian font slot; unlike cs, the charset read here is never null once stored.
        /// </summary>
        private static void LoadEaElement(XmlPartManagerBase partManager)
        {
            var txtCharProps = partManager.ContextStack.Get<CT_TextCharacterProperties>();
            if (txtCharProps == null)
            {
                return;
            }
            string typeface;
            ST_Panose panose;
            sbyte? pitchFamily;
            sbyte charset;
            DrawingMLMain.ReadEaElement(
                partManager,
                out typeface,
                out panose,
                out pitchFamily,
                out charset);
            var textFont = new CT_TextFont
            {
                Typeface = typeface,
                Panose = panose,
                PitchFamily = pitchFamily,
                Charset = charset
            };
            txtCharProps.Ea = textFont;
            partManager.ContextStack.Push(textFont);
        }

        /// <summary>
        /// The style reference is pushed so a colour child lands in its Color through
        /// ApplyColoChoiceToCurrent, which checks CT_StyleMatrixReference third.
        /// </summary>
        private static void LoadEffectRefElement(XmlPartManagerBase partManager)
        {
            var shapeStyle = partManager.ContextStack.Get<CT_ShapeStyle>();
            if (shapeStyle == null)
            {
                return;
            }
            uint idx;
            DrawingMLMain.ReadEffectRefElement(
                partManager,
                out idx);
            var styleMatrixRef = new CT_StyleMatrixReference
            {
                Idx = idx
            };
            shapeStyle.EffectRef = styleMatrixRef;
            partManager.ContextStack.Push(styleMatrixRef);
        }

        /// <summary>
        /// Reads the end connection's id and idx into a CT_Connection on the connector's non-visual
        /// properties; LoadStCxnElement does the same for the start.
        /// </summary>
        private static void LoadEndCxnElement(XmlPartManagerBase partManager)
        {
            var nonVisualConnectorProperties = partManager.ContextStack.Get<CT_NonVisualConnectorProperties>();
            if (nonVisualConnectorProperties == null)
            {
                return;
            }

            uint id;
            uint idx;
            partManager.DocumentManager.DrawingPropertiesNamespace.ReadEndCxnElement(
                partManager,
                out id,
                out idx);

            var value = new CT_Connection
            {
                Id = id,
                Idx = idx
            };

            nonVisualConnectorProperties.EndCxn = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// ext sets the extents of the nearest CT_Transform2D; off does the same for its offset.
        /// Without a transform in scope both are ignored.
        /// </summary>
        private static void LoadExtElement(XmlPartManagerBase partManager)
        {
            var transform2d = partManager.ContextStack.Get<CT_Transform2D>();
            if (transform2d == null)
            {
                return;
            }
            ST_PositiveCoordinate x;
            ST_PositiveCoordinate y;
            DrawingMLMain.ReadExtElement(
                partManager,
                out x,
                out y);
            var positiveSize2D = new CT_PositiveSize2D
            {
                CX = x,
                CY = y
            };
            transform2d.Extents = positiveSize2D;
            partManager.ContextStack.Push(positiveSize2D);
        }

        /// <summary>
        /// The marker is pushed in place of a model object, so nothing inside the extension list
        /// reaches the model.
        /// </summary>
        private static void LoadExtLstElement(XmlPartManagerBase partManager)
        {
            // ignore ext list.

            partManager.ContextStack.Push(IgnoreChildrenMarker.Instance);
        }

        /// <summary>
        /// fillRect belongs to the stretch fill mode. Its four ST_Percentage edges are stored as L,
        /// T, R, B and are written back in that order by SaveCT_RelativeRectElement.
        /// </summary>
        private static void LoadFillRectElement(XmlPartManagerBase partManager)
        {
            var stretchInfo = partManager.ContextStack.Get<CT_StretchInfoProperties>();
            if (stretchInfo == null)
            {
                return;
            }
            ST_Percentage left;
            ST_Percentage top;
            ST_Percentage right;
            ST_Percentage bottom;
            DrawingMLMain.ReadFillRectElement(
                partManager,
                out left,
                out top,
                out right,
                out bottom);
            var relRect = new CT_RelativeRect
            {
                L = left,
                T = top,
                R = right,
                B = bottom
            };
            stretchInfo.FillRect = relRect;
            partManager.ContextStack.Push(relRect);
        }

        /// <summary>
        /// fillRef stores only its index; a colour child reaches the pushed reference through
        /// ApplyColoChoiceToCurrent.
        /// </summary>
        private static void LoadFillRefElement(XmlPartManagerBase partManager)
        {
            var shapeStyle = partManager.ContextStack.Get<CT_ShapeStyle>();
            if (shapeStyle == null)
            {
                return;
            }
            uint idx;
            DrawingMLMain.ReadFillRefElement(
                partManager,
                out idx);

            var value = new CT_StyleMatrixReference
            {
                Idx = idx
            };
            shapeStyle.FillRef = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// A field is stored as a plain CT_RegularTextRun appended to the paragraph's R list. Its
        /// rPr and t children then load like an ordinary run, and it is saved back as r.
        /// </summary>
        private static void LoadFldElement(XmlPartManagerBase partManager)
        {
            var textParagraph = partManager.ContextStack.Get<CT_TextParagraph>();
            if (textParagraph == null)
            {
                return;
            }
            var textRun = new CT_RegularTextRun();
            textParagraph.R.Add(textRun);
            partManager.ContextStack.Push(textRun);
        }

        /// <summary>
        /// fontRef reads an ST_FontCollectionIndex rather than a uint. A colour child is routed to
        /// it as the fourth choice in ApplyColoChoiceToCurrent.
        /// </summary>
        private static void LoadFontRefElement(XmlPartManagerBase partManager)
        {
            var shapeStyle = partManager.ContextStack.Get<CT_ShapeStyle>();
            if (shapeStyle == null)
            {
                return;
            }
            ST_FontCollectionIndex idx;
            DrawingMLMain.ReadFontRefElement(
                partManager,
                out idx);
            var value = new CT_FontReference
            {
                Idx = idx
            };
            shapeStyle.FontRef = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Each guide is appended to the list in document order and pushed. SaveAvLstElement writes
        /// the Gd list back in the same order.
        /// </summary>
        private static void LoadGdElement(XmlPartManagerBase partManager)
        {
            var avLst = partManager.ContextStack.Get<CT_GeomGuideList>();
            if (avLst == null)
            {
                return;
            }
            string name;
            string fmla;
            DrawingMLMain.ReadGdElement(
                partManager,
                out name,
                out fmla);
            var value = new CT_GeomGuide
            {
                Name = name,
                Fmla = fmla
            };
            avLst.Gd.Add(value);
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// The graphic object is always pushed, so graphicData can attach even when no frame owns
        /// it.
        /// </summary>
        private static void LoadGraphicElement(XmlPartManagerBase partManager)
        {
            var graphicFrame = partManager.ContextStack.Get<CT_GraphicalObjectFrame>();
            var value = new CT_GraphicalObject();
            if (graphicFrame != null)
            {
                graphicFrame.Graphic = value;
            }
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// The URI read here is the value LoadChartElement compares to decide which chart namespace
        /// a reference is stored under.
        /// </summary>
        private static void LoadGraphicDataElement(XmlPartManagerBase partManager)
        {
            var graphic = partManager.ContextStack.Get<CT_GraphicalObject>();
            if (graphic == null)
            {
                return;
            }
            string uri;
            DrawingMLMain.ReadGraphicDataElement(
                partManager,
                out uri);
            var value = new CT_GraphicalObjectData
            {
                Uri = uri
            };
            graphic.GraphicData = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Like the other shape-level loaders, the frame is pushed even without an owner, so its
        /// nvGraphicFramePr, xfrm and graphic children still load.
        /// </summary>
        private static void LoadGraphicFrameElement(XmlPartManagerBase partManager)
        {
            var parentOwner = partManager.ContextStack.Get<IShapesOwner>();

            string macro;
            bool fPublished;
            partManager.DocumentManager.DrawingPropertiesNamespace.ReadGraphicFrameElement(
                partManager,
                out macro,
                out fPublished
                );

            var value = new CT_GraphicalObjectFrame
            {
                Macro = macro,
                FPublished = fPublished
            };
            if (parentOwner != null)
            {
                parentOwner.AddShape(partManager.DocumentManager, value);
            }

            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Does not build a locking object. It searches the current element's attributes for one
        /// whose strict qualified name is the extension's isSupported flag. A missing value, or one
        /// that ST_OnOff.ParseBool reads as false, reports the content as unsupported through
        /// OnUnsupportedContentDetected. Nothing is pushed.
        /// </summary>
        private static void LoadGraphicFrameLocksElement(XmlPartManagerBase partManager)
        {
            var isSupported = partManager.XmlReadManager.CurrentElementAttributes
                .FirstOrDefault(v => v.AttributeName.GetStrictQualifiedName(partManager.DocumentManager) == "http://schemas.infragistics.com/officeExtensions/isSupported");

            if (null == isSupported.Value || !ST_OnOff.ParseBool(isSupported.Value))
            {
                partManager.DocumentManager.OnUnsupportedContentDetected();
            }
        }

        /// <summary>
        /// gray is value-less; the transform's presence in the list is all that is stored.
        /// </summary>
        private static void LoadGrayElement(XmlPartManagerBase partManager)
        {
            var colorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
            if (colorChoice == null)
            {
                return;
            }

            var colorTransform = new ColorTransform_Gray();
            colorChoice.ColorTransforms.Add(colorTransform);
        }

        /// <summary>
        /// green reads an ST_Percentage and appends it after the colour's existing transforms.
        /// </summary>
        private static void LoadGreenElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_Percentage value;
            DrawingMLMain.ReadGreenElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_Green()
            {
                Value = value
            });
        }

        /// <summary>
        /// greenMod follows the green pattern with its own transform class.
        /// </summary>
        private static void LoadGreenModElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_Percentage value;
            DrawingMLMain.ReadGreenModElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_GreenMod()
            {
                Value = value
            });
        }

        /// <summary>
        /// greenOff completes the green trio; all three use ST_Percentage values.
        /// </summary>
        private static void LoadGreenOffElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_Percentage value;
            DrawingMLMain.ReadGreenOffElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_GreenOff()
            {
                Value = value
            });
        }

        /// <summary>
        /// grpFill has no attributes. The value is pushed even when ApplyFillProperties finds no
        /// shape properties on top of the stack to take it.
        /// </summary>
        private static void LoadGroupFillElement(XmlPartManagerBase partManager)
        {
            var value = new CT_GroupFillProperties();
            ApplyFillProperties(partManager, value);
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Group shapes are pushed like the other shapes. Nested shape elements then look up the
        /// nearest IShapesOwner in scope to add themselves to.
        /// </summary>
        private static void LoadGrpSpElement(XmlPartManagerBase partManager)
        {
            var parentOwner = partManager.ContextStack.Get<IShapesOwner>();
            var value = new CT_GroupShape();
            if (parentOwner != null)
            {
                parentOwner.AddShape(partManager.DocumentManager, value);
            }
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Group locks are seven booleans, including noUngroup, which the other lock kinds lack.
        /// </summary>
        private static void LoadGrpSpLocksElement(XmlPartManagerBase partManager)
        {
            var nonVisualGroupDrawingShape = partManager.ContextStack.Get<CT_NonVisualGroupDrawingShapeProps>();
            if (nonVisualGroupDrawingShape == null)
            {
                return;
            }

            bool noGroup;
            bool noUngroup;
            bool noSelect;
            bool noRot;
            bool noChangeAspect;
            bool noMove;
            bool noResize;

            partManager.DocumentManager.DrawingPropertiesNamespace.ReadGrpSpLocksElement(
                partManager,
                out noGroup,
                out noUngroup,
                out noSelect,
                out noRot,
                out noChangeAspect,
                out noMove,
                out noResize);

            var value = new CT_GroupLocking
            {
                NoGrp = noGroup,
                NoUngrp = noUngroup,
                NoSelect = noSelect,
                NoRot = noRot,
                NoChangeAspect = noChangeAspect,
                NoMove = noMove,
                NoResize = noResize
            };

            nonVisualGroupDrawingShape.GrpSpLocks = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Only a CT_GroupShape can take grpSpPr. The properties are pushed so a following xfrm
        /// reaches the group-transform branch of LoadXfrmElement.
        /// </summary>
        private static void LoadGrpSpPrElement(XmlPartManagerBase partManager)
        {
            var parentOwner = partManager.ContextStack.Get<CT_GroupShape>();
            if (parentOwner == null)
            {
                return;
            }
            ST_BlackWhiteMode? bwMode;
            partManager.DocumentManager.DrawingPropertiesNamespace.ReadGrpSpPrElement(
                partManager,
                out bwMode);
            var value = new CT_GroupShapeProperties
            {
                BwMode = bwMode
            };
            parentOwner.GrpSpPr = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// headEnd and tailEnd both read type, width and length into a CT_LineEndProperties on the
        /// nearest line properties. SaveLnElement writes them back after the fill, dash and join.
        /// </summary>
        private static void LoadHeadEndElement(XmlPartManagerBase partManager)
        {
            var lineProperties = partManager.ContextStack.Get<CT_LineProperties>();
            if (lineProperties == null)
            {
                return;
            }

            ST_LineEndType? type;
            ST_LineEndWidth? width;
            ST_LineEndLength? length;
            DrawingMLMain.ReadHeadEndElement(
                partManager,
                out type,
                out width,
                out length);

            var value = new CT_LineEndProperties
            {
                Type = type,
                W = width,
                Len = length
            };

            lineProperties.HeadEnd = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// hue reads an ST_PositiveFixedAngle, the only angle-valued transform besides hueOff.
        /// </summary>
        private static void LoadHueElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_PositiveFixedAngle value;
            DrawingMLMain.ReadHueElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_Hue()
            {
                Value = value
            });
        }

        /// <summary>
        /// hueMod is a percentage even though hue itself is an angle.
        /// </summary>
        private static void LoadHueModElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_PositivePercentage value;
            DrawingMLMain.ReadHueModElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_HueMod()
            {
                Value = value
            });
        }

        /// <summary>
        /// hueOff reads ST_Angle, which differs from hue's positive fixed angle.
        /// </summary>
        private static void LoadHueOffElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_Angle value;
            DrawingMLMain.ReadHueOffElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_HueOff()
            {
                Value = value
            });
        }

        /// <summary>
        /// inv adds a value-less transform to the colour in scope.
        /// </summary>
        private static void LoadInvElement(XmlPartManagerBase partManager)
        {
            var colorChoice = partManager.ContextStack.Get<EG_ColorChoice>();
            if (colorChoice == null)
            {
                return;
            }

            var colorTransform = new ColorTransform_Inv();
            colorChoice.ColorTransforms.Add(colorTransform);
        }

        /// <summary>
        /// Latin font slot; shares CT_TextFont and the non-null charset read with ea.
        /// </summary>
        private static void LoadLatinElement(XmlPartManagerBase partManager)
        {
            var txtCharProps = partManager.ContextStack.Get<CT_TextCharacterProperties>();
            if (txtCharProps == null)
            {
                return;
            }
            string typeface;
            ST_Panose panose;
            sbyte? pitchFamily;
            sbyte charset;
            DrawingMLMain.ReadLatinElement(
                partManager,
                out typeface,
                out panose,
                out pitchFamily,
                out charset);
            var textFont = new CT_TextFont
            {
                Typeface = typeface,
                Panose = panose,
                PitchFamily = pitchFamily,
                Charset = charset
            };
            txtCharProps.Latin = textFont;
            partManager.ContextStack.Push(textFont);
        }

        /// <summary>
        /// ln can belong to shape properties or to character properties. CT_ShapeProperties is
        /// looked up first, and the text lookup runs only when that fails. With neither in scope,
        /// ln is ignored. The line properties are pushed so fill children, which check
        /// ContextStack.Current, and headEnd and tailEnd can attach.
        /// </summary>
        private static void LoadLnElement(XmlPartManagerBase partManager)
        {
            var shapeProps = partManager.ContextStack.Get<CT_ShapeProperties>();
            var txtCharProps = shapeProps == null
                ? partManager.ContextStack.Get<CT_TextCharacterProperties>()
                : null;
            if (shapeProps == null && txtCharProps == null)
            {
                return;
            }
            ST_LineWidth? width;
            ST_LineCap? cap;
            ST_CompoundLine? compoundLineType;
            ST_PenAlignment? alignment;
            DrawingMLMain.ReadLnElement(
                partManager,
                out width,
                out cap,
                out compoundLineType,
                out alignment);
            var lineProperties = new CT_LineProperties
            {
                W = width,
                Cap = cap,
                Cmpd = compoundLineType,
                Algn = alignment
            };
            if (shapeProps != null)
            {
                shapeProps.Ln = lineProperties;
            }
            else
            {
                txtCharProps.Ln = lineProperties;
            }
            partManager.ContextStack.Push(lineProperties);
        }

        /// <summary>
        /// lnRef is the first of the four shape-style references and is written first again by
        /// SaveStyleElement.
        /// </summary>
        private static void LoadLnRefElement(XmlPartManagerBase partManager)
        {
            var shapeStyle = partManager.ContextStack.Get<CT_ShapeStyle>();
            if (shapeStyle == null)
            {
                return;
            }
            uint idx;
            DrawingMLMain.ReadLnRefElement(
                partManager,
                out idx);
            var value = new CT_StyleMatrixReference
            {
                Idx = idx
            };
            shapeStyle.LnRef = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Creates the list style and pushes it so lvl1pPr can attach.
        /// </summary>
        private static void LoadLstStyleElement(XmlPartManagerBase partManager)
        {
            var textBody = partManager.ContextStack.Get<CT_TextBody>();
            if (textBody == null)
            {
                return;
            }
            var textList = new CT_TextListStyle();
            textBody.LstStyle = textList;
            partManager.ContextStack.Push(textList);
        }

        /// <summary>
        /// lum reads an ST_Percentage and appends it to the colour's transform list.
        /// </summary>
        private static void LoadLumElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_Percentage value;
            DrawingMLMain.ReadLumElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_Lum()
            {
                Value = value
            });
        }

        /// <summary>
        /// lumMod is stored as its own transform rather than combined with any lum on the same
        /// colour.
        /// </summary>
        private static void LoadLumModElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_Percentage value;
            DrawingMLMain.ReadLumModElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_LumMod()
            {
                Value = value
            });
        }

        /// <summary>
        /// lumOff closes the luminance trio; all three share the ST_Percentage type.
        /// </summary>
        private static void LoadLumOffElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_Percentage value;
            DrawingMLMain.ReadLumOffElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_LumOff()
            {
                Value = value
            });
        }

        /// <summary>
        /// pPr reads its attributes through DrawingMLMain, but the level-one properties are built
        /// by CT_TextParagraphProperties.Read_CT_TextParagraphProperties. They are pushed so defRPr
        /// can attach.
        /// </summary>
        private static void LoadLvl1pPrElement(XmlPartManagerBase partManager)
        {
            var textList = partManager.ContextStack.Get<CT_TextListStyle>();
            if (textList == null)
            {
                return;
            }
            var textPara = CT_TextParagraphProperties.Read_CT_TextParagraphProperties(partManager);
            textList.Lvl1pPr = textPara;
            partManager.ContextStack.Push(textPara);
        }

        /// <summary>
        /// Works under both lvl1pPr and pPr, since both push CT_TextParagraphProperties. It shares
        /// ReadRPrElement with rPr and passes its own strict element name. The font size is cast
        /// from ST_TextFontSize to int for storage and cast back in SaveRPrElement.
        /// </summary>
        private static void LoadDefRPrElement(XmlPartManagerBase partManager)
        {
            var paraProps = partManager.ContextStack.Get<CT_TextParagraphProperties>();
            if (paraProps == null)
            {
                return;
            }

            bool? kumimoji;
            string lang;
            string altLang;
            ST_TextFontSize? sz;
            bool? b;
            bool? i;
            ST_TextUnderlineType? u;
            ST_TextStrikeType? strike;
            int? kern;
            ST_TextCapsType? cap;
            ST_TextPoint? spc;
            bool? normalizeH;
            ST_Percentage? baseline;
            bool? noProof;
            bool? dirty;
            bool? err;
            bool? smtClean;
            uint? smtId;
            string bmk;

            DrawingMLMain.ReadRPrElement(
                partManager,
                out kumimoji,
                out lang,
                out altLang,
                out sz,
                out b,
                out i,
                out u,
                out strike,
                out kern,
                out cap,
                out spc,
                out normalizeH,
                out baseline,
                out noProof,
                out dirty,
                out err,
                out smtClean,
                out smtId,
                out bmk,
                "http://purl.oclc.org/ooxml/drawingml/main/defRPr");

            var charProps = new CT_TextCharacterProperties
            {
                Kumimoji = kumimoji,
                Lang = lang,
                AltLang = altLang,
                Sz = sz.HasValue ? (int?)(int)sz.Value : null,
                B = b,
                I = i,
                U = u,
                Strike = strike,
                Kern = kern,
                Cap = cap,
                Spc = spc,
                NormalizeH = normalizeH,
                Baseline = baseline,
                NoProof = noProof,
                Dirty = dirty,
                Err = err,
                SmtClean = smtClean,
                SmtId = smtId,
                Bmk = bmk,
            };

            paraProps.DefRPr = charProps;
            // Pushing the character properties lets latin, ea, cs, ln and fill children attach to
            // the default run properties just as they do for rPr.
            partManager.ContextStack.Push(charProps);
        }

        /// <summary>
        /// The no-fill value is pushed after being offered to the parent through
        /// ApplyFillOrLineFillProperties, so a line and a shape can each get their own instance.
        /// </summary>
        private static void LoadNoFillElement(XmlPartManagerBase partManager)
        {
            var value = new CT_NoFillProperties();
            ApplyFillOrLineFillProperties(partManager, value);
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// The non-visual container is pushed so cNvPr and cNvCxnSpPr can attach to it.
        /// </summary>
        private static void LoadNvCxnSpPrElement(XmlPartManagerBase partManager)
        {
            var connector = partManager.ContextStack.Get<CT_Connector>();
            if (connector == null)
            {
                // this should never happen, but if it does for whatever reason we can ignore this element.
                return;
            }

            var value = new CT_ConnectorNonVisual();
            connector.NvCxnSpPr = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Pushed so cNvPr and cNvGraphicFramePr attach to the frame's non-visual container.
        /// </summary>
        private static void LoadNvGraphicFramePrElement(XmlPartManagerBase partManager)
        {
            var graphicalFrame = partManager.ContextStack.Get<CT_GraphicalObjectFrame>();
            if (graphicalFrame == null)
            {
                // this should never happen, but if it does for whatever reason we can ignore this element.
                return;
            }

            var value = new CT_GraphicalObjectFrameNonVisual();
            graphicalFrame.NvGraphicFramePr = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Pushed so cNvPr and cNvGrpSpPr attach to the group's non-visual container.
        /// </summary>
        private static void LoadNvGrpSpPrElement(XmlPartManagerBase partManager)
        {
            var groupShape = partManager.ContextStack.Get<CT_GroupShape>();
            if (groupShape == null)
            {
                // this should never happen, but if it does for whatever reason we can ignore this element.
                return;
            }

            var value = new CT_GroupShapeNonVisual();
            groupShape.NvGrpSpPr = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Pushed so cNvPr and cNvPicPr attach to the picture's non-visual container.
        /// </summary>
        private static void LoadNvPicPrElement(XmlPartManagerBase partManager)
        {
            var picture = partManager.ContextStack.Get<CT_Picture>();
            if (picture == null)
            {
                // this should never happen, but if it does for whatever reason we can ignore this element.
                return;
            }

            var value = new CT_PictureNonVisual();
            picture.NvPicPr = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Pushed so cNvPr and cNvSpPr attach to the shape's non-visual container.
        /// </summary>
        private static void LoadNvSpPrElement(XmlPartManagerBase partManager)
        {
            var shape = partManager.ContextStack.Get<CT_Shape>();
            if (shape == null)
            {
                // this should never happen, but if it does for whatever reason we can ignore this element.
                return;
            }

            var value = new CT_ShapeNonVisual();
            shape.NvSpPr = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// off sets the offset of the nearest CT_Transform2D; SaveXfrmElement writes it before ext.
        /// </summary>
        private static void LoadOffElement(XmlPartManagerBase partManager)
        {
            var transform2d = partManager.ContextStack.Get<CT_Transform2D>();
            if (transform2d == null)
            {
                return;
            }
            ST_Coordinate x;
            ST_Coordinate y;
            DrawingMLMain.ReadOffElement(
                partManager,
                out x,
                out y);
            var point2D = new CT_Point2D
            {
                X = x,
                Y = y
            };
            transform2d.Offset = point2D;
            partManager.ContextStack.Push(point2D);
        }

        /// <summary>
        /// Paragraphs are appended to the text body's P list in document order, and
        /// SaveTxBodyElement writes them in that order.
        /// </summary>
        private static void LoadPElement(XmlPartManagerBase partManager)
        {
            var textBody = partManager.ContextStack.Get<CT_TextBody>();
            if (textBody == null)
            {
                return;
            }
            var textParagraph = new CT_TextParagraph();
            textBody.P.Add(textParagraph);
            partManager.ContextStack.Push(textParagraph);
        }

        /// <summary>
        /// The picture is pushed even without an owner; LoadBlipFillElement relies on finding it to
        /// choose the picture branch.
        /// </summary>
        private static void LoadPicElement(XmlPartManagerBase partManager)
        {
            var parentOwner = partManager.ContextStack.Get<IShapesOwner>();

            string macro;
            bool fPublished;
            partManager.DocumentManager.DrawingPropertiesNamespace.ReadPicElement(
                partManager,
                out macro,
                out fPublished
                );

            var value = new CT_Picture
            {
                Macro = macro,
                FPublished = fPublished
            };
            if (parentOwner != null)
            {
                parentOwner.AddShape(partManager.DocumentManager, value);
            }

            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Picture locks add noCrop to the shape-style lock flags. Unlike the other lock kinds,
        /// they are read through DrawingMLMain rather than the drawing-properties reader.
        /// </summary>
        private static void LoadPicLocksElement(XmlPartManagerBase partManager)
        {
            var nonVisualPictureProperties = partManager.ContextStack.Get<CT_NonVisualPictureProperties>();
            if (nonVisualPictureProperties == null)
            {
                return;
            }

            bool noGroup;
            bool noSelect;
            bool noRot;
            bool noChangeAspect;
            bool noMove;
            bool noResize;
            bool noEditPoints;
            bool noAdjustHandles;
            bool noChangeArrowheads;
            bool noChangeShapeType;
            bool noCrop;
            DrawingMLMain.ReadPicLocksElement(
                partManager,
                out noGroup,
                out noSelect,
                out noRot,
                out noChangeAspect,
                out noMove,
                out noResize,
                out noEditPoints,
                out noAdjustHandles,
                out noChangeArrowheads,
                out noChangeShapeType,
                out noCrop);

            var value = new CT_PictureLocking
            {
                NoGrp = noGroup,
                NoSelect = noSelect,
                NoRot = noRot,
                NoChangeAspect = noChangeAspect,
                NoMove = noMove,
                NoResize = noResize,
                NoEditPoints = noEditPoints,
                NoAdjustHandles = noAdjustHandles,
                NoChangeArrowheads = noChangeArrowheads,
                NoChangeShapeType = noChangeShapeType,
                NoCrop = noCrop
            };

            nonVisualPictureProperties.PicLocks = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Paragraph properties are replaced, not merged, if pPr appears more than once; the pushed
        /// object lets defRPr attach under pPr.
        /// </summary>
        private static void LoadPPrElement(XmlPartManagerBase partManager)
        {
            var textParagraph = partManager.ContextStack.Get<CT_TextParagraph>();
            if (textParagraph == null)
            {
                return;
            }

            ST_TextMargin? marL;
            ST_TextMargin? marR;
            ST_TextIndentLevelType? lvl;
            ST_TextIndent? indent;
            ST_TextAlignType? algn;
            ST_Coordinate32? defTabSz;
            bool? rtl;
            bool? eaLnBrk;
            ST_TextFontAlignType? fontAlgn;
            bool? latinLnBrk;
            bool? hangingPunct;
            DrawingMLMain.ReadPPrElement(
                partManager,
                out marL,
                out marR,
                out lvl,
                out indent,
                out algn,
                out defTabSz,
                out rtl,
                out eaLnBrk,
                out fontAlgn,
                out latinLnBrk,
                out hangingPunct);

            var value = new CT_TextParagraphProperties
            {
                MarL = marL,
                MarR = marR,
                Lvl = lvl,
                Indent = indent,
                Algn = algn,
                DefTabSz = defTabSz,
                Rtl = rtl,
                EaLnBrk = eaLnBrk,
                FontAlgn = fontAlgn,
                LatinLnBrk = latinLnBrk,
                HangingPunct = hangingPunct
            };

            textParagraph.PPr = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Colour elements read their value without first checking for a parent. The colour is
        /// pushed before ApplyColoChoiceToCurrent runs, so its transform children always find it,
        /// whether or not an owner was found.
        /// </summary>
        private static void LoadPrstClrElement(XmlPartManagerBase partManager)
        {
            ST_PresetColorVal value;
            DrawingMLMain.ReadPrstClrElement(
                partManager,
                out value);
            var color = new CT_PresetColor_Core
            {
                Value = value
            };
            partManager.ContextStack.Push(color);
            ApplyColoChoiceToCurrent(partManager, color);
        }

        /// <summary>
        /// Geometry attaches only to CT_ShapeProperties; the preset geometry is pushed so avLst can
        /// attach.
        /// </summary>
        private static void LoadPrstGeomElement(XmlPartManagerBase partManager)
        {
            var shapeProps = partManager.ContextStack.Get<CT_ShapeProperties>();
            if (shapeProps == null)
            {
                return;
            }
            ST_ShapeType prst;
            DrawingMLMain.ReadPrstGeomElement(
                partManager,
                out prst);
            var value = new CT_PresetGeometry2D
            {
                Prst = prst
            };
            shapeProps.Geom = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// red reads an ST_Percentage; red, green and blue transforms all follow this pattern.
        /// </summary>
        private static void LoadRedElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_Percentage value;
            DrawingMLMain.ReadRedElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_Red()
            {
                Value = value
            });
        }

        /// <summary>
        /// redMod is stored as its own transform entry alongside any red on the same colour.
        /// </summary>
        private static void LoadRedModElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_Percentage value;
            DrawingMLMain.ReadRedModElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_RedMod()
            {
                Value = value
            });
        }

        /// <summary>
        /// redOff completes the red trio with the same ST_Percentage type.
        /// </summary>
        private static void LoadRedOffElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_Percentage value;
            DrawingMLMain.ReadRedOffElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_RedOff()
            {
                Value = value
            });
        }

        /// <summary>
        /// Runs are appended to the paragraph's R list and pushed so rPr and t attach to the new
        /// run.
        /// </summary>
        private static void LoadRElement(XmlPartManagerBase partManager)
        {
            var textParagraph = partManager.ContextStack.Get<CT_TextParagraph>();
            if (textParagraph == null)
            {
                return;
            }
            var textRun = new CT_RegularTextRun();
            textParagraph.R.Add(textRun);
            partManager.ContextStack.Push(textRun);
        }

        /// <summary>
        /// Run properties read the same attribute set as defRPr but are attached to the run in
        /// scope; the size is stored as int after a cast.
        /// </summary>
        private static void LoadRPrElement(XmlPartManagerBase partManager)
        {
            var textRun = partManager.ContextStack.Get<CT_RegularTextRun>();
            if (textRun == null)
            {
                return;
            }

            bool? kumimoji;
            string lang;
            string altLang;
            ST_TextFontSize? sz;
            bool? b;
            bool? i;
            ST_TextUnderlineType? u;
            ST_TextStrikeType? strike;
            int? kern;
            ST_TextCapsType? cap;
            ST_TextPoint? spc;
            bool? normalizeH;
            ST_Percentage? baseline;
            bool? noProof;
            bool? dirty;
            bool? err;
            bool? smtClean;
            uint? smtId;
            string bmk;

            DrawingMLMain.ReadRPrElement(
                partManager,
                out kumimoji,
                out lang,
                out altLang,
                out sz,
                out b,
                out i,
                out u,
                out strike,
                out kern,
                out cap,
                out spc,
                out normalizeH,
                out baseline,
                out noProof,
                out dirty,
                out err,
                out smtClean,
                out smtId,
                out bmk,
                "http://purl.oclc.org/ooxml/drawingml/main/rPr");

            var charProps = new CT_TextCharacterProperties
            {
                Kumimoji = kumimoji,
                Lang = lang,
                AltLang = altLang,
                Sz = sz.HasValue ? (int?)(int)sz.Value : null,
                B = b,
                I = i,
                U = u,
                Strike = strike,
                Kern = kern,
                Cap = cap,
                Spc = spc,
                NormalizeH = normalizeH,
                Baseline = baseline,
                NoProof = noProof,
                Dirty = dirty,
                Err = err,
                SmtClean = smtClean,
                SmtId = smtId,
                Bmk = bmk,
            };

            textRun.RPr = charProps;
            partManager.ContextStack.Push(charProps);
        }

        /// <summary>
        /// sat reads an ST_Percentage and appends it to the colour in scope.
        /// </summary>
        private static void LoadSatElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_Percentage value;
            DrawingMLMain.ReadSatElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_Sat()
            {
                Value = value
            });
        }

        /// <summary>
        /// satMod is kept as a separate transform entry.
        /// </summary>
        private static void LoadSatModElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_Percentage value;
            DrawingMLMain.ReadSatModElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_SatMod()
            {
                Value = value
            });
        }

        /// <summary>
        /// satOff completes the saturation trio.
        /// </summary>
        private static void LoadSatOffElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_Percentage value;
            DrawingMLMain.ReadSatOffElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_SatOff()
            {
                Value = value
            });
        }

        /// <summary>
        /// Same push-then-attach order as the other colour loaders, so a scheme colour's transforms
        /// collect on it before anything is written.
        /// </summary>
        private static void LoadSchemeClrElement(XmlPartManagerBase partManager)
        {
            ST_SchemeColorVal value;
            DrawingMLMain.ReadSchemeClrElement(
                partManager,
                out value);
            var color = new CT_SchemeColor
            {
                Value = value
            };
            partManager.ContextStack.Push(color);
            ApplyColoChoiceToCurrent(partManager, color);
        }

        /// <summary>
        /// shade reads an ST_PositiveFixedPercentage, the same type as tint and alpha.
        /// </summary>
        private static void LoadShadeElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_PositiveFixedPercentage value;
            DrawingMLMain.ReadShadeElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_Shade()
            {
                Value = value
            });
        }

        /// <summary>
        /// Stores only the slicer name, under the slicer strict name that SaveGraphicDataContent
        /// matches when writing.
        /// </summary>
        private static void LoadSlicerElement(XmlPartManagerBase partManager)
        {
            var graphicData = partManager.ContextStack.Get<CT_GraphicalObjectData>();
            if (graphicData == null)
            {
                return;
            }

            string name;
            Drawing2010Slicer.ReadSlicerElement(
                partManager,
                out name
                );

            graphicData.ContentByStrictElementName.Add(new Tuple<string, object>(
                "http://schemas.microsoft.com/office/drawing/2010/slicer/slicer",
                new CT_Slicer { Name = name }));
        }

        /// <summary>
        /// The fill is pushed so its colour child lands in Value through ApplyColoChoiceToCurrent,
        /// which checks solid fills second.
        /// </summary>
        private static void LoadSolidFillElement(XmlPartManagerBase partManager)
        {
            var value = new CT_SolidFillProperties();
            ApplyFillOrLineFillProperties(partManager, value);
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Reads textlink and fLocksText in addition to the macro and published flag the other
        /// shape kinds read.
        /// </summary>
        private static void LoadSpElement(XmlPartManagerBase partManager)
        {
            var parentOwner = partManager.ContextStack.Get<IShapesOwner>();

            string macro;
            string textlink;
            bool fLocksText;
            bool fPublished;
            partManager.DocumentManager.DrawingPropertiesNamespace.ReadSpElement(
                partManager,
                out macro,
                out textlink,
                out fLocksText,
                out fPublished
                );

            var value = new CT_Shape
            {
                Macro = macro,
                Textlink = textlink,
                FLocksText = fLocksText,
                FPublished = fPublished
            };
            if (parentOwner != null)
            {
                parentOwner.AddShape(partManager.DocumentManager, value);
            }

            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Shape locks add noTextEdit to the common flags and are read through DrawingMLMain.
        /// </summary>
        private static void LoadSpLocksElement(XmlPartManagerBase partManager)
        {
            var nonVisualDrawingShapeProps = partManager.ContextStack.Get<CT_NonVisualDrawingShapeProps>();
            if (nonVisualDrawingShapeProps == null)
            {
                return;
            }

            bool noGroup;
            bool noSelect;
            bool noRot;
            bool noChangeAspect;
            bool noMove;
            bool noResize;
            bool noEditPoints;
            bool noAdjustHandles;
            bool noChangeArrowheads;
            bool noChangeShapeType;
            bool noTextEdit;
            DrawingMLMain.ReadSpLocksElement(
                partManager,
                out noGroup,
                out noSelect,
                out noRot,
                out noChangeAspect,
                out noMove,
                out noResize,
                out noEditPoints,
                out noAdjustHandles,
                out noChangeArrowheads,
                out noChangeShapeType,
                out noTextEdit);

            var value = new CT_ShapeLocking
            {
                NoGrp = noGroup,
                NoSelect = noSelect,
                NoRot = noRot,
                NoChangeAspect = noChangeAspect,
                NoMove = noMove,
                NoResize = noResize,
                NoEditPoints = noEditPoints,
                NoAdjustHandles = noAdjustHandles,
                NoChangeArrowheads = noChangeArrowheads,
                NoChangeShapeType = noChangeShapeType,
                NoTextEdit = noTextEdit
            };

            nonVisualDrawingShapeProps.SpLocks = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Any object implementing ICT_ShapePropertiesOwner takes the properties. The result is
        /// pushed so xfrm, prstGeom, fills and ln can attach.
        /// </summary>
        private static void LoadSpPrElement(XmlPartManagerBase partManager)
        {
            var parentOwner = partManager.ContextStack.Get<ICT_ShapePropertiesOwner>();
            if (parentOwner == null)
            {
                return;
            }
            ST_BlackWhiteMode? bwMode;
            partManager.DocumentManager.DrawingPropertiesNamespace.ReadSpPrElement(
                partManager,
                out bwMode);
            var value = new CT_ShapeProperties
            {
                BwMode = bwMode
            };
            parentOwner.SpPr = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// srcRect attaches to the blip fill in scope and is written back after the blip by
        /// SaveBlipFillElement.
        /// </summary>
        private static void LoadSrcRectElement(XmlPartManagerBase partManager)
        {
            var blipFill = partManager.ContextStack.Get<CT_BlipFillProperties>();
            if (blipFill == null)
            {
                return;
            }
            ST_Percentage left;
            ST_Percentage top;
            ST_Percentage right;
            ST_Percentage bottom;
            DrawingMLMain.ReadSrcRectElement(
                partManager,
                out left,
                out top,
                out right,
                out bottom);
            var relRect = new CT_RelativeRect
            {
                L = left,
                T = top,
                R = right,
                B = bottom
            };
            blipFill.SrcRect = relRect;
            partManager.ContextStack.Push(relRect);
        }

        /// <summary>
        /// The sRGB value is pushed and then attached, so transforms inside srgbClr always have a
        /// colour to join.
        /// </summary>
        private static void LoadSrgbClrElement(XmlPartManagerBase partManager)
        {
            ST_HexColorRGB value;
            DrawingMLMain.ReadSrgbClrElement(
                partManager,
                out value);
            var color = new CT_SRgbColor
            {
                Value = value
            };
            partManager.ContextStack.Push(color);
            ApplyColoChoiceToCurrent(partManager, color);
        }

        /// <summary>
        /// Start connection of a connector; the same id and idx shape as endCxn.
        /// </summary>
        private static void LoadStCxnElement(XmlPartManagerBase partManager)
        {
            var nonVisualConnectorProperties = partManager.ContextStack.Get<CT_NonVisualConnectorProperties>();
            if (nonVisualConnectorProperties == null)
            {
                return;
            }

            uint id;
            uint idx;
            partManager.DocumentManager.DrawingPropertiesNamespace.ReadStCxnElement(
                partManager,
                out id,
                out idx);

            var value = new CT_Connection
            {
                Id = id,
                Idx = idx
            };

            nonVisualConnectorProperties.StCxn = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Sets the blip fill's FillMode and pushes it so fillRect can attach.
        /// </summary>
        private static void LoadStretchElement(XmlPartManagerBase partManager)
        {
            var blipFill = partManager.ContextStack.Get<CT_BlipFillProperties>();
            if (blipFill == null)
            {
                return;
            }
            var value = new CT_StretchInfoProperties();
            blipFill.FillMode = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Any ICT_ShapeStyleOwner takes the style. The style is pushed so lnRef, fillRef,
        /// effectRef and fontRef can attach.
        /// </summary>
        private static void LoadStyleElement(XmlPartManagerBase partManager)
        {
            var styleOwner = partManager.ContextStack.Get<ICT_ShapeStyleOwner>();
            if (styleOwner == null)
            {
                return;
            }
            var value = new CT_ShapeStyle();
            styleOwner.Style = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// A system colour keeps both its value and lastColor, which SaveSysClrElement writes back
        /// together.
        /// </summary>
        private static void LoadSysClrElement(XmlPartManagerBase partManager)
        {
            ST_SystemColorVal value;
            ST_HexColorRGB lastColor;
            DrawingMLMain.ReadSysClrElement(
                partManager,
                out value,
                out lastColor);
            var color = new CT_SysColor
            {
                Value = value,
                LastColor = lastColor
            };
            partManager.ContextStack.Push(color);
            ApplyColoChoiceToCurrent(partManager, color);
        }

        /// <summary>
        /// tailEnd is the counterpart of headEnd and is stored in TailEnd on the same line
        /// properties.
        /// </summary>
        private static void LoadTailEndElement(XmlPartManagerBase partManager)
        {
            var lineProperties = partManager.ContextStack.Get<CT_LineProperties>();
            if (lineProperties == null)
            {
                return;
            }

            ST_LineEndType? type;
            ST_LineEndWidth? width;
            ST_LineEndLength? length;
            DrawingMLMain.ReadTailEndElement(
                partManager,
                out type,
                out width,
                out length);

            var value = new CT_LineEndProperties
            {
                Type = type,
                W = width,
                Len = length
            };

            lineProperties.TailEnd = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Sets the run's text, replacing a null read with an empty string, so a run that had a t
        /// element never holds a null T. Nothing is pushed.
        /// </summary>
        private static void LoadTElement(XmlPartManagerBase partManager)
        {
            var textRun = partManager.ContextStack.Get<CT_RegularTextRun>();
            if (textRun == null)
            {
                return;
            }
            string text;
            DrawingMLMain.ReadTElement(
                partManager,
                out text);
            textRun.T = text ?? string.Empty;
        }

        /// <summary>
        /// tint reads an ST_PositiveFixedPercentage and appends it like shade.
        /// </summary>
        private static void LoadTintElement(XmlPartManagerBase partManager)
        {
            var color = partManager.ContextStack.Get<EG_ColorChoice>();
            if (color == null)
            {
                return;
            }
            ST_PositiveFixedPercentage value;
            DrawingMLMain.ReadTintElement(
                partManager,
                out value);
            color.ColorTransforms.Add(new ColorTransform_Tint()
            {
                Value = value
            });
        }

        /// <summary>
        /// Only a CT_Shape can hold a text body; it is pushed so bodyPr, lstStyle and p can attach.
        /// </summary>
        private static void LoadTxBodyElement(XmlPartManagerBase partManager)
        {
            var shape = partManager.ContextStack.Get<CT_Shape>();
            if (shape == null)
            {
                return;
            }
            var value = new CT_TextBody();
            shape.TxBody = value;
            partManager.ContextStack.Push(value);
        }

        /// <summary>
        /// Serves both xfrm registrations and chooses by context. A graphic frame in scope takes
        /// precedence and gets a CT_Transform2D read with the drawing-properties reader. Otherwise
        /// the attributes are read with the main reader and go to shape properties as a
        /// CT_Transform2D, or failing that to group shape properties as a CT_GroupTransform2D. With
        /// none of these in scope, nothing is pushed.
        /// </summary>
        private static void LoadXfrmElement(XmlPartManagerBase partManager)
        {
            ST_Angle rotation;
            bool flipH;
            bool flipV;

            var graphicFrame = partManager.ContextStack.Get<CT_GraphicalObjectFrame>();
            if (graphicFrame != null)
            {
                partManager.DocumentManager.DrawingPropertiesNamespace.ReadXfrmElement(
                    partManager,
                    out rotation,
                    out flipH,
                    out flipV);
                var frameTransform = new CT_Transform2D
                {
                    Rotation = rotation,
                    HorizontalFlip = flipH,
                    VerticalFlip = flipV
                };
                graphicFrame.Xfrm = frameTransform;
                partManager.ContextStack.Push(frameTransform);
                return;
            }

            // The read happens before the owner is known, so the attributes are consumed even when
            // neither branch below applies.
            DrawingMLMain.ReadXfrmElement(
                partManager,
                out rotation,
                out flipH,
                out flipV);

            var shapeProps = partManager.ContextStack.Get<CT_ShapeProperties>();
            if (shapeProps != null)
            {
                var shapeTransform = new CT_Transform2D
                {
                    Rotation = rotation,
                    HorizontalFlip = flipH,
                    VerticalFlip = flipV
                };
                shapeProps.Xfrm = shapeTransform;
                partManager.ContextStack.Push(shapeTransform);
                return;
            }

            // Only this branch creates a CT_GroupTransform2D, which is what gives chOff and chExt
            // a parent.
            var groupShapeProps = partManager.ContextStack.Get<CT_GroupShapeProperties>();
            if (groupShapeProps != null)
            {
                var groupTransform = new CT_GroupTransform2D
                {
                    Rotation = rotation,
                    HorizontalFlip = flipH,
                    VerticalFlip = flipV
                };
                groupShapeProps.Xfrm = groupTransform;
                partManager.ContextStack.Push(groupTransform);
                return;
            }
        }

        /// <summary>
        /// The transform writers share one pattern: null writes nothing, the DrawingMLMain writer
        /// opens the element with its value, and WriteEndElement closes it.
        /// </summary>
        private static void SaveAlphaElement(this XmlPartManagerBase partManager, ColorTransform_Alpha alpha)
        {
            if (alpha == null)
            {
                return;
            }
            DrawingMLMain.WriteAlphaElement(partManager, alpha.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// alphaMod is written as its own element; sibling order comes from the caller's walk over
        /// ColorTransforms.
        /// </summary>
        private static void SaveAlphaModElement(this XmlPartManagerBase partManager, ColorTransform_AlphaMod alphaMod)
        {
            if (alphaMod == null)
            {
                return;
            }
            DrawingMLMain.WriteAlphaModElement(partManager, alphaMod.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// alphaOff writes its single value and closes the element.
        /// </summary>
        private static void SaveAlphaOffElement(this XmlPartManagerBase partManager, ColorTransform_AlphaOff alphaOff)
        {
            if (alphaOff == null)
            {
                return;
            }
            DrawingMLMain.WriteAlphaOffElement(partManager, alphaOff.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Each choice pairs its required-namespace key with a callback that visits the choice's
        /// content. Select is lazy, so the callbacks run only when WriteAlternateContentElement
        /// enumerates and invokes them. The fallback callback is passed as null when there is no
        /// fallback content.
        /// </summary>
        private static void SaveAlternateContentElement(this XmlPartManagerBase partManager, AlternateGraphicalObjectContent alternateContent)
        {
            if (alternateContent == null)
            {
                return;
            }
            partManager.XmlWriteManager.WriteAlternateContentElement(
                alternateContent.ChoicesByRequiredNamespaces.Select(choice =>
                    new AlternateContentChoice(
                        choice.Item1,
                        () => choice.Item2.Accept(DrawingSerializationHelper.Instance, partManager))),
                alternateContent.FallbackContent == null
                    ? null
                    : new Action(() => alternateContent.FallbackContent.Accept(DrawingSerializationHelper.Instance, partManager)),
                true);
        }

        /// <summary>
        /// An empty Gd list still produces an empty avLst element; only a null list skips it.
        /// </summary>
        private static void SaveAvLstElement(this XmlPartManagerBase partManager, CT_GeomGuideList geomGuideList)
        {
            if (geomGuideList == null)
            {
                return;
            }
            DrawingMLMain.WriteAvLstElement(partManager);
            geomGuideList.Gd.ForEach(partManager.SaveGdElement);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// clrChange is opened when either ClrFrom or ClrTo is set. Each inner element also needs a
        /// non-null colour Value, so a ClrFrom with no colour yields an empty clrChange.
        /// </summary>
        private static void SaveBlipElement(this XmlPartManagerBase partManager, CT_Blip blip)
        {
            if (blip == null)
            {
                return;
            }
            DrawingMLMain.WriteBlipElement(partManager, blip.Embed, blip.Link, blip.CState);
            if (blip.ClrFrom != null || blip.ClrTo != null)
            {
                partManager.XmlWriteManager.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/clrChange");
                if (blip.ClrFrom != null && blip.ClrFrom.Value != null)
                {
                    partManager.XmlWriteManager.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/clrFrom");
                    blip.ClrFrom.Value.Accept(DrawingSerializationHelper.Instance, partManager);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (blip.ClrTo != null && blip.ClrTo.Value != null)
                {
                    partManager.XmlWriteManager.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/clrTo");
                    blip.ClrTo.Value.Accept(DrawingSerializationHelper.Instance, partManager);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                partManager.XmlWriteManager.WriteEndElement();
            }
            // Closes blip, which WriteBlipElement left open so clrChange could be nested inside.
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// isForCT_Picture picks the writer. True, passed by SavePicElement, uses the
        /// drawing-properties namespace; false, passed by the fill visitor, uses the main one. This
        /// matches the two branches of LoadBlipFillElement.
        /// </summary>
        private static void SaveBlipFillElement(this XmlPartManagerBase partManager, CT_BlipFillProperties blipFillProperties, bool isForCT_Picture = false)
        {
            if (blipFillProperties == null)
            {
                return;
            }

            // Default values become null before writing: a Dpi of 0 becomes null while 96 stays
            // 96. A RotWithShape of false becomes null, while true and null pass through
            // unchanged.
            uint? dpi = blipFillProperties.Dpi == 0 ? null : blipFillProperties.Dpi;
            bool? rotWithShape = blipFillProperties.RotWithShape == false ? null : blipFillProperties.RotWithShape;

            if (isForCT_Picture)
            {
                partManager.DocumentManager.DrawingPropertiesNamespace.WriteBlipFillElement(partManager, dpi, rotWithShape);
            }
            else
            {
                DrawingMLMain.WriteBlipFillElement(partManager, dpi, rotWithShape);
            }

            // Children are written as blip, then srcRect, then the fill mode; a null child writes
            // nothing.
            partManager.SaveBlipElement(blipFillProperties.Blip);
            partManager.SaveSrcRectElement(blipFillProperties.SrcRect);
            if (blipFillProperties.FillMode != null)
            {
                blipFillProperties.FillMode.Accept(DrawingSerializationHelper.Instance, partManager);
            }
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveBlueElement(this XmlPartManagerBase partManager, ColorTransform_Blue blue)
        {
            if (blue == null)
            {
                return;
            }
            DrawingMLMain.WriteBlueElement(partManager, blue.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveBlueModElement(this XmlPartManagerBase partManager, ColorTransform_BlueMod blueMod)
        {
            if (blueMod == null)
            {
                return;
            }
            DrawingMLMain.WriteBlueModElement(partManager, blueMod.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveBlueOffElement(this XmlPartManagerBase partManager, ColorTransform_BlueOff blueOff)
        {
            if (blueOff == null)
            {
                return;
            }
            DrawingMLMain.WriteBlueOffElement(partManager, blueOff.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes every body property in one call. No children are written here, so the element is
        /// closed right after its attributes.
        /// </summary>
        private static void SaveBodyPrElement(this XmlPartManagerBase partManager, CT_TextBodyProperties textBodyProperties)
        {
            if (textBodyProperties == null)
            {
                return;
            }
            DrawingMLMain.WriteBodyPrElement(
                partManager,
                textBodyProperties.Rotation,
                textBodyProperties.ParagraphSpacing,
                textBodyProperties.TextVerticalOverflow,
                textBodyProperties.TextHorizontalOverflow,
                textBodyProperties.VerticalText,
                textBodyProperties.TextWrappingType,
                textBodyProperties.LeftInset,
                textBodyProperties.TopInset,
                textBodyProperties.RightInset,
                textBodyProperties.BottomInset,
                textBodyProperties.NumberOfColumns,
                textBodyProperties.SpaceBetweenColumns,
                textBodyProperties.ColumnsRightToLeft,
                textBodyProperties.FromWordArt,
                textBodyProperties.Anchor,
                textBodyProperties.AnchorCenter,
                textBodyProperties.ForceAntiAlias,
                textBodyProperties.TextUpright,
                textBodyProperties.CompatibleLineSpacing);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// chExt is written only by the group overload of SaveXfrmElement, after chOff.
        /// </summary>
        private static void SaveChExtElement(this XmlPartManagerBase partManager, CT_PositiveSize2D positiveSize2D)
        {
            if (positiveSize2D == null)
            {
                return;
            }
            DrawingMLMain.WriteChExtElement(partManager, positiveSize2D.CX, positiveSize2D.CY);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// chOff carries the group's child offset in the same X and Y form as off.
        /// </summary>
        private static void SaveChOffElement(this XmlPartManagerBase partManager, CT_Point2D point2D)
        {
            if (point2D == null)
            {
                return;
            }
            DrawingMLMain.WriteChOffElement(partManager, point2D.X, point2D.Y);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the connector's non-visual properties, then its locks, start connection and end
        /// connection in that order.
        /// </summary>
        private static void SaveCNvCxnSpPrElement(this XmlPartManagerBase partManager, CT_NonVisualConnectorProperties nonVisualConnectorProperties)
        {
            if (nonVisualConnectorProperties == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteCNvCxnSpPrElement(partManager);
            partManager.SaveCxnSpLocksElement(nonVisualConnectorProperties.CxnSpLocks);
            partManager.SaveStCxnElement(nonVisualConnectorProperties.StCxn);
            partManager.SaveEndCxnElement(nonVisualConnectorProperties.EndCxn);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The only child written is graphicFrameLocks, taken from the model's GraphicFrameLocks.
        /// </summary>
        private static void SaveCNvGraphicFramePrElement(this XmlPartManagerBase partManager, CT_NonVisualGraphicFrameProperties nonVisualGraphicFrameProperties)
        {
            if (nonVisualGraphicFrameProperties == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteCNvGraphicFramePrElement(partManager);
            partManager.SaveGraphicFrameLocksElement(nonVisualGraphicFrameProperties.GraphicFrameLocks);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the group's non-visual properties with its group locks nested inside.
        /// </summary>
        private static void SaveCNvGrpSpPrElement(this XmlPartManagerBase partManager, CT_NonVisualGroupDrawingShapeProps nonVisualGroupDrawingShapeProps)
        {
            if (nonVisualGroupDrawingShapeProps == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteCNvGrpSpPrElement(partManager);
            partManager.SaveGrpSpLocksElement(nonVisualGroupDrawingShapeProps.GrpSpLocks);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// preferRelativeResize is written as an attribute; picLocks follows as the only child.
        /// </summary>
        private static void SaveCNvPicPrElement(this XmlPartManagerBase partManager, CT_NonVisualPictureProperties nonVisualPictureProperties)
        {
            if (nonVisualPictureProperties == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteCNvPicPrElement(partManager, nonVisualPictureProperties.PreferRelativeResize);
            partManager.SavePicLocksElement(nonVisualPictureProperties.PicLocks);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// cNvPr has no children here, so it is closed right after its five attributes.
        /// </summary>
        private static void SaveCNvPrElement(this XmlPartManagerBase partManager, CT_NonVisualDrawingProps nonVisualDrawingProps)
        {
            if (nonVisualDrawingProps == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteCNvPrElement(
                partManager,
                nonVisualDrawingProps.Id,
                nonVisualDrawingProps.Name,
                nonVisualDrawingProps.Descr,
                nonVisualDrawingProps.Hidden,
                nonVisualDrawingProps.Title);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the txBox flag, then the shape locks.
        /// </summary>
        private static void SaveCNvSpPrElement(this XmlPartManagerBase partManager, CT_NonVisualDrawingShapeProps nonVisualDrawingShapeProps)
        {
            if (nonVisualDrawingShapeProps == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteCNvSpPrElement(partManager, nonVisualDrawingShapeProps.TxBox);
            partManager.SaveSpLocksElement(nonVisualDrawingShapeProps.SpLocks);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// comp is written as an empty element because the transform has no value.
        /// </summary>
        private static void SaveCompElement(this XmlPartManagerBase partManager, ColorTransform_Comp comp)
        {
            if (comp == null)
            {
                return;
            }
            DrawingMLMain.WriteCompElement(partManager);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// A missing Charset is written as 1. SaveEaElement and SaveLatinElement use the same
        /// default, so a font read from cs with no charset comes back with one.
        /// </summary>
        private static void SaveCsElement(this XmlPartManagerBase partManager, CT_TextFont textFont)
        {
            if (textFont == null)
            {
                return;
            }
            sbyte charset = textFont.Charset.HasValue ? textFont.Charset.Value : (sbyte)1;
            DrawingMLMain.WriteCsElement(partManager, textFont.Typeface, textFont.Panose, textFont.PitchFamily, charset);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Shared by headEnd and tailEnd. The callback opens the specific element with type, width
        /// and length, and this method closes it.
        /// </summary>
        private static void SaveCT_LineEndPropertiesElement(
            this XmlPartManagerBase partManager,
            CT_LineEndProperties lineEndProperties,
            Action<XmlPartManagerBase, ST_LineEndType?, ST_LineEndWidth?, ST_LineEndLength?> saveElementCallback)
        {
            if (lineEndProperties == null)
            {
                return;
            }
            saveElementCallback(partManager, lineEndProperties.Type, lineEndProperties.W, lineEndProperties.Len);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Shared by fillRect and srcRect; the edges are passed in left, top, right, bottom order
        /// to the element-specific writer.
        /// </summary>
        private static void SaveCT_RelativeRectElement(
            this XmlPartManagerBase partManager,
            CT_RelativeRect relativeRect,
            Action<XmlPartManagerBase, ST_Percentage, ST_Percentage, ST_Percentage, ST_Percentage> saveElementCallback)
        {
            if (relativeRect == null)
            {
                return;
            }
            saveElementCallback(partManager, relativeRect.L, relativeRect.T, relativeRect.R, relativeRect.B);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the cached XML as it is and closes nothing, so XmlCache must hold a complete
        /// element.
        /// </summary>
        private static void SaveCustGeomElement(this XmlPartManagerBase partManager, CT_CustomGeometry2D customGeometry2D)
        {
            if (customGeometry2D == null)
            {
                return;
            }
            partManager.XmlWriteManager.WriteRawXml(customGeometry2D.XmlCache);
        }

        /// <summary>
        /// Children are written in the order nvCxnSpPr, spPr, style.
        /// </summary>
        private static void SaveCxnSpElement(this XmlPartManagerBase partManager, CT_Connector connector)
        {
            if (connector == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteCxnSpElement(partManager, null, false);
            partManager.SaveNvCxnSpPrElement(connector.NvCxnSpPr);
            partManager.SaveSpPrElement(connector.SpPr);
            partManager.SaveStyleElement(connector.Style);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The ten lock flags are passed in the same order LoadCxnSpLocksElement read them.
        /// </summary>
        private static void SaveCxnSpLocksElement(this XmlPartManagerBase partManager, CT_ConnectorLocking connectorLocking)
        {
            if (connectorLocking == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteCxnSpLocksElement(
                partManager,
                connectorLocking.NoGrp,
                connectorLocking.NoSelect,
                connectorLocking.NoRot,
                connectorLocking.NoChangeAspect,
                connectorLocking.NoMove,
                connectorLocking.NoResize,
                connectorLocking.NoEditPoints,
                connectorLocking.NoAdjustHandles,
                connectorLocking.NoChangeArrowheads,
                connectorLocking.NoChangeShapeType);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Same charset default of 1 as the cs and latin writers.
        /// </summary>
        private static void SaveEaElement(this XmlPartManagerBase partManager, CT_TextFont textFont)
        {
            if (textFont == null)
            {
                return;
            }
            sbyte charset = textFont.Charset.HasValue ? textFont.Charset.Value : (sbyte)1;
            DrawingMLMain.WriteEaElement(partManager, textFont.Typeface, textFont.Panose, textFont.PitchFamily, charset);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The style reference's colour, if any, is written inside the element through the visitor.
        /// It mirrors how ApplyColoChoiceToCurrent filled Color when loading.
        /// </summary>
        private static void SaveEffectRefElement(this XmlPartManagerBase partManager, CT_StyleMatrixReference styleMatrixReference)
        {
            if (styleMatrixReference == null)
            {
                return;
            }
            DrawingMLMain.WriteEffectRefElement(partManager, styleMatrixReference.Idx);
            if (styleMatrixReference.Color != null)
            {
                styleMatrixReference.Color.Accept(DrawingSerializationHelper.Instance, partManager);
            }
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// endCxn has no children, so it is closed immediately after id and idx.
        /// </summary>
        private static void SaveEndCxnElement(this XmlPartManagerBase partManager, CT_Connection connection)
        {
            if (connection == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteEndCxnElement(partManager, connection.Id, connection.Idx);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// ext is written after off by SaveXfrmElement, for both frame and shape transforms.
        /// </summary>
        private static void SaveExtElement(this XmlPartManagerBase partManager, CT_PositiveSize2D positiveSize2D)
        {
            if (positiveSize2D == null)
            {
                return;
            }
            DrawingMLMain.WriteExtElement(partManager, positiveSize2D.CX, positiveSize2D.CY);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Delegates to the shared relative-rectangle helper with the fillRect writer.
        /// </summary>
        private static void SaveFillRectElement(this XmlPartManagerBase partManager, CT_RelativeRect relativeRect)
        {
            partManager.SaveCT_RelativeRectElement(relativeRect, DrawingMLMain.WriteFillRectElement);
        }

        /// <summary>
        /// fillRef writes its index, then its optional colour, as lnRef and effectRef do.
        /// </summary>
        private static void SaveFillRefElement(this XmlPartManagerBase partManager, CT_StyleMatrixReference styleMatrixReference)
        {
            if (styleMatrixReference == null)
            {
                return;
            }
            DrawingMLMain.WriteFillRefElement(partManager, styleMatrixReference.Idx);
            if (styleMatrixReference.Color != null)
            {
                styleMatrixReference.Color.Accept(DrawingSerializationHelper.Instance, partManager);
            }
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// fontRef uses the same layout with an ST_FontCollectionIndex index.
        /// </summary>
        private static void SaveFontRefElement(this XmlPartManagerBase partManager, CT_FontReference fontReference)
        {
            if (fontReference == null)
            {
                return;
            }
            DrawingMLMain.WriteFontRefElement(partManager, fontReference.Idx);
            if (fontReference.Color != null)
            {
                fontReference.Color.Accept(DrawingSerializationHelper.Instance, partManager);
            }
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Each guide writes name and formula and is closed immediately; there are no children.
        /// </summary>
        private static void SaveGdElement(this XmlPartManagerBase partManager, CT_GeomGuide geomGuide)
        {
            if (geomGuide == null)
            {
                return;
            }
            DrawingMLMain.WriteGdElement(partManager, geomGuide.Name, geomGuide.Fmla);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Dispatches on the runtime type of Item2. Graphical content goes through the visitor, a
        /// CT_RelId is written as a chart or chartex reference chosen by Item1, and a CT_Slicer is
        /// written as a slicer. A relationship id or slicer under any other name, or an object of
        /// any other type, writes nothing.
        /// </summary>
        public static void SaveGraphicDataContent(
            this XmlPartManagerBase partManager,
            Tuple<string, object> contentByStrictElementName)
        {
            var valueAsIGraphicalContent = contentByStrictElementName.Item2 as IGraphicalObjectContent;
            if (valueAsIGraphicalContent != null)
            {
                valueAsIGraphicalContent.Accept(DrawingSerializationHelper.Instance, partManager);
                return;
            }
            var valueAsRelId = contentByStrictElementName.Item2 as CT_RelId;
            if (valueAsRelId != null)
            {
                // For example, a chart read inside a graphicData whose URI was the chartex URI was
                // filed under the chartex name by LoadChartElement, so it reaches the
                // DrawingMLChart2014 case here.
                switch (contentByStrictElementName.Item1)
                {
                    case "http://purl.oclc.org/ooxml/drawingml/chart/chart":
                        DrawingMLChart.WriteChartElement(partManager, valueAsRelId.Id);
                        partManager.XmlWriteManager.WriteEndElement();
                        break;
                    case "http://schemas.microsoft.com/office/drawing/2014/chartex/chart":
                        DrawingMLChart2014.WriteChartElement(partManager, valueAsRelId.Id);
                        partManager.XmlWriteManager.WriteEndElement();
                        break;
                    default:
                        break;
                }
                return;
            }
            var valueAsCT_Slicer = contentByStrictElementName.Item2 as CT_Slicer;
            if (valueAsCT_Slicer != null)
            {
                switch (contentByStrictElementName.Item1)
                {
                    case "http://schemas.microsoft.com/office/drawing/2010/slicer/slicer":
                        Drawing2010Slicer.WriteSlicerElement(partManager, valueAsCT_Slicer.Name);
                        partManager.XmlWriteManager.WriteEndElement();
                        break;
                    default:
                        break;
                }
                return;
            }
        }

        /// <summary>
        /// Content items are written in list order, which is the order they were added while
        /// loading.
        /// </summary>
        private static void SaveGraphicDataElement(this XmlPartManagerBase partManager, CT_GraphicalObjectData graphicalObjectData)
        {
            if (graphicalObjectData == null)
            {
                return;
            }
            DrawingMLMain.WriteGraphicDataElement(partManager, graphicalObjectData.Uri);
            graphicalObjectData.ContentByStrictElementName.ForEach(partManager.SaveGraphicDataContent);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Public entry point for a frame's graphic element; the graphic data is its only child.
        /// </summary>
        public static void SaveGraphicElement(this XmlPartManagerBase partManager, CT_GraphicalObject graphicalObject)
        {
            if (graphicalObject == null)
            {
                return;
            }

            DrawingMLMain.WriteGraphicElement(partManager);
            partManager.SaveGraphicDataElement(graphicalObject.GraphicData);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The frame transform uses the drawing-properties writer, matching LoadXfrmElement's frame
        /// branch, whereas SaveSpPrElement passes the main writer.
        /// </summary>
        private static void SaveGraphicFrameElement(this XmlPartManagerBase partManager, CT_GraphicalObjectFrame graphicalObjectFrame)
        {
            if (graphicalObjectFrame == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteGraphicFrameElement(partManager, graphicalObjectFrame.Macro, graphicalObjectFrame.FPublished);
            partManager.SaveNvGraphicFramePrElement(graphicalObjectFrame.NvGraphicFramePr);
            partManager.SaveXfrmElement(graphicalObjectFrame.Xfrm, partManager.DocumentManager.DrawingPropertiesNamespace.WriteXfrmElement);
            partManager.SaveGraphicElement(graphicalObjectFrame.Graphic);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the six frame-locking flags in the main namespace and closes the element.
        /// </summary>
        private static void SaveGraphicFrameLocksElement(this XmlPartManagerBase partManager, CT_GraphicalObjectFrameLocking graphicalObjectFrameLocking)
        {
            if (graphicalObjectFrameLocking == null)
            {
                return;
            }
            DrawingMLMain.WriteGraphicFrameLocksElement(
                partManager,
                graphicalObjectFrameLocking.NoGrp,
                graphicalObjectFrameLocking.NoDrilldown,
                graphicalObjectFrameLocking.NoSelect,
                graphicalObjectFrameLocking.NoChangeAspect,
                graphicalObjectFrameLocking.NoMove,
                graphicalObjectFrameLocking.NoResize);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// gray is written empty because the transform has no value.
        /// </summary>
        private static void SaveGrayElement(this XmlPartManagerBase partManager, ColorTransform_Gray gray)
        {
            if (gray == null)
            {
                return;
            }
            DrawingMLMain.WriteGrayElement(partManager);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveGreenElement(this XmlPartManagerBase partManager, ColorTransform_Green green)
        {
            if (green == null)
            {
                return;
            }
            DrawingMLMain.WriteGreenElement(partManager, green.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveGreenModElement(this XmlPartManagerBase partManager, ColorTransform_GreenMod greenMod)
        {
            if (greenMod == null)
            {
                return;
            }
            DrawingMLMain.WriteGreenModElement(partManager, greenMod.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveGreenOffElement(this XmlPartManagerBase partManager, ColorTransform_GreenOff greenOff)
        {
            if (greenOff == null)
            {
                return;
            }
            DrawingMLMain.WriteGreenOffElement(partManager, greenOff.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// This is where nested groups recurse. Each member shape is visited, and a CT_GroupShape
        /// member comes back here through VisitCT_GroupShape. Members are written after the group's
        /// non-visual and shape properties.
        /// </summary>
        private static void SaveGrpSpElement(this XmlPartManagerBase partManager, CT_GroupShape groupShape)
        {
            if (groupShape == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteGrpSpElement(partManager);
            partManager.SaveNvGrpSpPrElement(groupShape.NvGrpSpPr);
            partManager.SaveGrpSpPrElement(groupShape.GrpSpPr);
            groupShape.Shapes.ForEach(shape => shape.Accept(DrawingSerializationHelper.Instance, partManager));
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The seven group-lock flags go out in the order LoadGrpSpLocksElement read them.
        /// </summary>
        private static void SaveGrpSpLocksElement(this XmlPartManagerBase partManager, CT_GroupLocking groupLocking)
        {
            if (groupLocking == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteGrpSpLocksElement(
                partManager,
                groupLocking.NoGrp,
                groupLocking.NoUngrp,
                groupLocking.NoSelect,
                groupLocking.NoRot,
                groupLocking.NoChangeAspect,
                groupLocking.NoMove,
                groupLocking.NoResize);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The two-argument SaveXfrmElement call can bind only to the group overload. That overload
        /// also writes chOff and chExt and always uses the main writer.
        /// </summary>
        private static void SaveGrpSpPrElement(this XmlPartManagerBase partManager, CT_GroupShapeProperties groupShapeProperties)
        {
            if (groupShapeProperties == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteGrpSpPrElement(partManager, groupShapeProperties.BwMode);
            partManager.SaveXfrmElement(groupShapeProperties.Xfrm);
            if (groupShapeProperties.Fill != null)
            {
                groupShapeProperties.Fill.Accept(DrawingSerializationHelper.Instance, partManager);
            }
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Delegates to the shared line-end helper with the headEnd writer.
        /// </summary>
        private static void SaveHeadEndElement(this XmlPartManagerBase partManager, CT_LineEndProperties lineEndProperties)
        {
            partManager.SaveCT_LineEndPropertiesElement(lineEndProperties, DrawingMLMain.WriteHeadEndElement);
        }

        private static void SaveHueElement(this XmlPartManagerBase partManager, ColorTransform_Hue hue)
        {
            if (hue == null)
            {
                return;
            }
            DrawingMLMain.WriteHueElement(partManager, hue.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveHueModElement(this XmlPartManagerBase partManager, ColorTransform_HueMod hueMod)
        {
            if (hueMod == null)
            {
                return;
            }
            DrawingMLMain.WriteHueModElement(partManager, hueMod.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveHueOffElement(this XmlPartManagerBase partManager, ColorTransform_HueOff hueOff)
        {
            if (hueOff == null)
            {
                return;
            }
            DrawingMLMain.WriteHueOffElement(partManager, hueOff.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveInvElement(this XmlPartManagerBase partManager, ColorTransform_Inv inv)
        {
            if (inv == null)
            {
                return;
            }
            DrawingMLMain.WriteInvElement(partManager);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The charset falls back to 1 exactly as in SaveCsElement.
        /// </summary>
        private static void SaveLatinElement(this XmlPartManagerBase partManager, CT_TextFont textFont)
        {
            if (textFont == null)
            {
                return;
            }
            sbyte charset = textFont.Charset.HasValue ? textFont.Charset.Value : (sbyte)1;
            DrawingMLMain.WriteLatinElement(partManager, textFont.Typeface, textFont.Panose, textFont.PitchFamily, charset);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// After the attributes, children are written in the order fill, dash, join, headEnd,
        /// tailEnd. Each is skipped when null.
        /// </summary>
        private static void SaveLnElement(this XmlPartManagerBase partManager, CT_LineProperties lineProperties)
        {
            if (lineProperties == null)
            {
                return;
            }
            DrawingMLMain.WriteLnElement(partManager, lineProperties.W, lineProperties.Cap, lineProperties.Cmpd, lineProperties.Algn);
            if (lineProperties.Fill != null)
            {
                lineProperties.Fill.Accept(DrawingSerializationHelper.Instance, partManager);
            }
            if (lineProperties.LineDash != null)
            {
                lineProperties.LineDash.Accept(DrawingSerializationHelper.Instance, partManager);
            }
            if (lineProperties.LineJoin != null)
            {
                lineProperties.LineJoin.Accept(DrawingSerializationHelper.Instance, partManager);
            }
            partManager.SaveHeadEndElement(lineProperties.HeadEnd);
            partManager.SaveTailEndElement(lineProperties.TailEnd);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// lnRef writes its index, then its optional colour, inside the element.
        /// </summary>
        private static void SaveLnRefElement(this XmlPartManagerBase partManager, CT_StyleMatrixReference styleMatrixReference)
        {
            if (styleMatrixReference == null)
            {
                return;
            }
            DrawingMLMain.WriteLnRefElement(partManager, styleMatrixReference.Idx);
            if (styleMatrixReference.Color != null)
            {
                styleMatrixReference.Color.Accept(DrawingSerializationHelper.Instance, partManager);
            }
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveLumElement(this XmlPartManagerBase partManager, ColorTransform_Lum lum)
        {
            if (lum == null)
            {
                return;
            }
            DrawingMLMain.WriteLumElement(partManager, lum.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveLumModElement(this XmlPartManagerBase partManager, ColorTransform_LumMod lumMod)
        {
            if (lumMod == null)
            {
                return;
            }
            DrawingMLMain.WriteLumModElement(partManager, lumMod.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveLumOffElement(this XmlPartManagerBase partManager, ColorTransform_LumOff lumOff)
        {
            if (lumOff == null)
            {
                return;
            }
            DrawingMLMain.WriteLumOffElement(partManager, lumOff.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// noFill has no attributes or children, so it is opened and closed at once.
        /// </summary>
        private static void SaveNoFillElement(this XmlPartManagerBase partManager, CT_NoFillProperties noFillProperties)
        {
            if (noFillProperties == null)
            {
                return;
            }
            DrawingMLMain.WriteNoFillElement(partManager);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the non-visual container with cNvPr first, then the connector-specific
        /// properties.
        /// </summary>
        private static void SaveNvCxnSpPrElement(this XmlPartManagerBase partManager, CT_ConnectorNonVisual connectorNonVisual)
        {
            if (connectorNonVisual == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteNvCxnSpPrElement(partManager);
            partManager.SaveCNvPrElement(connectorNonVisual.CNvPr);
            partManager.SaveCNvCxnSpPrElement(connectorNonVisual.CNvCxnSpPr);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Same cNvPr-first layout, followed by the frame-specific properties.
        /// </summary>
        private static void SaveNvGraphicFramePrElement(this XmlPartManagerBase partManager, CT_GraphicalObjectFrameNonVisual graphicalObjectFrameNonVisual)
        {
            if (graphicalObjectFrameNonVisual == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteNvGraphicFramePrElement(partManager);
            partManager.SaveCNvPrElement(graphicalObjectFrameNonVisual.CNvPr);
            partManager.SaveCNvGraphicFramePrElement(graphicalObjectFrameNonVisual.CNvGraphicFramePr);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Same cNvPr-first layout for a group, followed by its group-specific properties.
        /// </summary>
        private static void SaveNvGrpSpPrElement(this XmlPartManagerBase partManager, CT_GroupShapeNonVisual groupShapeNonVisual)
        {
            if (groupShapeNonVisual == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteNvGrpSpPrElement(partManager);
            partManager.SaveCNvPrElement(groupShapeNonVisual.CNvPr);
            partManager.SaveCNvGrpSpPrElement(groupShapeNonVisual.CNvGrpSpPr);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Same cNvPr-first layout for a picture, followed by cNvPicPr.
        /// </summary>
        private static void SaveNvPicPrElement(this XmlPartManagerBase partManager, CT_PictureNonVisual pictureNonVisual)
        {
            if (pictureNonVisual == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteNvPicPrElement(partManager);
            partManager.SaveCNvPrElement(pictureNonVisual.CNvPr);
            partManager.SaveCNvPicPrElement(pictureNonVisual.CNvPicPr);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Same cNvPr-first layout for a shape, followed by cNvSpPr.
        /// </summary>
        private static void SaveNvSpPrElement(this XmlPartManagerBase partManager, CT_ShapeNonVisual shapeNonVisual)
        {
            if (shapeNonVisual == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteNvSpPrElement(partManager);
            partManager.SaveCNvPrElement(shapeNonVisual.CNvPr);
            partManager.SaveCNvSpPrElement(shapeNonVisual.CNvSpPr);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveOffElement(this XmlPartManagerBase partManager, CT_Point2D point2D)
        {
            if (point2D == null)
            {
                return;
            }
            DrawingMLMain.WriteOffElement(partManager, point2D.X, point2D.Y);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Paragraph properties come first, then each run through the visitor in list order.
        /// </summary>
        private static void SavePElement(this XmlPartManagerBase partManager, CT_TextParagraph textParagraph)
        {
            if (textParagraph == null)
            {
                return;
            }
            DrawingMLMain.WritePElement(partManager);
            partManager.SavePPrElement(textParagraph.PPr);
            textParagraph.R.ForEach(run => run.Accept(DrawingSerializationHelper.Instance, partManager));
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Passes true so the picture's blip fill uses the drawing-properties writer. The children
        /// go out in the order nvPicPr, blipFill, spPr.
        /// </summary>
        private static void SavePicElement(this XmlPartManagerBase partManager, CT_Picture picture)
        {
            if (picture == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WritePicElement(partManager, "", false);
            partManager.SaveNvPicPrElement(picture.NvPicPr);
            partManager.SaveBlipFillElement(picture.BlipFill, true);
            partManager.SaveSpPrElement(picture.SpPr);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The eleven picture-lock flags, including noCrop, are written in the main namespace.
        /// </summary>
        private static void SavePicLocksElement(this XmlPartManagerBase partManager, CT_PictureLocking pictureLocking)
        {
            if (pictureLocking == null)
            {
                return;
            }
            DrawingMLMain.WritePicLocksElement(
                partManager,
                pictureLocking.NoGrp,
                pictureLocking.NoSelect,
                pictureLocking.NoRot,
                pictureLocking.NoChangeAspect,
                pictureLocking.NoMove,
                pictureLocking.NoResize,
                pictureLocking.NoEditPoints,
                pictureLocking.NoAdjustHandles,
                pictureLocking.NoChangeArrowheads,
                pictureLocking.NoChangeShapeType,
                pictureLocking.NoCrop);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the eleven paragraph attributes and closes the element.
        /// </summary>
        private static void SavePPrElement(this XmlPartManagerBase partManager, CT_TextParagraphProperties textParagraphProperties)
        {
            if (textParagraphProperties == null)
            {
                return;
            }
            DrawingMLMain.WritePPrElement(
                partManager,
                textParagraphProperties.MarL,
                textParagraphProperties.MarR,
                textParagraphProperties.Lvl,
                textParagraphProperties.Indent,
                textParagraphProperties.Algn,
                textParagraphProperties.DefTabSz,
                textParagraphProperties.Rtl,
                textParagraphProperties.EaLnBrk,
                textParagraphProperties.FontAlgn,
                textParagraphProperties.LatinLnBrk,
                textParagraphProperties.HangingPunct);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Transforms are written inside the colour element in list order, as for the other colour
        /// kinds.
        /// </summary>
        private static void SavePrstClrElement(this XmlPartManagerBase partManager, CT_PresetColor_Core prstColor)
        {
            if (prstColor == null)
            {
                return;
            }
            DrawingMLMain.WritePrstClrElement(partManager, prstColor.Value);
            prstColor.ColorTransforms.ForEach(transform => transform.Accept(DrawingSerializationHelper.Instance, partManager));
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the preset type, then the adjust-value list when present.
        /// </summary>
        private static void SavePrstGeomElement(this XmlPartManagerBase partManager, CT_PresetGeometry2D presetGeometry2D)
        {
            if (presetGeometry2D == null)
            {
                return;
            }
            DrawingMLMain.WritePrstGeomElement(partManager, presetGeometry2D.Prst);
            partManager.SaveAvLstElement(presetGeometry2D.AvLst);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveRedElement(this XmlPartManagerBase partManager, ColorTransform_Red red)
        {
            if (red == null)
            {
                return;
            }
            DrawingMLMain.WriteRedElement(partManager, red.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveRedModElement(this XmlPartManagerBase partManager, ColorTransform_RedMod redMod)
        {
            if (redMod == null)
            {
                return;
            }
            DrawingMLMain.WriteRedModElement(partManager, redMod.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveRedOffElement(this XmlPartManagerBase partManager, ColorTransform_RedOff redOff)
        {
            if (redOff == null)
            {
                return;
            }
            DrawingMLMain.WriteRedOffElement(partManager, redOff.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// WriteRElement opens r and WriteTElement opens t. The first WriteEndElement closes t and
        /// the second closes r, so both calls are needed to keep the elements balanced.
        /// </summary>
        private static void SaveRElement(this XmlPartManagerBase partManager, CT_RegularTextRun regularTextRun)
        {
            if (regularTextRun == null)
            {
                return;
            }
            DrawingMLMain.WriteRElement(partManager);
            partManager.SaveRPrElement(regularTextRun.RPr);
            DrawingMLMain.WriteTElement(partManager, regularTextRun.T);
            partManager.XmlWriteManager.WriteEndElement();
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The stored int size is cast back to ST_TextFontSize before writing. After the
        /// attributes, the children go out in the order ln, fill, latin, ea, cs.
        /// </summary>
        private static void SaveRPrElement(this XmlPartManagerBase partManager, CT_TextCharacterProperties textCharacterProperties)
        {
            if (textCharacterProperties == null)
            {
                return;
            }
            ST_TextFontSize? size = textCharacterProperties.Sz.HasValue
                ? (ST_TextFontSize?)(ST_TextFontSize)textCharacterProperties.Sz.Value
                : null;
            DrawingMLMain.WriteRPrElement(
                partManager,
                textCharacterProperties.Kumimoji,
                textCharacterProperties.Lang,
                textCharacterProperties.AltLang,
                size,
                textCharacterProperties.B,
                textCharacterProperties.I,
                textCharacterProperties.U,
                textCharacterProperties.Strike,
                textCharacterProperties.Kern,
                textCharacterProperties.Cap,
                textCharacterProperties.Spc,
                textCharacterProperties.NormalizeH,
                textCharacterProperties.Baseline,
                textCharacterProperties.NoProof,
                textCharacterProperties.Dirty,
                textCharacterProperties.Err,
                textCharacterProperties.SmtClean,
                textCharacterProperties.SmtId,
                textCharacterProperties.Bmk);
            partManager.SaveLnElement(textCharacterProperties.Ln);
            if (textCharacterProperties.Fill != null)
            {
                textCharacterProperties.Fill.Accept(DrawingSerializationHelper.Instance, partManager);
            }
            partManager.SaveLatinElement(textCharacterProperties.Latin);
            partManager.SaveEaElement(textCharacterProperties.Ea);
            partManager.SaveCsElement(textCharacterProperties.Cs);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveSatElement(this XmlPartManagerBase partManager, ColorTransform_Sat sat)
        {
            if (sat == null)
            {
                return;
            }
            DrawingMLMain.WriteSatElement(partManager, sat.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveSatModElement(this XmlPartManagerBase partManager, ColorTransform_SatMod satMod)
        {
            if (satMod == null)
            {
                return;
            }
            DrawingMLMain.WriteSatModElement(partManager, satMod.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveSatOffElement(this XmlPartManagerBase partManager, ColorTransform_SatOff satOff)
        {
            if (satOff == null)
            {
                return;
            }
            DrawingMLMain.WriteSatOffElement(partManager, satOff.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The scheme value is written as an attribute and the transforms as children.
        /// </summary>
        private static void SaveSchemeClrElement(this XmlPartManagerBase partManager, CT_SchemeColor solidSchemeColor)
        {
            if (solidSchemeColor == null)
            {
                return;
            }
            DrawingMLMain.WriteSchemeClrElement(partManager, solidSchemeColor.Value);
            solidSchemeColor.ColorTransforms.ForEach(transform => transform.Accept(DrawingSerializationHelper.Instance, partManager));
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Public entry point for a single shape or alternate-content block. Null writes nothing;
        /// anything else is routed by its own Accept.
        /// </summary>
        public static void SaveGraphicalObjectContent(this XmlPartManagerBase partManager, IGraphicalObjectContent content)
        {
            if (content == null)
            {
                return;
            }
            content.Accept(DrawingSerializationHelper.Instance, partManager);
        }

        /// <summary>
        /// The colour child is written only when Value is set, so a solid fill without a colour is
        /// an empty element.
        /// </summary>
        private static void SaveSolidFillElement(this XmlPartManagerBase partManager, CT_SolidFillProperties solidFillProperties)
        {
            if (solidFillProperties == null)
            {
                return;
            }
            DrawingMLMain.WriteSolidFillElement(partManager);
            if (solidFillProperties.Value != null)
            {
                solidFillProperties.Value.Accept(DrawingSerializationHelper.Instance, partManager);
            }
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Children are written in the order nvSpPr, spPr, style, txBody, each skipped when null.
        /// </summary>
        private static void SaveSpElement(this XmlPartManagerBase partManager, CT_Shape shape)
        {
            if (shape == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteSpElement(partManager, shape.Macro, null, true, false);
            partManager.SaveNvSpPrElement(shape.NvSpPr);
            partManager.SaveSpPrElement(shape.SpPr);
            partManager.SaveStyleElement(shape.Style);
            partManager.SaveTxBodyElement(shape.TxBody);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The eleven shape-lock flags, including noTextEdit, are written in the main namespace.
        /// </summary>
        private static void SaveSpLocksElement(this XmlPartManagerBase partManager, CT_ShapeLocking shapeLocking)
        {
            if (shapeLocking == null)
            {
                return;
            }
            DrawingMLMain.WriteSpLocksElement(
                partManager,
                shapeLocking.NoGrp,
                shapeLocking.NoSelect,
                shapeLocking.NoRot,
                shapeLocking.NoChangeAspect,
                shapeLocking.NoMove,
                shapeLocking.NoResize,
                shapeLocking.NoEditPoints,
                shapeLocking.NoAdjustHandles,
                shapeLocking.NoChangeArrowheads,
                shapeLocking.NoChangeShapeType,
                shapeLocking.NoTextEdit);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Shape transforms use the main writer. The children go out in the order xfrm, geometry,
        /// fill, ln.
        /// </summary>
        private static void SaveSpPrElement(this XmlPartManagerBase partManager, CT_ShapeProperties shapeProperties)
        {
            if (shapeProperties == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteSpPrElement(partManager, shapeProperties.BwMode);
            partManager.SaveXfrmElement(shapeProperties.Xfrm, DrawingMLMain.WriteXfrmElement);
            if (shapeProperties.Geom != null)
            {
                shapeProperties.Geom.Accept(DrawingSerializationHelper.Instance, partManager);
            }
            if (shapeProperties.Fill != null)
            {
                shapeProperties.Fill.Accept(DrawingSerializationHelper.Instance, partManager);
            }
            partManager.SaveLnElement(shapeProperties.Ln);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Delegates to the shared relative-rectangle helper with the srcRect writer.
        /// </summary>
        private static void SaveSrcRectElement(this XmlPartManagerBase partManager, CT_RelativeRect relativeRect)
        {
            partManager.SaveCT_RelativeRectElement(relativeRect, DrawingMLMain.WriteSrcRectElement);
        }

        private static void SaveShadeElement(this XmlPartManagerBase partManager, ColorTransform_Shade shade)
        {
            if (shade == null)
            {
                return;
            }
            DrawingMLMain.WriteShadeElement(partManager, shade.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveSrgbClrElement(this XmlPartManagerBase partManager, CT_SRgbColor srgbColor)
        {
            if (srgbColor == null)
            {
                return;
            }
            DrawingMLMain.WriteSrgbClrElement(partManager, srgbColor.Value);
            srgbColor.ColorTransforms.ForEach(transform => transform.Accept(DrawingSerializationHelper.Instance, partManager));
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// stCxn mirrors endCxn: id and idx, then close.
        /// </summary>
        private static void SaveStCxnElement(this XmlPartManagerBase partManager, CT_Connection connection)
        {
            if (connection == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteStCxnElement(partManager, connection.Id, connection.Idx);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// stretch's only child is fillRect, through the shared relative-rectangle helper.
        /// </summary>
        private static void SaveStretchElement(this XmlPartManagerBase partManager, CT_StretchInfoProperties stretchInfoProperties)
        {
            if (stretchInfoProperties == null)
            {
                return;
            }
            DrawingMLMain.WriteStretchElement(partManager);
            partManager.SaveFillRectElement(stretchInfoProperties.FillRect);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The style references are written in the order lnRef, fillRef, effectRef, fontRef.
        /// </summary>
        private static void SaveStyleElement(this XmlPartManagerBase partManager, CT_ShapeStyle shapeStyle)
        {
            if (shapeStyle == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteStyleElement(partManager);
            partManager.SaveLnRefElement(shapeStyle.LnRef);
            partManager.SaveFillRefElement(shapeStyle.FillRef);
            partManager.SaveEffectRefElement(shapeStyle.EffectRef);
            partManager.SaveFontRefElement(shapeStyle.FontRef);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// lastColor is written alongside the system colour value, then the transforms.
        /// </summary>
        private static void SaveSysClrElement(this XmlPartManagerBase partManager, CT_SysColor sysColor)
        {
            if (sysColor == null)
            {
                return;
            }
            DrawingMLMain.WriteSysClrElement(partManager, sysColor.Value, sysColor.LastColor);
            sysColor.ColorTransforms.ForEach(transform => transform.Accept(DrawingSerializationHelper.Instance, partManager));
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Delegates to the shared line-end helper with the tailEnd writer.
        /// </summary>
        private static void SaveTailEndElement(this XmlPartManagerBase partManager, CT_LineEndProperties lineEndProperties)
        {
            partManager.SaveCT_LineEndPropertiesElement(lineEndProperties, DrawingMLMain.WriteTailEndElement);
        }

        private static void SaveTintElement(this XmlPartManagerBase partManager, ColorTransform_Tint tint)
        {
            if (tint == null)
            {
                return;
            }
            DrawingMLMain.WriteTintElement(partManager, tint.Value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the body properties, then every paragraph in list order.
        /// </summary>
        private static void SaveTxBodyElement(this XmlPartManagerBase partManager, CT_TextBody textBody)
        {
            if (textBody == null)
            {
                return;
            }
            partManager.DocumentManager.DrawingPropertiesNamespace.WriteTxBodyElement(partManager);
            partManager.SaveBodyPrElement(textBody.BodyProperties);
            textBody.P.ForEach(partManager.SavePElement);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The attributes come from the transform's resolved getters rather than its raw
        /// properties, and the callback decides the namespace. The children are off, then ext.
        /// </summary>
        private static void SaveXfrmElement(
            this XmlPartManagerBase partManager,
            CT_Transform2D transform2D,
            Action<XmlPartManagerBase, ST_Angle, bool, bool> writeElementCallback)
        {
            if (transform2D == null)
            {
                return;
            }
            writeElementCallback(
                partManager,
                transform2D.GetRotationResolved(),
                transform2D.GetHorizontalFlipResolved(),
                transform2D.GetVerticalFlipResolved());
            partManager.SaveOffElement(transform2D.Offset);
            partManager.SaveExtElement(transform2D.Extents);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Always uses the main writer. After off and ext it adds chOff and chExt, which
        /// LoadChOffElement and LoadChExtElement filled when loading.
        /// </summary>
        private static void SaveXfrmElement(this XmlPartManagerBase partManager, CT_GroupTransform2D groupTransform2D)
        {
            if (groupTransform2D == null)
            {
                return;
            }
            DrawingMLMain.WriteXfrmElement(
                partManager,
                groupTransform2D.GetRotationResolved(),
                groupTransform2D.GetHorizontalFlipResolved(),
                groupTransform2D.GetVerticalFlipResolved());
            partManager.SaveOffElement(groupTransform2D.Offset);
            partManager.SaveExtElement(groupTransform2D.Extents);
            partManager.SaveChOffElement(groupTransform2D.ChildOffset);
            partManager.SaveChExtElement(groupTransform2D.ChildExtents);
            partManager.XmlWriteManager.WriteEndElement();
        }
    }
}
