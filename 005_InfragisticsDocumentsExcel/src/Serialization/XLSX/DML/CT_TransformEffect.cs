/*
 * Converts six attributes: two scale and two skew values as nullable ints, and two translations as
 * nullable longs. Read(partManager) calls the out-parameter Read and copies the results into a new
 * CT_TransformEffect. Write accepts the same values as optional arguments and emits the ones that
 * are set. Null means the attribute was not present, which differs from a value equal to one of
 * the Default constants, such as 100000 for sx and sy.
 */
using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class CT_TransformEffect
	{

		#region Constants

		internal const long DefaultTy = 0L;
		internal const long DefaultTx = 0L;
		internal const int DefaultKy = 0;
		internal const int DefaultKx = 0;
		internal const int DefaultSy = 100000;
		internal const int DefaultSx = 100000;

		#endregion // Constants

		#region Member Variables

		/// <summary>
		/// Scale and skew fields are int? while translations are long?, matching the int.Parse and
		/// long.Parse calls in Read, so a translation beyond the int range still fits.
		/// </summary>
		private int? sxField;
		private int? syField;
		private int? kxField;
		private int? kyField;
		private long? txField;
		private long? tyField;

		#endregion // Member Variables

		#region Public Properties

		#region Sx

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
		#endregion //Sx

		#region Sy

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
		#endregion //Sy

		#region Kx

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
		#endregion //Kx

		#region Ky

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
		#endregion //Ky

		#region Tx

		public long? Tx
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

		public long? Ty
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

		#region Read

		internal static CT_TransformEffect Read( XmlPartManagerBase partManager )
		{
			int? sx, sy, kx, ky;
			long? tx, ty;
			
			Read( partManager, out sx, out sy, out kx, out ky, out tx, out ty );
			// Attributes missing from the element leave the matching property null rather than set
			// to its Default constant.
			return new CT_TransformEffect() { Kx = kx, Ky = ky, Sx = sx, Sy = sy, Tx = tx, Ty = ty };
		}

		/// <summary>
		/// All six outputs start null. Each attribute name routes to one output, unknown names are
		/// ignored, and a repeated name keeps its last value. With sx="50000" tx="12700", the
		/// results are sx 50000, tx 12700 and the other four null. Parsing uses the invariant
		/// culture and throws on malformed text or on values too large for the target type.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out int? sx, out int? sy, out int? kx, out int? ky, out long? tx, out long? ty )
		{
			sx = null;
			sy = null;
			kx = null;
			ky = null;
			tx = null;
			ty = null;
			foreach ( AttributeValue tag in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( tag.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "sx":
						sx = int.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
					case "sy":
						sy = int.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
					case "kx":
						kx = int.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
					case "ky":
						ky = int.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
					case "tx":
						tx = long.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
					case "ty":
						ty = long.Parse( tag.Value, CultureInfo.InvariantCulture );
						break;
						
				}

			}
		} 
		#endregion //Read

		#region Write

		/// <summary>
		/// Parameters are in the order kx, ky, sx, sy, tx, ty, which differs from Read's sx, sy,
		/// kx, ky, tx, ty, so positional calls that mix the two orders would swap values; named
		/// arguments avoid that. Each null argument is omitted, so Write(pm, name, sx: 50000)
		/// writes only sx="50000". The element is opened with the "a" prefix and left open for the
		/// caller.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, int? kx = null, int? ky = null, int? sx = null, int? sy = null, long? tx = null, long? ty = null )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "a" );
			string attributeValue = null;
			string attributeName = null;
			if ( kx.HasValue )
			{
				attributeName = "kx";
				attributeValue = kx.Value.ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( ky.HasValue )
			{
				attributeName = "ky";
				attributeValue = ky.Value.ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( sx.HasValue )
			{
				attributeName = "sx";
				attributeValue = sx.Value.ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( sy.HasValue )
			{
				attributeName = "sy";
				attributeValue = sy.Value.ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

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
