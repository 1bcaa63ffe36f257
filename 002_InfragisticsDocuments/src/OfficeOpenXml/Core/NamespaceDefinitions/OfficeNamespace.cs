namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
    /// <summary>
    /// This namespace is defined on line 577 of the Office Open XML documentation
    /// </summary>
    /// <remarks>
    /// <para>Partition I (Primer)</para><br />
    /// <para>§5.2.2&#160; 'o' (Office Open XML Drawing)</para><br /> 
    /// </remarks>
    internal sealed class OfficeNamespace : XmlNamespaceDefinitionBase
    {
        #region Namespace URI

        #region Macros

        /// <summary>
        /// Every public element name below is this namespace address, a slash and the local name.
        /// For example, idmap becomes "urn:schemas-microsoft-com:office:office/idmap". The write
        /// methods pass these combined names to WriteStartElement together with the "o" prefix, so
        /// the address part must stay identical to the one GetNamespaceUri returns.
        /// </summary>
        private const string Namespace = "urn:schemas-microsoft-com:office:office";
        /// <summary>
        /// This value is defined on line 587.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.9&#160; idmap</para><br /> 
        /// </remarks>
        public const string idmap = Namespace + "/idmap";
        /// <summary>
        /// This value is defined on line 589.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.12&#160; lock</para><br /> 
        /// </remarks>
        public const string _lock = Namespace + "/lock";
        /// <summary>
        /// This value is defined on line 584.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.44&#160; shapelayout</para><br /> 
        /// </remarks>
        public const string shapelayout = Namespace + "/shapelayout";

        /// <summary>
        /// Attribute names of the lock and idmap elements are plain local names with no namespace
        /// part. The read methods compare them against the strict qualified name of each attribute,
        /// and the write methods emit them unqualified. Only ext is qualified, using the Vml
        /// namespace.
        /// </summary>
        private const string adjusthandles_Attribute = "adjusthandles";
        private const string aspectratio_Attribute = "aspectratio";
        private const string cropping_Attribute = "cropping";
        private const string data_Attribute = "data";
        private const string grouping_Attribute = "grouping";
        private const string position_Attribute = "position";
        private const string rotation_Attribute = "rotation";
        private const string selection_Attribute = "selection";
        private const string shapetype_Attribute = "shapetype";
        private const string text_Attribute = "text";
        private const string ungrouping_Attribute = "ungrouping";
        private const string verticies_Attribute = "verticies";

        /// <summary>
        /// This value is defined on line 581.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.1&#160; allowincell</para><br /> 
        /// </remarks>
        public const string allowincell = Namespace + "/allowincell";
        /// <summary>
        /// This value is defined on line 582.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.2&#160; althref</para><br /> 
        /// </remarks>
        public const string althref = Namespace + "/althref";
        /// <summary>
        /// This value is defined on line 583.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.3&#160; allowoverlap</para><br /> 
        /// </remarks>
        public const string allowoverlap = Namespace + "/allowoverlap";
        /// <summary>
        /// This value is defined on line 584.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.4&#160; bwmode</para><br /> 
        /// </remarks>
        public const string bwmode = Namespace + "/bwmode";
        /// <summary>
        /// This value is defined on line 585.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.5&#160; bwnormal</para><br /> 
        /// </remarks>
        public const string bwnormal = Namespace + "/bwnormal";
        /// <summary>
        /// This value is defined on line 586.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.6&#160; bwpure</para><br /> 
        /// </remarks>
        public const string bwpure = Namespace + "/bwpure";
        /// <summary>
        /// This value is defined on line 587.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.7&#160; borderbottomcolor</para><br /> 
        /// </remarks>
        public const string borderbottomcolor = Namespace + "/borderbottomcolor";
        /// <summary>
        /// This value is defined on line 588.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.8&#160; borderleftcolor</para><br /> 
        /// </remarks>
        public const string borderleftcolor = Namespace + "/borderleftcolor";
        /// <summary>
        /// This value is defined on line 589.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.10&#160; borderrightcolor</para><br /> 
        /// </remarks>
        public const string borderrightcolor = Namespace + "/borderrightcolor";
        /// <summary>
        /// This value is defined on line 590.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.11&#160; bordertopcolor</para><br /> 
        /// </remarks>
        public const string bordertopcolor = Namespace + "/bordertopcolor";
        /// <summary>
        /// This value is defined on line 591.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.13&#160; bullet</para><br /> 
        /// </remarks>
        public const string bullet = Namespace + "/bullet";
        /// <summary>
        /// This value is defined on line 592.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.14&#160; button</para><br /> 
        /// </remarks>
        public const string button = Namespace + "/button";
        /// <summary>
        /// This value is defined on line 593.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.15&#160; clip</para><br /> 
        /// </remarks>
        public const string clip = Namespace + "/clip";
        /// <summary>
        /// This value is defined on line 594.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.16&#160; cliptowrap</para><br /> 
        /// </remarks>
        public const string cliptowrap = Namespace + "/cliptowrap";
        /// <summary>
        /// This value is defined on line 595.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.17&#160; connectangles</para><br /> 
        /// </remarks>
        public const string connectangles = Namespace + "/connectangles";
        /// <summary>
        /// This value is defined on line 596.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.18&#160; connectlocs</para><br /> 
        /// </remarks>
        public const string connectlocs = Namespace + "/connectlocs";
        /// <summary>
        /// This value is defined on line 597.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.19&#160; connectortype</para><br /> 
        /// </remarks>
        public const string connectortype = Namespace + "/connectortype";
        /// <summary>
        /// This value is defined on line 598.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.20&#160; connecttype</para><br /> 
        /// </remarks>
        public const string connecttype = Namespace + "/connecttype";
        /// <summary>
        /// This value is defined on line 599.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.21&#160; detectmouseclick</para><br /> 
        /// </remarks>
        public const string detectmouseclick = Namespace + "/detectmouseclick";
        /// <summary>
        /// This value is defined on line 600.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.22&#160; dgmlayout</para><br /> 
        /// </remarks>
        public const string dgmlayout = Namespace + "/dgmlayout";
        /// <summary>
        /// This value is defined on line 601.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.23&#160; dgmlayoutmru</para><br /> 
        /// </remarks>
        public const string dgmlayoutmru = Namespace + "/dgmlayoutmru";
        /// <summary>
        /// This value is defined on line 602.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.24&#160; dgmnodekind</para><br /> 
        /// </remarks>
        public const string dgmnodekind = Namespace + "/dgmnodekind";
        /// <summary>
        /// This value is defined on line 603.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.25&#160; doubleclicknotify</para><br /> 
        /// </remarks>
        public const string doubleclicknotify = Namespace + "/doubleclicknotify";
        /// <summary>
        /// This value is defined on line 604.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.26&#160; extrusionok</para><br /> 
        /// </remarks>
        public const string extrusionok = Namespace + "/extrusionok";
        /// <summary>
        /// This value is defined on line 605.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.27&#160; forcedash</para><br /> 
        /// </remarks>
        public const string forcedash = Namespace + "/forcedash";
        /// <summary>
        /// This value is defined on line 606.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.28&#160; gfxdata</para><br /> 
        /// </remarks>
        public const string gfxdata = Namespace + "/gfxdata";
        /// <summary>
        /// This value is defined on line 607.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.29&#160; hr</para><br /> 
        /// </remarks>
        public const string hr = Namespace + "/hr";
        /// <summary>
        /// This value is defined on line 608.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.30&#160; hralign</para><br /> 
        /// </remarks>
        public const string hralign = Namespace + "/hralign";
        /// <summary>
        /// This value is defined on line 609.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.31&#160; href</para><br /> 
        /// </remarks>
        public const string href = Namespace + "/href";
        /// <summary>
        /// This value is defined on line 610.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.32&#160; hrnoshade</para><br /> 
        /// </remarks>
        public const string hrnoshade = Namespace + "/hrnoshade";
        /// <summary>
        /// This value is defined on line 611.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.33&#160; hrpct</para><br /> 
        /// </remarks>
        public const string hrpct = Namespace + "/hrpct";
        /// <summary>
        /// This value is defined on line 612.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.34&#160; hrstd</para><br /> 
        /// </remarks>
        public const string hrstd = Namespace + "/hrstd";
        /// <summary>
        /// This value is defined on line 613.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.35&#160; insetmode</para><br /> 
        /// </remarks>
        public const string insetmode = Namespace + "/insetmode";
        /// <summary>
        /// This value is defined on line 614.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.36&#160; movie</para><br /> 
        /// </remarks>
        public const string movie = Namespace + "/movie";
        /// <summary>
        /// This value is defined on line 615.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.37&#160; ole</para><br /> 
        /// </remarks>
        public const string ole = Namespace + "/ole";
        /// <summary>
        /// This value is defined on line 616.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.38&#160; oleicon</para><br /> 
        /// </remarks>
        public const string oleicon = Namespace + "/oleicon";
        /// <summary>
        /// This value is defined on line 617.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.39&#160; oleid</para><br /> 
        /// </remarks>
        public const string oleid = Namespace + "/oleid";
        /// <summary>
        /// This value is defined on line 618.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.40&#160; oned</para><br /> 
        /// </remarks>
        public const string oned = Namespace + "/oned";
        /// <summary>
        /// This value is defined on line 619.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.41&#160; opacity2</para><br /> 
        /// </remarks>
        public const string opacity2 = Namespace + "/opacity2";
        /// <summary>
        /// This value is defined on line 620.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.42&#160; preferrelative</para><br /> 
        /// </remarks>
        public const string preferrelative = Namespace + "/preferrelative";
        /// <summary>
        /// This value is defined on line 621.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.43&#160; regroupid</para><br /> 
        /// </remarks>
        public const string regroupid = Namespace + "/regroupid";
        /// <summary>
        /// This value is defined on line 622.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.45&#160; relid</para><br /> 
        /// </remarks>
        public const string relid = Namespace + "/relid";
        /// <summary>
        /// This value is defined on line 623.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.46&#160; singleclick</para><br /> 
        /// </remarks>
        public const string singleclick = Namespace + "/singleclick";
        /// <summary>
        /// This value is defined on line 624.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.47&#160; spid</para><br /> 
        /// </remarks>
        public const string spid = Namespace + "/spid";
        /// <summary>
        /// This value is defined on line 625.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.48&#160; spt</para><br /> 
        /// </remarks>
        public const string spt = Namespace + "/spt";
        /// <summary>
        /// This value is defined on line 626.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.49&#160; title</para><br /> 
        /// </remarks>
        public const string title = Namespace + "/title";
        /// <summary>
        /// This value is defined on line 627.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.50&#160; userdrawn</para><br /> 
        /// </remarks>
        public const string userdrawn = Namespace + "/userdrawn";
        /// <summary>
        /// This value is defined on line 628.
        /// </summary>
        /// <remarks>
        /// <para>Partition I (Primer)</para><br />
        /// <para>§5.2.2.51&#160; userhidden</para><br /> 
        /// </remarks>
        public const string userhidden = Namespace + "/userhidden";
        #endregion
        #endregion
        #region Constructors

        /// <summary>
        /// The constructor is private, so the static Instance field is the only object of this
        /// class. Callers reach the prefix and address through that one instance.
        /// </summary>
        private OfficeNamespace() : base() { }

        #endregion
        #region Methods

        #region Public
        /// <summary>
        /// Gets the namespace from a strict or transitional version of the definition of this namespace
        /// </summary>
        /// <param name="conformance">The conformance level of the document</param>
        /// <returns>The namespace</returns>
        public override string GetNamespaceUri(ST_ConformanceClass conformance) { return Namespace; }

        #endregion
        #endregion
        #region Properties

        #region Namespace Prefix

        /// <summary>
        /// This prefix is paired with every element written in this class, so that the output uses
        /// the "o" prefix on the shape ID mapping, lock and layout elements.
        /// </summary>
        public override string NamespacePrefix { get { return _NamespacePrefix; } }

        #region Macros

        private const string _NamespacePrefix = "o";

        #endregion
        #endregion

        /// <summary>
        /// This element was defined on line 1300 with  the page break preview view setting and it is referenced on line 588.
        /// </summary>
        /// <remarks>
        /// <para>Partition 4 (Markup Language Reference)</para><br />
        /// <para>§11.1.2.11&#160; idmap (ID Mapping)</para><br /> 
        /// </remarks>
        public static void ReadIdmapElement(PartManagers.XmlPartManagerBase partManager, out ST_Ext? extValue, out string dataValue)
        {
            // Both outputs start as null, so an attribute that is absent from the element stays
            // null. This lets the caller tell "not present" apart from any parsed value.
            extValue = null;
            dataValue = null;

            // Only the attributes of the current element are visited. Any attribute whose strict
            // qualified name matches none of the cases is skipped without error. If a name were
            // seen twice, the later one would overwrite the earlier value.
            foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
                switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    // ext is matched under the Vml namespace, not this one. The parse is given
                    // ST_Ext.view as its second argument.
                    case VmlNamespace.ext: extValue = ParseAttributeEnumValue<ST_Ext>(attribute.Value, ST_Ext.view); break;
                    case data_Attribute: dataValue = attribute.Value; break;
                }
        }

        /// <summary>
        /// This element was defined on line 1300 with  the page break preview view setting and it is referenced on line 588.
        /// </summary>
        /// <remarks>
        /// <para>Partition 4 (Markup Language Reference)</para><br />
        /// <para>§11.1.2.11&#160; idmap (ID Mapping)</para><br /> 
        /// </remarks>
        public static void WriteIdmapElement(PartManagers.XmlPartManagerBase partManager, ST_Ext? extValue = null, string dataValue = null)
        {
            // The start tag is written first, because every attribute call that follows attaches
            // to this open element.
            partManager.XmlWriteManager.WriteStartElement(idmap, _NamespacePrefix);

            // ext is written only when a value was supplied. A null extValue leaves the attribute
            // out of the output entirely.
            var tempValue = extValue != null ? GetEnumAttributeString<ST_Ext>(extValue.Value) : null;
            if (tempValue != null) partManager.XmlWriteManager.WriteAttribute(VmlNamespace.ext, tempValue);
            tempValue = dataValue;
            partManager.XmlWriteManager.WriteAttribute(data_Attribute, tempValue);
        }

        /// <summary>
        /// This element was defined on line 1315 with  the page break preview view setting and it is referenced on line 590.
        /// </summary>
        /// <remarks>
        /// <para>Partition 4 (Markup Language Reference)</para><br />
        /// <para>§11.1.2.14&#160; lock (Lock)</para><br /> 
        /// </remarks>
        public static void ReadLockElement(PartManagers.XmlPartManagerBase partManager, out ST_Ext? extValue, out bool? positionValue, out bool? selectionValue, out bool? groupingValue, out bool? ungroupingValue, out bool? rotationValue, out bool? croppingValue, out bool? verticiesValue, out bool? adjusthandlesValue, out bool? textValue, out bool? aspectratioValue, out bool? shapetypeValue)
        {
            // Every output is cleared before the attributes are read, so that each lock setting
            // missing from the element reads back as null rather than false.
            extValue = null;
            positionValue = null;
            selectionValue = null;
            groupingValue = null;
            ungroupingValue = null;
            rotationValue = null;
            croppingValue = null;
            verticiesValue = null;
            adjusthandlesValue = null;
            textValue = null;
            aspectratioValue = null;
            shapetypeValue = null;

            // The same loop shape is used as in the idmap reader. Unrecognised attributes are
            // ignored, and each recognised one sets just its own output.
            foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
                switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case VmlNamespace.ext: extValue = ParseAttributeEnumValue<ST_Ext>(attribute.Value, ST_Ext.view); break;
                    // Each boolean lock setting goes through ST_TrueFalse.Parse, so the accepted
                    // spellings of true and false are those of that type, not of bool.Parse.
                    case position_Attribute: positionValue = ST_TrueFalse.Parse(attribute.Value); break;
                    case selection_Attribute: selectionValue = ST_TrueFalse.Parse(attribute.Value); break;
                    case grouping_Attribute: groupingValue = ST_TrueFalse.Parse(attribute.Value); break;
                    case ungrouping_Attribute: ungroupingValue = ST_TrueFalse.Parse(attribute.Value); break;
                    case rotation_Attribute: rotationValue = ST_TrueFalse.Parse(attribute.Value); break;
                    case cropping_Attribute: croppingValue = ST_TrueFalse.Parse(attribute.Value); break;
                    case verticies_Attribute: verticiesValue = ST_TrueFalse.Parse(attribute.Value); break;
                    case adjusthandles_Attribute: adjusthandlesValue = ST_TrueFalse.Parse(attribute.Value); break;
                    case text_Attribute: textValue = ST_TrueFalse.Parse(attribute.Value); break;
                    case aspectratio_Attribute: aspectratioValue = ST_TrueFalse.Parse(attribute.Value); break;
                    case shapetype_Attribute: shapetypeValue = ST_TrueFalse.Parse(attribute.Value); break;
                }
        }

        /// <summary>
        /// This element was defined on line 1315 with  the page break preview view setting and it is referenced on line 590.
        /// </summary>
        /// <remarks>
        /// <para>Partition 4 (Markup Language Reference)</para><br />
        /// <para>§11.1.2.14&#160; lock (Lock)</para><br /> 
        /// </remarks>
        public static void WriteLockElement(PartManagers.XmlPartManagerBase partManager, ST_Ext? extValue = null, bool? positionValue = null, bool? selectionValue = null, bool? groupingValue = null, bool? ungroupingValue = null, bool? rotationValue = null, bool? croppingValue = null, bool? verticiesValue = null, bool? adjusthandlesValue = null, bool? textValue = null, bool? aspectratioValue = null, bool? shapetypeValue = null)
        {
            // The start tag must come before the attribute writes below, which attach to the
            // element opened here.
            partManager.XmlWriteManager.WriteStartElement(_lock, _NamespacePrefix);

            // Attributes are written in the order of the parameters. A null parameter skips its
            // attribute, so a call with no arguments writes a bare lock element.
            var tempValue = extValue != null ? GetEnumAttributeString<ST_Ext>(extValue.Value) : null;
            if (tempValue != null) partManager.XmlWriteManager.WriteAttribute(VmlNamespace.ext, tempValue);
            // ST_TrueFalse.ToString gives the text form written to the file. It mirrors the
            // ST_TrueFalse.Parse used by ReadLockElement, so a value that is written and then read
            // back keeps its setting.
            tempValue = positionValue != null ? ST_TrueFalse.ToString(positionValue.Value) : null;
            if (tempValue != null) partManager.XmlWriteManager.WriteAttribute(position_Attribute, tempValue);
            tempValue = selectionValue != null ? ST_TrueFalse.ToString(selectionValue.Value) : null;
            if (tempValue != null) partManager.XmlWriteManager.WriteAttribute(selection_Attribute, tempValue);
            tempValue = groupingValue != null ? ST_TrueFalse.ToString(groupingValue.Value) : null;
            if (tempValue != null) partManager.XmlWriteManager.WriteAttribute(grouping_Attribute, tempValue);
            tempValue = ungroupingValue != null ? ST_TrueFalse.ToString(ungroupingValue.Value) : null;
            if (tempValue != null) partManager.XmlWriteManager.WriteAttribute(ungrouping_Attribute, tempValue);
            tempValue = rotationValue != null ? ST_TrueFalse.ToString(rotationValue.Value) : null;
            if (tempValue != null) partManager.XmlWriteManager.WriteAttribute(rotation_Attribute, tempValue);
            tempValue = croppingValue != null ? ST_TrueFalse.ToString(croppingValue.Value) : null;
            if (tempValue != null) partManager.XmlWriteManager.WriteAttribute(cropping_Attribute, tempValue);
            tempValue = verticiesValue != null ? ST_TrueFalse.ToString(verticiesValue.Value) : null;
            if (tempValue != null) partManager.XmlWriteManager.WriteAttribute(verticies_Attribute, tempValue);
            tempValue = adjusthandlesValue != null ? ST_TrueFalse.ToString(adjusthandlesValue.Value) : null;
            if (tempValue != null) partManager.XmlWriteManager.WriteAttribute(adjusthandles_Attribute, tempValue);
            tempValue = textValue != null ? ST_TrueFalse.ToString(textValue.Value) : null;
            if (tempValue != null) partManager.XmlWriteManager.WriteAttribute(text_Attribute, tempValue);
            tempValue = aspectratioValue != null ? ST_TrueFalse.ToString(aspectratioValue.Value) : null;
            if (tempValue != null) partManager.XmlWriteManager.WriteAttribute(aspectratio_Attribute, tempValue);
            tempValue = shapetypeValue != null ? ST_TrueFalse.ToString(shapetypeValue.Value) : null;
            if (tempValue != null) partManager.XmlWriteManager.WriteAttribute(shapetype_Attribute, tempValue);
        }

        /// <summary>
        /// This element was defined on line 1354 with  the page break preview view setting and it is referenced on line 585.
        /// </summary>
        /// <remarks>
        /// <para>Partition 4 (Markup Language Reference)</para><br />
        /// <para>§11.4.3.313&#160; shapelayout (Shape Layout)</para><br /> 
        /// </remarks>
        public static void ReadShapelayoutElement(PartManagers.XmlPartManagerBase partManager, out ST_Ext? extValue)
        {
            // Only the ext attribute is looked up here, so any other attribute on the shape layout
            // element is not read.
            var extValueTemp = partManager.GetOnlyAttributeValue(VmlNamespace.ext);
            // A missing ext attribute yields null, matching the null defaults that the other
            // readers use for absent attributes.
            if (extValueTemp == null)
                extValue = null;
            else
                extValue = ParseAttributeEnumValue<ST_Ext>(extValueTemp, ST_Ext.view);
        }

        /// <summary>
        /// This element was defined on line 1354 with  the page break preview view setting and it is referenced on line 585.
        /// </summary>
        /// <remarks>
        /// <para>Partition 4 (Markup Language Reference)</para><br />
        /// <para>§11.4.3.313&#160; shapelayout (Shape Layout)</para><br /> 
        /// </remarks>
        public static void WriteShapelayoutElement(PartManagers.XmlPartManagerBase partManager, ST_Ext? extValue = null)
        {
            // The shape layout element is opened with the "o" prefix before its single optional
            // attribute is added.
            partManager.XmlWriteManager.WriteStartElement(shapelayout, _NamespacePrefix);

            // As in the other writers, ext is emitted only when a value is given.
            var tempValue = extValue != null ? GetEnumAttributeString<ST_Ext>(extValue.Value) : null;
            if (tempValue != null) partManager.XmlWriteManager.WriteAttribute(VmlNamespace.ext, tempValue);
        }
        #endregion
        /// <summary>
        /// The single instance is created when the type is initialised. Because the constructor is
        /// private, this field is the one way to obtain an OfficeNamespace.
        /// </summary>
        public static readonly OfficeNamespace Instance = new OfficeNamespace();
    }
}
