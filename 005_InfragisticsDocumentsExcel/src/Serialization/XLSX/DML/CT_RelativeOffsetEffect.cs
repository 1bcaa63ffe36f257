/*
 * Reads and writes the tx and ty attributes as nullable ints. Read and Write are static and
 * exchange plain values with the caller, while the instance properties just hold them.
 */
using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class CT_RelativeOffsetEffect
	{

		#region Constants

		internal const int DefaultTy = 0;
		internal const int DefaultTx = 0;

		#endregion // Constants

		#region Member Variables

		private int? txField;
		private int? tyField;

		#endregion // Member Variables

		#region Public Properties

		#region Tx

		public int? Tx
		{
			get
			{
				return this.txField;
			}
			set
			{
				this.txField = value;
			}
		}
		#endregion //Tx

		#region Ty

		public int? Ty
		{
			get
			{
				return this.tyField;
			}
			set
			{
				this.tyField = value;
			}
		}
		#endregion //Ty

		#endregion // Public Properties

		#region Methods


		#region Internal Methods


		/// <summary>
		/// Both outputs begin null and are set only by matching attribute names, so an element with
		/// only tx="5000" gives tx 5000 and ty null. int.Parse uses the invariant culture and
		/// throws on non-numeric text or text outside the int range.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out int? tx, out int? ty )
		{
			tx = null;
			ty = null;
			foreach ( AttributeValue tag in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( tag.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "tx":
						tx = int.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
					case "ty":
						ty = int.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
				}

			}
		} 

		#region Write

		/// <summary>
		/// Writes under the "a" prefix in tx-then-ty order, omitting each null argument; Write(pm,
		/// name, ty: -2000) yields only ty="-2000". The element remains open afterwards.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, int? tx = null, int? ty = null )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "a" );
			string attributeValue = null;
			string attributeName = null;
			if ( tx.HasValue )
			{
				attributeName = "tx";
				attributeValue = tx.Value.ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( ty.HasValue )
			{
				attributeName = "ty";
				attributeValue = ty.Value.ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

		} 

		#endregion //Write 

		#endregion // Internal Methods


		#region Overrides

		#region ToString
		/// <summary>
		/// GetType on an instance never returns null, so this returns the bare class name,
		/// "CT_RelativeOffsetEffect".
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
