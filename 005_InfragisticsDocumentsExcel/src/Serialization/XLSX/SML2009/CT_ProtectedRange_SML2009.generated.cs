/*
 * Holds the attributes of a protectedRange element (password text, hash settings, spin count, name
 * and security descriptor) plus a range reference, and moves the attributes between XML and .NET
 * values. Read resets all seven out parameters to null, then walks the current element's
 * attributes and copies each matching one. It parses spinCount as an unsigned 32-bit integer and
 * keeps the rest as strings. Write opens the named element and emits each non-null value as an
 * attribute. Sqref is stored but handled by neither method.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	using System;

	using Infragistics.Documents.OfficeOpenXml;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    using Infragistics.Documents.Excel.Serialization.XLSX.Excel2006;


	/// <summary>
	/// This class represents the &lt;protectedRange&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace.
	/// </summary>
	internal class CT_ProtectedRange_SML2009
	{
		public CT_ProtectedRange_SML2009()
		{
		}

		#region Private Members

        /// <summary>
        /// Starts null and is touched by neither Read nor Write, despite the required cardinality
        /// in the Sqref summary.
        /// </summary>
        private Infragistics.Documents.Excel.Serialization.XLSX.Excel2006.CT_Sqref sqrefField;
        private String passwordField;
        private String algorithmNameField;
        private String hashValueField;
        private String saltValueField;
        /// <summary>
        /// Nullable so that an absent spinCount stays distinct from an explicit 0.
        /// </summary>
        private Nullable<System.UInt32> spinCountField;
        private String nameField;
        private string securityDescriptorField;

		#endregion // Private Members


		// ***********************************************************************
		//  Public Properties
		// ***********************************************************************

		#region Public Properties

        /// <summary>
        /// This class represents the &lt;sqref&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2006/main&gt; namespace.This element in declared with a cardinality of [1, &#160;1] in its parent element which is located in the  &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace
        /// </summary>
        public Infragistics.Documents.Excel.Serialization.XLSX.Excel2006.CT_Sqref Sqref
        {
            get { return this.sqrefField; }
            set { this.sqrefField = value; }
        }

		/// <summary>
		/// A hash of the range's password.
		/// </summary>
		public string Password
		{
			get { return this.passwordField; }
			set { this.passwordField = value; }
		}

		/// <summary>
		/// Hash algorithm that is used for calculating the legacy password's hash value.
		/// </summary>
		public string AlgorithmName
		{
			get { return this.algorithmNameField; }
			set { this.algorithmNameField = value; }
		}

		/// <summary>
		/// Hash value of the range's password, calculated with the hash password algorithm.
		/// </summary>
		public string HashValue
		{
			get { return this.hashValueField; }
			set { this.hashValueField = value; }
		}

		/// <summary>
		/// Randomization salt value that is used for calculating the range's hash value.
		/// </summary>
		public string SaltValue
		{
			get { return this.saltValueField; }
			set { this.saltValueField = value; }
		}

		/// <summary>
		/// Number of times the hashing function is to be iteratively run.
		/// </summary>
		public Nullable<System.UInt32> SpinCount
		{
			get { return this.spinCountField; }
			set { this.spinCountField = value; }
		}

		public string Name
		{
			get { return this.nameField; }
			set { this.nameField = value; }
		}

		/// <summary>
		/// Security Descriptor
		/// </summary>
		public string SecurityDescriptor
		{
			get { return this.securityDescriptorField; }
			set { this.securityDescriptorField = value; }
		}

		#endregion // Public Properties

		#region Read/Write Methods

		/// <summary>
		/// Read takes password, algorithmName, hashValue, saltValue, spinCount, name,
		/// securityDescriptor, while Write takes algorithmName, hashValue, password, saltValue,
		/// securityDescriptor, spinCount, name. Six of these are strings, so swapping two
		/// positional arguments still compiles and writes values under the wrong names.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out System.String password, out System.String algorithmName, out System.String hashValue, out System.String saltValue, out Nullable<System.UInt32> spinCount, out System.String name, out System.String securityDescriptor )
		{
            // Every output starts null, so attributes missing from the element come back as null.
            password = null;
            algorithmName = null;
            hashValue = null;
            saltValue = null;
            spinCount = null;
            name = null;
            securityDescriptor = null;
			
			// Iterate the attributes into a read-only collection.
			var attributes = partManager.XmlReadManager.CurrentElementAttributes;
			foreach ( AttributeValue attr in attributes )
			{
				// Unmatched names are skipped; a repeated name overwrites the earlier value.
				switch ( attr.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "password":
						password = ( System.String )attr.Value;
                        break;
                        
					case "algorithmName":
						algorithmName = ( System.String )attr.Value;
                        break;
                        
					case "hashValue":
						hashValue = ( System.String )attr.Value;
                        break;
                        
					case "saltValue":
						saltValue = ( System.String )attr.Value;
                        break;
                        
					// Parsed with the invariant culture, so the result does not depend on the
					// thread's culture. "100000" gives 100000, while text that is not a whole
					// number from 0 to 4294967295, such as "-1" or "abc", makes UInt32.Parse throw
					// and ends the read.
					case "spinCount":
						spinCount = System.UInt32.Parse( ( string )attr.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                        
					case "name":
						name = ( System.String )attr.Value;
                        break;
                        
					case "securityDescriptor":
						securityDescriptor = ( System.String )attr.Value;
                        break;
                        


				}
			}
                    }

		/// <summary>
		/// Each argument left null omits its attribute; no parameter has a default, so every one
		/// must be passed.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, System.String algorithmName, System.String hashValue, System.String password, System.String saltValue, System.String securityDescriptor, Nullable<System.UInt32> spinCount, System.String name )
        {
            partManager.XmlWriteManager.WriteStartElement( elementName ); 

            string strValue;

            string qName = null;

            

			// Strings are written as given, with no conversion; an empty string is non-null and
			// still produces an attribute.
			if ( algorithmName != null )
			{
				qName = "algorithmName";
				strValue = algorithmName;
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}

			if ( hashValue != null )
			{
				qName = "hashValue";
				strValue = hashValue;
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}

			if ( password != null )
			{
				qName = "password";
				strValue = password;
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}

			if ( saltValue != null )
			{
				qName = "saltValue";
				strValue = saltValue;
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}

			if ( securityDescriptor != null )
			{
				qName = "securityDescriptor";
				strValue = securityDescriptor;
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}

			if ( spinCount != null )
			{
				qName = "spinCount";
				// Formatted with the invariant culture, the same culture Read parses with, so
				// 100000 is written as "100000" and reads back as 100000.
				strValue = spinCount.Value.ToString( System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}

			// name is written last, after spinCount, outside the alphabetical order the other
			// attributes follow.
			if ( name != null )
			{
				qName = "name";
				strValue = name;
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}
                    }

		#endregion // Read/Write Methods

    }
}
