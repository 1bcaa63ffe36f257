using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Globalization;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Class CT_BiLevelEffect. Complex Type <c>CT_BiLevelEffect</c> (xsd:complexType)
    /// </summary>
	internal class CT_BiLevelEffect
	{

		/// <summary>
        /// Constructor for CT_BiLevelEffect.
        /// </summary>
		/// <remarks><para class="body">Required Attributes: <c>yes</c></para><para class="body"> Threshold used to convert a color to black or white</para></remarks>
		public CT_BiLevelEffect()
		{
		}

		/// <summary>
        /// Property Thresh (Associated Attribute: <c>thresh</c>).
        /// </summary>
		public int		Thresh
		{
			get { return this.threshField;}
			set { this.threshField = value; }
		}

		#region <<< Implementation Code>>>
		
		#region <<< internal >>>

		#region <attribute reading>
		/// <summary>
		/// Read the contents of the current CT_BiLevelEffect element
		/// </summary>
		/// <param name="partManager">the part manager being read</param>
		/// <param name="thresh">the value of the thresh attribute</param>
		internal static void Read( XmlPartManagerBase partManager
									  ,out int thresh
									  )
		{
			//define the attribute's default values
			thresh = 0;

			foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string	attributeName;
				QualifiedNameInfo attribNameInfo = av.AttributeName;
				attributeName = attribNameInfo.GetStrictQualifiedName( partManager.DocumentManager );

				// process the attribute; the result of calling GetStrictQualifiedName will
				// return the "strict" namespace equivalent for the attribute if it is known,
				// else it will return the qualified name of the attribute
				switch (attributeName)
				{
					case "thresh": 
						// Parsing uses the invariant culture. Malformed text throws out of Read.
						thresh = int.Parse(av.Value, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		#endregion <attribute reading>
		
		#region <attribute writing>
		/// <summary>
		/// write out a CT_BiLevelEffect element
		/// </summary>
		/// <param name="partManager">the part manager being write to</param>
		/// <param name="thresh">the value of the thresh attribute</param>
		/// <param name="elementName">the name of the element being written</param>
		internal static void Write(XmlPartManagerBase partManager
			,string elementName
			,int thresh
			)
		{
			// The element opened here is left open for the caller to close.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attribValue = null;
			string attribName = null;
			// thresh is always written, including the default 0.
			attribName = @"thresh";
			attribValue = thresh.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attribName, attribValue);
		}
		#endregion //attribute writing
		
		#endregion <<< internal >>>
		
		#region <<Object Methods>>
		/// <summary>
		/// Provides intelligible output for this object
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
		#endregion <<Object Methods>>

		#endregion <<< Implementation Code>>>
		
		#region <<Backing Fields>>
		private int	threshField;
		#endregion <<Backing Fields>>
		
	}
}
