/*
 * Turns chart XML elements for text bodies, cached series data and 3-D scene settings into DML
 * object-model nodes as the reader meets them. Each public Load method handles one element: it
 * casts the part manager to ObjectModelChartPartManager, finds the nearest enclosing object of an
 * expected type, reads any attributes, builds the new node and attaches it to that parent. The
 * node is attached through a typed property, a list Add, or SetProperty with an ElementPropertyIds
 * key. Container nodes are then passed to Push so that handlers for their child elements can find
 * them as parents, while leaf nodes such as formulas, counts, values, autofit markers, guides,
 * rotations and backdrop vectors are not pushed. When no suitable parent is found, the handler
 * returns and the element is dropped without error.
 */
#pragma warning disable 1591
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using System;
    using Infragistics.Documents.Excel.Serialization.XLSX;

    internal partial class ChartDeserializer
    {
        #region Common
        #region Rich
        /// <summary>
        /// Rich text can belong either to a plain text holder or to a series text, so one handler
        /// serves both. The pushed text body becomes the parent that LoadBodyPr, LoadLstStyle and
        /// LoadP look for.
        /// </summary>
        public static void LoadRich(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            Type[] types = new Type[] { typeof(CT_Tx), typeof(CT_SerTx) };
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(pm, types, false);
            if (parent == null)
                return;
            CT_TextBody_DML textBody = new CT_TextBody_DML();
            parent.SetProperty(ElementPropertyIds.Rich, textBody);
            Push(pm, textBody);
        }
        #endregion Rich
        #region F
        /// <summary>
        /// Stores the element's text content as the formula of whichever string, number or
        /// multi-level string reference encloses it; the formula is not parsed here.
        /// </summary>
        public static void LoadF(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            Type[] types = new Type[] { typeof(CT_StrRef), typeof(CT_NumRef), typeof(CT_MultiLvlStrRef) };
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(pm, types, false);
            if (parent == null)
                return;
            string text = pm.XmlReadManager.CurrentElementValue;
            parent.SetProperty(ElementPropertyIds.F, text);
        }
        #endregion F
        #region StrCache
        /// <summary>
        /// Here only a string reference can own a string cache, so a cache under any other parent
        /// is ignored.
        /// </summary>
        public static void LoadStrCache(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            CT_StrRef parent = Get<CT_StrRef>(pm, false);
            if (parent == null)
                return;
            // The point list is created up front, so it is non-null even when the cache contains
            // no point elements.
            CT_StrData data = new CT_StrData { Pt = new System.Collections.Generic.List<CT_StrVal>() };
            parent.StrCache = data;

            Push(pm, data);
        }
        #endregion StrCache
        #region PtCount
        /// <summary>
        /// Shared by string, numeric and multi-level string caches, so the same count element works
        /// in all three.
        /// </summary>
        public static void LoadPtCount(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            Type[] types = new Type[] { typeof(CT_StrData), typeof(CT_NumData), typeof(CT_MultiLvlStrData) };
            // The attribute is read before the parent lookup, so it is parsed even when the
            // element is later discarded for lack of a parent.
            CT_UnsignedInt unsignedInt = CT_UnsignedInt.Read(pm, false);
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(pm, types, false);
            if (parent == null)
                return;
            parent.SetProperty(ElementPropertyIds.PtCount, unsignedInt);
        }
        #endregion PtCount
        #region Pt
        #region Pt_Chart
        /// <summary>
        /// A point element is a numeric value under numeric data, or a string value under string
        /// data or a level. The numeric case is tried first, and if neither parent is found the
        /// element is skipped.
        /// </summary>
        public static void LoadPt_Chart(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            if (TryLoad_CT_NumVal(pm))
                return;
            if (TryLoad_CT_StrVal(pm))
                return;
        }
        /// <summary>
        /// Returns false without reading anything when no string data or level encloses the
        /// element, which tells the caller the point was not handled.
        /// </summary>
        private static bool TryLoad_CT_StrVal(XmlPartManagerBase pm)
        {
            Type[] types = new Type[] { typeof(CT_StrData), typeof(CT_Lvl) };
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(pm, types, false);
            if (parent == null)
                return false;
            uint idx;
            // Only the index attribute is read here. The value's text arrives later through LoadV,
            // which finds this pushed value as its parent.
            CT_StrVal.Read(pm, out idx);
            CT_StrVal val = new CT_StrVal { Idx = idx };
            parent.SetProperty(ElementPropertyIds.Pt, val);

            Push(pm, val);
            return true;
        }
        /// <summary>
        /// Unlike the string case, the numeric point is appended straight to the parent's Pt list,
        /// so this relies on the numeric data already holding that list.
        /// </summary>
        private static bool TryLoad_CT_NumVal(XmlPartManagerBase pm)
        {
            CT_NumData parent = Get<CT_NumData>(pm, false);
            if (parent == null)
                return false;
            uint idx;
            string formatCode;
            // The index and the format code come from the element's attributes. For example,
            // idx="3" yields a value with Idx 3, whose number text is filled in later by LoadV.
            CT_NumVal.Read(pm, out idx, out formatCode);
            CT_NumVal val = new CT_NumVal { Idx = idx, FormatCode = formatCode };
            parent.Pt.Add(val);

            Push(pm, val);
            return true;
        }
        #endregion Pt_Chart
        #endregion Pt
        #region V
        /// <summary>
        /// The same value element serves string points, numeric points and series text, and its
        /// text content is stored unconverted. A value outside these three parents is ignored.
        /// </summary>
        public static void LoadV(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            Type[] types = new Type[] { typeof(CT_StrVal), typeof(CT_SerTx), typeof(CT_NumVal) };
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(pm, types, false);
            if (parent == null)
                return;
            string text = pm.XmlReadManager.CurrentElementValue;
            parent.SetProperty(ElementPropertyIds.V, text);
        }
        #endregion V

        #endregion Common
        #region bodyPr
        /// <summary>
        /// Body properties must sit inside a text body pushed by LoadRich. The parsed properties
        /// are pushed so that warp, autofit, 3-D and flat-text children can attach to them.
        /// </summary>
        public static void LoadBodyPr(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            CT_TextBody_DML parent = Get<CT_TextBody_DML>(pm, false);
            if (parent == null)
                return;
            CT_TextBodyProperties_DML bodyPr = SerializationUtils.Read_CT_TextBodyProperties_DML(pm);
            parent.BodyPr = bodyPr;

            Push(pm, bodyPr);
        }
        #endregion bodyPr
        #region lstStyle
        /// <summary>
        /// The list style is created empty and pushed, so handlers of its child elements can find
        /// it.
        /// </summary>
        public static void LoadLstStyle(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            CT_TextBody_DML parent = Get<CT_TextBody_DML>(pm, false);
            if (parent == null)
                return;
            CT_TextListStyle_DML lstStyle = new CT_TextListStyle_DML();
            parent.LstStyle = lstStyle;

            Push(pm, lstStyle);
        }
        #endregion lstStyle
        #region p
        /// <summary>
        /// Each paragraph element appends a new paragraph, so the body's paragraphs keep document
        /// order.
        /// </summary>
        public static void LoadP(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            CT_TextBody_DML parent = Get<CT_TextBody_DML>(pm, false);
            if (parent == null)
                return;
            CT_TextParagraph_DML textPara = new CT_TextParagraph_DML();
            parent.P.Add(textPara);

            Push(pm, textPara);
        }
        #endregion p

        #region prstTxWarp
        /// <summary>
        /// The preset shape type comes from the element's attribute. The pushed shape is one of the
        /// parents LoadAvLst attaches adjust values to.
        /// </summary>
        public static void LoadPrstTxWarp(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            CT_TextBodyProperties_DML parent = Get<CT_TextBodyProperties_DML>(pm, false);
            if (parent == null)
                return;
            ST_TextShapeType prst;
            CT_PresetTextShape.Read(pm, out prst);
            CT_PresetTextShape prstTxWarp = new CT_PresetTextShape() { Prst = prst };
            parent.PrstTxWarp = prstTxWarp;

            Push(pm, prstTxWarp);
        }
        #endregion prstTxWarp
        #region noAutofit
        /// <summary>
        /// No-autofit is stored as an empty marker object through SetProperty; this code reads no
        /// attributes for it.
        /// </summary>
        public static void LoadNoAutofit(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            CT_TextBodyProperties_DML parent = Get<CT_TextBodyProperties_DML>(pm, false);
            if (parent == null)
                return;
            CT_TextNoAutofit noAutofit = new CT_TextNoAutofit();
            parent.SetProperty(ElementPropertyIds.NoAutofit, noAutofit);
        }
        #endregion noAutofit
        #region normAutofit
        public static void LoadNormAutofit(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            CT_TextBodyProperties_DML parent = Get<CT_TextBodyProperties_DML>(pm, false);
            if (parent == null)
                return;
            // These null initializers are overwritten, since an out argument must be assigned by
            // the called method before it returns.
            int? fontScale = null;
            int? lnSpcReduction = null;
            CT_TextNormalAutofit.Read(pm, out fontScale, out lnSpcReduction);
            CT_TextNormalAutofit normAutofit = new CT_TextNormalAutofit()
            {
                FontScale = fontScale,
                LnSpcReduction = lnSpcReduction
            };
            parent.SetProperty(ElementPropertyIds.NormAutofit, normAutofit);
        }
        #endregion normAutofit
        #region spAutoFit
        /// <summary>
        /// Like no-autofit, shape autofit is an attribute-free marker stored through SetProperty.
        /// </summary>
        public static void LoadSpAutoFit(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            CT_TextBodyProperties_DML parent = Get<CT_TextBodyProperties_DML>(pm, false);
            if (parent == null)
                return;
            CT_TextShapeAutofit spAutofit = new CT_TextShapeAutofit();
            parent.SetProperty(ElementPropertyIds.SpAutoFit, spAutofit);
        }
        #endregion spAutoFit
        #region scene3d
        /// <summary>
        /// A scene may belong to text body properties or to shape properties. The pushed scene is
        /// the parent that the camera, light rig and backdrop handlers look for.
        /// </summary>
        public static void LoadScene3d(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            Type[] types = new Type[] { typeof(CT_TextBodyProperties_DML), typeof(CT_ShapeProperties_DML) };
            CT_Scene3D scene = new CT_Scene3D();
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(pm, types, false);
            if (parent == null)
                return;
            parent.SetProperty(ElementPropertyIds.Scene3D, scene);

            Push(pm, scene);
        }
        #endregion scene3d
        #region sp3d
        public static void LoadSp3d(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            // The shape settings are read from the element before the parent lookup, so they are
            // parsed even when the element ends up discarded.
            long? z = null; long? extrusionH = null; long? contourW = null; ST_PresetMaterialType? prstMaterial = null;
            CT_Shape3D.Read(partManager, out z, out extrusionH, out contourW, out prstMaterial);
            CT_Shape3D sp3d = new CT_Shape3D() { Z = z, ExtrusionH = extrusionH, ContourW = contourW, PrstMaterial = prstMaterial };

            Type[] types = new Type[] { typeof(CT_TextBodyProperties_DML), typeof(CT_ShapeProperties_DML) };
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(pm, types, false);
            if (parent == null)
                return;
            parent.SetProperty(ElementPropertyIds.Sp3d, sp3d);

            Push(pm, sp3d);
        }
        #endregion sp3d
        #region flatTx
        /// <summary>
        /// Only text body properties accept flat text here, and the z value comes from the
        /// element's attribute.
        /// </summary>
        public static void LoadFlatTx(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            CT_TextBodyProperties_DML parent = Get<CT_TextBodyProperties_DML>(pm, false);
            if (parent == null)
                return;
            long? z = null;
            CT_FlatText.Read(pm, out z);
            CT_FlatText flatTx = new CT_FlatText() { Z = z };
            parent.SetProperty(ElementPropertyIds.FlatText, flatTx);

            Push(pm, flatTx);
        }
        #endregion flatTx

        #region avLst
        /// <summary>
        /// Adjust values can follow a preset text warp or a custom or preset geometry. The pushed
        /// list collects the guide elements handled by LoadGd.
        /// </summary>
        public static void LoadAvLst(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            Type[] types = new Type[] { typeof(CT_PresetTextShape), typeof(CT_CustomGeometry2D), typeof(CT_PresetGeometry2D) };
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(pm, types, false);
            if (parent == null)
                return;
            CT_GeomGuideList avLst = new CT_GeomGuideList();
            parent.SetProperty(ElementPropertyIds.AdjustValues, avLst);
            
            Push(pm, avLst);
        }
        #endregion avLst
        #region gd
        /// <summary>
        /// Each guide is appended in document order, with its name and formula kept as strings. A
        /// guide outside an adjust-value list is ignored.
        /// </summary>
        public static void LoadGd(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            CT_GeomGuideList parent = Get<CT_GeomGuideList>(pm, false);
            if (parent == null)
                return;
            string name, fmla;
            CT_GeomGuide.Read(pm, out name, out fmla);
            CT_GeomGuide val = new CT_GeomGuide() { Name = name, Fmla = fmla };
            parent.Gd.Add(val);
        }
        #endregion gd

        #region camera
        public static void LoadCamera(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            CT_Scene3D parent = Get<CT_Scene3D>(pm, false);
            if (parent == null)
                return;
            // These starting values never reach the camera, because CT_Camera.Read must assign
            // every out argument before it returns. The pushed camera is a parent LoadRot can
            // attach a rotation to.
            ST_PresetCameraType prst = ST_PresetCameraType.legacyObliqueTopLeft;
            int? fov = null, zoom = null;
            CT_Camera.Read(partManager, out prst, out fov, out zoom);
            CT_Camera camera = new CT_Camera() { Prst = prst, Fov = fov, Zoom = zoom };
            parent.Camera = camera;

            Push(pm, camera);
        }
        #endregion camera
        #region lightRig
        public static void LoadLightRig(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            CT_Scene3D parent = Get<CT_Scene3D>(pm, false);
            if (parent == null)
                return;
            // As with the camera, the initial rig and direction are always replaced by the out
            // arguments of CT_LightRig.Read.
            ST_LightRigType rig = ST_LightRigType.legacyFlat1;
            ST_LightRigDirection dir = ST_LightRigDirection.tl;
            CT_LightRig.Read(partManager, out rig, out dir);
            CT_LightRig lightRig = new CT_LightRig() { Rig = rig, Dir = dir };
            parent.LightRig = lightRig;

            Push(pm, lightRig);
        }
        #endregion lightRig
        #region backdrop
        /// <summary>
        /// The backdrop starts empty and is pushed so the anchor, normal and up-vector handlers can
        /// fill it.
        /// </summary>
        public static void LoadBackdrop(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            CT_Scene3D parent = Get<CT_Scene3D>(pm, false);
            if (parent == null)
                return;
            CT_Backdrop val = new CT_Backdrop();
            parent.Backdrop = val;

            Push(pm, val);
        }
        #endregion backdrop
        #region rot
        /// <summary>
        /// A rotation attaches to whichever camera or light rig encloses it; both were pushed by
        /// their own handlers. The three angles are read from attributes and the rotation is not
        /// pushed.
        /// </summary>
        public static void LoadRot(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            Type[] types = new Type[] { typeof(CT_Camera), typeof(CT_LightRig) };
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(pm, types, false);
            if (parent == null)
                return;
            int lat = 0; int lon = 0; int rev = 0;
            CT_SphereCoords.Read(partManager, out lat, out lon, out rev);
            CT_SphereCoords rot = new CT_SphereCoords() { Lat = lat, Lon = lon, Rev = rev };
            parent.SetProperty(ElementPropertyIds.Rotation, rot);
        }
        #endregion rot
        #region anchor
        /// <summary>
        /// Anchor, normal and up are leaf elements of a backdrop. Each is read from its attributes
        /// and assigned directly, without being pushed.
        /// </summary>
        public static void LoadAnchor(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            CT_Backdrop parent = Get<CT_Backdrop>(pm, false);
            if (parent == null)
                return;
            long x = 0, y = 0, z = 0;
            CT_Point3D.Read(pm, out x, out y, out z);
            CT_Point3D anchor = new CT_Point3D() { X = x, Y = y, Z = z };
            parent.Anchor = anchor;
        }
        #endregion anchor
        #region norm
        /// <summary>
        /// Normal and up use the same vector reader and differ only in which backdrop property
        /// receives the result.
        /// </summary>
        public static void LoadNorm(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            CT_Backdrop parent = Get<CT_Backdrop>(pm, false);
            if (parent == null)
                return;
            long dx = 0, dy = 0, dz = 0;
            CT_Vector3D.Read(pm, out dx, out dy, out dz);
            CT_Vector3D norm = new CT_Vector3D() { Dx = dx, Dy = dy, Dz = dz };
            parent.Norm = norm;
        }
        #endregion norm
        #region up
        public static void LoadUp(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
            CT_Backdrop parent = Get<CT_Backdrop>(pm, false);
            if (parent == null)
                return;
            long dx = 0, dy = 0, dz = 0;
            CT_Vector3D.Read(pm, out dx, out dy, out dz);
            CT_Vector3D up = new CT_Vector3D() { Dx = dx, Dy = dy, Dz = dz };
            parent.Up = up;
        }
        #endregion up
    }
}
#pragma warning restore 1591
