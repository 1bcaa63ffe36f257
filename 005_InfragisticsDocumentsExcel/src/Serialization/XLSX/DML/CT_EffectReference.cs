using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Class CT_EffectReference. Complex Type <c>CT_EffectReference</c> (xsd:complexType)
    /// </summary>
	internal class CT_EffectReference
	{

		/// <summary>
        /// Constructor for CT_EffectReference.
        /// </summary>
		/// <remarks><para class="body">Required Attributes: <c>yes</c></para></remarks>
		public CT_EffectReference()
		{
		}

		/// <summary>
        /// Property Ref (Associated Attribute: <c>ref</c>).
        /// </summary>
		public string	Ref
		{
			get { return this.refField;}
			set { this.refField = value; }
		}

		#region <<< Implementation Code>>>
		
		#region <<< internal >>>

		#region <attribute reading>
		/// <summary>
		/// Read the contents of the current CT_EffectReference element
		/// </summary>
		/// <param name="partManager">the part manager being read</param>
		/// <param name="ref">the value of the ref attribute</param>
		internal static void Read( XmlPartManagerBase partManager
									  ,out string @ref
									  )
		{
			//define the attribute's default values
			@ref = null;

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
					case "ref": 
						// The raw attribute text is kept without trimming or validation. An empty
						// string stays empty, not null.
						@ref = av.Value;
						break;
				}
			}
		}

		#endregion <attribute reading>
		
		#region <attribute writing>
		/// <summary>
		/// write out a CT_EffectReference element
		/// </summary>
		/// <param name="partManager">the part manager being write to</param>
		/// <param name="ref">the value of the ref attribute</param>
		/// <param name="elementName">the name of the element being written</param>
		internal static void Write(XmlPartManagerBase partManager
			,string elementName
			,string @ref
			)
		{
			// Only the start tag is written here. Closing the element is left to the caller.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attribValue = null;
			string attribName = null;
			// Only null suppresses the attribute. An empty string is still written as ref="".
			if (@ref != null)
			{
				attribName = @"ref";
				attribValue = @ref;
				partManager.XmlWriteManager.WriteAttribute(attribName, attribValue);
			}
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
		private string	refField;
		#endregion <<Backing Fields>>
		
	}
}
