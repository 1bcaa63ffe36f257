/*
 * Holds the parsed content of a chart axis data source and of a multi-level string reference,
 * filled one child at a time through ISupportSetProperty.SetProperty. A reader passes an element
 * id together with the child object it has already built. The switch in each class picks the
 * matching property and stores the value with an as-cast, so a value of the wrong type is stored
 * as null. CT_AxDataSource accepts five child kinds, and a CT_MultiLvlStrRef stored there carries
 * its own F string, cache and extension list.
 */
using System;
using System.Windows.Markup;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Infragistics.Documents.Excel.Serialization.Common;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	internal class CT_AxDataSource : ISupportSetProperty
	{
		private object itemField;
		#region Properties

		public object Item { get { return itemField; } set { itemField = value; } }

		#endregion // Properties

		#region Methods

		#region Overridden Methods

		/// <summary>
		/// Gives the simple runtime class name, for example CT_AxDataSource, instead of the
		/// namespace-qualified name object.ToString would give.
		/// </summary>
		public override string ToString()
		{
			Type type = GetType();
			return type == null ? base.ToString() : type.Name;
		}


		#endregion	// Overridden Methods

		#region Interface implementation

		#region ISupportSetProperty

		/// <summary>
		/// Explicit interface implementation, so it is reached only through an ISupportSetProperty
		/// reference. Ids not listed fall out of the switch and change nothing, and setting one
		/// property never clears another set earlier.
		/// </summary>
		void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.MultiLvlStrRef1043:
					this.MultiLvlStrRef = value as CT_MultiLvlStrRef;
					break;
				case ElementPropertyIds.NumRef1095:
					this.NumRef = value as CT_NumRef;
					break;
				case ElementPropertyIds.NumLit1092:
					this.NumLit = value as CT_NumData;
					break;
				case ElementPropertyIds.StrRef1606:
					this.StrRef = value as CT_StrRef;
					break;
				case ElementPropertyIds.StrLit1605:
					this.StrLit = value as CT_StrData;
					break;
			}
		}

		#endregion	// ISupportSetProperty

		#endregion	// Interface implementation

		public CT_MultiLvlStrRef MultiLvlStrRef { get; set; }

		public CT_NumRef NumRef { get; set; }

		public CT_NumData NumLit { get; set; }

		public CT_StrRef StrRef { get; set; }

		public CT_StrData StrLit { get; set; }

		#endregion	// Methods
	}

    internal class CT_MultiLvlStrRef : ISupportSetProperty
    {

        private string fField;
        private CT_MultiLvlStrData multiLvlStrCacheField;
        private List<CT_Extension> extLstField;

        public string F { get { return fField; } set { fField = value; } }

		public CT_MultiLvlStrData MultiLvlStrCache
        {
            get { return this.multiLvlStrCacheField; }
            set
            {
                this.multiLvlStrCacheField = value;
            }
        }

		public List<CT_Extension> ExtLst
        {
            get { return this.extLstField; }
            set
            {
                this.extLstField = value;
            }
        }

        #region Interface implementation

        #region ISupportSetProperty
       
        /// <summary>
        /// Public here, unlike the explicit implementation in CT_AxDataSource. Unknown ids hit the
        /// empty default, and a value of the wrong type for its id is stored as null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.F612:
                    this.F = value as string;
                    break;
                case ElementPropertyIds.MultiLvlStrCache1042:
                    this.MultiLvlStrCache = value as CT_MultiLvlStrData;
                    break;
                case ElementPropertyIds.ExtLst601:
                    // The value is cast to CT_ExtensionList before it goes into the
                    // List<CT_Extension>-typed property.
                    this.ExtLst = (value as CT_ExtensionList);
                    break;

                default:
                    break;
            }
        }

        #endregion	// ISupportSetProperty

        #endregion	// Interface implementation

        #region Overridden Methods

        public override string ToString()
		{
			Type type = GetType();
			return type == null ? base.ToString() : type.Name;
		}

		#endregion // Overridden Methods
	}
}
