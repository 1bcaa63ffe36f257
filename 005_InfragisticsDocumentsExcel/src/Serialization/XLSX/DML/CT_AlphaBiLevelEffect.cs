/*
 * Carries one integer threshold between XML attributes and code. Read scans the current element's
 * attributes and returns the "thresh" value through an out parameter. Write opens an element in
 * the "a" prefix and emits that value as an attribute. The instance only holds the value in a
 * property, and both static methods work on arguments, so the caller copies values between them.
 */
using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class CT_AlphaBiLevelEffect
	{

		#region Member Variables

		private int threshField;

		#endregion // Member Variables

		#region Public Properties

		#region Thresh

		public int Thresh
		{
			get
			{
				return this.threshField;
			}
			set
			{
				this.threshField = value;
			}
		}
		#endregion //Thresh

		#endregion // Public Properties
		#region Methods


		#region Internal Methods


		/// <summary>
		/// The value starts at 0, so an element without "thresh" yields 0. Other attributes are
		/// skipped, a repeated one keeps its last value, and text that int.Parse rejects throws.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out int thresh )
		{
			thresh = 0;
			foreach ( AttributeValue tag in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( tag.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "thresh":
						thresh = int.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
				}

			}
		} 

		#region Write

		internal static void Write( XmlPartManagerBase partManager, string elementName, int thresh )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "a" );
			string attributeValue = null;
			string attributeName = null;
			attributeName = "thresh";
			attributeValue = thresh.ToString( CultureInfo.InvariantCulture );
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
