namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// Singleton describing the VML namespace. Each element has a Read method and a Write method.
	/// Read methods return attribute values through out parameters. Write methods take the same
	/// values as optional parameters, in the same order.
	/// </summary>
	internal sealed class VmlNamespace : XmlNamespaceDefinitionBase
	{
		/// <summary>
		/// Every value from GetNamespaceUri comes from here, whatever the conformance class. A
		/// change here changes the URI for strict and transitional documents alike.
		/// </summary>
		private const string Namespace = "urn:schemas-microsoft-com:vml";
		/// <summary>
		/// Prefix used when each Write method opens its element. It is also compared as an
		/// attribute name in ReadPathElement and written as one in WritePathElement. Changing it
		/// would change which 'path' attribute those methods handle.
		/// </summary>
		private const string _NamespacePrefix = "v";
		
		
		/// <summary>
		/// The only instance, because the constructor is private. Callers share this object.
		/// </summary>
		public static readonly VmlNamespace Instance = new VmlNamespace();

		#region Namespace URI Constants

		/// <summary>
		/// Element names are the namespace followed by '/' and the local name. WriteStartElement
		/// receives these full strings together with the 'v' prefix.
		/// </summary>
		public const string arc = "urn:schemas-microsoft-com:vml/arc";
		public const string background = "urn:schemas-microsoft-com:vml/background";
		public const string fill = "urn:schemas-microsoft-com:vml/fill";
		public const string imagedata = "urn:schemas-microsoft-com:vml/imagedata";
		public const string path = "urn:schemas-microsoft-com:vml/path";
		public const string shadow = "urn:schemas-microsoft-com:vml/shadow";
		public const string shape = "urn:schemas-microsoft-com:vml/shape";
		public const string shapetype = "urn:schemas-microsoft-com:vml/shapetype";
		public const string stroke = "urn:schemas-microsoft-com:vml/stroke";
		public const string textbox = "urn:schemas-microsoft-com:vml/textbox";
		#endregion //Namespace URI Constants

		#region Private strings for QName Constants

		/// <summary>
		/// Attribute names without a namespace. They are compared as bare local names against the
		/// result of GetStrictQualifiedName. Attributes from other namespaces appear in the
		/// switches as full "namespace/local" string literals.
		/// </summary>
		private const string adj_Attribute = "adj";
		private const string alignshape_Attribute = "alignshape";
		private const string angle_Attribute = "angle";
		private const string arrowok_Attribute = "arrowok";
		private const string aspect_Attribute = "aspect";
		private const string alt_Attribute = "alt";
		private const string bilevel_Attribute = "bilevel";
		private const string blacklevel_Attribute = "blacklevel";
		private const string borderbottomcolor_Attribute = "borderbottomcolor";
		private const string borderleftcolor_Attribute = "borderleftcolor";
		private const string borderrightcolor_Attribute = "borderrightcolor";
		private const string bordertopcolor_Attribute = "bordertopcolor";
		private const string bwmode_Attribute = "bwmode";
		private const string bwnormal_Attribute = "bwnormal";
		private const string bwpure_Attribute = "bwpure";
		private const string chromakey_Attribute = "chromakey";
		private const string class_Attribute = "class";
		private const string color_Attribute = "color";
		private const string color2_Attribute = "color2";
		private const string colors_Attribute = "colors";
		private const string coordorigin_Attribute = "coordorigin";
		private const string coordsize_Attribute = "coordsize";
		private const string cropbottom_Attribute = "cropbottom";
		private const string cropleft_Attribute = "cropleft";
		private const string cropright_Attribute = "cropright";
		private const string croptop_Attribute = "croptop";
		private const string dashstyle_Attribute = "dashstyle";
		private const string embosscolor_Attribute = "embosscolor";
		private const string endAngle_Attribute = "endAngle";
		private const string endarrow_Attribute = "endarrow";
		private const string endarrowlength_Attribute = "endarrowlength";
		private const string endarrowwidth_Attribute = "endarrowwidth";
		private const string endcap_Attribute = "endcap";
		private const string equationxml_Attribute = "equationxml";
		private const string fillcolor_Attribute = "fillcolor";
		private const string filled_Attribute = "filled";
		private const string fillok_Attribute = "fillok";
		private const string filltype_Attribute = "filltype";
		private const string focus_Attribute = "focus";
		private const string focusposition_Attribute = "focusposition";
		private const string focussize_Attribute = "focussize";
		private const string gain_Attribute = "gain";
		private const string gamma_Attribute = "gamma";
		private const string gfxdata_Attribute = "gfxdata";
		private const string gradientshapeok_Attribute = "gradientshapeok";
		private const string grayscale_Attribute = "grayscale";
		private const string href_Attribute = "href";
		private const string id_Attribute = "id";
		private const string imagealignshape_Attribute = "imagealignshape";
		private const string imageaspect_Attribute = "imageaspect";
		private const string imagesize_Attribute = "imagesize";
		private const string inset_Attribute = "inset";
		private const string insetpen_Attribute = "insetpen";
		private const string insetpenok_Attribute = "insetpenok";
		private const string joinstyle_Attribute = "joinstyle";
		private const string limo_Attribute = "limo";
		private const string linestyle_Attribute = "linestyle";
		private const string master_Attribute = "master";
		private const string matrix_Attribute = "matrix";
		private const string method_Attribute = "method";
		private const string miterlimit_Attribute = "miterlimit";
		private const string obscured_Attribute = "obscured";
		private const string offset_Attribute = "offset";
		private const string offset2_Attribute = "offset2";
		private const string on_Attribute = "on";
		private const string opacity_Attribute = "opacity";
		private const string origin_Attribute = "origin";
		private const string path_Attribute = "path";
		private const string position_Attribute = "position";
		private const string print_Attribute = "print";
		private const string recolor_Attribute = "recolor";
		private const string recolortarget_Attribute = "recolortarget";
		private const string rotate_Attribute = "rotate";
		private const string shadowok_Attribute = "shadowok";
		private const string size_Attribute = "size";
		private const string src_Attribute = "src";
		private const string startAngle_Attribute = "startAngle";
		private const string startarrow_Attribute = "startarrow";
		private const string startarrowlength_Attribute = "startarrowlength";
		private const string startarrowwidth_Attribute = "startarrowwidth";
		private const string strokecolor_Attribute = "strokecolor";
		private const string stroked_Attribute = "stroked";
		private const string strokeok_Attribute = "strokeok";
		private const string strokeweight_Attribute = "strokeweight";
		private const string style_Attribute = "style";
		private const string target_Attribute = "target";
		private const string targetscreensize_Attribute = "targetscreensize";
		private const string textboxrect_Attribute = "textboxrect";
		private const string textpathok_Attribute = "textpathok";
		private const string title_Attribute = "title";
		private const string type_Attribute = "type";
		private const string weight_Attribute = "weight";
		private const string wrapcoords_Attribute = "wrapcoords";
		/// <summary>
		/// Its value equals _NamespacePrefix. The path methods compare against the prefix constant
		/// instead of this one, so keep the two values equal.
		/// </summary>
		private const string v_Attribute = "v";
		/// <summary>
		/// Public, unlike the attribute names around it, and declared among them although it holds
		/// a namespace URI.
		/// </summary>
		public const string ext = "urn:schemas-microsoft-com:vml/ext";

		#endregion //Private strings for QName Constants

		#region Constructors

		/// <summary>
		/// Private so that Instance stays the only object of this type.
		/// </summary>
		private VmlNamespace() {} // singleton

		#endregion //Constructors

		#region Public Members

		#region GetNamespaceUri
		/// <summary>
		/// Returns the namespace URI for the <see cref="ST_ConformanceClass"/> <paramref name="conformance"/> passed in
		/// </summary>
		/// <param name="conformance">This namespace does not vary based on conformance, so it is ignored</param>
		/// <returns>The document-independend namespace URI for the member of the <see cref="ST_ConformanceClass"/> enum passed in</returns>
		public override string GetNamespaceUri( ST_ConformanceClass conformance )
		{
			// The conformance argument is ignored. Strict and transitional documents share this
			// URI.
			return Namespace;
		}
		#endregion // GetNamespaceUri

		#region NamespacePrefix
		/// <summary>
		/// Provides a way to access the default namespace prefix used if no prefix was already bound
		/// </summary>
		public override string NamespacePrefix
		{
			get
			{
				// Only the default prefix. A document that already binds another prefix to this
				// namespace may use that one instead.
				return _NamespacePrefix;
			}
		}
		#endregion //NamespacePrefix

		#region arc

		
		#region ReadArcElement
		/// <summary>
		/// Reads the 'arc' element in the 'urn:schemas-microsoft-com:vml/arc' namespace.  Read-related values will be returned in the out parameters
		/// </summary>
		/// <param name="partManager">The part manager for the part being read</param>
		// Attribute group decomposition out params
		/// <param name="startAngleValue">A normalized value of 'startAngle' in the 'arc' element in the 'urn:schemas-microsoft-com:vml/arc' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="endAngleValue">A normalized value of 'endAngle' in the 'arc' element in the 'urn:schemas-microsoft-com:vml/arc' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		public static void ReadArcElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			out decimal? startAngleValue,
			out decimal? endAngleValue )
		{
			// Both outputs start null, so a missing attribute is returned as null rather than 0.
			startAngleValue = null;
			endAngleValue = null;
			// Attributes are visited in document order. An attribute not named in the switch is
			// skipped without error.
			foreach( global::Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// Namespaced attributes arrive as "namespace/local" and unprefixed ones as the
				// bare local name. The case labels depend on that form.
				string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case startAngle_Attribute:
                        // Parsed with the invariant culture, so "45.5" reads as 45.5 on any
                        // machine and "45,5" does not. Text that is not a number, or is outside
                        // decimal's range, throws FormatException or OverflowException out of this
                        // method.
                        startAngleValue = decimal.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case endAngle_Attribute:
                        // Same rules as startAngle: invariant culture, and an exception on text
                        // that is not a valid decimal.
                        endAngleValue = decimal.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}
		#endregion //ReadArcElement

		#region WriteArcElement
		/// <summary>
		/// Writes the 'arc' element in the 'urn:schemas-microsoft-com:vml/arc' namespace.  The element will have been written to the part/fragment passed it in the 'partManager'
		/// </summary>
		/// <param name="partManager">The part manager for the part being written</param>
		// Attribute group decomposition params
		/// <param name="startAngleValue">A value to write out for the 'startAngle' in the 'arc' element in the 'urn:schemas-microsoft-com:vml/arc' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="endAngleValue">A value to write out for the 'endAngle' in the 'arc' element in the 'urn:schemas-microsoft-com:vml/arc' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		public static void WriteArcElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			decimal? startAngleValue = null,
			decimal? endAngleValue = null )
		{
			// WriteStartElement for 'arc'
			partManager.XmlWriteManager.WriteStartElement(arc, _NamespacePrefix);
			// One buffer is reused for every attribute and holds only the value most recently
			// written.
			string writeValue;
			// A null angle leaves the attribute out. Zero is a value and is written as "0".
			if (startAngleValue.HasValue)
			{
				// The invariant culture writes a decimal point, for example 12.5m becomes "12.5",
				// so ReadArcElement can parse it back.
				writeValue = startAngleValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(startAngle_Attribute, writeValue);
			}
			// This method writes no end element. Closing the element, after any children, is left
			// to the caller.
			if (endAngleValue.HasValue)
			{
				writeValue = endAngleValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(endAngle_Attribute, writeValue);
			}
		}
		#endregion //WriteArcElement
		#endregion //arc

		#region fill

		
		#region ReadFillElement
		/// <summary>
		/// Reads the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace.  Read-related values will be returned in the out parameters
		/// </summary>
		/// <param name="partManager">The part manager for the part being read</param>
		// Attribute group decomposition out params
		/// <param name="idValue">A normalized value of 'urn:schemas-microsoft-com:vml/id' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="typeValue">A normalized value of 'type' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="onValue">A normalized value of 'on' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="colorValue">A normalized value of 'color' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="opacityValue">A normalized value of 'opacity' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="color2Value">A normalized value of 'color2' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="srcValue">A normalized value of 'src' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="hrefValue">A normalized value of 'urn:schemas-microsoft-com:office:office/href' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="althrefValue">A normalized value of 'urn:schemas-microsoft-com:office:office/althref' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="sizeValue">A normalized value of 'size' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="originValue">A normalized value of 'origin' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="positionValue">A normalized value of 'position' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="aspectValue">A normalized value of 'aspect' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="colorsValue">A normalized value of 'colors' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="angleValue">A normalized value of 'angle' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="alignshapeValue">A normalized value of 'alignshape' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="focusValue">A normalized value of 'focus' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="focussizeValue">A normalized value of 'focussize' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="focuspositionValue">A normalized value of 'focusposition' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="methodValue">A normalized value of 'method' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="detectmouseclickValue">A normalized value of 'urn:schemas-microsoft-com:office:office/detectmouseclick' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="titleValue">A normalized value of 'urn:schemas-microsoft-com:office:office/title' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="opacity2Value">A normalized value of 'urn:schemas-microsoft-com:office:office/opacity2' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="recolorValue">A normalized value of 'recolor' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="rotateValue">A normalized value of 'rotate' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="idValue_Relationships">A normalized value of 'http://purl.oclc.org/ooxml/officeDocument/relationships/id' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="relidValue">A normalized value of 'urn:schemas-microsoft-com:office:office/relid' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		public static void ReadFillElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			out string idValue,
			out ST_FillType? typeValue,
			out bool? onValue,
			out string colorValue,
			out string opacityValue,
			out string color2Value,
			out string srcValue,
			out string hrefValue,
			out string althrefValue,
			out string sizeValue,
			out string originValue,
			out string positionValue,
			out ST_ImageAspect? aspectValue,
			out string colorsValue,
			out decimal? angleValue,
			out bool? alignshapeValue,
			out string focusValue,
			out string focussizeValue,
			out string focuspositionValue,
			out ST_FillMethod? methodValue,
			out bool? detectmouseclickValue,
			out string titleValue,
			out string opacity2Value,
			out bool? recolorValue,
			out bool? rotateValue,
			out string idValue_Relationships,
			out string relidValue )
		{
			// Every output is reset first, so each attribute missing from the element comes back
			// null. C# also requires each out parameter to be assigned before the method returns.
			idValue = null;
			typeValue = null;
			onValue = null;
			colorValue = null;
			opacityValue = null;
			color2Value = null;
			srcValue = null;
			hrefValue = null;
			althrefValue = null;
			sizeValue = null;
			originValue = null;
			positionValue = null;
			aspectValue = null;
			colorsValue = null;
			angleValue = null;
			alignshapeValue = null;
			focusValue = null;
			focussizeValue = null;
			focuspositionValue = null;
			methodValue = null;
			detectmouseclickValue = null;
			titleValue = null;
			opacity2Value = null;
			recolorValue = null;
			rotateValue = null;
			idValue_Relationships = null;
			relidValue = null;
			// If a name repeats, the last occurrence wins, because each case simply overwrites its
			// variable.
			foreach( global::Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case id_Attribute:
						idValue = attrValue.Value;
						break;
					case type_Attribute:
						// The second argument is passed through to ParseAttributeEnumValue.
						// ReadStrokeElement passes the same one for ST_FillType, so keep the two
						// calls in step.
						typeValue = ParseAttributeEnumValue<ST_FillType>(attrValue.Value, ST_FillType.gradientCenter);
						break;
					case on_Attribute:
            // The parsed ST_TrueFalse is cast to bool, so a present 'on' attribute always gives
            // true or false, never null.
            onValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case color_Attribute:
						colorValue = attrValue.Value;
						break;
					case opacity_Attribute:
						opacityValue = attrValue.Value;
						break;
					case color2_Attribute:
						color2Value = attrValue.Value;
						break;
					case src_Attribute:
						srcValue = attrValue.Value;
						break;
					// Attributes in the office namespace are matched by full "namespace/local"
					// string, because no constants exist for them here.
					case "urn:schemas-microsoft-com:office:office/href":
						hrefValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/althref":
						althrefValue = attrValue.Value;
						break;
					case size_Attribute:
						sizeValue = attrValue.Value;
						break;
					case origin_Attribute:
						originValue = attrValue.Value;
						break;
					case position_Attribute:
						positionValue = attrValue.Value;
						break;
					case aspect_Attribute:
						// WriteFillElement writes this value back through GetEnumAttributeString,
						// so both sides must agree on the enum's text form.
						aspectValue = ParseAttributeEnumValue<ST_ImageAspect>(attrValue.Value, ST_ImageAspect.ignore);
						break;
					case colors_Attribute:
						colorsValue = attrValue.Value;
						break;
					case angle_Attribute:
                        // Invariant culture. Text that is not a valid decimal throws out of the
                        // read.
                        angleValue = decimal.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case alignshape_Attribute:
            alignshapeValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case focus_Attribute:
						focusValue = attrValue.Value;
						break;
					case focussize_Attribute:
						focussizeValue = attrValue.Value;
						break;
					case focusposition_Attribute:
						focuspositionValue = attrValue.Value;
						break;
					case method_Attribute:
						// Fallback argument for ST_FillMethod. Changing it changes what the read
						// reports for this attribute.
						methodValue = ParseAttributeEnumValue<ST_FillMethod>(attrValue.Value, ST_FillMethod.none);
						break;
					case "urn:schemas-microsoft-com:office:office/detectmouseclick":
            detectmouseclickValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/title":
						titleValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/opacity2":
						opacity2Value = attrValue.Value;
						break;
					case recolor_Attribute:
            recolorValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case rotate_Attribute:
            rotateValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					// Relationship id in the relationships namespace. It is kept apart from the
					// VML 'id' in idValue.
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue_Relationships = attrValue.Value;
						break;
					// 'relid' in the office namespace. It is stored separately from the
					// relationships 'id' above.
					case "urn:schemas-microsoft-com:office:office/relid":
						relidValue = attrValue.Value;
						break;
				}
			}
		}
		#endregion //ReadFillElement

		#region WriteFillElement
		/// <summary>
		/// Writes the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace.  The element will have been written to the part/fragment passed it in the 'partManager'
		/// </summary>
		/// <param name="partManager">The part manager for the part being written</param>
		// Attribute group decomposition params
		/// <param name="idValue">A value to write out for the 'urn:schemas-microsoft-com:vml/id' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="typeValue">A value to write out for the 'type' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="onValue">A value to write out for the 'on' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="colorValue">A value to write out for the 'color' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="opacityValue">A value to write out for the 'opacity' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="color2Value">A value to write out for the 'color2' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="srcValue">A value to write out for the 'src' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="hrefValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/href' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="althrefValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/althref' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="sizeValue">A value to write out for the 'size' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="originValue">A value to write out for the 'origin' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="positionValue">A value to write out for the 'position' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="aspectValue">A value to write out for the 'aspect' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="colorsValue">A value to write out for the 'colors' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="angleValue">A value to write out for the 'angle' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="alignshapeValue">A value to write out for the 'alignshape' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="focusValue">A value to write out for the 'focus' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="focussizeValue">A value to write out for the 'focussize' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="focuspositionValue">A value to write out for the 'focusposition' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="methodValue">A value to write out for the 'method' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="detectmouseclickValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/detectmouseclick' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="titleValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/title' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="opacity2Value">A value to write out for the 'urn:schemas-microsoft-com:office:office/opacity2' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="recolorValue">A value to write out for the 'recolor' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="rotateValue">A value to write out for the 'rotate' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="idValue_Relationships">A value to write out for the 'http://purl.oclc.org/ooxml/officeDocument/relationships/id' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="relidValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/relid' in the 'fill' element in the 'urn:schemas-microsoft-com:vml/fill' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		public static void WriteFillElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			string idValue = null,
			ST_FillType? typeValue = null,
			bool? onValue = null,
			string colorValue = null,
			string opacityValue = null,
			string color2Value = null,
			string srcValue = null,
			string hrefValue = null,
			string althrefValue = null,
			string sizeValue = null,
			string originValue = null,
			string positionValue = null,
			ST_ImageAspect? aspectValue = null,
			string colorsValue = null,
			decimal? angleValue = null,
			bool? alignshapeValue = null,
			string focusValue = null,
			string focussizeValue = null,
			string focuspositionValue = null,
			ST_FillMethod? methodValue = null,
			bool? detectmouseclickValue = null,
			string titleValue = null,
			string opacity2Value = null,
			bool? recolorValue = null,
			bool? rotateValue = null,
			string idValue_Relationships = null,
			string relidValue = null )
		{
			// WriteStartElement for 'fill'
			partManager.XmlWriteManager.WriteStartElement(fill, _NamespacePrefix);
			// String parameters go to WriteAttribute even when null. Only the nullable value types
			// are guarded by HasValue.
			string writeValue;
			// Attributes are written in parameter order, which matches the order ReadFillElement
			// lists its outputs.
			writeValue = idValue;
			partManager.XmlWriteManager.WriteAttribute(id_Attribute, writeValue);
			if (typeValue.HasValue)
			{
				// An enum value is turned into its attribute text by GetEnumAttributeString, the
				// counterpart of ParseAttributeEnumValue used on read.
				writeValue = GetEnumAttributeString<ST_FillType>(typeValue.Value);
				partManager.XmlWriteManager.WriteAttribute(type_Attribute, writeValue);
			}
			if (onValue.HasValue)
			{
				// The bool is cast to ST_TrueFalse before being turned into text. This mirrors the
				// cast used when reading.
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)onValue.Value);
				partManager.XmlWriteManager.WriteAttribute(on_Attribute, writeValue);
			}
			writeValue = colorValue;
			partManager.XmlWriteManager.WriteAttribute(color_Attribute, writeValue);
			writeValue = opacityValue;
			partManager.XmlWriteManager.WriteAttribute(opacity_Attribute, writeValue);
			writeValue = color2Value;
			partManager.XmlWriteManager.WriteAttribute(color2_Attribute, writeValue);
			writeValue = srcValue;
			partManager.XmlWriteManager.WriteAttribute(src_Attribute, writeValue);
			writeValue = hrefValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/href", writeValue);
			writeValue = althrefValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/althref", writeValue);
			writeValue = sizeValue;
			partManager.XmlWriteManager.WriteAttribute(size_Attribute, writeValue);
			writeValue = originValue;
			partManager.XmlWriteManager.WriteAttribute(origin_Attribute, writeValue);
			writeValue = positionValue;
			partManager.XmlWriteManager.WriteAttribute(position_Attribute, writeValue);
			if (aspectValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_ImageAspect>(aspectValue.Value);
				partManager.XmlWriteManager.WriteAttribute(aspect_Attribute, writeValue);
			}
			writeValue = colorsValue;
			partManager.XmlWriteManager.WriteAttribute(colors_Attribute, writeValue);
			if (angleValue.HasValue)
			{
				// Invariant culture, for example 90.5m becomes "90.5", so the read side can parse
				// it again.
				writeValue = angleValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(angle_Attribute, writeValue);
			}
			if (alignshapeValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)alignshapeValue.Value);
				partManager.XmlWriteManager.WriteAttribute(alignshape_Attribute, writeValue);
			}
			writeValue = focusValue;
			partManager.XmlWriteManager.WriteAttribute(focus_Attribute, writeValue);
			writeValue = focussizeValue;
			partManager.XmlWriteManager.WriteAttribute(focussize_Attribute, writeValue);
			writeValue = focuspositionValue;
			partManager.XmlWriteManager.WriteAttribute(focusposition_Attribute, writeValue);
			if (methodValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_FillMethod>(methodValue.Value);
				partManager.XmlWriteManager.WriteAttribute(method_Attribute, writeValue);
			}
			if (detectmouseclickValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)detectmouseclickValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/detectmouseclick", writeValue);
			}
			writeValue = titleValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/title", writeValue);
			writeValue = opacity2Value;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/opacity2", writeValue);
			if (recolorValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)recolorValue.Value);
				partManager.XmlWriteManager.WriteAttribute(recolor_Attribute, writeValue);
			}
			if (rotateValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)rotateValue.Value);
				partManager.XmlWriteManager.WriteAttribute(rotate_Attribute, writeValue);
			}
			// Relationship id and office relid are written as two separate attributes, each from
			// its own parameter.
			writeValue = idValue_Relationships;
			partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", writeValue);
			writeValue = relidValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/relid", writeValue);
		}
		#endregion //WriteFillElement
		#endregion //fill

		#region imagedata

		
		#region ReadImagedataElement
		/// <summary>
		/// Reads the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace.  Read-related values will be returned in the out parameters
		/// </summary>
		/// <param name="partManager">The part manager for the part being read</param>
		// Attribute group decomposition out params
		/// <param name="idValue">A normalized value of 'urn:schemas-microsoft-com:vml/id' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="srcValue">A normalized value of 'src' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="cropleftValue">A normalized value of 'cropleft' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="croptopValue">A normalized value of 'croptop' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="croprightValue">A normalized value of 'cropright' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="cropbottomValue">A normalized value of 'cropbottom' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="gainValue">A normalized value of 'gain' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="blacklevelValue">A normalized value of 'blacklevel' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="gammaValue">A normalized value of 'gamma' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="grayscaleValue">A normalized value of 'grayscale' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="bilevelValue">A normalized value of 'bilevel' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="chromakeyValue">A normalized value of 'chromakey' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="embosscolorValue">A normalized value of 'embosscolor' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="recolortargetValue">A normalized value of 'recolortarget' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="hrefValue">A normalized value of 'urn:schemas-microsoft-com:office:office/href' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="althrefValue">A normalized value of 'urn:schemas-microsoft-com:office:office/althref' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="titleValue">A normalized value of 'urn:schemas-microsoft-com:office:office/title' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="oleidValue">A normalized value of 'urn:schemas-microsoft-com:office:office/oleid' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="detectmouseclickValue">A normalized value of 'urn:schemas-microsoft-com:office:office/detectmouseclick' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="movieValue">A normalized value of 'urn:schemas-microsoft-com:office:office/movie' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="relidValue">A normalized value of 'urn:schemas-microsoft-com:office:office/relid' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="idValue_Relationships">A normalized value of 'http://purl.oclc.org/ooxml/officeDocument/relationships/id' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="pictValue">A normalized value of 'http://purl.oclc.org/ooxml/officeDocument/relationships/pict' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="hrefValue_Relationships">A normalized value of 'http://purl.oclc.org/ooxml/officeDocument/relationships/href' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		public static void ReadImagedataElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			out string idValue,
			out string srcValue,
			out string cropleftValue,
			out string croptopValue,
			out string croprightValue,
			out string cropbottomValue,
			out string gainValue,
			out string blacklevelValue,
			out string gammaValue,
			out bool? grayscaleValue,
			out bool? bilevelValue,
			out string chromakeyValue,
			out string embosscolorValue,
			out string recolortargetValue,
			out string hrefValue,
			out string althrefValue,
			out string titleValue,
			out float? oleidValue,
			out bool? detectmouseclickValue,
			out float? movieValue,
			out string relidValue,
			out string idValue_Relationships,
			out string pictValue,
			out string hrefValue_Relationships )
		{
			// All outputs start null. A missing attribute therefore reads as null, and zero is
			// never assumed for the float fields.
			idValue = null;
			srcValue = null;
			cropleftValue = null;
			croptopValue = null;
			croprightValue = null;
			cropbottomValue = null;
			gainValue = null;
			blacklevelValue = null;
			gammaValue = null;
			grayscaleValue = null;
			bilevelValue = null;
			chromakeyValue = null;
			embosscolorValue = null;
			recolortargetValue = null;
			hrefValue = null;
			althrefValue = null;
			titleValue = null;
			oleidValue = null;
			detectmouseclickValue = null;
			movieValue = null;
			relidValue = null;
			idValue_Relationships = null;
			pictValue = null;
			hrefValue_Relationships = null;
			foreach( global::Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case id_Attribute:
						idValue = attrValue.Value;
						break;
					case src_Attribute:
						srcValue = attrValue.Value;
						break;
					// The crop, gain, blacklevel and gamma values are kept as raw text. No numeric
					// check happens here, so any string is passed through.
					case cropleft_Attribute:
						cropleftValue = attrValue.Value;
						break;
					case croptop_Attribute:
						croptopValue = attrValue.Value;
						break;
					case cropright_Attribute:
						croprightValue = attrValue.Value;
						break;
					case cropbottom_Attribute:
						cropbottomValue = attrValue.Value;
						break;
					case gain_Attribute:
						gainValue = attrValue.Value;
						break;
					case blacklevel_Attribute:
						blacklevelValue = attrValue.Value;
						break;
					case gamma_Attribute:
						gammaValue = attrValue.Value;
						break;
					case grayscale_Attribute:
            grayscaleValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case bilevel_Attribute:
            bilevelValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case chromakey_Attribute:
						chromakeyValue = attrValue.Value;
						break;
					case embosscolor_Attribute:
						embosscolorValue = attrValue.Value;
						break;
					case recolortarget_Attribute:
						recolortargetValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/href":
						hrefValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/althref":
						althrefValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/title":
						titleValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/oleid":
                        // 'oleid' is parsed as a float with the invariant culture. Text that is
                        // not a number throws FormatException out of the read.
                        oleidValue = float.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "urn:schemas-microsoft-com:office:office/detectmouseclick":
            detectmouseclickValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/movie":
                        // 'movie' also goes through float.Parse. Float keeps about seven
                        // significant digits, so a longer number comes back rounded.
                        movieValue = float.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "urn:schemas-microsoft-com:office:office/relid":
						relidValue = attrValue.Value;
						break;
					// The three relationship attributes (id, pict, href) use the same namespace
					// but go to three separate outputs.
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue_Relationships = attrValue.Value;
						break;
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/pict":
						pictValue = attrValue.Value;
						break;
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/href":
						hrefValue_Relationships = attrValue.Value;
						break;
				}
			}
		}
		#endregion //ReadImagedataElement

		#region WriteImagedataElement
		/// <summary>
		/// Writes the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace.  The element will have been written to the part/fragment passed it in the 'partManager'
		/// </summary>
		/// <param name="partManager">The part manager for the part being written</param>
		// Attribute group decomposition params
		/// <param name="idValue">A value to write out for the 'urn:schemas-microsoft-com:vml/id' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="srcValue">A value to write out for the 'src' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="cropleftValue">A value to write out for the 'cropleft' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="croptopValue">A value to write out for the 'croptop' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="croprightValue">A value to write out for the 'cropright' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="cropbottomValue">A value to write out for the 'cropbottom' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="gainValue">A value to write out for the 'gain' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="blacklevelValue">A value to write out for the 'blacklevel' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="gammaValue">A value to write out for the 'gamma' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="grayscaleValue">A value to write out for the 'grayscale' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="bilevelValue">A value to write out for the 'bilevel' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="chromakeyValue">A value to write out for the 'chromakey' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="embosscolorValue">A value to write out for the 'embosscolor' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="recolortargetValue">A value to write out for the 'recolortarget' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="hrefValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/href' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="althrefValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/althref' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="titleValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/title' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="oleidValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/oleid' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="detectmouseclickValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/detectmouseclick' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="movieValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/movie' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="relidValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/relid' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="idValue_Relationships">A value to write out for the 'http://purl.oclc.org/ooxml/officeDocument/relationships/id' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="pictValue">A value to write out for the 'http://purl.oclc.org/ooxml/officeDocument/relationships/pict' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="hrefValue_Relationships">A value to write out for the 'http://purl.oclc.org/ooxml/officeDocument/relationships/href' in the 'imagedata' element in the 'urn:schemas-microsoft-com:vml/imagedata' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		public static void WriteImagedataElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			string idValue = null,
			string srcValue = null,
			string cropleftValue = null,
			string croptopValue = null,
			string croprightValue = null,
			string cropbottomValue = null,
			string gainValue = null,
			string blacklevelValue = null,
			string gammaValue = null,
			bool? grayscaleValue = null,
			bool? bilevelValue = null,
			string chromakeyValue = null,
			string embosscolorValue = null,
			string recolortargetValue = null,
			string hrefValue = null,
			string althrefValue = null,
			string titleValue = null,
			float? oleidValue = null,
			bool? detectmouseclickValue = null,
			float? movieValue = null,
			string relidValue = null,
			string idValue_Relationships = null,
			string pictValue = null,
			string hrefValue_Relationships = null )
		{
			// WriteStartElement for 'imagedata'
			partManager.XmlWriteManager.WriteStartElement(imagedata, _NamespacePrefix);
			// The string attributes are written unconditionally. The float and bool ones are
			// written only when they have a value.
			string writeValue;
			writeValue = idValue;
			partManager.XmlWriteManager.WriteAttribute(id_Attribute, writeValue);
			writeValue = srcValue;
			partManager.XmlWriteManager.WriteAttribute(src_Attribute, writeValue);
			writeValue = cropleftValue;
			partManager.XmlWriteManager.WriteAttribute(cropleft_Attribute, writeValue);
			writeValue = croptopValue;
			partManager.XmlWriteManager.WriteAttribute(croptop_Attribute, writeValue);
			writeValue = croprightValue;
			partManager.XmlWriteManager.WriteAttribute(cropright_Attribute, writeValue);
			writeValue = cropbottomValue;
			partManager.XmlWriteManager.WriteAttribute(cropbottom_Attribute, writeValue);
			writeValue = gainValue;
			partManager.XmlWriteManager.WriteAttribute(gain_Attribute, writeValue);
			writeValue = blacklevelValue;
			partManager.XmlWriteManager.WriteAttribute(blacklevel_Attribute, writeValue);
			writeValue = gammaValue;
			partManager.XmlWriteManager.WriteAttribute(gamma_Attribute, writeValue);
			if (grayscaleValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)grayscaleValue.Value);
				partManager.XmlWriteManager.WriteAttribute(grayscale_Attribute, writeValue);
			}
			if (bilevelValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)bilevelValue.Value);
				partManager.XmlWriteManager.WriteAttribute(bilevel_Attribute, writeValue);
			}
			writeValue = chromakeyValue;
			partManager.XmlWriteManager.WriteAttribute(chromakey_Attribute, writeValue);
			writeValue = embosscolorValue;
			partManager.XmlWriteManager.WriteAttribute(embosscolor_Attribute, writeValue);
			writeValue = recolortargetValue;
			partManager.XmlWriteManager.WriteAttribute(recolortarget_Attribute, writeValue);
			writeValue = hrefValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/href", writeValue);
			writeValue = althrefValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/althref", writeValue);
			writeValue = titleValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/title", writeValue);
			if (oleidValue.HasValue)
			{
				// The float is formatted with the invariant culture, so 1.5f becomes "1.5".
				writeValue = oleidValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/oleid", writeValue);
			}
			if (detectmouseclickValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)detectmouseclickValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/detectmouseclick", writeValue);
			}
			if (movieValue.HasValue)
			{
				// Same formatting as oleid, which keeps the text readable by float.Parse on the
				// read side.
				writeValue = movieValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/movie", writeValue);
			}
			writeValue = relidValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/relid", writeValue);
			writeValue = idValue_Relationships;
			partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", writeValue);
			writeValue = pictValue;
			partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/pict", writeValue);
			writeValue = hrefValue_Relationships;
			partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/href", writeValue);
		}
		#endregion //WriteImagedataElement
		#endregion //imagedata

		#region path

		
		#region ReadPathElement
		/// <summary>
		/// Reads the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace.  Read-related values will be returned in the out parameters
		/// </summary>
		/// <param name="partManager">The part manager for the part being read</param>
		// Attribute group decomposition out params
		/// <param name="idValue">A normalized value of 'urn:schemas-microsoft-com:vml/id' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="vValue">A normalized value of 'urn:schemas-microsoft-com:vml/v' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="limoValue">A normalized value of 'limo' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="textboxrectValue">A normalized value of 'textboxrect' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="fillokValue">A normalized value of 'fillok' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="strokeokValue">A normalized value of 'strokeok' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="shadowokValue">A normalized value of 'shadowok' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="arrowokValue">A normalized value of 'arrowok' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="gradientshapeokValue">A normalized value of 'gradientshapeok' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="textpathokValue">A normalized value of 'textpathok' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="insetpenokValue">A normalized value of 'insetpenok' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="connecttypeValue">A normalized value of 'urn:schemas-microsoft-com:office:office/connecttype' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="connectlocsValue">A normalized value of 'urn:schemas-microsoft-com:office:office/connectlocs' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="connectanglesValue">A normalized value of 'urn:schemas-microsoft-com:office:office/connectangles' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="extrusionokValue">A normalized value of 'urn:schemas-microsoft-com:office:office/extrusionok' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		public static void ReadPathElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			out string idValue,
			out string vValue,
			out string limoValue,
			out string textboxrectValue,
			out bool? fillokValue,
			out bool? strokeokValue,
			out bool? shadowokValue,
			out bool? arrowokValue,
			out bool? gradientshapeokValue,
			out bool? textpathokValue,
			out bool? insetpenokValue,
			out ST_ConnectType? connecttypeValue,
			out string connectlocsValue,
			out string connectanglesValue,
			out bool? extrusionokValue )
		{
			// Outputs start null, so any attribute the element omits comes back null.
			idValue = null;
			vValue = null;
			limoValue = null;
			textboxrectValue = null;
			fillokValue = null;
			strokeokValue = null;
			shadowokValue = null;
			arrowokValue = null;
			gradientshapeokValue = null;
			textpathokValue = null;
			insetpenokValue = null;
			connecttypeValue = null;
			connectlocsValue = null;
			connectanglesValue = null;
			extrusionokValue = null;
			foreach( global::Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case id_Attribute:
						idValue = attrValue.Value;
						break;
					// This label is _NamespacePrefix, whose value "v" is also the attribute name.
					// A change to the prefix would silently stop 'v' from being read.
					case _NamespacePrefix:
						vValue = attrValue.Value;
						break;
					case limo_Attribute:
						limoValue = attrValue.Value;
						break;
					case textboxrect_Attribute:
						textboxrectValue = attrValue.Value;
						break;
					case fillok_Attribute:
            // Each '...ok' flag is converted from ST_TrueFalse to bool. A present flag is
            // therefore never null.
            fillokValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case strokeok_Attribute:
            strokeokValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case shadowok_Attribute:
            shadowokValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case arrowok_Attribute:
            arrowokValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case gradientshapeok_Attribute:
            gradientshapeokValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case textpathok_Attribute:
            textpathokValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case insetpenok_Attribute:
            insetpenokValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/connecttype":
						// ST_ConnectType text goes through ParseAttributeEnumValue. The second
						// argument is that enum's none member.
						connecttypeValue = ParseAttributeEnumValue<ST_ConnectType>(attrValue.Value, ST_ConnectType.none);
						break;
					case "urn:schemas-microsoft-com:office:office/connectlocs":
						connectlocsValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/connectangles":
						connectanglesValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/extrusionok":
            extrusionokValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
				}
			}
		}
		#endregion //ReadPathElement

		#region WritePathElement
		/// <summary>
		/// Writes the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace.  The element will have been written to the part/fragment passed it in the 'partManager'
		/// </summary>
		/// <param name="partManager">The part manager for the part being written</param>
		// Attribute group decomposition params
		/// <param name="idValue">A value to write out for the 'urn:schemas-microsoft-com:vml/id' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="vValue">A value to write out for the 'urn:schemas-microsoft-com:vml/v' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="limoValue">A value to write out for the 'limo' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="textboxrectValue">A value to write out for the 'textboxrect' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="fillokValue">A value to write out for the 'fillok' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="strokeokValue">A value to write out for the 'strokeok' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="shadowokValue">A value to write out for the 'shadowok' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="arrowokValue">A value to write out for the 'arrowok' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="gradientshapeokValue">A value to write out for the 'gradientshapeok' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="textpathokValue">A value to write out for the 'textpathok' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="insetpenokValue">A value to write out for the 'insetpenok' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="connecttypeValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/connecttype' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="connectlocsValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/connectlocs' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="connectanglesValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/connectangles' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="extrusionokValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/extrusionok' in the 'path' element in the 'urn:schemas-microsoft-com:vml/path' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		public static void WritePathElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			string idValue = null,
			string vValue = null,
			string limoValue = null,
			string textboxrectValue = null,
			bool? fillokValue = null,
			bool? strokeokValue = null,
			bool? shadowokValue = null,
			bool? arrowokValue = null,
			bool? gradientshapeokValue = null,
			bool? textpathokValue = null,
			bool? insetpenokValue = null,
			ST_ConnectType? connecttypeValue = null,
			string connectlocsValue = null,
			string connectanglesValue = null,
			bool? extrusionokValue = null )
		{
			// WriteStartElement for 'path'
			partManager.XmlWriteManager.WriteStartElement(path, _NamespacePrefix);
			// Attribute order follows the parameter list.
			string writeValue;
			writeValue = idValue;
			partManager.XmlWriteManager.WriteAttribute(id_Attribute, writeValue);
			writeValue = vValue;
			// Written under the name held in _NamespacePrefix ("v"). This must stay in step with
			// the read side, which matches the same constant.
			partManager.XmlWriteManager.WriteAttribute(_NamespacePrefix, writeValue);
			writeValue = limoValue;
			partManager.XmlWriteManager.WriteAttribute(limo_Attribute, writeValue);
			writeValue = textboxrectValue;
			partManager.XmlWriteManager.WriteAttribute(textboxrect_Attribute, writeValue);
			if (fillokValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)fillokValue.Value);
				partManager.XmlWriteManager.WriteAttribute(fillok_Attribute, writeValue);
			}
			if (strokeokValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)strokeokValue.Value);
				partManager.XmlWriteManager.WriteAttribute(strokeok_Attribute, writeValue);
			}
			if (shadowokValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)shadowokValue.Value);
				partManager.XmlWriteManager.WriteAttribute(shadowok_Attribute, writeValue);
			}
			if (arrowokValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)arrowokValue.Value);
				partManager.XmlWriteManager.WriteAttribute(arrowok_Attribute, writeValue);
			}
			if (gradientshapeokValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)gradientshapeokValue.Value);
				partManager.XmlWriteManager.WriteAttribute(gradientshapeok_Attribute, writeValue);
			}
			if (textpathokValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)textpathokValue.Value);
				partManager.XmlWriteManager.WriteAttribute(textpathok_Attribute, writeValue);
			}
			if (insetpenokValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)insetpenokValue.Value);
				partManager.XmlWriteManager.WriteAttribute(insetpenok_Attribute, writeValue);
			}
			if (connecttypeValue.HasValue)
			{
				// The enum is converted to text here. It is skipped when the value is null.
				writeValue = GetEnumAttributeString<ST_ConnectType>(connecttypeValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/connecttype", writeValue);
			}
			writeValue = connectlocsValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/connectlocs", writeValue);
			writeValue = connectanglesValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/connectangles", writeValue);
			if (extrusionokValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)extrusionokValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/extrusionok", writeValue);
			}
		}
		#endregion //WritePathElement
		#endregion //path

		#region shadow

		
		#region ReadShadowElement
		/// <summary>
		/// Reads the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace.  Read-related values will be returned in the out parameters
		/// </summary>
		/// <param name="partManager">The part manager for the part being read</param>
		// Attribute group decomposition out params
		/// <param name="idValue">A normalized value of 'urn:schemas-microsoft-com:vml/id' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="onValue">A normalized value of 'on' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="typeValue">A normalized value of 'type' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="obscuredValue">A normalized value of 'obscured' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="colorValue">A normalized value of 'color' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="opacityValue">A normalized value of 'opacity' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="offsetValue">A normalized value of 'offset' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="color2Value">A normalized value of 'color2' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="offset2Value">A normalized value of 'offset2' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="originValue">A normalized value of 'origin' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="matrixValue">A normalized value of 'matrix' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		public static void ReadShadowElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			out string idValue,
			out bool? onValue,
			out ST_ShadowType? typeValue,
			out bool? obscuredValue,
			out string colorValue,
			out string opacityValue,
			out string offsetValue,
			out string color2Value,
			out string offset2Value,
			out string originValue,
			out string matrixValue )
		{
			// Outputs start null, so a shadow element with no attributes returns all nulls.
			idValue = null;
			onValue = null;
			typeValue = null;
			obscuredValue = null;
			colorValue = null;
			opacityValue = null;
			offsetValue = null;
			color2Value = null;
			offset2Value = null;
			originValue = null;
			matrixValue = null;
			foreach( global::Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case id_Attribute:
						idValue = attrValue.Value;
						break;
					case on_Attribute:
            onValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case type_Attribute:
						// 'type' on shadow parses into ST_ShadowType. The same attribute name maps
						// to ST_FillType on fill.
						typeValue = ParseAttributeEnumValue<ST_ShadowType>(attrValue.Value, ST_ShadowType.single);
						break;
					case obscured_Attribute:
            obscuredValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case color_Attribute:
						colorValue = attrValue.Value;
						break;
					case opacity_Attribute:
						opacityValue = attrValue.Value;
						break;
					case offset_Attribute:
						// The offset, origin and matrix values stay as raw text. No coordinate
						// parsing happens here.
						offsetValue = attrValue.Value;
						break;
					case color2_Attribute:
						color2Value = attrValue.Value;
						break;
					case offset2_Attribute:
						offset2Value = attrValue.Value;
						break;
					case origin_Attribute:
						originValue = attrValue.Value;
						break;
					case matrix_Attribute:
						matrixValue = attrValue.Value;
						break;
				}
			}
		}
		#endregion //ReadShadowElement

		#region WriteShadowElement
		/// <summary>
		/// Writes the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace.  The element will have been written to the part/fragment passed it in the 'partManager'
		/// </summary>
		/// <param name="partManager">The part manager for the part being written</param>
		// Attribute group decomposition params
		/// <param name="idValue">A value to write out for the 'urn:schemas-microsoft-com:vml/id' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="onValue">A value to write out for the 'on' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="typeValue">A value to write out for the 'type' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="obscuredValue">A value to write out for the 'obscured' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="colorValue">A value to write out for the 'color' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="opacityValue">A value to write out for the 'opacity' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="offsetValue">A value to write out for the 'offset' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="color2Value">A value to write out for the 'color2' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="offset2Value">A value to write out for the 'offset2' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="originValue">A value to write out for the 'origin' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="matrixValue">A value to write out for the 'matrix' in the 'shadow' element in the 'urn:schemas-microsoft-com:vml/shadow' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		public static void WriteShadowElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			string idValue = null,
			bool? onValue = null,
			ST_ShadowType? typeValue = null,
			bool? obscuredValue = null,
			string colorValue = null,
			string opacityValue = null,
			string offsetValue = null,
			string color2Value = null,
			string offset2Value = null,
			string originValue = null,
			string matrixValue = null )
		{
			// WriteStartElement for 'shadow'
			partManager.XmlWriteManager.WriteStartElement(shadow, _NamespacePrefix);
			// Only 'on', 'type' and 'obscured' are guarded by HasValue. The string attributes
			// always reach WriteAttribute.
			string writeValue;
			writeValue = idValue;
			partManager.XmlWriteManager.WriteAttribute(id_Attribute, writeValue);
			if (onValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)onValue.Value);
				partManager.XmlWriteManager.WriteAttribute(on_Attribute, writeValue);
			}
			if (typeValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_ShadowType>(typeValue.Value);
				partManager.XmlWriteManager.WriteAttribute(type_Attribute, writeValue);
			}
			if (obscuredValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)obscuredValue.Value);
				partManager.XmlWriteManager.WriteAttribute(obscured_Attribute, writeValue);
			}
			writeValue = colorValue;
			partManager.XmlWriteManager.WriteAttribute(color_Attribute, writeValue);
			writeValue = opacityValue;
			partManager.XmlWriteManager.WriteAttribute(opacity_Attribute, writeValue);
			writeValue = offsetValue;
			partManager.XmlWriteManager.WriteAttribute(offset_Attribute, writeValue);
			writeValue = color2Value;
			partManager.XmlWriteManager.WriteAttribute(color2_Attribute, writeValue);
			writeValue = offset2Value;
			partManager.XmlWriteManager.WriteAttribute(offset2_Attribute, writeValue);
			writeValue = originValue;
			partManager.XmlWriteManager.WriteAttribute(origin_Attribute, writeValue);
			writeValue = matrixValue;
			partManager.XmlWriteManager.WriteAttribute(matrix_Attribute, writeValue);
		}
		#endregion //WriteShadowElement
		#endregion //shadow

		#region shape

		
		#region ReadShapeElement
		/// <summary>
		/// Reads the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace.  Read-related values will be returned in the out parameters
		/// </summary>
		/// <param name="partManager">The part manager for the part being read</param>
		// Attribute group decomposition out params
		/// <param name="idValue">A normalized value of 'urn:schemas-microsoft-com:vml/id' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="styleValue">A normalized value of 'style' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="hrefValue">A normalized value of 'href' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="targetValue">A normalized value of 'target' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="classValue">A normalized value of 'class' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="titleValue">A normalized value of 'title' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="altValue">A normalized value of 'alt' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="coordsizeValue">A normalized value of 'coordsize' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="coordoriginValue">A normalized value of 'coordorigin' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="wrapcoordsValue">A normalized value of 'wrapcoords' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="printValue">A normalized value of 'print' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="spidValue">A normalized value of 'urn:schemas-microsoft-com:office:office/spid' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="onedValue">A normalized value of 'urn:schemas-microsoft-com:office:office/oned' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="regroupidValue">A normalized value of 'urn:schemas-microsoft-com:office:office/regroupid' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="doubleclicknotifyValue">A normalized value of 'urn:schemas-microsoft-com:office:office/doubleclicknotify' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="buttonValue">A normalized value of 'urn:schemas-microsoft-com:office:office/button' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="userhiddenValue">A normalized value of 'urn:schemas-microsoft-com:office:office/userhidden' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="bulletValue">A normalized value of 'urn:schemas-microsoft-com:office:office/bullet' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="hrValue">A normalized value of 'urn:schemas-microsoft-com:office:office/hr' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="hrstdValue">A normalized value of 'urn:schemas-microsoft-com:office:office/hrstd' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="hrnoshadeValue">A normalized value of 'urn:schemas-microsoft-com:office:office/hrnoshade' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="hrpctValue">A normalized value of 'urn:schemas-microsoft-com:office:office/hrpct' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="hralignValue">A normalized value of 'urn:schemas-microsoft-com:office:office/hralign' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="allowincellValue">A normalized value of 'urn:schemas-microsoft-com:office:office/allowincell' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="allowoverlapValue">A normalized value of 'urn:schemas-microsoft-com:office:office/allowoverlap' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="userdrawnValue">A normalized value of 'urn:schemas-microsoft-com:office:office/userdrawn' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="bordertopcolorValue">A normalized value of 'bordertopcolor' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="borderleftcolorValue">A normalized value of 'borderleftcolor' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="borderbottomcolorValue">A normalized value of 'borderbottomcolor' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="borderrightcolorValue">A normalized value of 'borderrightcolor' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="dgmlayoutValue">A normalized value of 'urn:schemas-microsoft-com:office:office/dgmlayout' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="dgmnodekindValue">A normalized value of 'urn:schemas-microsoft-com:office:office/dgmnodekind' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="dgmlayoutmruValue">A normalized value of 'urn:schemas-microsoft-com:office:office/dgmlayoutmru' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="insetmodeValue">A normalized value of 'urn:schemas-microsoft-com:office:office/insetmode' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="chromakeyValue">A normalized value of 'chromakey' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="filledValue">A normalized value of 'filled' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="fillcolorValue">A normalized value of 'fillcolor' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="opacityValue">A normalized value of 'opacity' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="strokedValue">A normalized value of 'stroked' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="strokecolorValue">A normalized value of 'strokecolor' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="strokeweightValue">A normalized value of 'strokeweight' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="insetpenValue">A normalized value of 'insetpen' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="sptValue">A normalized value of 'urn:schemas-microsoft-com:office:office/spt' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="connectortypeValue">A normalized value of 'urn:schemas-microsoft-com:office:office/connectortype' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="bwmodeValue">A normalized value of 'bwmode' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="bwpureValue">A normalized value of 'bwpure' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="bwnormalValue">A normalized value of 'bwnormal' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="forcedashValue">A normalized value of 'urn:schemas-microsoft-com:office:office/forcedash' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="oleiconValue">A normalized value of 'urn:schemas-microsoft-com:office:office/oleicon' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="oleValue">A normalized value of 'urn:schemas-microsoft-com:office:office/ole' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="preferrelativeValue">A normalized value of 'urn:schemas-microsoft-com:office:office/preferrelative' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="cliptowrapValue">A normalized value of 'urn:schemas-microsoft-com:office:office/cliptowrap' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="clipValue">A normalized value of 'urn:schemas-microsoft-com:office:office/clip' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="typeValue">A normalized value of 'type' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="adjValue">A normalized value of 'adj' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="pathValue">A normalized value of 'path' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="gfxdataValue">A normalized value of 'gfxdata' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="equationxmlValue">A normalized value of 'equationxml' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		public static void ReadShapeElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			out string idValue,
			out string styleValue,
			out string hrefValue,
			out string targetValue,
			out string classValue,
			out string titleValue,
			out string altValue,
			out string coordsizeValue,
			out string coordoriginValue,
			out string wrapcoordsValue,
			out bool? printValue,
			out string spidValue,
			out bool? onedValue,
			out string regroupidValue,
			out bool? doubleclicknotifyValue,
			out bool? buttonValue,
			out bool? userhiddenValue,
			out bool? bulletValue,
			out bool? hrValue,
			out bool? hrstdValue,
			out bool? hrnoshadeValue,
			out float? hrpctValue,
			out ST_HrAlign? hralignValue,
			out bool? allowincellValue,
			out bool? allowoverlapValue,
			out bool? userdrawnValue,
			out string bordertopcolorValue,
			out string borderleftcolorValue,
			out string borderbottomcolorValue,
			out string borderrightcolorValue,
			out string dgmlayoutValue,
			out string dgmnodekindValue,
			out string dgmlayoutmruValue,
			out ST_InsetMode? insetmodeValue,
			out string chromakeyValue,
			out bool? filledValue,
			out string fillcolorValue,
			out string opacityValue,
			out bool? strokedValue,
			out string strokecolorValue,
			out string strokeweightValue,
			out bool? insetpenValue,
			out float? sptValue,
			out ST_ConnectorType? connectortypeValue,
			out ST_BWMode? bwmodeValue,
			out ST_BWMode? bwpureValue,
			out ST_BWMode? bwnormalValue,
			out bool? forcedashValue,
			out bool? oleiconValue,
			out bool? oleValue,
			out bool? preferrelativeValue,
			out bool? cliptowrapValue,
			out bool? clipValue,
			out string typeValue,
			out string adjValue,
			out string pathValue,
			out string gfxdataValue,
			out string equationxmlValue )
		{
			// Outputs start null, so attributes the shape omits come back null.
			idValue = null;
			styleValue = null;
			hrefValue = null;
			targetValue = null;
			classValue = null;
			titleValue = null;
			altValue = null;
			coordsizeValue = null;
			coordoriginValue = null;
			wrapcoordsValue = null;
			printValue = null;
			spidValue = null;
			onedValue = null;
			regroupidValue = null;
			doubleclicknotifyValue = null;
			buttonValue = null;
			userhiddenValue = null;
			bulletValue = null;
			hrValue = null;
			hrstdValue = null;
			hrnoshadeValue = null;
			hrpctValue = null;
			hralignValue = null;
			allowincellValue = null;
			allowoverlapValue = null;
			userdrawnValue = null;
			bordertopcolorValue = null;
			borderleftcolorValue = null;
			borderbottomcolorValue = null;
			borderrightcolorValue = null;
			dgmlayoutValue = null;
			dgmnodekindValue = null;
			dgmlayoutmruValue = null;
			insetmodeValue = null;
			chromakeyValue = null;
			filledValue = null;
			fillcolorValue = null;
			opacityValue = null;
			strokedValue = null;
			strokecolorValue = null;
			strokeweightValue = null;
			insetpenValue = null;
			sptValue = null;
			connectortypeValue = null;
			bwmodeValue = null;
			bwpureValue = null;
			bwnormalValue = null;
			forcedashValue = null;
			oleiconValue = null;
			oleValue = null;
			preferrelativeValue = null;
			cliptowrapValue = null;
			clipValue = null;
			typeValue = null;
			adjValue = null;
			pathValue = null;
			gfxdataValue = null;
			equationxmlValue = null;
			foreach( global::Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					// The shape and shapetype readers share these case labels. A new attribute has
					// to be added to both, and to both writers.
					case id_Attribute:
						idValue = attrValue.Value;
						break;
					case style_Attribute:
						styleValue = attrValue.Value;
						break;
					case href_Attribute:
						hrefValue = attrValue.Value;
						break;
					case target_Attribute:
						targetValue = attrValue.Value;
						break;
					case class_Attribute:
						classValue = attrValue.Value;
						break;
					case title_Attribute:
						titleValue = attrValue.Value;
						break;
					case alt_Attribute:
						altValue = attrValue.Value;
						break;
					case coordsize_Attribute:
						coordsizeValue = attrValue.Value;
						break;
					case coordorigin_Attribute:
						coordoriginValue = attrValue.Value;
						break;
					case wrapcoords_Attribute:
						wrapcoordsValue = attrValue.Value;
						break;
					// 'print' and the other true/false flags are cast from ST_TrueFalse to bool.
					case print_Attribute:
            printValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/spid":
						spidValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/oned":
            onedValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/regroupid":
						regroupidValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/doubleclicknotify":
            doubleclicknotifyValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/button":
            buttonValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/userhidden":
            userhiddenValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/bullet":
            bulletValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/hr":
            hrValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/hrstd":
            hrstdValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/hrnoshade":
            hrnoshadeValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/hrpct":
                        // 'hrpct' is read as a float with the invariant culture. For example "50"
                        // reads as 50.0f; invalid text throws.
                        hrpctValue = float.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "urn:schemas-microsoft-com:office:office/hralign":
						hralignValue = ParseAttributeEnumValue<ST_HrAlign>(attrValue.Value, ST_HrAlign.left);
						break;
					case "urn:schemas-microsoft-com:office:office/allowincell":
            allowincellValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/allowoverlap":
            allowoverlapValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/userdrawn":
            userdrawnValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case bordertopcolor_Attribute:
						bordertopcolorValue = attrValue.Value;
						break;
					case borderleftcolor_Attribute:
						borderleftcolorValue = attrValue.Value;
						break;
					case borderbottomcolor_Attribute:
						borderbottomcolorValue = attrValue.Value;
						break;
					case borderrightcolor_Attribute:
						borderrightcolorValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/dgmlayout":
						dgmlayoutValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/dgmnodekind":
						dgmnodekindValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/dgmlayoutmru":
						dgmlayoutmruValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/insetmode":
						insetmodeValue = ParseAttributeEnumValue<ST_InsetMode>(attrValue.Value, ST_InsetMode.auto);
						break;
					case chromakey_Attribute:
						chromakeyValue = attrValue.Value;
						break;
					case filled_Attribute:
            filledValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case fillcolor_Attribute:
						fillcolorValue = attrValue.Value;
						break;
					case opacity_Attribute:
						opacityValue = attrValue.Value;
						break;
					case stroked_Attribute:
            strokedValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case strokecolor_Attribute:
						strokecolorValue = attrValue.Value;
						break;
					case strokeweight_Attribute:
						strokeweightValue = attrValue.Value;
						break;
					case insetpen_Attribute:
            insetpenValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/spt":
                        // 'spt' is also a float. Text that is not a number throws, so one bad
                        // value ends the whole shape read.
                        sptValue = float.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "urn:schemas-microsoft-com:office:office/connectortype":
						connectortypeValue = ParseAttributeEnumValue<ST_ConnectorType>(attrValue.Value, ST_ConnectorType.none);
						break;
					case bwmode_Attribute:
						// bwmode, bwpure and bwnormal all parse into ST_BWMode with the same
						// second argument. Keep them consistent.
						bwmodeValue = ParseAttributeEnumValue<ST_BWMode>(attrValue.Value, ST_BWMode.color);
						break;
					case bwpure_Attribute:
						bwpureValue = ParseAttributeEnumValue<ST_BWMode>(attrValue.Value, ST_BWMode.color);
						break;
					case bwnormal_Attribute:
						bwnormalValue = ParseAttributeEnumValue<ST_BWMode>(attrValue.Value, ST_BWMode.color);
						break;
					case "urn:schemas-microsoft-com:office:office/forcedash":
            forcedashValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/oleicon":
            oleiconValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/ole":
            // Unlike the other flags, 'ole' goes through ST_TrueFalseBlank.ParseBool. The write
            // side matches with ST_TrueFalseBlank.ToString, so the two must change together.
            oleValue = ST_TrueFalseBlank.ParseBool(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/preferrelative":
            preferrelativeValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/cliptowrap":
            cliptowrapValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/clip":
            clipValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					// On shape, 'type' is read as a raw string. On fill and shadow the same name
					// parses into an enum.
					case type_Attribute:
						typeValue = attrValue.Value;
						break;
					case adj_Attribute:
						adjValue = attrValue.Value;
						break;
					case path_Attribute:
						pathValue = attrValue.Value;
						break;
					case gfxdata_Attribute:
						gfxdataValue = attrValue.Value;
						break;
					case equationxml_Attribute:
						equationxmlValue = attrValue.Value;
						break;
				}
			}
		}
		#endregion //ReadShapeElement

		#region WriteShapeElement
		/// <summary>
		/// Writes the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace.  The element will have been written to the part/fragment passed it in the 'partManager'
		/// </summary>
		/// <param name="partManager">The part manager for the part being written</param>
		// Attribute group decomposition params
		/// <param name="idValue">A value to write out for the 'urn:schemas-microsoft-com:vml/id' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="styleValue">A value to write out for the 'style' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="hrefValue">A value to write out for the 'href' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="targetValue">A value to write out for the 'target' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="classValue">A value to write out for the 'class' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="titleValue">A value to write out for the 'title' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="altValue">A value to write out for the 'alt' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="coordsizeValue">A value to write out for the 'coordsize' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="coordoriginValue">A value to write out for the 'coordorigin' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="wrapcoordsValue">A value to write out for the 'wrapcoords' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="printValue">A value to write out for the 'print' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="spidValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/spid' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="onedValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/oned' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="regroupidValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/regroupid' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="doubleclicknotifyValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/doubleclicknotify' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="buttonValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/button' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="userhiddenValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/userhidden' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="bulletValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/bullet' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="hrValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/hr' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="hrstdValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/hrstd' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="hrnoshadeValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/hrnoshade' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="hrpctValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/hrpct' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="hralignValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/hralign' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="allowincellValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/allowincell' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="allowoverlapValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/allowoverlap' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="userdrawnValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/userdrawn' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="bordertopcolorValue">A value to write out for the 'bordertopcolor' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="borderleftcolorValue">A value to write out for the 'borderleftcolor' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="borderbottomcolorValue">A value to write out for the 'borderbottomcolor' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="borderrightcolorValue">A value to write out for the 'borderrightcolor' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="dgmlayoutValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/dgmlayout' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="dgmnodekindValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/dgmnodekind' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="dgmlayoutmruValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/dgmlayoutmru' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="insetmodeValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/insetmode' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="chromakeyValue">A value to write out for the 'chromakey' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="filledValue">A value to write out for the 'filled' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="fillcolorValue">A value to write out for the 'fillcolor' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="opacityValue">A value to write out for the 'opacity' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="strokedValue">A value to write out for the 'stroked' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="strokecolorValue">A value to write out for the 'strokecolor' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="strokeweightValue">A value to write out for the 'strokeweight' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="insetpenValue">A value to write out for the 'insetpen' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="sptValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/spt' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="connectortypeValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/connectortype' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="bwmodeValue">A value to write out for the 'bwmode' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="bwpureValue">A value to write out for the 'bwpure' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="bwnormalValue">A value to write out for the 'bwnormal' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="forcedashValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/forcedash' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="oleiconValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/oleicon' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="oleValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/ole' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="preferrelativeValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/preferrelative' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="cliptowrapValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/cliptowrap' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="clipValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/clip' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="typeValue">A value to write out for the 'type' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="adjValue">A value to write out for the 'adj' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="pathValue">A value to write out for the 'path' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="gfxdataValue">A value to write out for the 'gfxdata' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="equationxmlValue">A value to write out for the 'equationxml' in the 'shape' element in the 'urn:schemas-microsoft-com:vml/shape' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		public static void WriteShapeElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			string idValue = null,
			string styleValue = null,
			string hrefValue = null,
			string targetValue = null,
			string classValue = null,
			string titleValue = null,
			string altValue = null,
			string coordsizeValue = null,
			string coordoriginValue = null,
			string wrapcoordsValue = null,
			bool? printValue = null,
			string spidValue = null,
			bool? onedValue = null,
			string regroupidValue = null,
			bool? doubleclicknotifyValue = null,
			bool? buttonValue = null,
			bool? userhiddenValue = null,
			bool? bulletValue = null,
			bool? hrValue = null,
			bool? hrstdValue = null,
			bool? hrnoshadeValue = null,
			float? hrpctValue = null,
			ST_HrAlign? hralignValue = null,
			bool? allowincellValue = null,
			bool? allowoverlapValue = null,
			bool? userdrawnValue = null,
			string bordertopcolorValue = null,
			string borderleftcolorValue = null,
			string borderbottomcolorValue = null,
			string borderrightcolorValue = null,
			string dgmlayoutValue = null,
			string dgmnodekindValue = null,
			string dgmlayoutmruValue = null,
			ST_InsetMode? insetmodeValue = null,
			string chromakeyValue = null,
			bool? filledValue = null,
			string fillcolorValue = null,
			string opacityValue = null,
			bool? strokedValue = null,
			string strokecolorValue = null,
			string strokeweightValue = null,
			bool? insetpenValue = null,
			float? sptValue = null,
			ST_ConnectorType? connectortypeValue = null,
			ST_BWMode? bwmodeValue = null,
			ST_BWMode? bwpureValue = null,
			ST_BWMode? bwnormalValue = null,
			bool? forcedashValue = null,
			bool? oleiconValue = null,
			bool? oleValue = null,
			bool? preferrelativeValue = null,
			bool? cliptowrapValue = null,
			bool? clipValue = null,
			string typeValue = null,
			string adjValue = null,
			string pathValue = null,
			string gfxdataValue = null,
			string equationxmlValue = null )
		{
			// WriteStartElement for 'shape'
			partManager.XmlWriteManager.WriteStartElement(shape, _NamespacePrefix);
			// The write order follows the parameter list and matches the order of the read
			// method's outputs.
			string writeValue;
			writeValue = idValue;
			partManager.XmlWriteManager.WriteAttribute(id_Attribute, writeValue);
			writeValue = styleValue;
			partManager.XmlWriteManager.WriteAttribute(style_Attribute, writeValue);
			writeValue = hrefValue;
			partManager.XmlWriteManager.WriteAttribute(href_Attribute, writeValue);
			writeValue = targetValue;
			partManager.XmlWriteManager.WriteAttribute(target_Attribute, writeValue);
			writeValue = classValue;
			partManager.XmlWriteManager.WriteAttribute(class_Attribute, writeValue);
			writeValue = titleValue;
			partManager.XmlWriteManager.WriteAttribute(title_Attribute, writeValue);
			writeValue = altValue;
			partManager.XmlWriteManager.WriteAttribute(alt_Attribute, writeValue);
			writeValue = coordsizeValue;
			partManager.XmlWriteManager.WriteAttribute(coordsize_Attribute, writeValue);
			writeValue = coordoriginValue;
			partManager.XmlWriteManager.WriteAttribute(coordorigin_Attribute, writeValue);
			writeValue = wrapcoordsValue;
			partManager.XmlWriteManager.WriteAttribute(wrapcoords_Attribute, writeValue);
			if (printValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)printValue.Value);
				partManager.XmlWriteManager.WriteAttribute(print_Attribute, writeValue);
			}
			writeValue = spidValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/spid", writeValue);
			if (onedValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)onedValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/oned", writeValue);
			}
			writeValue = regroupidValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/regroupid", writeValue);
			if (doubleclicknotifyValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)doubleclicknotifyValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/doubleclicknotify", writeValue);
			}
			if (buttonValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)buttonValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/button", writeValue);
			}
			if (userhiddenValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)userhiddenValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/userhidden", writeValue);
			}
			if (bulletValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)bulletValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/bullet", writeValue);
			}
			if (hrValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)hrValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hr", writeValue);
			}
			if (hrstdValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)hrstdValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hrstd", writeValue);
			}
			if (hrnoshadeValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)hrnoshadeValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hrnoshade", writeValue);
			}
			if (hrpctValue.HasValue)
			{
				writeValue = hrpctValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hrpct", writeValue);
			}
			if (hralignValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_HrAlign>(hralignValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hralign", writeValue);
			}
			if (allowincellValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)allowincellValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/allowincell", writeValue);
			}
			if (allowoverlapValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)allowoverlapValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/allowoverlap", writeValue);
			}
			if (userdrawnValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)userdrawnValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/userdrawn", writeValue);
			}
			writeValue = bordertopcolorValue;
			partManager.XmlWriteManager.WriteAttribute(bordertopcolor_Attribute, writeValue);
			writeValue = borderleftcolorValue;
			partManager.XmlWriteManager.WriteAttribute(borderleftcolor_Attribute, writeValue);
			writeValue = borderbottomcolorValue;
			partManager.XmlWriteManager.WriteAttribute(borderbottomcolor_Attribute, writeValue);
			writeValue = borderrightcolorValue;
			partManager.XmlWriteManager.WriteAttribute(borderrightcolor_Attribute, writeValue);
			writeValue = dgmlayoutValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/dgmlayout", writeValue);
			writeValue = dgmnodekindValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/dgmnodekind", writeValue);
			writeValue = dgmlayoutmruValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/dgmlayoutmru", writeValue);
			if (insetmodeValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_InsetMode>(insetmodeValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/insetmode", writeValue);
			}
			writeValue = chromakeyValue;
			partManager.XmlWriteManager.WriteAttribute(chromakey_Attribute, writeValue);
			if (filledValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)filledValue.Value);
				partManager.XmlWriteManager.WriteAttribute(filled_Attribute, writeValue);
			}
			writeValue = fillcolorValue;
			partManager.XmlWriteManager.WriteAttribute(fillcolor_Attribute, writeValue);
			writeValue = opacityValue;
			partManager.XmlWriteManager.WriteAttribute(opacity_Attribute, writeValue);
			if (strokedValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)strokedValue.Value);
				partManager.XmlWriteManager.WriteAttribute(stroked_Attribute, writeValue);
			}
			writeValue = strokecolorValue;
			partManager.XmlWriteManager.WriteAttribute(strokecolor_Attribute, writeValue);
			writeValue = strokeweightValue;
			partManager.XmlWriteManager.WriteAttribute(strokeweight_Attribute, writeValue);
			if (insetpenValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)insetpenValue.Value);
				partManager.XmlWriteManager.WriteAttribute(insetpen_Attribute, writeValue);
			}
			if (sptValue.HasValue)
			{
				// The float is formatted with the invariant culture, so the reader's float.Parse
				// accepts it.
				writeValue = sptValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/spt", writeValue);
			}
			if (connectortypeValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_ConnectorType>(connectortypeValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/connectortype", writeValue);
			}
			if (bwmodeValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_BWMode>(bwmodeValue.Value);
				partManager.XmlWriteManager.WriteAttribute(bwmode_Attribute, writeValue);
			}
			if (bwpureValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_BWMode>(bwpureValue.Value);
				partManager.XmlWriteManager.WriteAttribute(bwpure_Attribute, writeValue);
			}
			if (bwnormalValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_BWMode>(bwnormalValue.Value);
				partManager.XmlWriteManager.WriteAttribute(bwnormal_Attribute, writeValue);
			}
			if (forcedashValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)forcedashValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/forcedash", writeValue);
			}
			if (oleiconValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)oleiconValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/oleicon", writeValue);
			}
			if (oleValue.HasValue)
			{
				// No ST_TrueFalse cast here. ST_TrueFalseBlank.ToString takes the bool directly,
				// matching ParseBool on read.
				writeValue = ST_TrueFalseBlank.ToString(oleValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/ole", writeValue);
			}
			if (preferrelativeValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)preferrelativeValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/preferrelative", writeValue);
			}
			if (cliptowrapValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)cliptowrapValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/cliptowrap", writeValue);
			}
			if (clipValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)clipValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/clip", writeValue);
			}
			// 'type' is written as the caller's string unchanged, the same form the read method
			// returns.
			writeValue = typeValue;
			partManager.XmlWriteManager.WriteAttribute(type_Attribute, writeValue);
			writeValue = adjValue;
			partManager.XmlWriteManager.WriteAttribute(adj_Attribute, writeValue);
			writeValue = pathValue;
			partManager.XmlWriteManager.WriteAttribute(path_Attribute, writeValue);
			writeValue = gfxdataValue;
			partManager.XmlWriteManager.WriteAttribute(gfxdata_Attribute, writeValue);
			writeValue = equationxmlValue;
			partManager.XmlWriteManager.WriteAttribute(equationxml_Attribute, writeValue);
		}
		#endregion //WriteShapeElement
		#endregion //shape

		#region shapetype

		
		#region ReadShapetypeElement
		/// <summary>
		/// Reads the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace.  Read-related values will be returned in the out parameters
		/// </summary>
		/// <param name="partManager">The part manager for the part being read</param>
		// Attribute group decomposition out params
		/// <param name="idValue">A normalized value of 'urn:schemas-microsoft-com:vml/id' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="styleValue">A normalized value of 'style' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="hrefValue">A normalized value of 'href' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="targetValue">A normalized value of 'target' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="classValue">A normalized value of 'class' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="titleValue">A normalized value of 'title' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="altValue">A normalized value of 'alt' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="coordsizeValue">A normalized value of 'coordsize' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="coordoriginValue">A normalized value of 'coordorigin' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="wrapcoordsValue">A normalized value of 'wrapcoords' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="printValue">A normalized value of 'print' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="spidValue">A normalized value of 'urn:schemas-microsoft-com:office:office/spid' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="onedValue">A normalized value of 'urn:schemas-microsoft-com:office:office/oned' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="regroupidValue">A normalized value of 'urn:schemas-microsoft-com:office:office/regroupid' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="doubleclicknotifyValue">A normalized value of 'urn:schemas-microsoft-com:office:office/doubleclicknotify' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="buttonValue">A normalized value of 'urn:schemas-microsoft-com:office:office/button' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="userhiddenValue">A normalized value of 'urn:schemas-microsoft-com:office:office/userhidden' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="bulletValue">A normalized value of 'urn:schemas-microsoft-com:office:office/bullet' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="hrValue">A normalized value of 'urn:schemas-microsoft-com:office:office/hr' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="hrstdValue">A normalized value of 'urn:schemas-microsoft-com:office:office/hrstd' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="hrnoshadeValue">A normalized value of 'urn:schemas-microsoft-com:office:office/hrnoshade' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="hrpctValue">A normalized value of 'urn:schemas-microsoft-com:office:office/hrpct' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="hralignValue">A normalized value of 'urn:schemas-microsoft-com:office:office/hralign' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="allowincellValue">A normalized value of 'urn:schemas-microsoft-com:office:office/allowincell' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="allowoverlapValue">A normalized value of 'urn:schemas-microsoft-com:office:office/allowoverlap' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="userdrawnValue">A normalized value of 'urn:schemas-microsoft-com:office:office/userdrawn' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="bordertopcolorValue">A normalized value of 'bordertopcolor' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="borderleftcolorValue">A normalized value of 'borderleftcolor' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="borderbottomcolorValue">A normalized value of 'borderbottomcolor' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="borderrightcolorValue">A normalized value of 'borderrightcolor' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="dgmlayoutValue">A normalized value of 'urn:schemas-microsoft-com:office:office/dgmlayout' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="dgmnodekindValue">A normalized value of 'urn:schemas-microsoft-com:office:office/dgmnodekind' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="dgmlayoutmruValue">A normalized value of 'urn:schemas-microsoft-com:office:office/dgmlayoutmru' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="insetmodeValue">A normalized value of 'urn:schemas-microsoft-com:office:office/insetmode' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="chromakeyValue">A normalized value of 'chromakey' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="filledValue">A normalized value of 'filled' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="fillcolorValue">A normalized value of 'fillcolor' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="opacityValue">A normalized value of 'opacity' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="strokedValue">A normalized value of 'stroked' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="strokecolorValue">A normalized value of 'strokecolor' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="strokeweightValue">A normalized value of 'strokeweight' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="insetpenValue">A normalized value of 'insetpen' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="sptValue">A normalized value of 'urn:schemas-microsoft-com:office:office/spt' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="connectortypeValue">A normalized value of 'urn:schemas-microsoft-com:office:office/connectortype' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="bwmodeValue">A normalized value of 'bwmode' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="bwpureValue">A normalized value of 'bwpure' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="bwnormalValue">A normalized value of 'bwnormal' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="forcedashValue">A normalized value of 'urn:schemas-microsoft-com:office:office/forcedash' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="oleiconValue">A normalized value of 'urn:schemas-microsoft-com:office:office/oleicon' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="oleValue">A normalized value of 'urn:schemas-microsoft-com:office:office/ole' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="preferrelativeValue">A normalized value of 'urn:schemas-microsoft-com:office:office/preferrelative' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="cliptowrapValue">A normalized value of 'urn:schemas-microsoft-com:office:office/cliptowrap' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="clipValue">A normalized value of 'urn:schemas-microsoft-com:office:office/clip' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="adjValue">A normalized value of 'adj' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="pathValue">A normalized value of 'path' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="masterValue">A normalized value of 'master' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		public static void ReadShapetypeElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			out string idValue,
			out string styleValue,
			out string hrefValue,
			out string targetValue,
			out string classValue,
			out string titleValue,
			out string altValue,
			out string coordsizeValue,
			out string coordoriginValue,
			out string wrapcoordsValue,
			out bool? printValue,
			out string spidValue,
			out bool? onedValue,
			out string regroupidValue,
			out bool? doubleclicknotifyValue,
			out bool? buttonValue,
			out bool? userhiddenValue,
			out bool? bulletValue,
			out bool? hrValue,
			out bool? hrstdValue,
			out bool? hrnoshadeValue,
			out float? hrpctValue,
			out ST_HrAlign? hralignValue,
			out bool? allowincellValue,
			out bool? allowoverlapValue,
			out bool? userdrawnValue,
			out string bordertopcolorValue,
			out string borderleftcolorValue,
			out string borderbottomcolorValue,
			out string borderrightcolorValue,
			out string dgmlayoutValue,
			out string dgmnodekindValue,
			out string dgmlayoutmruValue,
			out ST_InsetMode? insetmodeValue,
			out string chromakeyValue,
			out bool? filledValue,
			out string fillcolorValue,
			out string opacityValue,
			out bool? strokedValue,
			out string strokecolorValue,
			out string strokeweightValue,
			out bool? insetpenValue,
			out float? sptValue,
			out ST_ConnectorType? connectortypeValue,
			out ST_BWMode? bwmodeValue,
			out ST_BWMode? bwpureValue,
			out ST_BWMode? bwnormalValue,
			out bool? forcedashValue,
			out bool? oleiconValue,
			out bool? oleValue,
			out bool? preferrelativeValue,
			out bool? cliptowrapValue,
			out bool? clipValue,
			out string adjValue,
			out string pathValue,
			out string masterValue )
		{
			// Outputs start null. Unlike shape, this element has no 'type', 'gfxdata' or
			// 'equationxml' output but does have 'master'.
			idValue = null;
			styleValue = null;
			hrefValue = null;
			targetValue = null;
			classValue = null;
			titleValue = null;
			altValue = null;
			coordsizeValue = null;
			coordoriginValue = null;
			wrapcoordsValue = null;
			printValue = null;
			spidValue = null;
			onedValue = null;
			regroupidValue = null;
			doubleclicknotifyValue = null;
			buttonValue = null;
			userhiddenValue = null;
			bulletValue = null;
			hrValue = null;
			hrstdValue = null;
			hrnoshadeValue = null;
			hrpctValue = null;
			hralignValue = null;
			allowincellValue = null;
			allowoverlapValue = null;
			userdrawnValue = null;
			bordertopcolorValue = null;
			borderleftcolorValue = null;
			borderbottomcolorValue = null;
			borderrightcolorValue = null;
			dgmlayoutValue = null;
			dgmnodekindValue = null;
			dgmlayoutmruValue = null;
			insetmodeValue = null;
			chromakeyValue = null;
			filledValue = null;
			fillcolorValue = null;
			opacityValue = null;
			strokedValue = null;
			strokecolorValue = null;
			strokeweightValue = null;
			insetpenValue = null;
			sptValue = null;
			connectortypeValue = null;
			bwmodeValue = null;
			bwpureValue = null;
			bwnormalValue = null;
			forcedashValue = null;
			oleiconValue = null;
			oleValue = null;
			preferrelativeValue = null;
			cliptowrapValue = null;
			clipValue = null;
			adjValue = null;
			pathValue = null;
			masterValue = null;
			foreach( global::Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case id_Attribute:
						idValue = attrValue.Value;
						break;
					case style_Attribute:
						styleValue = attrValue.Value;
						break;
					case href_Attribute:
						hrefValue = attrValue.Value;
						break;
					case target_Attribute:
						targetValue = attrValue.Value;
						break;
					case class_Attribute:
						classValue = attrValue.Value;
						break;
					case title_Attribute:
						titleValue = attrValue.Value;
						break;
					case alt_Attribute:
						altValue = attrValue.Value;
						break;
					case coordsize_Attribute:
						coordsizeValue = attrValue.Value;
						break;
					case coordorigin_Attribute:
						coordoriginValue = attrValue.Value;
						break;
					case wrapcoords_Attribute:
						wrapcoordsValue = attrValue.Value;
						break;
					case print_Attribute:
            printValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/spid":
						spidValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/oned":
            onedValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/regroupid":
						regroupidValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/doubleclicknotify":
            doubleclicknotifyValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/button":
            buttonValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/userhidden":
            userhiddenValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/bullet":
            bulletValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/hr":
            hrValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/hrstd":
            hrstdValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/hrnoshade":
            hrnoshadeValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/hrpct":
                        // Parsed as a float with the invariant culture, as on shape.
                        hrpctValue = float.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "urn:schemas-microsoft-com:office:office/hralign":
						hralignValue = ParseAttributeEnumValue<ST_HrAlign>(attrValue.Value, ST_HrAlign.left);
						break;
					case "urn:schemas-microsoft-com:office:office/allowincell":
            allowincellValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/allowoverlap":
            allowoverlapValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/userdrawn":
            userdrawnValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case bordertopcolor_Attribute:
						bordertopcolorValue = attrValue.Value;
						break;
					case borderleftcolor_Attribute:
						borderleftcolorValue = attrValue.Value;
						break;
					case borderbottomcolor_Attribute:
						borderbottomcolorValue = attrValue.Value;
						break;
					case borderrightcolor_Attribute:
						borderrightcolorValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/dgmlayout":
						dgmlayoutValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/dgmnodekind":
						dgmnodekindValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/dgmlayoutmru":
						dgmlayoutmruValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/insetmode":
						insetmodeValue = ParseAttributeEnumValue<ST_InsetMode>(attrValue.Value, ST_InsetMode.auto);
						break;
					case chromakey_Attribute:
						chromakeyValue = attrValue.Value;
						break;
					case filled_Attribute:
            filledValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case fillcolor_Attribute:
						fillcolorValue = attrValue.Value;
						break;
					case opacity_Attribute:
						opacityValue = attrValue.Value;
						break;
					case stroked_Attribute:
            strokedValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case strokecolor_Attribute:
						strokecolorValue = attrValue.Value;
						break;
					case strokeweight_Attribute:
						strokeweightValue = attrValue.Value;
						break;
					case insetpen_Attribute:
            insetpenValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/spt":
                        sptValue = float.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "urn:schemas-microsoft-com:office:office/connectortype":
						connectortypeValue = ParseAttributeEnumValue<ST_ConnectorType>(attrValue.Value, ST_ConnectorType.none);
						break;
					case bwmode_Attribute:
						bwmodeValue = ParseAttributeEnumValue<ST_BWMode>(attrValue.Value, ST_BWMode.color);
						break;
					case bwpure_Attribute:
						bwpureValue = ParseAttributeEnumValue<ST_BWMode>(attrValue.Value, ST_BWMode.color);
						break;
					case bwnormal_Attribute:
						bwnormalValue = ParseAttributeEnumValue<ST_BWMode>(attrValue.Value, ST_BWMode.color);
						break;
					case "urn:schemas-microsoft-com:office:office/forcedash":
            forcedashValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/oleicon":
            oleiconValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/ole":
            // Uses ST_TrueFalseBlank, as ReadShapeElement does. The writer uses the matching
            // ToString.
            oleValue = ST_TrueFalseBlank.ParseBool(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/preferrelative":
            preferrelativeValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/cliptowrap":
            cliptowrapValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/clip":
            clipValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case adj_Attribute:
						adjValue = attrValue.Value;
						break;
					case path_Attribute:
						pathValue = attrValue.Value;
						break;
					// 'master' is read only by the shapetype methods.
					case master_Attribute:
						masterValue = attrValue.Value;
						break;
				}
			}
		}
		#endregion //ReadShapetypeElement

		#region WriteShapetypeElement
		/// <summary>
		/// Writes the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace.  The element will have been written to the part/fragment passed it in the 'partManager'
		/// </summary>
		/// <param name="partManager">The part manager for the part being written</param>
		// Attribute group decomposition params
		/// <param name="idValue">A value to write out for the 'urn:schemas-microsoft-com:vml/id' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="styleValue">A value to write out for the 'style' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="hrefValue">A value to write out for the 'href' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="targetValue">A value to write out for the 'target' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="classValue">A value to write out for the 'class' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="titleValue">A value to write out for the 'title' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="altValue">A value to write out for the 'alt' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="coordsizeValue">A value to write out for the 'coordsize' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="coordoriginValue">A value to write out for the 'coordorigin' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="wrapcoordsValue">A value to write out for the 'wrapcoords' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="printValue">A value to write out for the 'print' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="spidValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/spid' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="onedValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/oned' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="regroupidValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/regroupid' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="doubleclicknotifyValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/doubleclicknotify' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="buttonValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/button' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="userhiddenValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/userhidden' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="bulletValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/bullet' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="hrValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/hr' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="hrstdValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/hrstd' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="hrnoshadeValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/hrnoshade' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="hrpctValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/hrpct' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="hralignValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/hralign' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="allowincellValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/allowincell' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="allowoverlapValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/allowoverlap' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="userdrawnValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/userdrawn' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="bordertopcolorValue">A value to write out for the 'bordertopcolor' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="borderleftcolorValue">A value to write out for the 'borderleftcolor' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="borderbottomcolorValue">A value to write out for the 'borderbottomcolor' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="borderrightcolorValue">A value to write out for the 'borderrightcolor' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="dgmlayoutValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/dgmlayout' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="dgmnodekindValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/dgmnodekind' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="dgmlayoutmruValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/dgmlayoutmru' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="insetmodeValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/insetmode' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="chromakeyValue">A value to write out for the 'chromakey' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="filledValue">A value to write out for the 'filled' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="fillcolorValue">A value to write out for the 'fillcolor' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="opacityValue">A value to write out for the 'opacity' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="strokedValue">A value to write out for the 'stroked' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="strokecolorValue">A value to write out for the 'strokecolor' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="strokeweightValue">A value to write out for the 'strokeweight' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="insetpenValue">A value to write out for the 'insetpen' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="sptValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/spt' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="connectortypeValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/connectortype' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="bwmodeValue">A value to write out for the 'bwmode' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="bwpureValue">A value to write out for the 'bwpure' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="bwnormalValue">A value to write out for the 'bwnormal' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="forcedashValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/forcedash' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="oleiconValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/oleicon' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="oleValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/ole' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="preferrelativeValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/preferrelative' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="cliptowrapValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/cliptowrap' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="clipValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/clip' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="adjValue">A value to write out for the 'adj' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="pathValue">A value to write out for the 'path' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="masterValue">A value to write out for the 'master' in the 'shapetype' element in the 'urn:schemas-microsoft-com:vml/shapetype' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		public static void WriteShapetypeElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			string idValue = null,
			string styleValue = null,
			string hrefValue = null,
			string targetValue = null,
			string classValue = null,
			string titleValue = null,
			string altValue = null,
			string coordsizeValue = null,
			string coordoriginValue = null,
			string wrapcoordsValue = null,
			bool? printValue = null,
			string spidValue = null,
			bool? onedValue = null,
			string regroupidValue = null,
			bool? doubleclicknotifyValue = null,
			bool? buttonValue = null,
			bool? userhiddenValue = null,
			bool? bulletValue = null,
			bool? hrValue = null,
			bool? hrstdValue = null,
			bool? hrnoshadeValue = null,
			float? hrpctValue = null,
			ST_HrAlign? hralignValue = null,
			bool? allowincellValue = null,
			bool? allowoverlapValue = null,
			bool? userdrawnValue = null,
			string bordertopcolorValue = null,
			string borderleftcolorValue = null,
			string borderbottomcolorValue = null,
			string borderrightcolorValue = null,
			string dgmlayoutValue = null,
			string dgmnodekindValue = null,
			string dgmlayoutmruValue = null,
			ST_InsetMode? insetmodeValue = null,
			string chromakeyValue = null,
			bool? filledValue = null,
			string fillcolorValue = null,
			string opacityValue = null,
			bool? strokedValue = null,
			string strokecolorValue = null,
			string strokeweightValue = null,
			bool? insetpenValue = null,
			float? sptValue = null,
			ST_ConnectorType? connectortypeValue = null,
			ST_BWMode? bwmodeValue = null,
			ST_BWMode? bwpureValue = null,
			ST_BWMode? bwnormalValue = null,
			bool? forcedashValue = null,
			bool? oleiconValue = null,
			bool? oleValue = null,
			bool? preferrelativeValue = null,
			bool? cliptowrapValue = null,
			bool? clipValue = null,
			string adjValue = null,
			string pathValue = null,
			string masterValue = null )
		{
			// WriteStartElement for 'shapetype'
			partManager.XmlWriteManager.WriteStartElement(shapetype, _NamespacePrefix);
			// Written in parameter order. The 'master' attribute comes last.
			string writeValue;
			writeValue = idValue;
			partManager.XmlWriteManager.WriteAttribute(id_Attribute, writeValue);
			writeValue = styleValue;
			partManager.XmlWriteManager.WriteAttribute(style_Attribute, writeValue);
			writeValue = hrefValue;
			partManager.XmlWriteManager.WriteAttribute(href_Attribute, writeValue);
			writeValue = targetValue;
			partManager.XmlWriteManager.WriteAttribute(target_Attribute, writeValue);
			writeValue = classValue;
			partManager.XmlWriteManager.WriteAttribute(class_Attribute, writeValue);
			writeValue = titleValue;
			partManager.XmlWriteManager.WriteAttribute(title_Attribute, writeValue);
			writeValue = altValue;
			partManager.XmlWriteManager.WriteAttribute(alt_Attribute, writeValue);
			writeValue = coordsizeValue;
			partManager.XmlWriteManager.WriteAttribute(coordsize_Attribute, writeValue);
			writeValue = coordoriginValue;
			partManager.XmlWriteManager.WriteAttribute(coordorigin_Attribute, writeValue);
			writeValue = wrapcoordsValue;
			partManager.XmlWriteManager.WriteAttribute(wrapcoords_Attribute, writeValue);
			if (printValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)printValue.Value);
				partManager.XmlWriteManager.WriteAttribute(print_Attribute, writeValue);
			}
			writeValue = spidValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/spid", writeValue);
			if (onedValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)onedValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/oned", writeValue);
			}
			writeValue = regroupidValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/regroupid", writeValue);
			if (doubleclicknotifyValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)doubleclicknotifyValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/doubleclicknotify", writeValue);
			}
			if (buttonValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)buttonValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/button", writeValue);
			}
			if (userhiddenValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)userhiddenValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/userhidden", writeValue);
			}
			if (bulletValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)bulletValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/bullet", writeValue);
			}
			if (hrValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)hrValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hr", writeValue);
			}
			if (hrstdValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)hrstdValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hrstd", writeValue);
			}
			if (hrnoshadeValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)hrnoshadeValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hrnoshade", writeValue);
			}
			if (hrpctValue.HasValue)
			{
				writeValue = hrpctValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hrpct", writeValue);
			}
			if (hralignValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_HrAlign>(hralignValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hralign", writeValue);
			}
			if (allowincellValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)allowincellValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/allowincell", writeValue);
			}
			if (allowoverlapValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)allowoverlapValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/allowoverlap", writeValue);
			}
			if (userdrawnValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)userdrawnValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/userdrawn", writeValue);
			}
			writeValue = bordertopcolorValue;
			partManager.XmlWriteManager.WriteAttribute(bordertopcolor_Attribute, writeValue);
			writeValue = borderleftcolorValue;
			partManager.XmlWriteManager.WriteAttribute(borderleftcolor_Attribute, writeValue);
			writeValue = borderbottomcolorValue;
			partManager.XmlWriteManager.WriteAttribute(borderbottomcolor_Attribute, writeValue);
			writeValue = borderrightcolorValue;
			partManager.XmlWriteManager.WriteAttribute(borderrightcolor_Attribute, writeValue);
			writeValue = dgmlayoutValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/dgmlayout", writeValue);
			writeValue = dgmnodekindValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/dgmnodekind", writeValue);
			writeValue = dgmlayoutmruValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/dgmlayoutmru", writeValue);
			if (insetmodeValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_InsetMode>(insetmodeValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/insetmode", writeValue);
			}
			writeValue = chromakeyValue;
			partManager.XmlWriteManager.WriteAttribute(chromakey_Attribute, writeValue);
			if (filledValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)filledValue.Value);
				partManager.XmlWriteManager.WriteAttribute(filled_Attribute, writeValue);
			}
			writeValue = fillcolorValue;
			partManager.XmlWriteManager.WriteAttribute(fillcolor_Attribute, writeValue);
			writeValue = opacityValue;
			partManager.XmlWriteManager.WriteAttribute(opacity_Attribute, writeValue);
			if (strokedValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)strokedValue.Value);
				partManager.XmlWriteManager.WriteAttribute(stroked_Attribute, writeValue);
			}
			writeValue = strokecolorValue;
			partManager.XmlWriteManager.WriteAttribute(strokecolor_Attribute, writeValue);
			writeValue = strokeweightValue;
			partManager.XmlWriteManager.WriteAttribute(strokeweight_Attribute, writeValue);
			if (insetpenValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)insetpenValue.Value);
				partManager.XmlWriteManager.WriteAttribute(insetpen_Attribute, writeValue);
			}
			if (sptValue.HasValue)
			{
				writeValue = sptValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/spt", writeValue);
			}
			if (connectortypeValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_ConnectorType>(connectortypeValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/connectortype", writeValue);
			}
			if (bwmodeValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_BWMode>(bwmodeValue.Value);
				partManager.XmlWriteManager.WriteAttribute(bwmode_Attribute, writeValue);
			}
			if (bwpureValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_BWMode>(bwpureValue.Value);
				partManager.XmlWriteManager.WriteAttribute(bwpure_Attribute, writeValue);
			}
			if (bwnormalValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_BWMode>(bwnormalValue.Value);
				partManager.XmlWriteManager.WriteAttribute(bwnormal_Attribute, writeValue);
			}
			if (forcedashValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)forcedashValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/forcedash", writeValue);
			}
			if (oleiconValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)oleiconValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/oleicon", writeValue);
			}
			if (oleValue.HasValue)
			{
				// The blank-aware conversion matches the shapetype reader.
				writeValue = ST_TrueFalseBlank.ToString(oleValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/ole", writeValue);
			}
			if (preferrelativeValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)preferrelativeValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/preferrelative", writeValue);
			}
			if (cliptowrapValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)cliptowrapValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/cliptowrap", writeValue);
			}
			if (clipValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)clipValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/clip", writeValue);
			}
			writeValue = adjValue;
			partManager.XmlWriteManager.WriteAttribute(adj_Attribute, writeValue);
			writeValue = pathValue;
			partManager.XmlWriteManager.WriteAttribute(path_Attribute, writeValue);
			writeValue = masterValue;
			partManager.XmlWriteManager.WriteAttribute(master_Attribute, writeValue);
		}
		#endregion //WriteShapetypeElement
		#endregion //shapetype

		#region stroke

		
		#region ReadStrokeElement
		/// <summary>
		/// Reads the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace.  Read-related values will be returned in the out parameters
		/// </summary>
		/// <param name="partManager">The part manager for the part being read</param>
		// Attribute group decomposition out params
		/// <param name="idValue">A normalized value of 'urn:schemas-microsoft-com:vml/id' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="onValue">A normalized value of 'on' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="weightValue">A normalized value of 'weight' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="colorValue">A normalized value of 'color' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="opacityValue">A normalized value of 'opacity' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="linestyleValue">A normalized value of 'linestyle' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="miterlimitValue">A normalized value of 'miterlimit' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="joinstyleValue">A normalized value of 'joinstyle' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="endcapValue">A normalized value of 'endcap' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="dashstyleValue">A normalized value of 'dashstyle' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="filltypeValue">A normalized value of 'filltype' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="srcValue">A normalized value of 'src' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="imageaspectValue">A normalized value of 'imageaspect' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="imagesizeValue">A normalized value of 'imagesize' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="imagealignshapeValue">A normalized value of 'imagealignshape' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="color2Value">A normalized value of 'color2' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="startarrowValue">A normalized value of 'startarrow' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="startarrowwidthValue">A normalized value of 'startarrowwidth' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="startarrowlengthValue">A normalized value of 'startarrowlength' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="endarrowValue">A normalized value of 'endarrow' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="endarrowwidthValue">A normalized value of 'endarrowwidth' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="endarrowlengthValue">A normalized value of 'endarrowlength' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="hrefValue">A normalized value of 'urn:schemas-microsoft-com:office:office/href' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="althrefValue">A normalized value of 'urn:schemas-microsoft-com:office:office/althref' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="titleValue">A normalized value of 'urn:schemas-microsoft-com:office:office/title' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="forcedashValue">A normalized value of 'urn:schemas-microsoft-com:office:office/forcedash' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="idValue_Relationships">A normalized value of 'http://purl.oclc.org/ooxml/officeDocument/relationships/id' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="insetpenValue">A normalized value of 'insetpen' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="relidValue">A normalized value of 'urn:schemas-microsoft-com:office:office/relid' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		public static void ReadStrokeElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			out string idValue,
			out bool? onValue,
			out string weightValue,
			out string colorValue,
			out string opacityValue,
			out ST_StrokeLineStyle? linestyleValue,
			out decimal? miterlimitValue,
			out ST_StrokeJoinStyle? joinstyleValue,
			out ST_StrokeEndCap? endcapValue,
			out string dashstyleValue,
			out ST_FillType? filltypeValue,
			out string srcValue,
			out ST_ImageAspect? imageaspectValue,
			out string imagesizeValue,
			out bool? imagealignshapeValue,
			out string color2Value,
			out ST_StrokeArrowType? startarrowValue,
			out ST_StrokeArrowWidth? startarrowwidthValue,
			out ST_StrokeArrowLength? startarrowlengthValue,
			out ST_StrokeArrowType? endarrowValue,
			out ST_StrokeArrowWidth? endarrowwidthValue,
			out ST_StrokeArrowLength? endarrowlengthValue,
			out string hrefValue,
			out string althrefValue,
			out string titleValue,
			out bool? forcedashValue,
			out string idValue_Relationships,
			out bool? insetpenValue,
			out string relidValue )
		{
			// Outputs start null, so a stroke with no attributes returns all nulls.
			idValue = null;
			onValue = null;
			weightValue = null;
			colorValue = null;
			opacityValue = null;
			linestyleValue = null;
			miterlimitValue = null;
			joinstyleValue = null;
			endcapValue = null;
			dashstyleValue = null;
			filltypeValue = null;
			srcValue = null;
			imageaspectValue = null;
			imagesizeValue = null;
			imagealignshapeValue = null;
			color2Value = null;
			startarrowValue = null;
			startarrowwidthValue = null;
			startarrowlengthValue = null;
			endarrowValue = null;
			endarrowwidthValue = null;
			endarrowlengthValue = null;
			hrefValue = null;
			althrefValue = null;
			titleValue = null;
			forcedashValue = null;
			idValue_Relationships = null;
			insetpenValue = null;
			relidValue = null;
			foreach( global::Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case id_Attribute:
						idValue = attrValue.Value;
						break;
					case on_Attribute:
            onValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case weight_Attribute:
						weightValue = attrValue.Value;
						break;
					case color_Attribute:
						colorValue = attrValue.Value;
						break;
					case opacity_Attribute:
						opacityValue = attrValue.Value;
						break;
					case linestyle_Attribute:
						// The enum attributes (line style, join, cap, fill type, aspect, arrows)
						// each pass a second argument to ParseAttributeEnumValue. The start and
						// end arrow pairs use the same values as each other.
						linestyleValue = ParseAttributeEnumValue<ST_StrokeLineStyle>(attrValue.Value, ST_StrokeLineStyle.single);
						break;
					case miterlimit_Attribute:
                        // 'miterlimit' is a decimal parsed with the invariant culture. Invalid
                        // text throws.
                        miterlimitValue = decimal.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case joinstyle_Attribute:
						joinstyleValue = ParseAttributeEnumValue<ST_StrokeJoinStyle>(attrValue.Value, ST_StrokeJoinStyle.round);
						break;
					case endcap_Attribute:
						endcapValue = ParseAttributeEnumValue<ST_StrokeEndCap>(attrValue.Value, ST_StrokeEndCap.flat);
						break;
					case dashstyle_Attribute:
						dashstyleValue = attrValue.Value;
						break;
					case filltype_Attribute:
						// 'filltype' on stroke uses ST_FillType, the same enum that 'type' uses on
						// fill.
						filltypeValue = ParseAttributeEnumValue<ST_FillType>(attrValue.Value, ST_FillType.gradientCenter);
						break;
					case src_Attribute:
						srcValue = attrValue.Value;
						break;
					case imageaspect_Attribute:
						imageaspectValue = ParseAttributeEnumValue<ST_ImageAspect>(attrValue.Value, ST_ImageAspect.ignore);
						break;
					case imagesize_Attribute:
						imagesizeValue = attrValue.Value;
						break;
					case imagealignshape_Attribute:
            imagealignshapeValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case color2_Attribute:
						color2Value = attrValue.Value;
						break;
					case startarrow_Attribute:
						startarrowValue = ParseAttributeEnumValue<ST_StrokeArrowType>(attrValue.Value, ST_StrokeArrowType.none);
						break;
					case startarrowwidth_Attribute:
						startarrowwidthValue = ParseAttributeEnumValue<ST_StrokeArrowWidth>(attrValue.Value, ST_StrokeArrowWidth.narrow);
						break;
					case startarrowlength_Attribute:
						// The member name is _short because "short" is a C# keyword.
						// GetEnumAttributeString produces the attribute text on write.
						startarrowlengthValue = ParseAttributeEnumValue<ST_StrokeArrowLength>(attrValue.Value, ST_StrokeArrowLength._short);
						break;
					case endarrow_Attribute:
						endarrowValue = ParseAttributeEnumValue<ST_StrokeArrowType>(attrValue.Value, ST_StrokeArrowType.none);
						break;
					case endarrowwidth_Attribute:
						endarrowwidthValue = ParseAttributeEnumValue<ST_StrokeArrowWidth>(attrValue.Value, ST_StrokeArrowWidth.narrow);
						break;
					case endarrowlength_Attribute:
						endarrowlengthValue = ParseAttributeEnumValue<ST_StrokeArrowLength>(attrValue.Value, ST_StrokeArrowLength._short);
						break;
					case "urn:schemas-microsoft-com:office:office/href":
						hrefValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/althref":
						althrefValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/title":
						titleValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/forcedash":
            forcedashValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue_Relationships = attrValue.Value;
						break;
					// 'insetpen' sits after the relationship id in the argument lists. Read and
					// write keep the same position.
					case insetpen_Attribute:
            insetpenValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/relid":
						relidValue = attrValue.Value;
						break;
				}
			}
		}
		#endregion //ReadStrokeElement

		#region WriteStrokeElement
		/// <summary>
		/// Writes the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace.  The element will have been written to the part/fragment passed it in the 'partManager'
		/// </summary>
		/// <param name="partManager">The part manager for the part being written</param>
		// Attribute group decomposition params
		/// <param name="idValue">A value to write out for the 'urn:schemas-microsoft-com:vml/id' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="onValue">A value to write out for the 'on' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="weightValue">A value to write out for the 'weight' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="colorValue">A value to write out for the 'color' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="opacityValue">A value to write out for the 'opacity' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="linestyleValue">A value to write out for the 'linestyle' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="miterlimitValue">A value to write out for the 'miterlimit' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="joinstyleValue">A value to write out for the 'joinstyle' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="endcapValue">A value to write out for the 'endcap' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="dashstyleValue">A value to write out for the 'dashstyle' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="filltypeValue">A value to write out for the 'filltype' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="srcValue">A value to write out for the 'src' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="imageaspectValue">A value to write out for the 'imageaspect' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="imagesizeValue">A value to write out for the 'imagesize' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="imagealignshapeValue">A value to write out for the 'imagealignshape' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="color2Value">A value to write out for the 'color2' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="startarrowValue">A value to write out for the 'startarrow' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="startarrowwidthValue">A value to write out for the 'startarrowwidth' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="startarrowlengthValue">A value to write out for the 'startarrowlength' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="endarrowValue">A value to write out for the 'endarrow' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="endarrowwidthValue">A value to write out for the 'endarrowwidth' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="endarrowlengthValue">A value to write out for the 'endarrowlength' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="hrefValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/href' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="althrefValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/althref' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="titleValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/title' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="forcedashValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/forcedash' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="idValue_Relationships">A value to write out for the 'http://purl.oclc.org/ooxml/officeDocument/relationships/id' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="insetpenValue">A value to write out for the 'insetpen' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="relidValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/relid' in the 'stroke' element in the 'urn:schemas-microsoft-com:vml/stroke' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		public static void WriteStrokeElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			string idValue = null,
			bool? onValue = null,
			string weightValue = null,
			string colorValue = null,
			string opacityValue = null,
			ST_StrokeLineStyle? linestyleValue = null,
			decimal? miterlimitValue = null,
			ST_StrokeJoinStyle? joinstyleValue = null,
			ST_StrokeEndCap? endcapValue = null,
			string dashstyleValue = null,
			ST_FillType? filltypeValue = null,
			string srcValue = null,
			ST_ImageAspect? imageaspectValue = null,
			string imagesizeValue = null,
			bool? imagealignshapeValue = null,
			string color2Value = null,
			ST_StrokeArrowType? startarrowValue = null,
			ST_StrokeArrowWidth? startarrowwidthValue = null,
			ST_StrokeArrowLength? startarrowlengthValue = null,
			ST_StrokeArrowType? endarrowValue = null,
			ST_StrokeArrowWidth? endarrowwidthValue = null,
			ST_StrokeArrowLength? endarrowlengthValue = null,
			string hrefValue = null,
			string althrefValue = null,
			string titleValue = null,
			bool? forcedashValue = null,
			string idValue_Relationships = null,
			bool? insetpenValue = null,
			string relidValue = null )
		{
			// WriteStartElement for 'stroke'
			partManager.XmlWriteManager.WriteStartElement(stroke, _NamespacePrefix);
			// Written in parameter order. The string attributes are always passed on, and the
			// value types are written only when set.
			string writeValue;
			writeValue = idValue;
			partManager.XmlWriteManager.WriteAttribute(id_Attribute, writeValue);
			if (onValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)onValue.Value);
				partManager.XmlWriteManager.WriteAttribute(on_Attribute, writeValue);
			}
			writeValue = weightValue;
			partManager.XmlWriteManager.WriteAttribute(weight_Attribute, writeValue);
			writeValue = colorValue;
			partManager.XmlWriteManager.WriteAttribute(color_Attribute, writeValue);
			writeValue = opacityValue;
			partManager.XmlWriteManager.WriteAttribute(opacity_Attribute, writeValue);
			if (linestyleValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_StrokeLineStyle>(linestyleValue.Value);
				partManager.XmlWriteManager.WriteAttribute(linestyle_Attribute, writeValue);
			}
			if (miterlimitValue.HasValue)
			{
				// Invariant-culture decimal, so 8m becomes "8" and 1.5m becomes "1.5".
				writeValue = miterlimitValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(miterlimit_Attribute, writeValue);
			}
			if (joinstyleValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_StrokeJoinStyle>(joinstyleValue.Value);
				partManager.XmlWriteManager.WriteAttribute(joinstyle_Attribute, writeValue);
			}
			if (endcapValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_StrokeEndCap>(endcapValue.Value);
				partManager.XmlWriteManager.WriteAttribute(endcap_Attribute, writeValue);
			}
			writeValue = dashstyleValue;
			partManager.XmlWriteManager.WriteAttribute(dashstyle_Attribute, writeValue);
			if (filltypeValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_FillType>(filltypeValue.Value);
				partManager.XmlWriteManager.WriteAttribute(filltype_Attribute, writeValue);
			}
			writeValue = srcValue;
			partManager.XmlWriteManager.WriteAttribute(src_Attribute, writeValue);
			if (imageaspectValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_ImageAspect>(imageaspectValue.Value);
				partManager.XmlWriteManager.WriteAttribute(imageaspect_Attribute, writeValue);
			}
			writeValue = imagesizeValue;
			partManager.XmlWriteManager.WriteAttribute(imagesize_Attribute, writeValue);
			if (imagealignshapeValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)imagealignshapeValue.Value);
				partManager.XmlWriteManager.WriteAttribute(imagealignshape_Attribute, writeValue);
			}
			writeValue = color2Value;
			partManager.XmlWriteManager.WriteAttribute(color2_Attribute, writeValue);
			if (startarrowValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_StrokeArrowType>(startarrowValue.Value);
				partManager.XmlWriteManager.WriteAttribute(startarrow_Attribute, writeValue);
			}
			if (startarrowwidthValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_StrokeArrowWidth>(startarrowwidthValue.Value);
				partManager.XmlWriteManager.WriteAttribute(startarrowwidth_Attribute, writeValue);
			}
			if (startarrowlengthValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_StrokeArrowLength>(startarrowlengthValue.Value);
				partManager.XmlWriteManager.WriteAttribute(startarrowlength_Attribute, writeValue);
			}
			if (endarrowValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_StrokeArrowType>(endarrowValue.Value);
				partManager.XmlWriteManager.WriteAttribute(endarrow_Attribute, writeValue);
			}
			if (endarrowwidthValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_StrokeArrowWidth>(endarrowwidthValue.Value);
				partManager.XmlWriteManager.WriteAttribute(endarrowwidth_Attribute, writeValue);
			}
			if (endarrowlengthValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_StrokeArrowLength>(endarrowlengthValue.Value);
				partManager.XmlWriteManager.WriteAttribute(endarrowlength_Attribute, writeValue);
			}
			writeValue = hrefValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/href", writeValue);
			writeValue = althrefValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/althref", writeValue);
			writeValue = titleValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/title", writeValue);
			if (forcedashValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)forcedashValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/forcedash", writeValue);
			}
			writeValue = idValue_Relationships;
			partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", writeValue);
			if (insetpenValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)insetpenValue.Value);
				partManager.XmlWriteManager.WriteAttribute(insetpen_Attribute, writeValue);
			}
			writeValue = relidValue;
			partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/relid", writeValue);
		}
		#endregion //WriteStrokeElement
		#endregion //stroke

		#region textbox

		
		#region ReadTextboxElement
		/// <summary>
		/// Reads the 'textbox' element in the 'urn:schemas-microsoft-com:vml/textbox' namespace.  Read-related values will be returned in the out parameters
		/// </summary>
		/// <param name="partManager">The part manager for the part being read</param>
		// Attribute group decomposition out params
		/// <param name="idValue">A normalized value of 'urn:schemas-microsoft-com:vml/id' in the 'textbox' element in the 'urn:schemas-microsoft-com:vml/textbox' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="styleValue">A normalized value of 'style' in the 'textbox' element in the 'urn:schemas-microsoft-com:vml/textbox' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="insetValue">A normalized value of 'inset' in the 'textbox' element in the 'urn:schemas-microsoft-com:vml/textbox' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="singleclickValue">A normalized value of 'urn:schemas-microsoft-com:office:office/singleclick' in the 'textbox' element in the 'urn:schemas-microsoft-com:vml/textbox' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		/// <param name="insetmodeValue">A normalized value of 'urn:schemas-microsoft-com:office:office/insetmode' in the 'textbox' element in the 'urn:schemas-microsoft-com:vml/textbox' namespace. Unless otherwise noted, the element value read will be returned in this parameter</param>
		public static void ReadTextboxElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			out string idValue,
			out string styleValue,
			out string insetValue,
			out bool? singleclickValue,
			out ST_InsetMode? insetmodeValue )
		{
			// Outputs start null, so a textbox with no attributes returns all nulls.
			idValue = null;
			styleValue = null;
			insetValue = null;
			singleclickValue = null;
			insetmodeValue = null;
			foreach( global::Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case id_Attribute:
						idValue = attrValue.Value;
						break;
					case style_Attribute:
						styleValue = attrValue.Value;
						break;
					case inset_Attribute:
						insetValue = attrValue.Value;
						break;
					case "urn:schemas-microsoft-com:office:office/singleclick":
            singleclickValue = (bool)ST_TrueFalse.Parse(attrValue.Value);
						break;
					case "urn:schemas-microsoft-com:office:office/insetmode":
						// The insetmode case uses the same enum and second argument as the shape
						// readers.
						insetmodeValue = ParseAttributeEnumValue<ST_InsetMode>(attrValue.Value, ST_InsetMode.auto);
						break;
				}
			}
		}
		#endregion //ReadTextboxElement

		#region WriteTextboxElement
		/// <summary>
		/// Writes the 'textbox' element in the 'urn:schemas-microsoft-com:vml/textbox' namespace.  The element will have been written to the part/fragment passed it in the 'partManager'
		/// </summary>
		/// <param name="partManager">The part manager for the part being written</param>
		// Attribute group decomposition params
		/// <param name="idValue">A value to write out for the 'urn:schemas-microsoft-com:vml/id' in the 'textbox' element in the 'urn:schemas-microsoft-com:vml/textbox' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="styleValue">A value to write out for the 'style' in the 'textbox' element in the 'urn:schemas-microsoft-com:vml/textbox' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="insetValue">A value to write out for the 'inset' in the 'textbox' element in the 'urn:schemas-microsoft-com:vml/textbox' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="singleclickValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/singleclick' in the 'textbox' element in the 'urn:schemas-microsoft-com:vml/textbox' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		/// <param name="insetmodeValue">A value to write out for the 'urn:schemas-microsoft-com:office:office/insetmode' in the 'textbox' element in the 'urn:schemas-microsoft-com:vml/textbox' namespace. Unless otherwise noted, if no value is provided the attribute will not be written</param>
		public static void WriteTextboxElement( global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			string idValue = null,
			string styleValue = null,
			string insetValue = null,
			bool? singleclickValue = null,
			ST_InsetMode? insetmodeValue = null )
		{
			// WriteStartElement for 'textbox'
			partManager.XmlWriteManager.WriteStartElement(textbox, _NamespacePrefix);
			// Written in parameter order. The id, style and inset values are always passed to
			// WriteAttribute.
			string writeValue;
			writeValue = idValue;
			partManager.XmlWriteManager.WriteAttribute(id_Attribute, writeValue);
			writeValue = styleValue;
			partManager.XmlWriteManager.WriteAttribute(style_Attribute, writeValue);
			writeValue = insetValue;
			partManager.XmlWriteManager.WriteAttribute(inset_Attribute, writeValue);
			if (singleclickValue.HasValue)
			{
				writeValue = ST_TrueFalse.ToString((ST_TrueFalse)singleclickValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/singleclick", writeValue);
			}
			if (insetmodeValue.HasValue)
			{
				writeValue = GetEnumAttributeString<ST_InsetMode>(insetmodeValue.Value);
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/insetmode", writeValue);
			}
		}
		#endregion //WriteTextboxElement
		#endregion //textbox
		#endregion //Public Members
	}
}
