/*
 * Carries a protected range made of four attributes: a password, a cell reference list, a name and
 * a security descriptor. Read fills out parameters from the current element, and Write puts back
 * each value that is non-null. Neither method reads or sets the instance properties, and the two
 * take their values in different orders.
 */
using System;

using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

#pragma warning disable 0108 // Suppress "hides inherited member warnings"
#pragma warning disable 1591 // Suppress "missing xml comment" warnings

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_ProtectedRange
	{
		/// <summary>
		/// Gets or sets the Password attribute.
		/// </summary>
		public String Password { get; set; }

		/// <summary>
		/// Gets or sets the Sqref attribute.
		/// </summary>
		public ST_Sqref Sqref { get; set; }

		/// <summary>
		/// Gets or sets the Name attribute.
		/// </summary>
		public String Name { get; set; }

		/// <summary>
		/// Gets or sets the SecurityDescriptor attribute.
		/// </summary>
		public String SecurityDescriptor { get; set; }

		#region Internal static Read method

		internal static void Read( XmlPartManagerBase partManager, out String password, out ST_Sqref sqref, out String name, out String securityDescriptor )
		{
			// Every output starts null, so missing attributes read back as null.
			password = null;
			sqref = null;
			name = null;
			securityDescriptor = null;

			foreach ( var attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo attributeName = attribute.AttributeName;
				switch ( attributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "password":
						// password, name and securityDescriptor are copied verbatim; only sqref is
						// parsed, through ST_Sqref.Parse.
						password = attribute.Value;
						break;
					case "sqref":
						sqref = ST_Sqref.Parse( attribute.Value );
						break;
					case "name":
						name = attribute.Value;
						break;
					case "securityDescriptor":
						securityDescriptor = attribute.Value;
						break;
					default:
						break;
				}
			}
		}
		#endregion // Read

		#region Internal static Write method
		/// <summary>
		/// Attributes come out in the order password, securityDescriptor, name, sqref, each only
		/// when non-null. The element is opened but not ended here.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, String elementName, String password, String securityDescriptor, String name, ST_Sqref sqref )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, null );
			String attributeValue = null;
			String attributeName = null;

			if ( password != null )
			{
				attributeName = "password";
				attributeValue = password;
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			if ( securityDescriptor != null )
			{
				attributeName = "securityDescriptor";
				attributeValue = securityDescriptor;
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			if ( name != null )
			{
				attributeName = "name";
				attributeValue = name;
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			if ( sqref != null )
			{
				attributeName = "sqref";
				// ToXLSX turns the parsed reference list back into attribute text, the reverse of
				// the Parse call in Read.
				attributeValue = sqref.ToXLSX();
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}
		}
		#endregion // Write

		public override string ToString()
		{
			Type thisType = this.GetType();
			if ( thisType != null )
			{
				return thisType.Name;
			}

			return base.ToString();
		}
	}
}
