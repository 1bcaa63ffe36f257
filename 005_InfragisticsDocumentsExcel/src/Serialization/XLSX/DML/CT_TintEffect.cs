/*
 * Reads and writes the hue and amt attributes as nullable ints, with null standing for an absent
 * attribute. The static methods trade values with the caller, and the properties hold them on an
 * instance.
 */
using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class CT_TintEffect
	{

		#region Constants

		internal const int DefaultAmt = 0;
		internal const int DefaultHue = 0;

		#endregion // Constants

		#region Member Variables

		private int? hueField;
		private int? amtField;

		#endregion // Member Variables

		#region Public Properties

		#region Hue

		public int? Hue
		{
			get
			{
				return this.hueField;
			}
			set
			{
				this.hueField = value;
			}
		}
		#endregion //Hue

		#region Amt

		public int? Amt
		{
			get
			{
				return this.amtField;
			}
			set
			{
				this.amtField = value;
			}
		}
		#endregion //Amt

		#endregion // Public Properties

		#region Methods


		#region Internal Methods


		/// <summary>
		/// Outputs start null and are set only from matching names, so hue="60000" alone gives hue
		/// 60000 and amt null. Duplicates keep the last value, and text outside the int range
		/// throws from int.Parse.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out int? hue, out int? amt )
		{
			hue = null;
			amt = null;
			foreach ( AttributeValue tag in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( tag.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "hue":
						hue = int.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
					case "amt":
						amt = int.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
				}

			}
		} 

		#region Write

		/// <summary>
		/// The argument order is amt, hue, unlike Read's hue, amt, so named arguments avoid
		/// swapping them. Attributes are written amt first, null ones are skipped, and the element
		/// remains open.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, int? amt = null, int? hue = null )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "a" );
			string attributeValue = null;
			string attributeName = null;
			if ( amt.HasValue )
			{
				attributeName = "amt";
				attributeValue = amt.Value.ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( hue.HasValue )
			{
				attributeName = "hue";
				attributeValue = hue.Value.ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

		} 

		#endregion //Write 

		#endregion // Internal Methods


		#region Overrides

		#region ToString
		/// <summary>
		/// GetType on an instance never yields null, so the result is the short class name,
		/// "CT_TintEffect".
		/// </summary>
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
