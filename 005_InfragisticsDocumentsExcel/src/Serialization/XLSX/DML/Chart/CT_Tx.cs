using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// MEMBER@:CT_Tx_Item0
	// MEMBER@:CT_Tx_Item0.description:value expected to be of type CT_StrRef of DML::CHART target namespace
	// MEMBER@:CT_Tx_Item0.CType:CT_StrRef
	// MEMBER@:CT_Tx_Item0.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart
	// MEMBER@:CT_Tx_Item0.GroupName:Item
	// MEMBER@:CT_Tx_Item0.GroupTypeString:xsd:CT_Tx
	// MEMBER@:CT_Tx_Item1
	// MEMBER@:CT_Tx_Item1.description:value expected to be of type CT_TextBody_DML from DML namespace
	// MEMBER@:CT_Tx_Item1.CType:CT_TextBody_DML
	// MEMBER@:CT_Tx_Item1.CNamespace:http://purl.oclc.org/ooxml/drawingml/main
	// MEMBER@:CT_Tx_Item1.GroupName:Item
	// MEMBER@:CT_Tx_Item1.GroupTypeString:xsd:CT_Tx

	internal class CT_Tx : ISupportSetProperty
	{
		#region Properties

			#region Item
				/// <summary>
				/// Mirrors the schema choice between strRef and rich. SetProperty fills StrRef or
				/// Rich and never touches Item, so code that reads the text should consult those
				/// two properties.
				/// </summary>
				private object itemField;

				/// <summary>
				/// Gets/sets the <see cref="Item"/>
				/// </summary>
				public object Item
				{ 
					get { return itemField;  }
					set { itemField = value;  }
				}
			#endregion //Item			
    
		#endregion Properties	
	
		#region System.Object methods

			#region ToString
				/// <summary>
				/// Overridden. Returns the named of the class.
				/// </summary>
				/// <returns>Returns the name of the class.</returns>
				public override string ToString()
				{
					Type type = this.GetType();

					if (type == null)
						return base.ToString();

					return type.Name;
				} 
			#endregion //ToString
		#endregion // System.Object methods 	
    
		#region Constructor

			/// <summary>
			/// Initializes a new <see cref="CT_Tx"/> instance
			/// </summary>
			public CT_Tx( ) 
			{
			}

		#endregion Constructor	
        
        #region CT_Tx Members

        public CT_StrRef StrRef
        {
            get;
            set;
        }

        public CT_TextBody_DML Rich
        {
            get;
            set;
        }

        #endregion

        #region ISupportSetProperty Members

        /// <summary>
        /// Implemented explicitly, so it is reachable only through an ISupportSetProperty
        /// reference. Setting Rich does not clear StrRef, and setting StrRef does not clear Rich.
        /// Other ids are ignored.
        /// </summary>
        void Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Rich:
                    this.Rich = value as CT_TextBody_DML;
                    break;

                case ElementPropertyIds.StrRef:
                    this.StrRef = value as CT_StrRef;
                    break;

                default:
                    break;
            }
        }

        #endregion
    }
}
