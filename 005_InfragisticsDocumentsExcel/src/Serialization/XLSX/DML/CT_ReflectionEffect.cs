/*
 * Holds the fourteen optional attributes of a DrawingML reflection effect as nullable properties,
 * where null stands for an attribute that is absent. Reading goes through the single-argument
 * Read, which calls the out-parameter Read on the reader's current element and copies every result
 * into a new instance. Writing goes only through the static Write, which takes each value as an
 * optional argument, opens an "a"-prefixed element and emits the present attributes in
 * alphabetical order, leaving the element open for the caller to close. Neither path applies the
 * Default constants.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    #region Using directives

    using System;
    using System.Globalization;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


    #endregion


    internal class CT_ReflectionEffect
    {
        #region Constants

        /// <summary>
        /// Read does not substitute these for absent attributes; a missing attribute stays null on
        /// its property.
        /// </summary>
        internal const bool DefaultRotWithShape = true;
        internal const int DefaultKy = 0;
        internal const int DefaultKx = 0;
        internal const int DefaultSy = 100000;
        internal const int DefaultSx = 100000;
        internal const int DefaultFadeDir = 5400000;
        internal const int DefaultDir = 0;
        /// <summary>
        /// DefaultDist and DefaultBlurRad are long, matching the long fields and the long.Parse
        /// used for dist and blurRad; every other numeric attribute is int.
        /// </summary>
        internal const long DefaultDist = 0L;
        internal const int DefaultEndPos = 100000;
        internal const int DefaultEndA = 0;
        internal const int DefaultStPos = 0;
        internal const int DefaultStA = 100000;
        internal const long DefaultBlurRad = 0L;

        #endregion // Constants

        #region Member variables

        /// <summary>
        /// Null in any field means the attribute was absent when read; nothing here checks ranges,
        /// so any parsed int or long is kept as it is.
        /// </summary>
        private long? blurRadField;

		private int? stAField;

		private int? stPosField;

		private int? endAField;

		private int? endPosField;

		private long? distField;

		private int? dirField;

		private int? fadeDirField;

		private int? sxField;

		private int? syField;

		private int? kxField;

		private int? kyField;

		/// <summary>
		/// algn and rotWithShape are parsed by helpers instead of int.Parse, so they follow those
		/// helpers' rules for accepted text.
		/// </summary>
		private ST_RectAlignment? algnField;

		private bool? rotWithShapeField;
        #endregion // Member variables

        #region Constructor

        public CT_ReflectionEffect() 
		{
            
		}

        #endregion // Constructor

        #region Properties
        
		
		/// <summary>
		/// Each property is a plain pass-through to its field with no validation or defaulting.
		/// </summary>
		public long? BlurRad
        {
            get
            {
                return this.blurRadField;
            }
            set
            {
                this.blurRadField = value;
            }
        }
		
		public int? StA
        {
            get
            {
                return this.stAField;
            }
            set
            {
                this.stAField = value;
            }
        }
		
		public int? StPos
        {
            get
            {
                return this.stPosField;
            }
            set
            {
                this.stPosField = value;
            }
        }
		
		public int? EndA
        {
            get
            {
                return this.endAField;
            }
            set
            {
                this.endAField = value;
            }
        }
		
		public int? EndPos
        {
            get
            {
                return this.endPosField;
            }
            set
            {
                this.endPosField = value;
            }
        }
		
		public long? Dist
        {
            get
            {
                return this.distField;
            }
            set
            {
                this.distField = value;
            }
        }
		
		public int? Dir
        {
            get
            {
                return this.dirField;
            }
            set
            {
                this.dirField = value;
            }
        }
		
		public int? FadeDir
        {
            get
            {
                return this.fadeDirField;
            }
            set
            {
                this.fadeDirField = value;
            }
        }
		
		public int? Sx
        {
            get
            {
                return this.sxField;
            }
            set
            {
                this.sxField = value;
            }
        }
		
		public int? Sy
        {
            get
            {
                return this.syField;
            }
            set
            {
                this.syField = value;
            }
        }
		
		public int? Kx
        {
            get
            {
                return this.kxField;
            }
            set
            {
                this.kxField = value;
            }
        }
		
		public int? Ky
        {
            get
            {
                return this.kyField;
            }
            set
            {
                this.kyField = value;
            }
        }
		
		public ST_RectAlignment? Algn
        {
            get
            {
                return this.algnField;
            }
            set
            {
                this.algnField = value;
            }
        }
		
		public bool? RotWithShape
        {
            get
            {
                return this.rotWithShapeField;
            }
            set
            {
                this.rotWithShapeField = value;
            }
        }

        #endregion // Properties

        #region Methods

        #region Static Methods

        #region Read

        /// <summary>
        /// Builds an instance from the reader's current element by delegating to the out-parameter
        /// overload; every property is assigned, so absent attributes come back null.
        /// </summary>
        internal static CT_ReflectionEffect Read(XmlPartManagerBase partManager)
        {
            long? blurRad;
            int? stA;
            int? stPos;
            int? endA;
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

            // Only CurrentElementAttributes is examined and no child elements are read, so the
            // reader must already be positioned on the reflection element.
            CT_ReflectionEffect.Read(partManager, out blurRad, out stA, out stPos, out endA, out endPos, out dist, out dir, out fadeDir, out sx, out sy, out kx, out ky, out algn, out rotWithShape);
            // The initializer sets all fourteen properties; adding an attribute means extending
            // the overload's out list, these locals and this initializer together.
            CT_ReflectionEffect newVal = new CT_ReflectionEffect 
			{ 
				Algn = algn, 
				BlurRad = blurRad, 
				Dir = dir, 
				EndA = endA, 
				Dist = dist, 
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

            return newVal;
        }
        internal static void Read(XmlPartManagerBase partManager, out long? blurRad, out int? stA, out int? stPos, out int? endA, out int? endPos, out long? dist, out int? dir, out int? fadeDir, out int? sx, out int? sy, out int? kx, out int? ky, out ST_RectAlignment? algn, out bool? rotWithShape)
        {
            // All outputs start null, so a missing attribute stays null and every out parameter is
            // assigned even when the element has no attributes.
            blurRad = null;
            stA = null;
            stPos = null;
            endA = null;
            endPos = null;
            dist = null;
            dir = null;
            fadeDir = null;
            sx = null;
            sy = null;
            kx = null;
            ky = null;
            algn = null;
            rotWithShape = null;

            // Each attribute is matched by its strict qualified name; names not listed fall
            // through the switch and are ignored, and if a name appears twice the later value
            // overwrites the earlier.
            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (av.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "blurRad":
                        // blurRad and dist use long.Parse, so "3000000000" is accepted here but
                        // would throw OverflowException for stA or any other int attribute.
                        blurRad = long.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                    case "stA":
                        // Invariant culture integer parsing: "-100000" gives -100000, while "1,5"
                        // or "1.0" throw FormatException, which propagates and ends the whole
                        // read.
                        stA = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                    case "stPos":
                        stPos = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                    case "endA":
                        endA = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                    case "endPos":
                        endPos = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                    case "dist":
                        dist = long.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                    case "dir":
                        dir = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                    case "fadeDir":
                        fadeDir = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                    case "sx":
                        sx = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                    case "sy":
                        sy = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                    case "kx":
                        kx = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                    case "ky":
                        ky = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                    case "algn":
                        // Whatever ParseAttributeEnumValue returns is stored, so an algn attribute
                        // that is present always gives a non-null Algn.
                        algn = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_RectAlignment>(av.Value, default(ST_RectAlignment));
                        continue;
                    case "rotWithShape":
                        // Write turns the value back into text with ST_OnOff.ToString.
                        rotWithShape = ST_OnOff.ParseBool(av.Value);
                        continue;
                }
            }
        } 

        #endregion // Read

        #region Write

        /// <summary>
        /// Parameters, like the attributes written below, follow alphabetical order (algn, blurRad,
        /// dir, dist, ...), not Read's order, so named arguments are the reliable way to call it;
        /// for example Write(pm, name, blurRad: 6350, sy: -100000) writes only blurRad="6350" and
        /// sy="-100000".
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, String elementName, ST_RectAlignment? algn = null, long? blurRad = null, int? dir = null, long? dist = null, int? endA = null, int? endPos = null, int? fadeDir = null, int? kx = null, int? ky = null, bool? rotWithShape = null, int? stA = null, int? stPos = null, int? sx = null, int? sy = null)
        {
            // Opens the element without closing it; the caller writes any children and the end
            // element.
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            String displayValue = null;
            String attName = null;
            // Write optional attribute "algn"
            if (algn.HasValue)
            {
                // Now write out the data
                attName = "algn";
                displayValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(algn.Value);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
            // Write optional attribute "blurRad"
            if (blurRad.HasValue)
            {
                // Now write out the data
                attName = "blurRad";
                // Numbers are formatted with the invariant culture so the text matches Read's
                // invariant-culture parsing, e.g. -100000 is written as "-100000" with no group
                // separators.
                displayValue = blurRad.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
            // Write optional attribute "dir"
            if (dir.HasValue)
            {
                // Now write out the data
                attName = "dir";
                displayValue = dir.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
            // Write optional attribute "dist"
            if (dist.HasValue)
            {
                // Now write out the data
                attName = "dist";
                displayValue = dist.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
            // Write optional attribute "endA"
            if (endA.HasValue)
            {
                // Now write out the data
                attName = "endA";
                displayValue = endA.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
            // Write optional attribute "endPos"
            if (endPos.HasValue)
            {
                // Now write out the data
                attName = "endPos";
                displayValue = endPos.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
            // Write optional attribute "fadeDir"
            if (fadeDir.HasValue)
            {
                // Now write out the data
                attName = "fadeDir";
                displayValue = fadeDir.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
            // Write optional attribute "kx"
            if (kx.HasValue)
            {
                // Now write out the data
                attName = "kx";
                displayValue = kx.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
            // Write optional attribute "ky"
            if (ky.HasValue)
            {
                // Now write out the data
                attName = "ky";
                displayValue = ky.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
            // Write optional attribute "rotWithShape"
            if (rotWithShape.HasValue)
            {
                // Now write out the data
                attName = "rotWithShape";
                displayValue = ST_OnOff.ToString(rotWithShape.Value);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
            // Write optional attribute "stA"
            if (stA.HasValue)
            {
                // Now write out the data
                attName = "stA";
                displayValue = stA.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
            // Write optional attribute "stPos"
            if (stPos.HasValue)
            {
                // Now write out the data
                attName = "stPos";
                displayValue = stPos.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
            // Write optional attribute "sx"
            if (sx.HasValue)
            {
                // Now write out the data
                attName = "sx";
                displayValue = sx.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
            // Write optional attribute "sy"
            if (sy.HasValue)
            {
                // Now write out the data
                attName = "sy";
                // An attribute whose argument is null is omitted entirely, so calling Write with
                // only elementName produces an element with no attributes.
                displayValue = sy.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
        } 

        #endregion // Write

        #endregion // Static Methods

        #region Overrides

        public override string ToString()
        {
            // Uses the runtime type, so a subclass reports its own name.
            Type type = this.GetType();

            if (type == null)
                return base.ToString();			

            return type.Name;
        } 

        #endregion // Overrides

        #endregion // Methods
    }
}
