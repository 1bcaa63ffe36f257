/*
 * Models a cell's protection settings as two optional flags, locked and hidden. Static Read fills
 * them from the current element's attributes through out parameters. Static Write emits a start
 * tag carrying whichever flags are non-null. Unlike the border types, this class does not
 * implement ISupportSetProperty.
 */
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_CellProtection
	{
        #region Properties

        public bool? Locked
        {
            get; set;
        }

        public bool? Hidden
        {
            get; set;
        }
        #endregion //Properties

        #region Read/Write

        /// <summary>
        /// An absent attribute leaves its flag null, unrecognized names are ignored, and a repeated
        /// name keeps the last parsed value.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out bool? locked, out bool? hidden)
        {
            locked = null;
            hidden = null;

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch ( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
                {
					case "locked":
						locked = ST_OnOff.ParseBool(attribute.Value);
						break;

					case "hidden":
						hidden = ST_OnOff.ParseBool(attribute.Value);
						break;
                }
            }
        }
        
        /// <summary>
        /// The parameters come hidden first and locked second, the opposite of Read's out order, so
        /// a caller passing them by position must follow this order. Attributes are written hidden
        /// then locked, each only when non-null, and this method leaves the element without an end
        /// tag.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, bool? hidden = null, bool? locked = null)
        {
            // start the element
            partManager.XmlWriteManager.WriteStartElement(elementName, null);

            string value = null;
			string name = null;

            #region StartElementAttributes

			if ( hidden != null )
			{
				name = "hidden";
				value = ST_OnOff.ToString( hidden.Value );
				partManager.XmlWriteManager.WriteAttribute(name, value);
			}

			if ( locked != null )
			{
				name = "locked";
				value = ST_OnOff.ToString( locked.Value );
				partManager.XmlWriteManager.WriteAttribute(name, value);
			}

            #endregion //StartElementAttributes			
        }

		#endregion //Read/Write
		#region Base Overrides

        /// <summary>
        /// Returns string representation of this object instance
        /// </summary>
        /// <returns>Returns <see cref="Type.Name"/> property of Type instance which was used to call this method or base.ToString() if Type cannot be obtained.</returns>
		public override string ToString()
		{
			System.Type type = this.GetType();
			return ( type != null ) ? type.Name : base.ToString();
		}

		#endregion //Base Overrides
	}
}
