/*
 * Converts the single optional "z" attribute: Read yields it as a nullable long, and Write emits
 * it only when it has a value.
 */
using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class CT_FlatText
	{

		#region Constants

		internal const long DefaultZ = 0L;

		#endregion // Constants

		#region Member Variables

		private long? zField;

		#endregion // Member Variables

		#region Public Properties

		#region Z

		public long? Z
		{
			get
			{
				return this.zField;
			}
			set
			{
				this.zField = value;
			}
		}
		#endregion //Z

		#endregion // Public Properties

		#region Methods


		#region Internal Methods


		/// <summary>
		/// z stays null when the attribute is absent, so callers can tell "not given" from an
		/// explicit 0 that equals DefaultZ. A malformed number makes long.Parse throw, and a
		/// repeated attribute keeps the last value.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out long? z )
		{
			z = null;
			foreach ( AttributeValue tag in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( tag.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "z":
						z = long.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
				}

			}
		} 

		#region Write

		/// <summary>
		/// With z null, the element is started with no attributes at all; it is not closed here.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, long? z = null )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "a" );
			string attributeValue = null;
			string attributeName = null;
			if ( z.HasValue )
			{
				attributeName = "z";
				attributeValue = z.Value.ToString( CultureInfo.InvariantCulture );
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
