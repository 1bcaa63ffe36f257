/*
 * Converts DrawingML elements that carry only attributes between the XML stream of a part and the
 * CT_ object model used when reading and saving workbook drawings. Each Read_ method looks at the
 * attributes of the element the part manager's read manager is currently on. It matches them by
 * strict qualified name, parses the ones it recognises into locals, and builds a new CT_ instance
 * from those locals. The Write_ and Save_ methods open an element with the caller's name under the
 * shared prefix and emit attributes taken from an instance. Percentage values are parsed, and in a
 * few writers formatted, using the document's conformance. Angles, coordinates, flags and
 * enumerations ignore the conformance.
 */
using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// Every member is static and the only data is a constant, so calls share no state. The one
    /// ordering the code depends on is the write manager's element nesting: attributes are written
    /// right after the matching WriteStartElement call.
    /// </summary>
    internal class DMLUtils
    {
        /// <summary>
        /// Every element written here is opened with this prefix, so changing it renames every
        /// element these writers emit. The readers never use it, because they match attribute
        /// names, not element names.
        /// </summary>
        public const string NamespacePrefix = "a";

        /// <summary>
        /// Builds a positive-percentage wrapper from the val attribute of the current element. The
        /// reader is not moved, so the caller must already be positioned on the element and must
        /// handle anything after it. If val is missing, the wrapper still comes back, holding the
        /// type's default value rather than null.
        /// </summary>
        public static CT_PositivePercentage Read_CT_PositivePercentage(XmlPartManagerBase pm)
        {
            // Seeding with the type's default means an element without val produces an instance
            // rather than leaving the value unassigned.
            ST_PositivePercentage val = default(ST_PositivePercentage);
            // The conformance is fetched once, before the loop, and handed to the parser so it can
            // read the percentage text in the form the open document uses.
            var conformance = SerializationUtils.GetConformance(pm);

            // Attributes the switch does not name fall through and are dropped. A document with
            // extra attributes still reads, but those attributes are lost on a later write.
            foreach (AttributeValue attributeInfo in pm.XmlReadManager.CurrentElementAttributes)
            {
                // The switch keys on this strict-form name. For attributes without a namespace it
                // is the bare local name, which is why plain labels such as "val" match.
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(pm.DocumentManager);

                switch (attributeNameString)
                {
                    case "val":
                        val = ST_PositivePercentage.Parse(attributeInfo.Value, conformance);
                        break;
                }
            }

            CT_PositivePercentage instance = new CT_PositivePercentage()
            {
                Value = val,
            };

            return instance;
        }

        /// <summary>
        /// Returns without writing anything when instance is null, so a caller can pass an optional
        /// child straight through and no empty element appears. Otherwise val is always written,
        /// even if it still holds the default.
        /// </summary>
        public static void Write_CT_PositivePercentage(XmlPartManagerBase partManager,
            CT_PositivePercentage instance,
            string elementName)
        {
            if (instance == null)
                return;

            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            // The text comes from the value type's parameterless ToString, with no conformance
            // argument.
            string val = instance.Value.ToString();
            partManager.XmlWriteManager.WriteAttribute("val", val);


            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the idx attribute of a style matrix reference. A null instance produces no
        /// output.
        /// </summary>
        public static void Write_CT_StyleMatrixReference(XmlPartManagerBase partManager,
            CT_StyleMatrixReference instance,
            string elementName)
        {
            if (instance == null)
                return;

            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);
            // Formatting with the invariant culture keeps the number free of locale-specific
            // digits or signs, so an idx of 2 is always written as "2".
            partManager.XmlWriteManager.WriteAttribute("idx", instance.Idx.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Same pattern as Read_CT_PositivePercentage, but for the fixed-range percentage type. A
        /// missing val yields the type's default, and other attributes are ignored.
        /// </summary>
        public static CT_PositiveFixedPercentage Read_CT_PositiveFixedPercentage(XmlPartManagerBase pm)
        {
            // Stays at the default when the element has no val attribute.
            ST_PositiveFixedPercentage val = default(ST_PositiveFixedPercentage);
            // The conformance is passed to ST_PositiveFixedPercentage.Parse below, so strict and
            // transitional documents can carry their own text forms.
            var conformance = SerializationUtils.GetConformance(pm);

            foreach (AttributeValue attributeInfo in pm.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(pm.DocumentManager);

                switch (attributeNameString)
                {
                    case "val":
                        val = ST_PositiveFixedPercentage.Parse(attributeInfo.Value, conformance);
                        break;

                    // Any other attribute is ignored, so unknown extension attributes do not stop
                    // the read.
                    default:
                        break;
                }
            }

            CT_PositiveFixedPercentage instance = new CT_PositiveFixedPercentage()
            {
                Value = val,
            };

            return instance;
        }

        /// <summary>
        /// Writes val for a positive fixed percentage. A null instance writes nothing at all.
        /// </summary>
        public static void Write_CT_PositiveFixedPercentage(XmlPartManagerBase partManager,
            CT_PositiveFixedPercentage instance,
            string elementName)
        {
            if (instance == null)
                return;

            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            // The conformance here is read straight from the document manager rather than through
            // SerializationUtils.GetConformance, and it decides the text form the value is written
            // in.
            string val = instance.Value.ToString(partManager.DocumentManager.Conformance);
            partManager.XmlWriteManager.WriteAttribute("val", val);

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Reads the val attribute into a fixed-percentage wrapper, with the same default and
        /// ignore rules as the other single-value readers.
        /// </summary>
        public static CT_FixedPercentage Read_CT_FixedPercentage(XmlPartManagerBase pm)
        {
            ST_FixedPercentage val = default(ST_FixedPercentage);
            // Read before the loop so every attribute parse in this call uses the same
            // conformance.
            var conformance = SerializationUtils.GetConformance(pm);

            foreach (AttributeValue attributeInfo in pm.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(pm.DocumentManager);

                switch (attributeNameString)
                {
                    case "val":
                        val = ST_FixedPercentage.Parse(attributeInfo.Value, conformance);
                        break;

                    default:
                        break;
                }
            }

            CT_FixedPercentage instance = new CT_FixedPercentage()
            {
                Value = val,
            };

            return instance;
        }

        /// <summary>
        /// Writes val for a fixed percentage when instance is non-null. The value text comes from
        /// the parameterless ToString.
        /// </summary>
        public static void Write_CT_FixedPercentage(XmlPartManagerBase partManager,
            CT_FixedPercentage instance,
            string elementName)
        {
            if (instance == null)
                return;

            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string val = instance.Value.ToString();
            partManager.XmlWriteManager.WriteAttribute("val", val);

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Reads the val attribute of a plain (signed) percentage element. Missing val gives
        /// default(ST_Percentage).
        /// </summary>
        public static CT_Percentage Read_CT_Percentage(XmlPartManagerBase pm)
        {
            ST_Percentage val = default(ST_Percentage);
            // Conformance is needed because ST_Percentage.Parse takes it as its second argument.
            var conformance = SerializationUtils.GetConformance(pm);

            foreach (AttributeValue attributeInfo in pm.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(pm.DocumentManager);

                switch (attributeNameString)
                {
                    case "val":
                        val = ST_Percentage.Parse(attributeInfo.Value, conformance);
                        break;

                    default:
                        break;
                }
            }

            CT_Percentage instance = new CT_Percentage()
            {
                Value = val,
            };

            return instance;
        }

        /// <summary>
        /// Writes val for a plain percentage, formatting it with the document's conformance so the
        /// written text follows the same form the readers above expect for that conformance.
        /// </summary>
        public static void Write_CT_Percentage(XmlPartManagerBase partManager,
            CT_Percentage instance,
            string elementName)
        {
            if (instance == null)
                return;

            // Fetched before the element is opened. Nothing is written if the instance is null,
            // because the early return comes first.
            var conformance = SerializationUtils.GetConformance(partManager);

            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string val = instance.Value.ToString(conformance);
            partManager.XmlWriteManager.WriteAttribute("val", val);

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Reads val as a positive fixed angle. Unlike the percentage readers, no conformance is
        /// fetched, because ST_PositiveFixedAngle.Parse takes only the text.
        /// </summary>
        public static CT_PositiveFixedAngle Read_CT_PositiveFixedAngle(XmlPartManagerBase pm)
        {
            ST_PositiveFixedAngle val = default(ST_PositiveFixedAngle);

            foreach (AttributeValue attributeInfo in pm.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(pm.DocumentManager);

                switch (attributeNameString)
                {
                    case "val":
                        // Parsing depends only on the attribute text, so the result is the same
                        // for strict and transitional documents.
                        val = ST_PositiveFixedAngle.Parse(attributeInfo.Value);
                        break;

                    default:
                        break;
                }
            }

            CT_PositiveFixedAngle instance = new CT_PositiveFixedAngle()
            {
                Value = val,
            };

            return instance;
        }

        /// <summary>
        /// Writes val for a positive fixed angle using the value's parameterless ToString. A null
        /// instance is skipped.
        /// </summary>
        public static void Write_CT_PositiveFixedAngle(XmlPartManagerBase partManager,
            CT_PositiveFixedAngle instance,
            string elementName)
        {
            if (instance == null)
                return;

            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string val = instance.Value.ToString();
            partManager.XmlWriteManager.WriteAttribute("val", val);

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Reads val as a signed angle into a CT_Angle. A missing val leaves default(ST_Angle).
        /// </summary>
        public static CT_Angle Read_CT_Angle(XmlPartManagerBase pm)
        {
            ST_Angle val = default(ST_Angle);

            foreach (AttributeValue attributeInfo in pm.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(pm.DocumentManager);

                switch (attributeNameString)
                {
                    case "val":
                        // Parsed without conformance, like the other angle values in this class.
                        val = ST_Angle.Parse(attributeInfo.Value);
                        break;

                    default:
                        break;
                }
            }

            CT_Angle instance = new CT_Angle()
            {
                Value = val,
            };

            return instance;
        }

        /// <summary>
        /// Writes val for a signed angle. A null instance writes nothing.
        /// </summary>
        public static void Write_CT_Angle(XmlPartManagerBase partManager,
            CT_Angle instance,
            string elementName)
        {
            if (instance == null)
                return;

            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string val = instance.Value.ToString();
            partManager.XmlWriteManager.WriteAttribute("val", val);

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Builds a text font description. All four attributes are parsed by
        /// DrawingMLMain.ReadCT_TextFontElement, and this method only packs its out values into a
        /// new CT_TextFont.
        /// </summary>
        public static CT_TextFont Read_CT_TextFont(XmlPartManagerBase pm, string elementName)
        {
            string typeface = null;
            ST_Panose panose = null;
            sbyte? pitchFamily = default(sbyte?);
            sbyte? charset = default(sbyte?);

            // C# requires the callee to assign every out parameter, so the initial nulls above are
            // always replaced by whatever the shared reader produces. The final argument is passed
            // through unchanged.
            DrawingMLMain.ReadCT_TextFontElement(
                pm,
                elementName,
                out typeface,
                out panose,
                out pitchFamily,
                out charset,
                true);

            CT_TextFont instance = new CT_TextFont()
            {
                Typeface = typeface,
                Panose = panose,
                PitchFamily = pitchFamily,
                Charset = charset,
            };

            return instance;
        }

        /// <summary>
        /// Reads the attributes of a hyperlink element. Text attributes are kept verbatim; the
        /// three flags go through ST_OnOff.ParseBool. Each value stays null when its attribute is
        /// absent, which lets Write_CT_Hyperlink leave it out again. The elementName parameter is
        /// not consulted.
        /// </summary>
        public static CT_Hyperlink Read_CT_Hyperlink(XmlPartManagerBase pm, string elementName)
        {
            string action = null;
            bool? endSnd = default(bool?); ;
            bool? highlightClick = default(bool?); ;
            bool? history = default(bool?); ;
            string id = null;
            string invalidUrl = null;
            string tgtFrame = null;
            string tooltip = null;

            // There is no default branch, but the effect matches the other readers: unnamed
            // attributes are skipped.
            foreach (AttributeValue attributeInfo in pm.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(pm.DocumentManager);

                switch (attributeNameString)
                {
                    case "action":
                        action = attributeInfo.Value;
                        break;
                    case "endSnd":
                        // ST_OnOff.ParseBool turns the on/off text into a bool, and the nullable
                        // local then records that the attribute was present.
                        endSnd = ST_OnOff.ParseBool(attributeInfo.Value);
                        break;
                    case "highlightClick":
                        highlightClick = ST_OnOff.ParseBool(attributeInfo.Value);
                        break;
                    case "history":
                        history = ST_OnOff.ParseBool(attributeInfo.Value);
                        break;
                    // The id is stored as raw text. No relationship lookup happens here, so
                    // resolving it is left to whoever uses the returned instance.
                    case "id":
                        id = attributeInfo.Value;
                        break;
                    case "invalidUrl":
                        invalidUrl = attributeInfo.Value;
                        break;
                    case "tgtFrame":
                        tgtFrame = attributeInfo.Value;
                        break;
                    case "tooltip":
                        tooltip = attributeInfo.Value;
                        break;
                }
            }

            // Every property is assigned, including the nulls, so the instance mirrors exactly
            // which attributes the element carried.
            CT_Hyperlink instance = new CT_Hyperlink()
            {
                Action = action,
                EndSnd = endSnd,
                HighlightClick = highlightClick,
                History = history,
                Id = id,
                InvalidUrl = invalidUrl,
                TgtFrame = tgtFrame,
                Tooltip = tooltip
            };

            return instance;
        }

        /// <summary>
        /// Reads the four edge offsets b, l, r and t of a relative rectangle as signed percentages.
        /// Any missing edge is left at default(ST_Percentage) instead of being marked absent.
        /// Because of that, Write_CT_RelativeRect will later write all four edges.
        /// </summary>
        public static CT_RelativeRect Read_CT_RelativeRect(XmlPartManagerBase pm)
        {
            ST_Percentage b = default(ST_Percentage);
            ST_Percentage l = default(ST_Percentage);
            ST_Percentage r = default(ST_Percentage);
            ST_Percentage t = default(ST_Percentage);
            // Shared by all four edge parses in the loop below.
            var conformance = SerializationUtils.GetConformance(pm);

            foreach (AttributeValue attributeInfo in pm.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(pm.DocumentManager);

                switch (attributeNameString)
                {
                    case "b":
                        b = ST_Percentage.Parse(attributeInfo.Value, conformance);
                        break;

                    case "l":
                        l = ST_Percentage.Parse(attributeInfo.Value, conformance);
                        break;

                    case "r":
                        r = ST_Percentage.Parse(attributeInfo.Value, conformance);
                        break;

                    case "t":
                        t = ST_Percentage.Parse(attributeInfo.Value, conformance);
                        break;

                    default:
                        break;
                }
            }

            // The locals are non-nullable, so the instance cannot tell a missing edge from one
            // explicitly set to the default value.
            CT_RelativeRect instance = new CT_RelativeRect()
            {
                B = b,
                L = l,
                R = r,
                T = t,
            };

            return instance;
        }

        /// <summary>
        /// Reads tile placement for a picture fill: alignment, flip mode, two scale percentages and
        /// two offsets. Every local is nullable, so an attribute missing from the element stays
        /// null and Write_CT_TileInfoProperties omits it again.
        /// </summary>
        public static CT_TileInfoProperties Read_CT_TileInfoProperties(XmlPartManagerBase pm)
        {
            ST_RectAlignment? algn = default(ST_RectAlignment?);
            ST_TileFlipMode? flip = default(ST_TileFlipMode?);
            ST_Percentage? sx = default(ST_Percentage?);
            ST_Percentage? sy = default(ST_Percentage?);
            ST_Coordinate? tx = default(ST_Coordinate?);
            ST_Coordinate? ty = default(ST_Coordinate?);
            var conformance = SerializationUtils.GetConformance(pm);

            foreach (AttributeValue attributeInfo in pm.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(pm.DocumentManager);

                switch (attributeNameString)
                {
                    case "algn":
                        // Enumerated attributes go through the generic ParseAttributeEnumValue
                        // helper, with the enum's default value as its second argument.
                        algn = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_RectAlignment>(attributeInfo.Value, default(ST_RectAlignment));
                        break;

                    case "flip":
                        flip = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TileFlipMode>(attributeInfo.Value, default(ST_TileFlipMode));
                        break;

                    case "sx":
                        // The scale factors are percentages, so they get the conformance. The
                        // offsets below are coordinates and are parsed from the text alone.
                        sx = ST_Percentage.Parse(attributeInfo.Value, conformance);
                        break;

                    case "sy":
                        sy = ST_Percentage.Parse(attributeInfo.Value, conformance);
                        break;

                    case "tx":
                        // ST_Coordinate.Parse takes no conformance, so tx and ty read the same way
                        // in every document type.
                        tx = ST_Coordinate.Parse(attributeInfo.Value);
                        break;

                    case "ty":
                        ty = ST_Coordinate.Parse(attributeInfo.Value);
                        break;

                    default:
                        break;
                }
            }

            CT_TileInfoProperties instance = new CT_TileInfoProperties()
            {
                Algn = algn,
                Flip = flip,
                Sx = sx,
                Sy = sy,
                Tx = tx,
                Ty = ty
            };

            return instance;
        }

        /// <summary>
        /// Reads an embedded audio reference: a built-in flag, a relationship reference stored as
        /// embed, and a display name. Absent attributes stay null.
        /// </summary>
        public static CT_EmbeddedWAVAudioFile Read_CT_EmbeddedWAVAudioFile(XmlPartManagerBase partManager)
        {
            bool? builtIn = default(bool?);
            string embed = null;
            string name = null;

            foreach (AttributeValue attributeInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeNameString)
                {
                    case "builtIn":
                        // Parsed as an on/off flag. Null means the attribute was not there, not
                        // false.
                        builtIn = ST_OnOff.ParseBool(attributeInfo.Value);
                        break;

                    // This key is the strict namespace URI and local name joined by a slash, which
                    // is the form the strict qualified name takes for a namespaced attribute.
                    case "http://purl.oclc.org/ooxml/officeDocument/relationships/embed":
                        embed = attributeInfo.Value;
                        break;
                    // The name is kept verbatim.
                    case "name":
                        name = attributeInfo.Value;
                        break;
                }
            }

            CT_EmbeddedWAVAudioFile instance = new CT_EmbeddedWAVAudioFile()
            {
                BuiltIn = builtIn,
                Embed = embed,
                Name = name
            };

            return instance;
        }

        /// <summary>
        /// Reads the length, type and width of a line end decoration. Each is an enumeration parsed
        /// by the shared enum helper and left null when absent.
        /// </summary>
        public static CT_LineEndProperties Read_CT_LineEndProperties(XmlPartManagerBase partManager)
        {
            ST_LineEndLength? len = default(ST_LineEndLength?);
            ST_LineEndType? type = default(ST_LineEndType?);
            ST_LineEndWidth? w = default(ST_LineEndWidth?);


            foreach (AttributeValue attributeInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeNameString)
                {
                    case "len":
                        // The enum's default value is passed as the helper's second argument, the
                        // same way for all three attributes.
                        len = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LineEndLength>(attributeInfo.Value, default(ST_LineEndLength));
                        break;

                    case "type":
                        type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LineEndType>(attributeInfo.Value, default(ST_LineEndType));
                        break;

                    case "w":
                        w = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LineEndWidth>(attributeInfo.Value, default(ST_LineEndWidth));
                        break;

                    default:
                        break;
                }
            }

            CT_LineEndProperties instance = new CT_LineEndProperties()
            {
                Len = len,
                Type = type,
                W = w,
            };

            return instance;
        }

        /// <summary>
        /// Reads the miter limit of a line join. lim is nullable, so an element without it returns
        /// an instance whose Lim is null.
        /// </summary>
        public static CT_LineJoinMiterProperties Read_CT_LineJoinMiterProperties(XmlPartManagerBase partManager)
        {
            ST_PositivePercentage? lim = default(ST_PositivePercentage?);
            var conformance = SerializationUtils.GetConformance(partManager);

            foreach (AttributeValue attributeInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeNameString)
                {
                    case "lim":
                        // Parsed as a positive percentage with the document's conformance, the
                        // same as the percentage readers above.
                        lim = ST_PositivePercentage.Parse(attributeInfo.Value, conformance);
                        break;

                    default:
                        break;
                }
            }

            CT_LineJoinMiterProperties instance = new CT_LineJoinMiterProperties()
            {
                Lim = lim,
            };

            return instance;
        }

        /// <summary>
        /// Reads the preset dash style from val. Val is null when the attribute is missing.
        /// </summary>
        public static CT_PresetLineDashProperties Read_CT_PresetLineDashProperties(XmlPartManagerBase partManager)
        {
            ST_PresetLineDashVal? val = default(ST_PresetLineDashVal?);

            foreach (AttributeValue attributeInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeNameString)
                {
                    case "val":
                        // Parsed by the shared enum helper with default(ST_PresetLineDashVal) as
                        // its second argument.
                        val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PresetLineDashVal>(attributeInfo.Value, default(ST_PresetLineDashVal));
                        break;

                    default:
                        break;
                }
            }

            CT_PresetLineDashProperties instance = new CT_PresetLineDashProperties()
            {
                Val = val,
            };

            return instance;
        }

        /// <summary>
        /// Reads one custom dash stop: d (dash length) and sp (space length), both positive
        /// percentages. The locals are non-nullable, so a missing attribute becomes the type's
        /// default and is written back by Write_CT_DashStop.
        /// </summary>
        public static CT_DashStop Read_CT_DashStop(XmlPartManagerBase partManager)
        {
            ST_PositivePercentage d = default(ST_PositivePercentage);
            ST_PositivePercentage sp = default(ST_PositivePercentage);
            // One conformance lookup serves both percentage parses.
            var conformance = SerializationUtils.GetConformance(partManager);

            foreach (AttributeValue attributeInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeNameString)
                {
                    case "d":
                        d = ST_PositivePercentage.Parse(attributeInfo.Value, conformance);
                        break;

                    case "sp":
                        sp = ST_PositivePercentage.Parse(attributeInfo.Value, conformance);
                        break;

                    default:
                        break;
                }
            }

            CT_DashStop instance = new CT_DashStop()
            {
                D = d,
                Sp = sp,
            };

            return instance;
        }

        /// <summary>
        /// Reads the preset shape name from prst. A missing prst leaves default(ST_ShapeType), so
        /// the returned instance always names some shape.
        /// </summary>
        public static CT_PresetGeometry2D Read_CT_PresetGeometry2D(XmlPartManagerBase partManager)
        {
            ST_ShapeType prst = default(ST_ShapeType);

            foreach (AttributeValue attributeInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeNameString)
                {
                    case "prst":
                        // The parsed value is stored in a non-nullable field, so nothing records
                        // whether prst was present.
                        prst = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ShapeType>(attributeInfo.Value, default(ST_ShapeType));
                        break;

                    default:
                        break;
                }
            }

            CT_PresetGeometry2D instance = new CT_PresetGeometry2D()
            {
                Prst = prst
            };
            return instance;
        }

        /// <summary>
        /// Reads only the flipH, flipV and rot attributes of a 2D transform. Child elements such as
        /// offsets and extents are not touched here and must be read by the caller.
        /// </summary>
        public static CT_Transform2D Read_CT_Transform2D(XmlPartManagerBase partManager)
        {
            bool? horizontalFlip = default(bool?);
            bool? verticalFlip = default(bool?);
            ST_Angle? rotation = default(ST_Angle?);

            foreach (AttributeValue attributeInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeNameString)
                {
                    case "flipH":
                        // Each flag stays null unless its attribute is present, so a later write
                        // reproduces only the flags the source had.
                        horizontalFlip = ST_OnOff.ParseBool(attributeInfo.Value);
                        break;
                    case "flipV":
                        verticalFlip = ST_OnOff.ParseBool(attributeInfo.Value);
                        break;
                    case "rot":
                        // Rotation is an ST_Angle parsed from the text alone. It stays null when
                        // rot is absent.
                        rotation = ST_Angle.Parse(attributeInfo.Value);
                        break;
                }
            }

            CT_Transform2D instance = new CT_Transform2D()
            {
                HorizontalFlip = horizontalFlip,
                VerticalFlip = verticalFlip,
                Rotation = rotation,
            };
            return instance;
        }

        /// <summary>
        /// Reads the text rectangle of a custom geometry from its b, l, r and t attributes, each an
        /// adjustable coordinate. Missing edges become default(ST_AdjCoordinate) and are written
        /// back by Write_CT_GeomRect.
        /// </summary>
        public static CT_GeomRect Read_CT_GeomRect(XmlPartManagerBase partManager)
        {
            ST_AdjCoordinate b = default(ST_AdjCoordinate);
            ST_AdjCoordinate l = default(ST_AdjCoordinate);
            ST_AdjCoordinate r = default(ST_AdjCoordinate);
            ST_AdjCoordinate t = default(ST_AdjCoordinate);

            foreach (AttributeValue attributeInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeNameString)
                {
                    case "b":
                        // ST_AdjCoordinate.Parse takes only the attribute text; no conformance is
                        // involved.
                        b = ST_AdjCoordinate.Parse(attributeInfo.Value);
                        break;

                    case "l":
                        l = ST_AdjCoordinate.Parse(attributeInfo.Value);
                        break;

                    case "r":
                        r = ST_AdjCoordinate.Parse(attributeInfo.Value);
                        break;

                    case "t":
                        t = ST_AdjCoordinate.Parse(attributeInfo.Value);
                        break;

                    default:
                        break;
                }
            }

            CT_GeomRect instance = new CT_GeomRect()
            {
                B = b,
                L = l,
                R = r,
                T = t,
            };

            return instance;
        }

        /// <summary>
        /// Reads the angle of a connection site. A missing ang leaves the type's default, which
        /// Write_CT_ConnectionSite then writes out.
        /// </summary>
        public static CT_ConnectionSite Read_CT_ConnectionSite(XmlPartManagerBase partManager)
        {
            ST_AdjAngle ang = default(ST_AdjAngle);

            foreach (AttributeValue attributeInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeNameString)
                {
                    case "ang":
                        ang = ST_AdjAngle.Parse(attributeInfo.Value);
                        break;

                    default:
                        break;
                }
            }

            CT_ConnectionSite instance = new CT_ConnectionSite()
            {
                Ang = ang,
            };

            return instance;
        }

        /// <summary>
        /// Reads an adjustable 2D point from x and y. Both are non-nullable, so a missing
        /// coordinate becomes default(ST_AdjCoordinate).
        /// </summary>
        public static CT_AdjPoint2D Read_CT_AdjPoint2D(XmlPartManagerBase partManager)
        {
            ST_AdjCoordinate x = default(ST_AdjCoordinate);
            ST_AdjCoordinate y = default(ST_AdjCoordinate);

            foreach (AttributeValue attributeInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeNameString)
                {
                    case "x":
                        x = ST_AdjCoordinate.Parse(attributeInfo.Value);
                        break;

                    case "y":
                        y = ST_AdjCoordinate.Parse(attributeInfo.Value);
                        break;

                    default:
                        break;
                }
            }

            CT_AdjPoint2D instance = new CT_AdjPoint2D()
            {
                X = x,
                Y = y,
            };

            return instance;
        }

        /// <summary>
        /// Reads a fixed 2D point whose x and y are plain 64-bit integers. A missing coordinate
        /// stays 0.
        /// </summary>
        public static CT_Point2D Read_CT_Point2D(XmlPartManagerBase partManager)
        {
            Int64 x = 0;
            Int64 y = 0;

            foreach (AttributeValue attributeInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeNameString)
                {
                    case "x":
                        // Int64.Parse with the invariant culture uses integer number style.
                        // "-12700" gives -12700, "1,000" throws FormatException, and a value
                        // beyond Int64.MaxValue throws OverflowException, which ends the whole
                        // read.
                        x = Int64.Parse(attributeInfo.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case "y":
                        y = Int64.Parse(attributeInfo.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    default:
                        break;
                }
            }

            CT_Point2D instance = new CT_Point2D()
            {
                X = x,
                Y = y,
            };

            return instance;
        }

        /// <summary>
        /// Reads an extent from cx and cy. Each is parsed as a 64-bit integer and then converted to
        /// ST_PositiveCoordinate, with a missing value staying 0.
        /// </summary>
        public static CT_PositiveSize2D Read_CT_PositiveSize2D(XmlPartManagerBase partManager)
        {
            Int64 cx = 0;
            Int64 cy = 0;

            foreach (AttributeValue attributeInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeNameString)
                {
                    case "cx":
                        // Int64.Parse itself accepts a leading minus sign, so "-5" parses here.
                        // Any range check for the positive type happens in the conversion below,
                        // not in this parse.
                        cx = Int64.Parse(attributeInfo.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case "cy":
                        cy = Int64.Parse(attributeInfo.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    default:
                        break;
                }
            }

            // The explicit conversions to ST_PositiveCoordinate are defined by that type. Whatever
            // checking they do takes place when the instance is built, after all attributes have
            // been read.
            CT_PositiveSize2D instance = new CT_PositiveSize2D()
            {
                CX = (ST_PositiveCoordinate)cx,
                CY = (ST_PositiveCoordinate)cy,
            };

            return instance;
        }

        /// <summary>
        /// Writes a color element whose content is whichever color choice the group holds. Unlike
        /// the Write_ methods, it passes the save manager on to each child's own Save method. A
        /// null instance writes nothing, but a non-null instance must have a non-null Group, or the
        /// array build below throws.
        /// </summary>
        public static void Save_CT_Color(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, CT_Color_DML instance, string elementName)
        {
            if (instance == null)
                return;

            // The six alternatives are listed in a fixed order: HSL, preset, scheme, scRGB, sRGB,
            // system. That order decides which child comes first if more than one is set.
            CT_DMLColorBase[] choiceInstances = new CT_DMLColorBase[] { instance.Group.HslClr, instance.Group.PrstClr, instance.Group.SchemeClr, instance.Group.ScrgbClr, instance.Group.SrgbClr, instance.Group.SysClr };

            XmlWriteManager wm = partManager.XmlWriteManager;
            wm.WriteStartElement(elementName, NamespacePrefix);

            // Every non-null choice is saved, so a group with two colors set writes two children,
            // and a group with none set leaves an empty color element.
            for (int i = 0; i < choiceInstances.Length; i++)
            {
                var choiceInstance = choiceInstances[i];
                if (choiceInstance != null)
                    choiceInstance.Save(partManager, saveManager, wm);
            }

            wm.WriteEndElement();
        }

        /// <summary>
        /// Writes all four edges of a relative rectangle unconditionally, including edges that were
        /// defaulted on read. A null instance writes nothing.
        /// </summary>
        public static void Write_CT_RelativeRect(XmlPartManagerBase partManager,
            CT_RelativeRect instance,
            string elementName)
        {
            if (instance == null)
                return;

            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            String val = null;

            // The edges are written in b, l, r, t order using each percentage's parameterless
            // ToString.
            val = instance.B.ToString();
            partManager.XmlWriteManager.WriteAttribute("b", val);
            val = instance.L.ToString();
            partManager.XmlWriteManager.WriteAttribute("l", val);
            val = instance.R.ToString();
            partManager.XmlWriteManager.WriteAttribute("r", val);
            val = instance.T.ToString();
            partManager.XmlWriteManager.WriteAttribute("t", val);

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes tile placement, emitting an attribute only when its nullable property has a
        /// value. A tile read from an element with just algn is therefore written back with just
        /// algn. A null instance writes nothing.
        /// </summary>
        public static void Write_CT_TileInfoProperties(XmlPartManagerBase partManager,
            CT_TileInfoProperties instance,
            string elementName)
        {
            if (instance == null)
                return;

            XmlWriteManager wm = partManager.XmlWriteManager;
            wm.WriteStartElement(elementName, NamespacePrefix);

            string attName = null;
            string attVal = null;

            // The attribute name and text are held in shared locals that are reassigned in each
            // block; each pair is written immediately, so one block cannot leak into the next.
            if (instance.Algn.HasValue)
            {
                attName = "algn";
                attVal = instance.Algn.Value.ToString();
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.Flip.HasValue)
            {
                attName = "flip";
                attVal = instance.Flip.Value.ToString();
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.Sx.HasValue)
            {
                attName = "sx";
                // The scale is written with the parameterless ToString, with no conformance
                // argument.
                attVal = instance.Sx.Value.ToString();
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.Sy.HasValue)
            {
                attName = "sy";
                attVal = instance.Sy.Value.ToString();
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.Tx.HasValue)
            {
                attName = "tx";
                attVal = instance.Tx.Value.ToString();
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.Ty.HasValue)
            {
                attName = "ty";
                attVal = instance.Ty.Value.ToString();
                wm.WriteAttribute(attName, attVal);
            }

            wm.WriteEndElement();
        }

        /// <summary>
        /// Writes the line end decoration attributes that are set. Each enum is formatted with its
        /// ToString text.
        /// </summary>
        public static void Write_CT_LineEndProperties(XmlPartManagerBase partManager,
            CT_LineEndProperties instance,
            string elementName)
        {
            if (instance == null)
                return;

            XmlWriteManager wm = partManager.XmlWriteManager;
            wm.WriteStartElement(elementName, NamespacePrefix);

            string attName = null;
            string attVal = null;

            if (instance.Len.HasValue)
            {
                attName = "len";
                attVal = instance.Len.Value.ToString();
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.Type.HasValue)
            {
                attName = "type";
                attVal = instance.Type.Value.ToString();
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.W.HasValue)
            {
                attName = "w";
                attVal = instance.W.Value.ToString();
                wm.WriteAttribute(attName, attVal);
            }

            wm.WriteEndElement();
        }

        /// <summary>
        /// Writes a miter join element. When Lim is null the element still appears, but with no
        /// attributes.
        /// </summary>
        public static void Write_CT_LineJoinMiterProperties(XmlPartManagerBase partManager,
            CT_LineJoinMiterProperties instance,
            string elementName)
        {
            if (instance == null)
                return;

            XmlWriteManager wm = partManager.XmlWriteManager;
            wm.WriteStartElement(elementName, NamespacePrefix);

            string attName = null;
            string attVal = null;

            if (instance.Lim.HasValue)
            {
                attName = "lim";
                attVal = instance.Lim.Value.ToString();
                wm.WriteAttribute(attName, attVal);
            }

            wm.WriteEndElement();
        }

        /// <summary>
        /// Writes the preset dash element. If Val is null an empty element is written rather than
        /// none.
        /// </summary>
        public static void Write_CT_PresetLineDashProperties(XmlPartManagerBase partManager,
            CT_PresetLineDashProperties instance,
            string elementName)
        {
            if (instance == null)
                return;

            XmlWriteManager wm = partManager.XmlWriteManager;
            wm.WriteStartElement(elementName, NamespacePrefix);

            string attName = null;
            string attVal = null;

            if (instance.Val.HasValue)
            {
                attName = "val";
                attVal = instance.Val.Value.ToString();
                wm.WriteAttribute(attName, attVal);
            }

            wm.WriteEndElement();
        }

        /// <summary>
        /// Writes a dash stop with d then sp. Both are always present because the properties are
        /// non-nullable.
        /// </summary>
        public static void Write_CT_DashStop(XmlPartManagerBase partManager,
            CT_DashStop instance,
            string elementName)
        {
            if (instance == null)
                return;

            XmlWriteManager wm = partManager.XmlWriteManager;
            wm.WriteStartElement(elementName, NamespacePrefix);

            string attName = null;
            string attVal = null;
            attName = "d";
            attVal = instance.D.ToString();
            wm.WriteAttribute(attName, attVal);
            attName = "sp";
            attVal = instance.Sp.ToString();
            wm.WriteAttribute(attName, attVal);

            wm.WriteEndElement();
        }

        /// <summary>
        /// Writes a text font element. There is no null guard, so a null instance throws a
        /// NullReferenceException after the start element has already been written. Note that the
        /// parameter order here is elementName before instance, unlike the guarded writers.
        /// </summary>
        public static void Write_CT_TextFont(XmlPartManagerBase partManager,
            string elementName,
            CT_TextFont instance)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string val = null;
            string att = null;

            // Each attribute is written only when set, in alphabetical order: charset, panose,
            // pitchFamily, typeface.
            if (instance.Charset != null)
            {
                att = "charset";
                val = instance.Charset.Value.ToString(CultureInfo.CurrentCulture);
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            // Panose is a reference type, so the check compares the reference itself against null
            // instead of calling HasValue.
            if (instance.Panose != null)
            {
                att = "panose";
                val = instance.Panose.ToString();
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            if (instance.PitchFamily != null)
            {
                att = "pitchFamily";
                val = instance.PitchFamily.Value.ToString();
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            // Any non-null typeface is written, including an empty string.
            if (instance.Typeface != null)
            {
                att = "typeface";
                val = instance.Typeface;
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes a hyperlink's attributes, mirroring Read_CT_Hyperlink: flags go back through
        /// ST_OnOff.ToString and text attributes are copied as they are. The instance must not be
        /// null, because nothing checks it.
        /// </summary>
        public static void Write_CT_Hyperlink(XmlPartManagerBase partManager,
            string elementName,
            CT_Hyperlink instance)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string val = null;
            string att = null;

            if (instance.Action != null)
            {
                att = "action";
                val = instance.Action;
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            if (instance.EndSnd != null)
            {
                att = "endSnd";
                // ST_OnOff.ToString turns the bool back into on/off text, the counterpart of the
                // ParseBool call used when reading.
                val = ST_OnOff.ToString(instance.EndSnd.Value);
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            if (instance.HighlightClick != null)
            {
                att = "highlightClick";
                val = ST_OnOff.ToString(instance.HighlightClick.Value);
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            if (instance.History != null)
            {
                att = "history";
                val = ST_OnOff.ToString(instance.History.Value);
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            if (instance.Id != null)
            {
                att = "id";
                val = instance.Id;
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            if (instance.InvalidUrl != null)
            {
                att = "invalidUrl";
                val = instance.InvalidUrl;
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            if (instance.TgtFrame != null)
            {
                att = "tgtFrame";
                val = instance.TgtFrame;
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            if (instance.Tooltip != null)
            {
                att = "tooltip";
                val = instance.Tooltip;
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }
        }

        /// <summary>
        /// Writes an embedded audio reference. The embed attribute is emitted under the same
        /// namespace-qualified key the reader matches, so the value can be read back with the same
        /// switch label.
        /// </summary>
        public static void Write_CT_EmbeddedWAVAudioFile(XmlPartManagerBase partManager,
            string elementName,
            CT_EmbeddedWAVAudioFile instance)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string val = null;
            string att = null;

            if (instance.BuiltIn != null)
            {
                att = "builtIn";
                val = ST_OnOff.ToString(instance.BuiltIn.Value);
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            if (instance.Embed != null)
            {
                // This is the same joined namespace-and-name string used as the reader's case
                // label, passed here as the attribute name.
                att = "http://purl.oclc.org/ooxml/officeDocument/relationships/embed";
                val = instance.Embed;
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            if (instance.Name != null)
            {
                att = "name";
                val = instance.Name;
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the flipH, flipV and rot attributes of a 2D transform, each only when set. A null
        /// instance is not checked and throws.
        /// </summary>
        public static void Write_CT_Transform2D(XmlPartManagerBase partManager,
            string elementName,
            CT_Transform2D instance)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string val = null;
            string att = null;

            if (instance.HorizontalFlip.HasValue)
            {
                att = "flipH";
                val = ST_OnOff.ToString(instance.HorizontalFlip.Value);
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            if (instance.VerticalFlip.HasValue)
            {
                att = "flipV";
                val = ST_OnOff.ToString(instance.VerticalFlip.Value);
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            if (instance.Rotation.HasValue)
            {
                att = "rot";
                // The rotation angle's ToString text is used, matching the parameterless
                // formatting in Write_CT_Angle.
                val = instance.Rotation.Value.ToString();
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }
        }

        /// <summary>
        /// Writes a geometry guide with both fmla and name. Neither is checked for null, because
        /// the blocks around them have no condition.
        /// </summary>
        public static void Write_CT_GeomGuide(XmlPartManagerBase partManager,
            string elementName,
            CT_GeomGuide instance)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string val = null;
            string att = null;

            {
                // The braces only scope the assignments; fmla is written whatever its value.
                att = "fmla";
                val = instance.Fmla;
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            {
                att = "name";
                val = instance.Name;
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the preset geometry's prst attribute. The shape value is non-nullable, so prst is
        /// always written, including when it was defaulted on read.
        /// </summary>
        public static void Write_CT_PresetGeometry2D(XmlPartManagerBase partManager,
            string elementName,
            CT_PresetGeometry2D instance)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string val = null;
            string att = null;

            {
                att = "prst";
                val = instance.Prst.ToString();
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }
        }

        /// <summary>
        /// Writes the attributes of one path in a custom geometry. extrusionOk and stroke are
        /// on/off flags, and fill, h and w use their value's ToString. Each is written only when
        /// its nullable property has a value.
        /// </summary>
        public static void Write_CT_Path2D(XmlPartManagerBase partManager,
            string elementName,
            CT_Path2D instance)
        {
            XmlWriteManager wm = partManager.XmlWriteManager;
            wm.WriteStartElement(elementName, NamespacePrefix);

            string val = null;
            string att = null;

            if (instance.ExtrusionOk.HasValue)
            {
                att = "extrusionOk";
                // The flag is converted with ST_OnOff.ToString, so it takes the same text form as
                // the other on/off attributes in this class.
                val = ST_OnOff.ToString(instance.ExtrusionOk.Value);
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            if (instance.Fill.HasValue)
            {
                att = "fill";
                val = instance.Fill.Value.ToString();
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            if (instance.H.HasValue)
            {
                att = "h";
                val = instance.H.Value.ToString();
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            if (instance.Stroke.HasValue)
            {
                att = "stroke";
                val = ST_OnOff.ToString(instance.Stroke.Value);
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }

            if (instance.W.HasValue)
            {
                att = "w";
                val = instance.W.Value.ToString();
                partManager.XmlWriteManager.WriteAttribute(att, val);
            }
        }

        /// <summary>
        /// Writes all four edges of a geometry text rectangle in b, l, r, t order. A null instance
        /// writes nothing.
        /// </summary>
        public static void Write_CT_GeomRect(XmlPartManagerBase partManager,
            CT_GeomRect instance,
            string elementName)
        {
            if (instance == null)
                return;

            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            String val = null;

            val = instance.B.ToString();
            partManager.XmlWriteManager.WriteAttribute("b", val);
            val = instance.L.ToString();
            partManager.XmlWriteManager.WriteAttribute("l", val);
            val = instance.R.ToString();
            partManager.XmlWriteManager.WriteAttribute("r", val);
            val = instance.T.ToString();
            partManager.XmlWriteManager.WriteAttribute("t", val);

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes a polar adjust handle: two guide references, then angle and radius bounds, each
        /// only when set. A null instance writes nothing.
        /// </summary>
        public static void Write_CT_PolarAdjustHandle(XmlPartManagerBase partManager,
            CT_PolarAdjustHandle instance,
            string elementName)
        {
            if (instance == null)
                return;

            XmlWriteManager wm = partManager.XmlWriteManager;
            wm.WriteStartElement(elementName, NamespacePrefix);

            string attName = null;
            string attVal = null;

            if (instance.GdRefAng.HasValue)
            {
                attName = "gdRefAng";
                // GdRefAng is a nullable ST_GeomGuideName: the first .Value unwraps the nullable,
                // and the second reads the guide name text held inside it.
                attVal = instance.GdRefAng.Value.Value;
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.GdRefR.HasValue)
            {
                attName = "gdRefR";
                attVal = instance.GdRefR.Value.Value;
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.MaxAng.HasValue)
            {
                attName = "maxAng";
                // Angle bounds go through the static ST_AdjAngle.ToString and radius bounds
                // through ST_AdjCoordinate.ToString, not through an instance ToString.
                attVal = (ST_AdjAngle.ToString(instance.MaxAng.Value));
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.MaxR.HasValue)
            {
                attName = "maxR";
                attVal = (ST_AdjCoordinate.ToString(instance.MaxR.Value));
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.MinAng.HasValue)
            {
                attName = "minAng";
                attVal = (ST_AdjAngle.ToString(instance.MinAng.Value));
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.MinR.HasValue)
            {
                attName = "minR";
                attVal = (ST_AdjCoordinate.ToString(instance.MinR.Value));
                wm.WriteAttribute(attName, attVal);
            }
        }

        /// <summary>
        /// Writes an XY adjust handle: guide references for x and y, then their min and max bounds,
        /// each only when set. A null instance writes nothing.
        /// </summary>
        public static void Write_CT_XYAdjustHandle(XmlPartManagerBase partManager,
            CT_XYAdjustHandle instance,
            string elementName)
        {
            if (instance == null)
                return;

            XmlWriteManager wm = partManager.XmlWriteManager;
            wm.WriteStartElement(elementName, NamespacePrefix);

            string attName = null;
            string attVal = null;

            if (instance.GdRefX.HasValue)
            {
                attName = "gdRefX";
                // Unwraps the nullable and writes the guide name text unchanged.
                attVal = instance.GdRefX.Value.Value;
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.GdRefY.HasValue)
            {
                attName = "gdRefY";
                attVal = instance.GdRefY.Value.Value;
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.MaxX.HasValue)
            {
                attName = "maxX";
                // Coordinate bounds use the static ST_AdjCoordinate.ToString, the counterpart of
                // ST_AdjCoordinate.Parse in Read_CT_XYAdjustHandle.
                attVal = (ST_AdjCoordinate.ToString(instance.MaxX.Value));
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.MaxY.HasValue)
            {
                attName = "maxY";
                attVal = (ST_AdjCoordinate.ToString(instance.MaxY.Value));
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.MinX.HasValue)
            {
                attName = "minX";
                attVal = (ST_AdjCoordinate.ToString(instance.MinX.Value));
                wm.WriteAttribute(attName, attVal);
            }

            if (instance.MinY.HasValue)
            {
                attName = "minY";
                attVal = (ST_AdjCoordinate.ToString(instance.MinY.Value));
                wm.WriteAttribute(attName, attVal);
            }
        }

        /// <summary>
        /// Writes a connection site's ang attribute. The angle is non-nullable, so it is always
        /// written. A null instance writes nothing.
        /// </summary>
        public static void Write_CT_ConnectionSite(XmlPartManagerBase partManager,
            CT_ConnectionSite instance,
            string elementName)
        {
            if (instance == null)
                return;

            XmlWriteManager wm = partManager.XmlWriteManager;
            wm.WriteStartElement(elementName, NamespacePrefix);

            string attName = "ang";
            string attVal = (ST_AdjAngle.ToString(instance.Ang));
            wm.WriteAttribute(attName, attVal);
        }

        /// <summary>
        /// Writes a fixed point's x and y, always both, as they are non-nullable 64-bit integers. A
        /// null instance writes nothing.
        /// </summary>
        public static void Write_CT_Point2D(XmlPartManagerBase partManager,
            CT_Point2D instance,
            string elementName)
        {
            if (instance == null)
                return;

            XmlWriteManager wm = partManager.XmlWriteManager;
            wm.WriteStartElement(elementName, NamespacePrefix);

            string attName = "x";
            // Int64's parameterless ToString is used here, whereas Read_CT_Point2D parses with the
            // invariant culture.
            string attVal = instance.X.ToString();
            wm.WriteAttribute(attName, attVal);

            attName = "y";
            attVal = instance.Y.ToString();
            wm.WriteAttribute(attName, attVal);

            wm.WriteEndElement();
        }

        /// <summary>
        /// Reads an XY adjust handle. Guide references are wrapped as names without parsing, and
        /// the four bounds are parsed as adjustable coordinates. Each stays null when absent.
        /// </summary>
        public static CT_XYAdjustHandle Read_CT_XYAdjustHandle(XmlPartManagerBase partManager)
        {
            ST_GeomGuideName? gdRefX = default(ST_GeomGuideName?);
            ST_GeomGuideName? gdRefY = default(ST_GeomGuideName?);
            ST_AdjCoordinate? maxX = default(ST_AdjCoordinate?);
            ST_AdjCoordinate? maxY = default(ST_AdjCoordinate?);
            ST_AdjCoordinate? minX = default(ST_AdjCoordinate?);
            ST_AdjCoordinate? minY = default(ST_AdjCoordinate?);

            foreach (AttributeValue attributeInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeNameString)
                {
                    case "gdRefX":
                        // The raw attribute text goes straight into the ST_GeomGuideName
                        // constructor, so any guide name is accepted here without being checked
                        // against the shape's guides.
                        gdRefX = new ST_GeomGuideName(attributeInfo.Value);
                        break;

                    case "gdRefY":
                        gdRefY = new ST_GeomGuideName(attributeInfo.Value);
                        break;

                    case "maxX":
                        // The bounds are parsed from the text alone, with no conformance, like
                        // every other adjustable coordinate in this class.
                        maxX = ST_AdjCoordinate.Parse(attributeInfo.Value);
                        break;

                    case "maxY":
                        maxY = ST_AdjCoordinate.Parse(attributeInfo.Value);
                        break;

                    case "minX":
                        minX = ST_AdjCoordinate.Parse(attributeInfo.Value);
                        break;

                    case "minY":
                        minY = ST_AdjCoordinate.Parse(attributeInfo.Value);
                        break;

                    default:
                        break;
                }
            }

            CT_XYAdjustHandle instance = new CT_XYAdjustHandle()
            {
                GdRefX = gdRefX,
                GdRefY = gdRefY,
                MaxX = maxX,
                MaxY = maxY,
                MinX = minX,
                MinY = minY,
            };

            return instance;
        }

        /// <summary>
        /// Reads a polar adjust handle: guide references for angle and radius, plus angle bounds
        /// parsed as ST_AdjAngle and radius bounds as ST_AdjCoordinate. Each stays null if missing.
        /// </summary>
        public static CT_PolarAdjustHandle Read_CT_PolarAdjustHandle(XmlPartManagerBase partManager)
        {
            ST_GeomGuideName? gdRefAng = default(ST_GeomGuideName?);
            ST_GeomGuideName? gdRefR = default(ST_GeomGuideName?);
            ST_AdjAngle? maxAng = default(ST_AdjAngle?);
            ST_AdjCoordinate? maxR = default(ST_AdjCoordinate?);
            ST_AdjAngle? minAng = default(ST_AdjAngle?);
            ST_AdjCoordinate? minR = default(ST_AdjCoordinate?);

            foreach (AttributeValue attributeInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeNameString)
                {
                    case "gdRefAng":
                        // Guide names are wrapped verbatim, the same way as in
                        // Read_CT_XYAdjustHandle.
                        gdRefAng = new ST_GeomGuideName(attributeInfo.Value);
                        break;

                    case "gdRefR":
                        gdRefR = new ST_GeomGuideName(attributeInfo.Value);
                        break;

                    case "maxAng":
                        // The angle bounds use ST_AdjAngle.Parse while the radius bounds use
                        // ST_AdjCoordinate.Parse; the pairing matches the static ToString calls in
                        // Write_CT_PolarAdjustHandle.
                        maxAng = ST_AdjAngle.Parse(attributeInfo.Value);
                        break;

                    case "maxR":
                        maxR = ST_AdjCoordinate.Parse(attributeInfo.Value);
                        break;

                    case "minAng":
                        minAng = ST_AdjAngle.Parse(attributeInfo.Value);
                        break;

                    case "minR":
                        minR = ST_AdjCoordinate.Parse(attributeInfo.Value);
                        break;

                    default:
                        break;
                }
            }

            CT_PolarAdjustHandle instance = new CT_PolarAdjustHandle()
            {
                GdRefAng = gdRefAng,
                GdRefR = gdRefR,
                MaxAng = maxAng,
                MaxR = maxR,
                MinAng = minAng,
                MinR = minR,
            };

            return instance;
        }

        /// <summary>
        /// Reads an arc segment of a path: height radius hR, start angle stAng, swing angle swAng
        /// and width radius wR. The locals are non-nullable, so a missing attribute becomes its
        /// type's default.
        /// </summary>
        public static CT_Path2DArcTo Read_CT_Path2DArcTo(XmlPartManagerBase partManager)
        {
            ST_AdjCoordinate hR = default(ST_AdjCoordinate);
            ST_AdjAngle stAng = default(ST_AdjAngle);
            ST_AdjAngle swAng = default(ST_AdjAngle);
            ST_AdjCoordinate wR = default(ST_AdjCoordinate);

            foreach (AttributeValue attributeInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeNameString = attributeInfo.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeNameString)
                {
                    case "hR":
                        // Radii are adjustable coordinates and the two angles are adjustable
                        // angles, each parsed from the attribute text alone.
                        hR = ST_AdjCoordinate.Parse(attributeInfo.Value);
                        break;

                    case "stAng":
                        stAng = ST_AdjAngle.Parse(attributeInfo.Value);
                        break;

                    case "swAng":
                        swAng = ST_AdjAngle.Parse(attributeInfo.Value);
                        break;

                    case "wR":
                        wR = ST_AdjCoordinate.Parse(attributeInfo.Value);
                        break;

                    default:
                        break;
                }
            }

            // The instance is built only after every attribute has been seen, so attribute order
            // in the source element does not affect the result.
            CT_Path2DArcTo instance = new CT_Path2DArcTo()
            {
                HR = hR,
                StAng = stAng,
                SwAng = swAng,
                WR = wR,
            };

            return instance;
        }
    }
}
