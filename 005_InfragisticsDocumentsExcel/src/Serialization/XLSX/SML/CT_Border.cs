/*
 * Models a border definition as seven optional edge entries plus three optional flags:
 * diagonal-up, diagonal-down and outline. The flags go through static Read and Write methods that
 * work on the part manager's current element rather than on an instance. A caller therefore reads
 * the flags into out variables and passes them back to Write itself. The edge entries are not read
 * here; each one arrives separately through SetProperty as a CT_BorderPr, keyed by an element
 * property id.
 */
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_Border : ISupportSetProperty
	{
		/// <summary>
		/// Holds true for the outline flag; the Outline property itself stays null until something
		/// assigns it, so this constant only matters where other code chooses to apply it.
		/// </summary>
		internal const bool DefaultOutline = true;
		
		public CT_Border()
		{
		}

        #region Properties

        public CT_BorderPr Left
        {
            get; set;
        }

        public CT_BorderPr Right
        {
            get; set;
        }

        public CT_BorderPr Top
        {
            get; set;
        }

        public CT_BorderPr Bottom
        {
            get; set;
        }

        public CT_BorderPr Diagonal
        {
            get; set;
        }

        public CT_BorderPr Vertical
        {
            get; set;
        }

        public CT_BorderPr Horizontal
        {
            get; set;
        }

        public bool? DiagonalUp
        {
            get; set;
        }

        public bool? DiagonalDown
        {
            get; set;
        }

        public bool? Outline
        {
            get; set;
        }
        #endregion //Properties


        #region Read/Write

        /// <summary>
        /// Scans the current element's attributes and compares each strict qualified name against
        /// three names. Unknown attributes are skipped, a flag whose attribute is absent stays
        /// null, and when a name appears twice the later value wins.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out bool? diagonalUp, out bool? diagonalDown, out bool? outline)
        {
            diagonalUp = null;
            diagonalDown = null;
            outline = null;

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch ( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
                {
					case "diagonalUp":
						diagonalUp = ST_OnOff.ParseBool(attribute.Value);
						break;

					case "diagonalDown":
						diagonalDown = ST_OnOff.ParseBool(attribute.Value);
						break;

					case "outline":
						outline = ST_OnOff.ParseBool(attribute.Value);
						break;
                }
            }
        }
        
        /// <summary>
        /// Writes only the start tag and its attributes; this method makes no end element call. The
        /// parameters take diagonalDown before diagonalUp, the reverse of Read's out order, so a
        /// caller passing them by position must follow this signature. A null flag writes no
        /// attribute.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, bool? diagonalDown = null, bool? diagonalUp = null, bool? outline = null)
        {
            // start the element
            partManager.XmlWriteManager.WriteStartElement(elementName, null);

            string value = null;
			string name = null;

            #region StartElementAttributes

			if ( diagonalDown != null )
			{
				name = "diagonalDown";
				value = ST_OnOff.ToString( diagonalDown.Value );
				partManager.XmlWriteManager.WriteAttribute(name, value);
			}

			if ( diagonalUp != null )
			{
				name = "diagonalUp";
				value = ST_OnOff.ToString( diagonalUp.Value );
				partManager.XmlWriteManager.WriteAttribute(name, value);
			}

			if ( outline != null )
			{
				name = "outline";
				value = ST_OnOff.ToString( outline.Value );
				partManager.XmlWriteManager.WriteAttribute(name, value);
			}

            #endregion //StartElementAttributes			
        }

		#endregion //Read/Write

		#region ISupportSetProperty Members

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Each edge id stores the value cast with as, so a value of another type stores null
			// in that edge. Ids not listed here, including any for the flags, are ignored.
			switch( propId )
			{
				case ElementPropertyIds.Left:
					this.Left = value as CT_BorderPr;
					break;

				case ElementPropertyIds.Right:
					this.Right = value as CT_BorderPr;
					break;

				case ElementPropertyIds.Top:
					this.Top = value as CT_BorderPr;
					break;

				case ElementPropertyIds.Bottom:
					this.Bottom = value as CT_BorderPr;
					break;

				case ElementPropertyIds.Diagonal:
					this.Diagonal = value as CT_BorderPr;
					break;

				case ElementPropertyIds.Vertical:
					this.Vertical = value as CT_BorderPr;
					break;

				case ElementPropertyIds.Horizontal:
					this.Horizontal = value as CT_BorderPr;
					break;
			}
		}

		#endregion

		#region Base Overrides

        /// <summary>
        /// Returns string representation of this object instance
        /// </summary>
        /// <returns>Returns <see cref="Type.Name"/> property of Type instance which was used to call this method or base.ToString() if Type cannot be obtained.</returns>
		public override string ToString()
		{
			// For an instance of this class the result is "CT_Border".
			System.Type type = this.GetType();
			return ( type != null ) ? type.Name : base.ToString();
		}

		#endregion //Base Overrides

	}
}
