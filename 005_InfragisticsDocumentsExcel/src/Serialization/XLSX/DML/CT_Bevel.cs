/*
 * Moves bevel settings (width, height and preset) between an element's attributes and nullable
 * values. Read(partManager) wraps the out-parameter Read and packs the three results into a new
 * CT_Bevel. Write takes the values as optional arguments and writes only those that are set. Null
 * means the attribute was absent, which keeps "not present" apart from a value equal to one of the
 * Default constants.
 */
using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class CT_Bevel
	{

		#region Constants

		internal const ST_BevelPresetType DefaultPrst = ST_BevelPresetType.circle;
		internal const long DefaultH = 76200L;
		internal const long DefaultW = 76200L;

		#endregion // Constants

		#region Member Variables

		private long? wField;
		private long? hField;
		private ST_BevelPresetType? prstField;

		#endregion // Member Variables

		#region Public Properties

		#region W

		public long? W
		{
			get
			{
				return this.wField;
			}
			set
			{
				this.wField = value;
			}
		}
		#endregion //W

		#region H

		public long? H
		{
			get
			{
				return this.hField;
			}
			set
			{
				this.hField = value;
			}
		}
		#endregion //H

		#region Prst

		public ST_BevelPresetType? Prst
		{
			get
			{
				return this.prstField;
			}
			set
			{
				this.prstField = value;
			}
		}
		#endregion //Prst

		#endregion // Public Properties

		#region Methods


		#region Internal Methods

		#region Read

		internal static CT_Bevel Read( XmlPartManagerBase partManager )
		{
			long? w, h;
			ST_BevelPresetType? prst;
			
			Read( partManager, out w, out h, out prst );
			return new CT_Bevel() { H = h, Prst = prst, W = w };
		}

		/// <summary>
		/// Each output starts as null and is filled only when its attribute appears. Unrecognized
		/// attributes are ignored, and a repeated name keeps its last value. Numbers parse with the
		/// invariant culture, so "76200" becomes 76200 whatever the thread's locale, while
		/// non-numeric or out-of-range text throws.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out long? w, out long? h, out ST_BevelPresetType? prst )
		{
			w = null;
			h = null;
			prst = null;
			foreach ( AttributeValue tag in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( tag.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "w":
						w = long.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
					case "h":
						h = long.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
					case "prst":
						// The enum text goes to the shared helper with relaxedInset as its second
						// argument; how unmatched text is handled is decided by that helper.
						prst = NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_BevelPresetType>( tag.Value, ST_BevelPresetType.relaxedInset );
						break;
						
				}

			}
		} 
		#endregion //Read

		#region Write

		/// <summary>
		/// Opens the element in the "a" prefix and writes h, prst and w in that order, skipping any
		/// null argument; for example, passing only h: 76200 writes just h="76200". The element is
		/// left open for the caller to add children or close.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, long? h = null, ST_BevelPresetType? prst = null, long? w = null )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "a" );
			string attributeValue = null;
			string attributeName = null;
			if ( h.HasValue )
			{
				attributeName = "h";
				attributeValue = h.Value.ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( prst.HasValue )
			{
				attributeName = "prst";
				attributeValue = NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString( prst.Value );
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( w.HasValue )
			{
				attributeName = "w";
				attributeValue = w.Value.ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

		} 

		#endregion //Write 

		#endregion // Internal Methods


		#region Overrides

		#region ToString
		public override string ToString( )
		{
			Type type = this.GetType( );
			if ( type != null )
				return type.Name;

			return base.ToString( );
		}

		#endregion //ToString 

		#endregion // Overrides
		#endregion // Methods
	}
}
