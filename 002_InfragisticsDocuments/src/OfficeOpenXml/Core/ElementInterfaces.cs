/*
 * Declares the visitor-style dispatch for DrawingML choice groups, along with small interfaces
 * that element objects implement. Each group interface has one generic Accept that takes a visitor
 * and a caller-chosen argument and returns the visitor's TResult. The paired visitor interface has
 * one Visit method per concrete element type in the group, so code holding only the group
 * interface reaches the concrete type without casts. The other interfaces let element objects take
 * child values by property id, write themselves, and own shape properties, styles or child shapes.
 * A static class holds the strict-qualified names of the path command elements.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    // Element groups of the DrawingML schema (EG_*) and the visitors that tell their members apart.

    internal interface IEG_ColorChoice
    {
        /// <summary>
        /// The default lets callers leave out the argument; called through this interface, the
        /// visitor then receives default(TArg), null for reference types or zero for numbers.
        /// IPath2DCommand has the same default, while every other group requires the argument.
        /// </summary>
        TResult Accept<TArg, TResult>(IEG_ColorChoiceVisitor<TArg, TResult> visitor, TArg argument = default(TArg));
    }

    internal interface IEG_ColorChoiceVisitor<TArg, TResult>
    {
        TResult VisitCT_SchemeColor(CT_SchemeColor value, TArg argument);
        TResult VisitCT_SRgbColor(CT_SRgbColor value, TArg argument);
        TResult VisitCT_SysColor(CT_SysColor value, TArg argument);
        /// <summary>
        /// Preset colours arrive typed as CT_PresetColor_Core, unlike the other three methods,
        /// whose types match their names.
        /// </summary>
        TResult VisitCT_PresetColor(CT_PresetColor_Core value, TArg argument);
    }

    internal interface IEG_ColorTransform
    {
        TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument);
    }

    /// <summary>
    /// One method per transform, twenty-six in all; adding a transform type to the group means
    /// adding a method here, and every class implementing this visitor then fails to compile until
    /// it handles the new case.
    /// </summary>
    internal interface IEG_ColorTransformVisitor<TArg, TResult>
    {
        TResult VisitColorTransform_Alpha(ColorTransform_Alpha value, TArg argument);
        TResult VisitColorTransform_AlphaMod(ColorTransform_AlphaMod value, TArg argument);
        TResult VisitColorTransform_AlphaOff(ColorTransform_AlphaOff value, TArg argument);
        TResult VisitColorTransform_Blue(ColorTransform_Blue value, TArg argument);
        TResult VisitColorTransform_BlueMod(ColorTransform_BlueMod value, TArg argument);
        TResult VisitColorTransform_BlueOff(ColorTransform_BlueOff value, TArg argument);
        TResult VisitColorTransform_Comp(ColorTransform_Comp value, TArg argument);
        TResult VisitColorTransform_Gray(ColorTransform_Gray value, TArg argument);
        TResult VisitColorTransform_Green(ColorTransform_Green value, TArg argument);
        TResult VisitColorTransform_GreenMod(ColorTransform_GreenMod value, TArg argument);
        TResult VisitColorTransform_GreenOff(ColorTransform_GreenOff value, TArg argument);
        TResult VisitColorTransform_Hue(ColorTransform_Hue value, TArg argument);
        TResult VisitColorTransform_HueMod(ColorTransform_HueMod value, TArg argument);
        TResult VisitColorTransform_HueOff(ColorTransform_HueOff value, TArg argument);
        TResult VisitColorTransform_Inv(ColorTransform_Inv value, TArg argument);
        TResult VisitColorTransform_Lum(ColorTransform_Lum value, TArg argument);
        TResult VisitColorTransform_LumMod(ColorTransform_LumMod value, TArg argument);
        TResult VisitColorTransform_LumOff(ColorTransform_LumOff value, TArg argument);
        TResult VisitColorTransform_Red(ColorTransform_Red value, TArg argument);
        TResult VisitColorTransform_RedMod(ColorTransform_RedMod value, TArg argument);
        TResult VisitColorTransform_RedOff(ColorTransform_RedOff value, TArg argument);
        TResult VisitColorTransform_Sat(ColorTransform_Sat value, TArg argument);
        TResult VisitColorTransform_SatMod(ColorTransform_SatMod value, TArg argument);
        TResult VisitColorTransform_SatOff(ColorTransform_SatOff value, TArg argument);
        TResult VisitColorTransform_Shade(ColorTransform_Shade value, TArg argument);
        TResult VisitColorTransform_Tint(ColorTransform_Tint value, TArg argument);
    }

    internal interface IEG_FillModeProperties
    {
        TResult Accept<TArg, TResult>(IEG_FillModePropertiesVisitor<TArg, TResult> visitor, TArg argument);
    }

    internal interface IEG_FillModePropertiesVisitor<TArg, TResult>
    {
        TResult VisitCT_StretchInfoProperties(CT_StretchInfoProperties value, TArg argument);
        TResult VisitCT_TileInfoProperties(CT_TileInfoProperties value, TArg argument);
    }

    internal interface IEG_FillProperties
    {
        TResult Accept<TArg, TResult>(IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg argument);
    }

    /// <summary>
    /// Four fill kinds; the line fill group below visits two of these same element types through
    /// its own, separate visitor.
    /// </summary>
    internal interface IEG_FillPropertiesVisitor<TArg, TResult>
    {
        TResult VisitCT_BlipFillProperties(CT_BlipFillProperties value, TArg argument);
        TResult VisitCT_GroupFillProperties(CT_GroupFillProperties value, TArg argument);
        TResult VisitCT_NoFillProperties(CT_NoFillProperties value, TArg argument);
        TResult VisitCT_SolidFillProperties(CT_SolidFillProperties value, TArg argument);
    }

    internal interface IEG_Geometry
    {
        TResult Accept<TArg, TResult>(IEG_GeometryVisitor<TArg, TResult> visitor, TArg argument);
    }

    internal interface IEG_GeometryVisitor<TArg, TResult>
    {
        TResult VisitCT_CustomGeometry2D(CT_CustomGeometry2D value, TArg argument);
        TResult VisitCT_PresetGeometry2D(CT_PresetGeometry2D value, TArg argument);
    }

    internal interface IEG_LineDashProperties
    {
        TResult Accept<TArg, TResult>(IEG_LineDashPropertiesVisitor<TArg, TResult> visitor, TArg argument);
    }

    internal interface IEG_LineDashPropertiesVisitor<TArg, TResult>
    {
        TResult VisitCT_DashStopList(CT_DashStopList value, TArg argument);
        TResult VisitCT_PresetLineDashProperties(CT_PresetLineDashProperties value, TArg argument);
    }

    internal interface IEG_LineFillProperties
    {
        TResult Accept<TArg, TResult>(IEG_LineFillPropertiesVisitor<TArg, TResult> visitor, TArg argument);
    }

    /// <summary>
    /// Only no-fill and solid fill. This interface is unrelated to IEG_FillPropertiesVisitor, so a
    /// visitor written for one cannot be passed where the other is expected without implementing
    /// both.
    /// </summary>
    internal interface IEG_LineFillPropertiesVisitor<TArg, TResult>
    {
        TResult VisitCT_NoFillProperties(CT_NoFillProperties value, TArg argument);
        TResult VisitCT_SolidFillProperties(CT_SolidFillProperties value, TArg argument);
    }

    internal interface IEG_LineJoinProperties
    {
        TResult Accept<TArg, TResult>(IEG_LineJoinPropertiesVisitor<TArg, TResult> visitor, TArg argument);
    }

    internal interface IEG_LineJoinPropertiesVisitor<TArg, TResult>
    {
        TResult VisitCT_LineJoinBevel(CT_LineJoinBevel value, TArg argument);
        TResult VisitCT_LineJoinMiterProperties(CT_LineJoinMiterProperties value, TArg argument);
        TResult VisitCT_LineJoinRound(CT_LineJoinRound value, TArg argument);
    }

    internal interface IEG_TextRun
    {
        TResult Accept<TArg, TResult>(IEG_TextRunVisitor<TArg, TResult> visitor, TArg argument);
    }

    /// <summary>
    /// With a single method, every visitor of this group handles exactly one case.
    /// </summary>
    internal interface IEG_TextRunVisitor<TArg, TResult>
    {
        TResult VisitCT_RegularTextRun(CT_RegularTextRun value, TArg argument);
    }

    internal interface IGraphicalObjectContent
    {
        TResult Accept<TArg, TResult>(IGraphicalObjectContentVisitor<TArg, TResult> visitor, TArg argument);

        /// <summary>
        /// Unlike the other groups, graphical content also reports its strict-qualified element
        /// name, worked out with the manager passed in.
        /// </summary>
        string GetStrictElementName(OfficeDocumentManager manager);
    }

    internal interface IGraphicalObjectContentVisitor<TArg, TResult>
    {
        TResult VisitAlternateGraphicalObjectContent(AlternateGraphicalObjectContent value, TArg argument);
        TResult VisitCT_Connector(CT_Connector value, TArg argument);
        TResult VisitCT_GraphicalObjectFrame(CT_GraphicalObjectFrame value, TArg argument);
        TResult VisitCT_GroupShape(CT_GroupShape value, TArg argument);
        TResult VisitCT_Picture(CT_Picture value, TArg argument);
        TResult VisitCT_Shape(CT_Shape value, TArg argument);
    }

    internal interface IPath2DCommand
    {
        TResult Accept<TArg, TResult>(IPath2DCommandVisitor<TArg, TResult> visitor, TArg argument = default(TArg));
    }

    /// <summary>
    /// Six path commands, each with a matching strict name constant in OpenXmlNamespaceDefinition
    /// below.
    /// </summary>
    internal interface IPath2DCommandVisitor<TArg, TResult>
    {
        TResult VisitCT_Path2DArcTo(CT_Path2DArcTo value, TArg argument);
        TResult VisitCT_Path2DClose(CT_Path2DClose value, TArg argument);
        TResult VisitCT_Path2DCubicBezierTo(CT_Path2DCubicBezierTo value, TArg argument);
        TResult VisitCT_Path2DLineTo(CT_Path2DLineTo value, TArg argument);
        TResult VisitCT_Path2DMoveTo(CT_Path2DMoveTo value, TArg argument);
        TResult VisitCT_Path2DQuadBezierTo(CT_Path2DQuadBezierTo value, TArg argument);
    }

    // Marks the two kinds of adjust handle (xy and polar) kept in one list.
    internal interface IAdjustHandle
    {
    }

    // An element that can hold child shapes.
    internal interface IShapesOwner
    {
        /// <summary>
        /// The parameter is the content group type, so a connector, frame, group, picture, shape or
        /// the alternate-content wrapper can all be added through the same call.
        /// </summary>
        void AddShape(OfficeDocumentManager manager, IGraphicalObjectContent content);
    }

    internal interface ICT_ShapePropertiesOwner
    {
        /// <summary>
        /// Settable, so the shape properties object can be attached to or replaced on an owner
        /// after the owner exists.
        /// </summary>
        CT_ShapeProperties SpPr { get; set; }
    }

    internal interface ICT_ShapeStyleOwner
    {
        CT_ShapeStyle Style { get; set; }
    }

    // An element object that takes the values of its child elements as they are read.
    internal interface ISupportSetProperty
    {
        /// <summary>
        /// The value is untyped; an implementer has to cast it to the type that belongs to the
        /// given propId.
        /// </summary>
        void SetProperty(ElementPropertyIds propId, object value);
    }

    // An element object that writes itself.
    internal interface ISaveToXLSX
    {
        string ElementName { get; }

        /// <summary>
        /// The name to write is a separate parameter from ElementName, so a caller can write the
        /// object under a name other than the one it reports; saveManager is typed as object, so
        /// nothing at compile time ties it to a manager type.
        /// </summary>
        void Save(XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager);
    }

    // Strict-qualified names of DrawingML elements that the path commands write.
    internal static class OpenXmlNamespaceDefinition
    {
        /// <summary>
        /// The class name spells the strict DrawingML main namespace with its punctuation turned
        /// into underscores; each constant is that namespace, a slash and the element's local name.
        /// </summary>
        internal static class http___purl_oclc_org_ooxml_drawingml_main
        {
            public const string arcTo = "http://purl.oclc.org/ooxml/drawingml/main/arcTo";
            public const string close = "http://purl.oclc.org/ooxml/drawingml/main/close";
            public const string cubicBezTo = "http://purl.oclc.org/ooxml/drawingml/main/cubicBezTo";
            public const string lnTo = "http://purl.oclc.org/ooxml/drawingml/main/lnTo";
            public const string moveTo = "http://purl.oclc.org/ooxml/drawingml/main/moveTo";
            /// <summary>
            /// pt is not a command but the point child written inside moveTo, lnTo, cubicBezTo and
            /// quadBezTo; arcTo and close carry no points.
            /// </summary>
            public const string pt = "http://purl.oclc.org/ooxml/drawingml/main/pt";
            public const string quadBezTo = "http://purl.oclc.org/ooxml/drawingml/main/quadBezTo";
        }
    }
}
