/*
 * Builds the rich-text and 3-D scene portion of a chart object model while an XML part is read,
 * one static handler per element. Each handler finds its parent object in the part manager's
 * context, creates or reads a model object, attaches it, and usually pushes it so handlers of
 * nested elements can find it as their parent. Handlers whose element has one parent type look it
 * up with Get<T> and ignore the element when it is absent. Handlers whose element can sit under
 * several types search an explicit type list through GetISupportSetPropertyImpl and attach with
 * SetProperty and an element id. A child's handler can only find a parent that an earlier handler
 * pushed, and leaf elements with only attributes or text are not pushed.
 */
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;

using Infragistics.Documents.OfficeOpenXml.Core;

using Infragistics.Documents;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization;

using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal partial class ChartExDeserializer
    {

        /// <summary>
        /// Creates an empty CT_TextBody_DML, stores it as Rich on the enclosing CT_Text and pushes
        /// it so LoadBodyPr, LoadLstStyle and LoadP can find it with Get&lt;CT_TextBody_DML&gt;.
        /// </summary>
        public static void LoadRich( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_Text>( me, true );
            // Without a CT_Text parent the element is ignored and nothing is created or pushed.
            if ( null == parent ) return;

            var newItem = new CT_TextBody_DML();
            parent.Rich = newItem;
            Push( me, newItem );
        }
        /// <summary>
        /// Stores the current element's text content as V of the enclosing CT_TextData; this is a
        /// leaf handler, so nothing is pushed.
        /// </summary>
        public static void LoadV( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_TextData>( me, true );
            if ( null == parent ) return;


            // Read Property Element --- 
            var text = partManager.XmlReadManager.CurrentElementValue;
            parent.V = text;
        }

        /// <summary>
        /// Attribute reading is delegated to SerializationUtils.Read_CT_TextBodyProperties_DML, and
        /// the result is pushed because the warp, autofit, flat-text and 3-D handlers below look
        /// for CT_TextBodyProperties_DML.
        /// </summary>
        public static void LoadBodyPr( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_TextBody_DML>( me, true );
            if ( null == parent ) return;

            var newItem = SerializationUtils.Read_CT_TextBodyProperties_DML( me );
            parent.BodyPr = newItem;
            Push( me, newItem );
        }
        /// <summary>
        /// The list style starts empty and is pushed; CT_TextListStyle_DML is one of the parents
        /// LoadExtLst_DML accepts.
        /// </summary>
        public static void LoadLstStyle( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_TextBody_DML>( me, true );
            if ( null == parent ) return;

            var newItem = new CT_TextListStyle_DML();
            parent.LstStyle = newItem;
            Push( me, newItem );
        }
        /// <summary>
        /// Each paragraph element appends a new CT_TextParagraph_DML to P, so paragraphs keep
        /// document order and repeated elements accumulate rather than replace each other.
        /// </summary>
        public static void LoadP( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_TextBody_DML>( me, true );
            if ( null == parent ) return;

            var newItem = new CT_TextParagraph_DML();
            parent.P.Add( newItem );

            
            Push( me, newItem );
        }

        /// <summary>
        /// Reads the prst attribute into an ST_TextShapeType and pushes the preset shape; LoadAvLst
        /// lists CT_PresetTextShape among its parents, so an adjust-value list nested here attaches
        /// to it.
        /// </summary>
        public static void LoadPrstTxWarp( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_TextBodyProperties_DML>( me, true );
            if ( null == parent ) return;


            // Read Attributes ----------------
            ST_TextShapeType prst; CT_PresetTextShape.Read( me, out prst );
            // --------------------------------

            var newItem = new CT_PresetTextShape() { Prst = prst };
            parent.PrstTxWarp = newItem;
            Push( me, newItem );
        }

        /// <summary>
        /// NoAutofit, NormAutofit and SpAutoFit each set a different member of the body's Group1;
        /// this element carries no data, so an empty marker object is stored and not pushed.
        /// </summary>
        public static void LoadNoAutofit( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_TextBodyProperties_DML>( me, true );
            if ( null == parent ) return;




            // EMPTY ELEMENT

            var newItem = new CT_TextNoAutofit();
            parent.Group1.NoAutofit = newItem;
        }

        public static void LoadNormAutofit( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_TextBodyProperties_DML>( me, true );
            if ( null == parent ) return;


            // Read Attributes ----------------
            int? fontScale; int? lnSpcReduction; CT_TextNormalAutofit.Read( me, out fontScale, out lnSpcReduction );
            // --------------------------------

            var newItem = new CT_TextNormalAutofit() { FontScale = fontScale, LnSpcReduction = lnSpcReduction };
            parent.Group1.NormAutofit = newItem;
        }

        public static void LoadSpAutoFit( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_TextBodyProperties_DML>( me, true );
            if ( null == parent ) return;




            // EMPTY ELEMENT

            var newItem = new CT_TextShapeAutofit();
            parent.Group1.SpAutoFit = newItem;
        }

        /// <summary>
        /// The scene can belong to text body properties or shape properties, so
        /// GetISupportSetPropertyImpl searches for either listed type and SetProperty attaches the
        /// scene under an element id.
        /// </summary>
        public static void LoadScene3d( XmlPartManagerBase partManager )
        {
            System.Type[] explicitParentTypes = new System.Type[]
            {
                typeof(CT_TextBodyProperties_DML),
                typeof(CT_ShapeProperties_DML),
       };




            var me = partManager as ObjectModelChartExPartManager;





            var newItem = new CT_Scene3D();

            // The same CT_TextBodyProperties_DML_scene3d id is passed whichever of the two listed
            // types is found.
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( me, explicitParentTypes, false );
            if ( null != parent )
                parent.SetProperty( ElementPropertyIds.CT_TextBodyProperties_DML_scene3d, newItem );
            // The scene is pushed even when no parent accepted it, so the camera, light-rig and
            // backdrop handlers still find a CT_Scene3D to fill.
            Push( me, newItem );
        }

        /// <summary>
        /// Unlike the scene, the shape's attributes are parsed by CT_Shape3D.Read before attaching;
        /// it is pushed so the bevel, extrusion and contour handlers can reach it.
        /// </summary>
        public static void LoadSp3d( XmlPartManagerBase partManager )
        {
            System.Type[] explicitParentTypes = new System.Type[]
            {
                typeof(CT_TextBodyProperties_DML),
                typeof(CT_ShapeProperties_DML),
            };




            var me = partManager as ObjectModelChartExPartManager;





            var newItem = CT_Shape3D.Read( me );

            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( me, explicitParentTypes, false );
            if ( null != parent )
                parent.SetProperty( ElementPropertyIds.CT_TextBodyProperties_DML_sp3D, newItem );
            Push( me, newItem );
        }

        /// <summary>
        /// Reads the z value as a nullable long and stores the flat-text object in Group2 of the
        /// body properties; it is a leaf and is not pushed.
        /// </summary>
        public static void LoadFlatTx( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_TextBodyProperties_DML>( me, true );
            if ( null == parent ) return;


            // Read Attributes ----------------
            long? z; CT_FlatText.Read( me, out z );
            // --------------------------------

            var newItem = new CT_FlatText() { Z = z };
            parent.Group2.FlatTx = newItem;
        }

        /// <summary>
        /// Extension lists appear under many DrawingML types, so the parent is searched in a long
        /// explicit list; the list is attached with one id whatever type is found, and pushed for
        /// its entries.
        /// </summary>
        public static void LoadExtLst_DML( XmlPartManagerBase partManager )
        {
            System.Type[] explicitParentTypes = new System.Type[]
            {
                typeof(CT_TextBodyProperties_DML),
                typeof(CT_Scene3D),
                typeof(CT_Backdrop),
                typeof(CT_Shape3D),
                typeof(CT_TextListStyle_DML),
                typeof(CT_TextParagraphProperties_DML),
                typeof(CT_Blip_DML),
                typeof(CT_TextCharacterProperties_DML),
                typeof(CT_LineProperties_DML),
                typeof(CT_Hyperlink),
                typeof(CT_ShapeProperties_DML),
                typeof(CT_ColorMapping),
       };




            var me = partManager as ObjectModelChartExPartManager;





            var newItem = new CT_OfficeArtExtensionList();

            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( me, explicitParentTypes, false );
            if ( null != parent )
                parent.SetProperty( ElementPropertyIds.CT_OfficeArtList_Simple_extLst, newItem );
            Push( me, newItem );
        }
        /// <summary>
        /// The guide list can belong to a preset text shape or to custom or preset geometry; it is
        /// pushed so LoadGd can append guides to it.
        /// </summary>
        public static void LoadAvLst( XmlPartManagerBase partManager )
        {
            System.Type[] explicitParentTypes = new System.Type[]
            {
                typeof(CT_PresetTextShape),
                typeof(CT_CustomGeometry2D),
                typeof(CT_PresetGeometry2D),
            };




            var me = partManager as ObjectModelChartExPartManager;





            var newItem = new CT_GeomGuideList();

            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( me, explicitParentTypes, false );
            if ( null != parent )
                parent.SetProperty( ElementPropertyIds.CT_PresetGeometry2D_avLst, newItem );
            Push( me, newItem );
        }



        /// <summary>
        /// Every gd element adds one CT_GeomGuide to Gd, keeping document order, and pushes it as
        /// the current object.
        /// </summary>
        public static void LoadGd( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_GeomGuideList>( me, true );
            if ( null == parent ) return;

            var newItem = new CT_GeomGuide();
            parent.Gd.Add( newItem );

            
            Push( me, newItem );
        }

        /// <summary>
        /// CT_Camera.Read parses the attributes; the camera is pushed because LoadRot accepts
        /// CT_Camera as a parent.
        /// </summary>
        public static void LoadCamera( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_Scene3D>( me, true );
            if ( null == parent ) return;


            var newItem = CT_Camera.Read( me );
            parent.Camera = newItem;
            Push( me, newItem );
        }
        /// <summary>
        /// Reads rig type and direction, then pushes the light rig, which LoadRot also accepts as a
        /// parent.
        /// </summary>
        public static void LoadLightRig( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_Scene3D>( me, true );
            if ( null == parent ) return;


            // Read Attributes ----------------
            ST_LightRigType rig; ST_LightRigDirection dir; CT_LightRig.Read( me, out rig, out dir );
            // --------------------------------

            var newItem = new CT_LightRig() { Rig = rig, Dir = dir };
            parent.LightRig = newItem;
            Push( me, newItem );
        }
        /// <summary>
        /// The backdrop is pushed empty; LoadAnchor, LoadNorm and LoadUp later fill its anchor
        /// point and its two vectors.
        /// </summary>
        public static void LoadBackdrop( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_Scene3D>( me, true );
            if ( null == parent ) return;

            var newItem = new CT_Backdrop();
            parent.Backdrop = newItem;
            Push( me, newItem );
        }
        /// <summary>
        /// The rotation is built from lat, lon and rev before its parent is looked up, then
        /// attached to a camera or light rig under the CT_Camera_rot id in both cases; it is a leaf
        /// and is not pushed.
        /// </summary>
        public static void LoadRot( XmlPartManagerBase partManager )
        {
            System.Type[] explicitParentTypes = new System.Type[]
            {
                typeof(CT_Camera),
                typeof(CT_LightRig),
       };




            var me = partManager as ObjectModelChartExPartManager;





            // Read Attributes ----------------
            int lat; int lon; int rev; CT_SphereCoords.Read( me, out lat, out lon, out rev );
            // --------------------------------

            var newItem = new CT_SphereCoords() { Lat = lat, Lon = lon, Rev = rev };

            // If neither a camera nor a light rig is found, the rotation object is simply dropped.
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( me, explicitParentTypes, false );
            if ( null != parent )
                parent.SetProperty( ElementPropertyIds.CT_Camera_rot, newItem );
        }
        /// <summary>
        /// Reads x, y and z as longs into a CT_Point3D stored as the backdrop's Anchor; nothing is
        /// pushed.
        /// </summary>
        public static void LoadAnchor( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_Backdrop>( me, true );
            if ( null == parent ) return;

            // Read Attributes ----------------
            long x; long y; long z; CT_Point3D.Read( me, out x, out y, out z );
            // --------------------------------
            
            var newItem = new CT_Point3D() { X = x, Y = y, Z = z };
            parent.Anchor = newItem;
        }
        /// <summary>
        /// LoadNorm and LoadUp parse the same vector type with CT_Vector3D.Read and differ only in
        /// whether Norm or Up receives it.
        /// </summary>
        public static void LoadNorm( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_Backdrop>( me, true );
            if ( null == parent ) return;

            var newItem = CT_Vector3D.Read( me );
            parent.Norm = newItem;
        }
        public static void LoadUp( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_Backdrop>( me, true );
            if ( null == parent ) return;

            var newItem = CT_Vector3D.Read( me );
            parent.Up = newItem;
        }
        /// <summary>
        /// Top and bottom bevels share CT_Bevel.Read and differ only in the target property; the
        /// bevel is a leaf and is not pushed.
        /// </summary>
        public static void LoadBevelT( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_Shape3D>( me, true );
            if ( null == parent ) return;

            var newItem = CT_Bevel.Read( me );
            parent.BevelT = newItem;
        }
        public static void LoadBevelB( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_Shape3D>( me, true );
            if ( null == parent ) return;

            var newItem = CT_Bevel.Read( me );
            parent.BevelB = newItem;
        }
        /// <summary>
        /// Extrusion and contour colours start as empty CT_Color_DML objects and are pushed;
        /// LoadScrgbClr lists CT_Color_DML as a parent, so a nested scRGB colour fills them.
        /// </summary>
        public static void LoadExtrusionClr( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_Shape3D>( me, true );
            if ( null == parent ) return;

            var newItem = new CT_Color_DML();
            parent.ExtrusionClr = newItem;
            Push( me, newItem );
        }
        public static void LoadContourClr( XmlPartManagerBase partManager )
        {
            var me = partManager as ObjectModelChartExPartManager;

            var parent = Get<CT_Shape3D>( me, true );
            if ( null == parent ) return;

            var newItem = new CT_Color_DML();
            parent.ContourClr = newItem;
            Push( me, newItem );
        }
        /// <summary>
        /// A scRGB colour may sit under a plain colour, a solid fill, a gradient stop or several
        /// effect types, so the parent comes from the explicit list and the colour is attached with
        /// the CT_ScRgbColor_scrgbClr id.
        /// </summary>
        public static void LoadScrgbClr( XmlPartManagerBase partManager )
        {
            System.Type[] explicitParentTypes = new System.Type[]
            {
                typeof(CT_Color_DML),
                typeof(CT_AlphaInverseEffect),
                typeof(CT_SolidColorFillProperties),
                typeof(CT_GradientStop),
                typeof(CT_GlowEffect),
                typeof(CT_InnerShadowEffect),
                typeof(CT_OuterShadowEffect),
                typeof(CT_PresetShadowEffect),
                typeof(CT_ColorReplaceEffect),
                typeof(CT_DuotoneEffect),
       };




            var me = partManager as ObjectModelChartExPartManager;





            var newItem = CT_ScRgbColor.Read( me );

            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( me, explicitParentTypes, false );
            if ( null != parent )
                parent.SetProperty( ElementPropertyIds.CT_ScRgbColor_scrgbClr, newItem );
            // The colour is pushed even when no parent was found, so any nested element handled
            // next still has it as the current object.
            Push( me, newItem );
        }
    }
}
