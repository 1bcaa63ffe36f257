/*
 * Converts a soft-edge radius held as a required long rather than a nullable one. Read returns it
 * through an out parameter and Write always emits it, so unlike the nullable types here, absence
 * cannot be represented.
 */
using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class CT_SoftEdgesEffect
	{

		#region Member Variables

		private long radField;

		#endregion // Member Variables

		#region Public Properties

		#region Rad

		public long Rad
		{
			get
			{
				return this.radField;
			}
			set
			{
				this.radField = value;
			}
		}
		#endregion //Rad

		#endregion // Public Properties
		#region Methods


		#region Internal Methods


		/// <summary>
		/// A missing "rad" attribute yields 0, the same as an explicit rad="0". Other attributes
		/// are ignored, and malformed text makes long.Parse throw.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out long rad )
		{
			rad = 0;
			foreach ( AttributeValue tag in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( tag.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "rad":
						rad = long.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
				}

			}
		} 

		#region Write

		/// <summary>
		/// Opens the element under the "a" prefix and writes rad unconditionally, so 63500 becomes
		/// rad="63500"; the element is not closed here.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, long rad )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "a" );
			string attributeValue = null;
			string attributeName = null;
			attributeName = "rad";
			attributeValue = rad.ToString( CultureInfo.InvariantCulture );
			partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );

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
