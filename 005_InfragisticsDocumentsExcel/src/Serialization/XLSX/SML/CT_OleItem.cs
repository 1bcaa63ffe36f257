/*
 * Maps an element with a string name and three optional on/off flags to and from .NET values.
 * Static Read collects the attributes into out values, leaving each null when absent. Static Write
 * opens the element and writes the non-null ones, and the caller closes it. The properties only
 * store the same four values.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.AttributeValue;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	/// <summary>
	/// ROString="CT_OleItem"
	/// </summary>

	internal class CT_OleItem
	{
		#region Constructors

		public CT_OleItem()
		{		}
		#endregion //Constructors

		#region Methods

		#region Internal Methods

		#region Read
		/// <summary>
		/// All four outs start as null, so a missing flag is reported as null rather than as its
		/// false Default constant. A repeated attribute keeps its last value.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out string name, out bool? icon, out bool? advise, out bool? preferPic )
		{
			// set all out variables to their defaults
			//
			name = null;
			icon = null;
			advise = null;
			preferPic = null;

			// pass out the values of the attributes
			//
			foreach( AttributeValue nextAttribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo attributeName = nextAttribute.AttributeName;

				switch( attributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "name" :
						// name is taken as the raw attribute text, with no parsing.
						name = nextAttribute.Value;
						break;

					case "icon" :
						// The three flags share ST_OnOff.ParseBool, the counterpart of the
						// ST_OnOff.ToString calls in Write.
						icon = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "advise" :
						advise = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "preferPic" :
						preferPic = ST_OnOff.ParseBool( nextAttribute.Value );
						break;
				}
			}
		}
		#endregion //Read

		#region Write

		/// <summary>
		/// Parameters and written attributes follow the order advise, icon, preferPic, name, which
		/// differs from Read's order of name, icon, advise, preferPic, so arguments must be matched
		/// by name.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, bool? advise, bool? icon, bool? preferPic, string name)
		{
			// write the start tag
			//
			partManager.XmlWriteManager.WriteStartElement( elementName );

			string attributeValue = null;
			string attributeName = null;

			// write the attributes
			//
			if ( advise != null )
			{
				attributeName = "advise";
				attributeValue = ST_OnOff.ToString(advise.Value);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( icon != null )
			{
				attributeName = "icon";
				attributeValue = ST_OnOff.ToString(icon.Value);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( preferPic != null )
			{
				attributeName = "preferPic";
				attributeValue = ST_OnOff.ToString(preferPic.Value);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			// Only null is skipped, so an empty name is still written as an empty attribute.
			if ( name != null )
			{
				attributeName = "name";
				attributeValue = name;
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

		}
		#endregion //Write


		#endregion // Internal Methods

		#region Public Methods

		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}

		#endregion // Public Methods

		#endregion //Methods

		#region Properties


		// DataType is 'string,System.String'

		public string Name
		{
			get;
			set;
		}


		// DataType is 'Nullable<System.Boolean>,System.Nullable`1[System.Boolean]'

		public Nullable<bool> Icon
		{
			get;
			set;
		}


		// DataType is 'Nullable<System.Boolean>,System.Nullable`1[System.Boolean]'

		public Nullable<bool> Advise
		{
			get;
			set;
		}


		// DataType is 'Nullable<System.Boolean>,System.Nullable`1[System.Boolean]'

		public Nullable<bool> PreferPic
		{
			get;
			set;
		}


		#endregion //Properties

		#region Member Variables

		/// <summary>
		/// All three Default constants are false, and Read and Write here do not use them.
		/// </summary>
		internal const bool DefaultPreferPic = false;

		internal const bool DefaultAdvise = false;

		internal const bool DefaultIcon = false;
		#endregion //Member Variables
	}
}
