/*
 * Reads the DrawingML 3-D shape settings and colour elements of a chart part into the object
 * model, one static loader per element, all working through a single ObjectModelChartPartManager.
 * The bevel loaders read width, height and preset and attach a new CT_Bevel to the current
 * CT_Shape3D, and the extrusion and contour loaders attach an empty CT_Color_DML to that shape and
 * push it. The colour-kind loaders find the nearest acceptable parent, store the colour they read
 * on it by property id and push it. The adjustment loaders then attach tints, shades and similar
 * values to the pushed colour, so each container must be pushed before its colour kind and each
 * colour kind before its adjustments.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    using Infragistics.Documents.Excel.Serialization.XLSX.DML;

    internal partial class ChartDeserializer
    {
        /// <summary>
        /// Loads a top bevel element. It needs a CT_Shape3D to be current in the part manager, and
        /// it reads the element's attributes only after finding one.
        /// </summary>
        public static void LoadBevelT(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // Every loader here casts with as and uses the result without a null check, so callers
            // must pass the chart part manager itself.
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            // Only the shape currently held by the part manager receives the bevel; with no such
            // shape the element is read past and nothing is attached.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Shape3D currentCT_Shape3D = objectModelChartPartManager.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Shape3D>(false);
            if (currentCT_Shape3D == null)
            {
                return;
            }
            // C# requires CT_Bevel.Read to assign all three out arguments, so these null
            // initialisers are always overwritten; w and h are nullable 64-bit integers and prst a
            // nullable preset enum.
            long? w = null;
            long? h = null;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_BevelPresetType? prst = null;
            // Attribute values left null here stay null on the bevel when the element omits them,
            // so absent attributes remain distinguishable from explicit ones.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Bevel.Read(partManager, out w, out h, out prst);

            // A fresh CT_Bevel is built on every call, so a second top bevel element on the same
            // shape replaces the first one instead of merging with it.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Bevel ct_Bevel = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Bevel()
                {
                    W = w,
                    H = h,
                    Prst = prst
                };

            // The top bevel; LoadBevelB builds the same object but assigns it to BevelB.
            currentCT_Shape3D.BevelT = ct_Bevel;
        }

        /// <summary>
        /// Loads a bottom bevel element; the preconditions and null handling match the top-bevel
        /// loader.
        /// </summary>
        public static void LoadBevelB(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            // Looks up the current 3-D shape in the same way as the top bevel; with no shape, the
            // method returns before the attributes are read.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Shape3D currentCT_Shape3D = objectModelChartPartManager.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Shape3D>(false);
            if (currentCT_Shape3D == null)
            {
                return;
            }
            long? w = null;
            long? h = null;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_BevelPresetType? prst = null;
            // Fills the three locals from the current element's attributes, overwriting their null
            // initial values.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Bevel.Read(partManager, out w, out h, out prst);

            // A new object per element, so a repeated bottom bevel on the same shape replaces the
            // earlier one.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Bevel ct_Bevel = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Bevel()
            {
                W = w,
                H = h,
                Prst = prst
            };

            // The bottom bevel; LoadBevelT is identical apart from this target.
            currentCT_Shape3D.BevelB = ct_Bevel;
        }


        /// <summary>
        /// Loads an extrusion colour element: it creates the colour container, attaches it to the
        /// shape and leaves it pushed for the colour kind inside. Worked trace for an extrusion
        /// colour holding a scheme colour with a tint: this method pushes a CT_Color_DML,
        /// LoadSchemeClr finds it and sets the scheme colour on it and pushes that, then LoadTint
        /// finds the scheme colour and sets its tint.
        /// </summary>
        public static void LoadExtrusionClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            // With no current 3-D shape the extrusion colour is dropped, and no colour container
            // is pushed for its child elements.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Shape3D currentCT_Shape3D = objectModelChartPartManager.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Shape3D>(false);
            if (currentCT_Shape3D == null)
            {
                return;
            }

            // An empty colour container; the colour kind inside the element fills it later.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML ct_Color_DML = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML();
            // The container is assigned before the push, so the shape holds it even if no colour
            // kind follows; in that case it stays empty.
            currentCT_Shape3D.ExtrusionClr = ct_Color_DML;
            // Pushing the container lets the colour-kind loaders below find it, because
            // CT_Color_DML is the first entry in their parent types. Without this push an
            // extrusion colour's child would have no parent and would be skipped.
            objectModelChartPartManager.Push(ct_Color_DML);
        }


        /// <summary>
        /// Loads a contour colour element in the same way as the extrusion colour, attaching the
        /// container to ContourClr instead.
        /// </summary>
        public static void LoadContourClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            // Without a current CT_Shape3D nothing is created or pushed, so a colour kind nested
            // inside this element later finds no CT_Color_DML parent from here.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Shape3D currentCT_Shape3D = objectModelChartPartManager.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Shape3D>(false);
            if (currentCT_Shape3D == null)
            {
                return;
            }

            // An empty container, filled later by whichever colour-kind loader handles the child
            // element.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML ct_Color_DML = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML();
            // Assigned before the push, so a contour element with no colour child still leaves an
            // empty container on the shape.
            currentCT_Shape3D.ContourClr = ct_Color_DML;
            // Same as the extrusion colour: the container must be pushed before its child colour
            // kind is read.
            objectModelChartPartManager.Push(ct_Color_DML);
        }

        /// <summary>
        /// Loads an scRGB colour element. It finds a parent that accepts colours, stores the colour
        /// read from the element on that parent and pushes it for adjustments that follow.
        /// </summary>
        public static void LoadScrgbClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            // The elements that may directly hold a colour kind. The current parent must be one of
            // these types, or the colour is ignored.
            System.Type[] possibleTypes = new[]
                {
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaInverseEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SolidColorFillProperties),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorReplaceEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_DuotoneEffect),
                };

            // The lookup gets the chart part manager and the candidate types, and returns the
            // parent as ISupportSetProperty, so the colour can be stored by property id without
            // knowing which candidate type matched. The third argument is false in every lookup in
            // this file.
            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty property = 
                Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objectModelChartPartManager, possibleTypes, false);
            // No acceptable parent means the element sits somewhere this loader does not handle;
            // it returns without reading or pushing anything.
            if (property == null)
            {
                return;
            }

            // The reader is given the part manager, so it takes its values from the element
            // currently being processed.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor ct_ScRgbColor = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor.Read(objectModelChartPartManager);
            // The property id tells the parent which slot to fill; a parent given an id it does
            // not expect is beyond what this method checks.
            property.SetProperty(OfficeOpenXml.Core.ElementPropertyIds.CT_ScRgbColor_DML, ct_ScRgbColor);
            // Pushed so that a following tint, shade or other adjustment finds this colour as its
            // parent.
            objectModelChartPartManager.Push(ct_ScRgbColor);
        }

        /// <summary>
        /// Loads an sRGB colour element. The hex value is read first, and the DML wrapper is then
        /// stored on the parent and pushed.
        /// </summary>
        public static void LoadSrgbClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            // The same ten parent types as in the scRGB loader. The six colour-kind loaders each
            // keep their own copy of this list, so a change to the accepted parents has to be made
            // in all six.
            System.Type[] possibleTypes = new[]
                {
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaInverseEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SolidColorFillProperties),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorReplaceEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_DuotoneEffect),
                };

            // When no parent of the listed types is found, the method returns before reading the
            // hex value.
            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty property =
                Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objectModelChartPartManager, possibleTypes, false);
            if (property == null)
            {
                return;
            }

            // Read assigns its out argument, so the instance created here is replaced before it is
            // used.
            Infragistics.Documents.OfficeOpenXml.Core.ST_HexColorRGB hexColorRGB = new Infragistics.Documents.OfficeOpenXml.Core.ST_HexColorRGB();
            // The hex value is read into a value created here, and the DML wrapper is then built
            // around it.
            Infragistics.Documents.OfficeOpenXml.Core.CT_SRgbColor.Read(objectModelChartPartManager, out hexColorRGB);

            // Val holds the value that CT_SRgbColor.Read returned.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML ct_SRgbColor_DML = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML() { Val = hexColorRGB };


            // The wrapper, not the bare hex value, is what the parent stores under
            // CT_SRgbColor_DML.
            property.SetProperty(OfficeOpenXml.Core.ElementPropertyIds.CT_SRgbColor_DML, ct_SRgbColor_DML);
            // Pushed so that the adjustments inside this colour element attach to it.
            objectModelChartPartManager.Push(ct_SRgbColor_DML);
        }

        /// <summary>
        /// Loads an HSL colour element: parent lookup, read, store on the parent, then push.
        /// </summary>
        public static void LoadHslClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            // The same ten parent types as the other colour kinds.
            System.Type[] possibleTypes = new[]
                {
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaInverseEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SolidColorFillProperties),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorReplaceEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_DuotoneEffect),
                };

            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty property =
                Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objectModelChartPartManager, possibleTypes, false);
            // No acceptable parent means that no HSL values are read and nothing is pushed.
            if (property == null)
            {
                return;
            }

            // Reads the colour's values from the current element through the part manager.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor ct_HslColor = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor.Read(objectModelChartPartManager);
            // Unlike the other colour kinds, the HSL colour is stored under CT_Color_hslClr rather
            // than under an id named after its own type; the parent has to recognise this exact
            // id.
            property.SetProperty(OfficeOpenXml.Core.ElementPropertyIds.CT_Color_hslClr, ct_HslColor);
            // Pushed so that nested adjustments attach to this colour.
            objectModelChartPartManager.Push(ct_HslColor);
        }

        /// <summary>
        /// Loads a system colour element, following the same lookup, read, store and push steps as
        /// the other colour kinds.
        /// </summary>
        public static void LoadSysClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            // The same ten parent types as the other colour-kind loaders.
            System.Type[] possibleTypes = new[]
                {
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaInverseEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SolidColorFillProperties),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorReplaceEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_DuotoneEffect),
                };

            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty property =
                Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objectModelChartPartManager, possibleTypes, false);
            // Returning here leaves the part manager's pushed objects unchanged, so a tint inside
            // this element also finds no colour kind pushed from it.
            if (property == null)
            {
                return;
            }

            // Reads the system colour from the current element.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor ct_SystemColor = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor.Read(objectModelChartPartManager);
            // Stored under CT_SystemColor_DML, the id that matches this type.
            property.SetProperty(OfficeOpenXml.Core.ElementPropertyIds.CT_SystemColor_DML, ct_SystemColor);
            // Pushed so that nested adjustments attach to this colour.
            objectModelChartPartManager.Push(ct_SystemColor);
        }

        /// <summary>
        /// Loads a scheme colour element, following the same lookup, read, store and push steps as
        /// the other colour kinds.
        /// </summary>
        public static void LoadSchemeClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            // The same ten parent types as the other colour-kind loaders.
            System.Type[] possibleTypes = new[]
                {
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaInverseEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SolidColorFillProperties),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorReplaceEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_DuotoneEffect),
                };

            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty property =
                Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objectModelChartPartManager, possibleTypes, false);
            // With no parent of the listed types, the scheme colour is neither read nor pushed.
            if (property == null)
            {
                return;
            }

            // Reads the scheme colour from the current element.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML ct_SchemeColor_DML = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML.Read(objectModelChartPartManager);
            // Stored on the parent under CT_SchemeColor_DML.
            property.SetProperty(OfficeOpenXml.Core.ElementPropertyIds.CT_SchemeColor_DML, ct_SchemeColor_DML);
            // Pushed so that nested adjustments attach to this colour.
            objectModelChartPartManager.Push(ct_SchemeColor_DML);
        }

        /// <summary>
        /// Loads a preset colour element, following the same lookup, read, store and push steps as
        /// the other colour kinds.
        /// </summary>
        public static void LoadPrstClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            // The same ten parent types as the other colour-kind loaders.
            System.Type[] possibleTypes = new[]
                {
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaInverseEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SolidColorFillProperties),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorReplaceEffect),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_DuotoneEffect),
                };

            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty property =
                Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objectModelChartPartManager, possibleTypes, false);
            // With no parent of the listed types, the preset colour is neither read nor pushed.
            if (property == null)
            {
                return;
            }

            // Reads the preset colour from the current element.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor ct_PresetColor = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor.Read(objectModelChartPartManager);
            // Stored on the parent under CT_PresetColor_DML.
            property.SetProperty(OfficeOpenXml.Core.ElementPropertyIds.CT_PresetColor_DML, ct_PresetColor);
            // Pushed so that nested adjustments attach to this colour.
            objectModelChartPartManager.Push(ct_PresetColor);
        }

        /// <summary>
        /// Loads a tint adjustment: it finds the enclosing colour kind and stores on it the
        /// percentage read from the element.
        /// </summary>
        public static void LoadTint(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            // Adjustments attach only to one of the six colour kinds pushed by the loaders above.
            // Any other parent makes the adjustment a no-op.
            System.Type[] possibleTypes = new[]
                {
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
                };

            // The lookup uses the six colour-kind types rather than the ten container types, so an
            // adjustment placed directly in a container or an effect finds no parent.
            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty property =
                Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objectModelChartPartManager, possibleTypes, false);
            if (property == null)
            {
                // Returning here skips reading the percentage as well as storing it.
                return;
            }

            // The percentage is read from the current element and stored on the parent colour as
            // its tint.
            Infragistics.Documents.OfficeOpenXml.Core.CT_PositiveFixedPercentage tint = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_PositiveFixedPercentage(objectModelChartPartManager);
            // Nothing is pushed after the tint, so the part manager's current objects are
            // unchanged and a following sibling adjustment looks up the same colour.
            property.SetProperty(OfficeOpenXml.Core.ElementPropertyIds.CT_TintTransform, tint);
        }

        /// <summary>
        /// Loads a shade adjustment in the same way as a tint, storing the value under the shade
        /// property id.
        /// </summary>
        public static void LoadShade(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            // The same six colour kinds as in LoadTint. The five adjustment loaders here that do
            // their own lookup each keep their own copy of this list.
            System.Type[] possibleTypes = new[]
                {
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
                };

            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty property =
                Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objectModelChartPartManager, possibleTypes, false);
            // Without a colour-kind parent, the percentage is not read.
            if (property == null)
            {
                return;
            }

            // The same percentage reader as the tint; the value is stored under the shade property
            // instead.
            Infragistics.Documents.OfficeOpenXml.Core.CT_PositiveFixedPercentage tint = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_PositiveFixedPercentage(objectModelChartPartManager);
            // The local is named tint but holds the shade percentage; only the property id
            // separates the two adjustments on the colour.
            property.SetProperty(OfficeOpenXml.Core.ElementPropertyIds.CT_ShadeTransform, tint);
        }

        /// <summary>
        /// Loads a complement adjustment: it finds the enclosing colour kind and marks the
        /// adjustment on it.
        /// </summary>
        public static void LoadComp(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            // The same six colour kinds as the other adjustment lookups.
            System.Type[] possibleTypes = new[]
                {
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
                };

            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty property =
                Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objectModelChartPartManager, possibleTypes, false);
            // Without a colour-kind parent, no marker is stored.
            if (property == null)
            {
                return;
            }

            // This adjustment carries no value. Its presence alone is recorded, so an empty object
            // is stored on the colour.
            Infragistics.Documents.OfficeOpenXml.Core.CT_ComplementTransform ct_ComplementTransform = new Infragistics.Documents.OfficeOpenXml.Core.CT_ComplementTransform();
            // Nothing is read from the element and nothing is pushed; the stored object only
            // records that the element was present.
            property.SetProperty(OfficeOpenXml.Core.ElementPropertyIds.CT_ComplementTransform, ct_ComplementTransform);
        }

        /// <summary>
        /// Loads an inverse adjustment, marking it on the enclosing colour kind in the same way as
        /// the complement.
        /// </summary>
        public static void LoadInv(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            // The same six colour kinds as the other adjustment lookups.
            System.Type[] possibleTypes = new[]
                {
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
                };

            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty property =
                Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objectModelChartPartManager, possibleTypes, false);
            // Without a colour-kind parent, no marker is stored.
            if (property == null)
            {
                return;
            }

            // This adjustment carries no value; an empty object marks it on the colour.
            Infragistics.Documents.OfficeOpenXml.Core.CT_InverseTransform ct_InverseTransform = new Infragistics.Documents.OfficeOpenXml.Core.CT_InverseTransform();
            // Stored under CT_InverseTransform; nothing is pushed.
            property.SetProperty(OfficeOpenXml.Core.ElementPropertyIds.CT_InverseTransform, ct_InverseTransform);
        }

        /// <summary>
        /// Loads a grayscale adjustment, marking it on the enclosing colour kind in the same way as
        /// the complement and inverse.
        /// </summary>
        public static void LoadGray(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            // The same six colour kinds as the other adjustment lookups.
            System.Type[] possibleTypes = new[]
                {
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
                    typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
                };

            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty property =
                Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objectModelChartPartManager, possibleTypes, false);
            // Without a colour-kind parent, no marker is stored.
            if (property == null)
            {
                return;
            }

            // This adjustment carries no value; an empty object marks it on the colour.
            Infragistics.Documents.OfficeOpenXml.Core.CT_GrayscaleTransform ct_GrayscaleTransform = new Infragistics.Documents.OfficeOpenXml.Core.CT_GrayscaleTransform();
            // Stored under CT_GrayscaleTransform; nothing is pushed.
            property.SetProperty(OfficeOpenXml.Core.ElementPropertyIds.CT_GrayscaleTransform, ct_GrayscaleTransform);
        }

        /// <summary>
        /// Loads an alpha adjustment. This method only casts the part manager, and the parent
        /// lookup and the storing of the value happen inside SerializationUtils.LoadAlpha.
        /// </summary>
        public static void LoadAlpha(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            // The alpha and the hue, saturation and luminance adjustments below share their
            // reading and attaching with other loaders through SerializationUtils. Each is passed
            // the chart part manager and false.
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadAlpha(objectModelChartPartManager, false);
        }

        /// <summary>
        /// Loads an alpha offset; apart from the cast, all the work is in
        /// SerializationUtils.LoadAlphaOff.
        /// </summary>
        public static void LoadAlphaOff(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            // Same argument pattern as the alpha loader: the chart part manager and false.
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadAlphaOff(objectModelChartPartManager, false);
        }

        /// <summary>
        /// Loads an alpha modulation; the cast is followed by a call to
        /// SerializationUtils.LoadAlphaMod.
        /// </summary>
        public static void LoadAlphaMod(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            // Passes the chart part manager and false, like the other forwarding loaders.
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadAlphaMod(objectModelChartPartManager, false);
        }

        /// <summary>
        /// Loads a hue adjustment by forwarding to SerializationUtils.LoadHue; this method does no
        /// parent lookup of its own.
        /// </summary>
        public static void LoadHue(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            // The chart part manager and false, as in every forwarding loader here.
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadHue(objectModelChartPartManager, false);
        }

        /// <summary>
        /// Loads a hue offset by forwarding to SerializationUtils.LoadHueOff.
        /// </summary>
        public static void LoadHueOff(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            // Same argument pattern as the hue loader.
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadHueOff(objectModelChartPartManager, false);
        }

        /// <summary>
        /// Loads a hue modulation by forwarding to SerializationUtils.LoadHueMod.
        /// </summary>
        public static void LoadHueMod(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            // Same argument pattern as the other hue loaders.
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadHueMod(objectModelChartPartManager, false);
        }

        /// <summary>
        /// Loads a saturation adjustment by forwarding to SerializationUtils.LoadSat.
        /// </summary>
        public static void LoadSat(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            // The chart part manager and false, as elsewhere.
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadSat(objectModelChartPartManager, false);
        }

        /// <summary>
        /// Loads a saturation offset by forwarding to SerializationUtils.LoadSatOff.
        /// </summary>
        public static void LoadSatOff(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            // Same argument pattern as the saturation loader.
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadSatOff(objectModelChartPartManager, false);
        }

        /// <summary>
        /// Loads a saturation modulation by forwarding to SerializationUtils.LoadSatMod.
        /// </summary>
        public static void LoadSatMod(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            // Same argument pattern as the other saturation loaders.
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadSatMod(objectModelChartPartManager, false);
        }

        /// <summary>
        /// Loads a luminance adjustment by forwarding to SerializationUtils.LoadLum.
        /// </summary>
        public static void LoadLum(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            // The chart part manager and false, as elsewhere.
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadLum(objectModelChartPartManager, false);
        }

        /// <summary>
        /// Loads a luminance offset by forwarding to SerializationUtils.LoadLumOff.
        /// </summary>
        public static void LoadLumOff(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            // Same argument pattern as the luminance loader.
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadLumOff(objectModelChartPartManager, false);
        }

        /// <summary>
        /// Loads a luminance modulation by forwarding to SerializationUtils.LoadLumMod, the last of
        /// the twelve forwarding loaders in this file.
        /// </summary>
        public static void LoadLumMod(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objectModelChartPartManager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            // Same argument pattern as the other luminance loaders.
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadLumMod(objectModelChartPartManager, false);
        }
    }
}
