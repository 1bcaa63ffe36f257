/*
 * Collects the parsed child elements of a chart error bars definition as a reader hands them over
 * through SetProperty. Each child arrives as a finished object tagged with an element id. The
 * switch stores it in the one matching property, replacing any earlier value. The plus and minus
 * sides share the type CT_NumDataSource, so either side can hold numeric reference or literal
 * data.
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
	internal class CT_ErrBars : ISupportSetProperty
	{
		private CT_ErrDir errDirField;
		private CT_ErrBarType errBarTypeField;
		private CT_ErrValType errValTypeField;
		private CT_Boolean noEndCapField;
		/// <summary>
		/// The plus and minus sides are set independently, and either may stay null if its element
		/// never arrives.
		/// </summary>
		private CT_NumDataSource plusField;
		private CT_NumDataSource minusField;
		private CT_Double valField;
		private CT_ShapeProperties_DML spPrField;
		private List<CT_Extension> extLstField;
		#region Properties

		public CT_ErrDir ErrDir { get { return errDirField; } set { errDirField = value; } }

		public CT_ErrBarType ErrBarType { get { return errBarTypeField; } set { errBarTypeField = value; } }

		public CT_ErrValType ErrValType { get { return errValTypeField; } set { errValTypeField = value; } }

		public CT_Boolean NoEndCap { get { return noEndCapField; } set { noEndCapField = value; } }

		public CT_NumDataSource Plus { get { return plusField; } set { plusField = value; } }

		public CT_NumDataSource Minus { get { return minusField; } set { minusField = value; } }

		public CT_Double Val { get { return valField; } set { valField = value; } }

		public CT_ShapeProperties_DML SpPr { get { return spPrField; } set { spPrField = value; } }

		public List<CT_Extension> ExtLst { get { return extLstField; } set { extLstField = value; } }

		#endregion // Properties

        #region Methods

        #region Interface implementation

        #region ISupportSetProperty

        /// <summary>
        /// Each case uses an as-cast, so a value whose runtime type does not match the id is stored
        /// as null instead of throwing. Ids with no case, including ids meant for other chart
        /// parts, fall to the default and change nothing.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.ErrDir591:
                    this.ErrDir = value as CT_ErrDir;
                    break;
                case ElementPropertyIds.ErrBarType589:
                    this.ErrBarType = value as CT_ErrBarType;
                    break;
                case ElementPropertyIds.ErrValType592:
                    this.ErrValType = value as CT_ErrValType;
                    break;
                case ElementPropertyIds.NoEndCap1061:
                    this.NoEndCap = value as CT_Boolean;
                    break;
                // Plus1239 and Minus1016 both expect a CT_NumDataSource; only the id decides which
                // side receives it.
                case ElementPropertyIds.Plus1239:
                    this.Plus = value as CT_NumDataSource;
                    break;
                case ElementPropertyIds.Minus1016:
                    this.Minus = value as CT_NumDataSource;
                    break;
                case ElementPropertyIds.Val1821:
                    this.Val = value as CT_Double;
                    break;
                case ElementPropertyIds.SpPr1570:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                case ElementPropertyIds.ExtLst601:
                    // The CT_ExtensionList cast result goes into the List<CT_Extension>-typed
                    // ExtLst.
                    this.ExtLst = (value as CT_ExtensionList);
                    break;

                default:
                    break;
            }
        }

        #endregion	// ISupportSetProperty

        #endregion	// Interface implementation

        #region Overridden Methods
		/// <summary>
		/// Returns the simple class name, CT_ErrBars, without the namespace.
		/// </summary>
		public override string ToString()
		{
			Type type = GetType();
			return type == null ? base.ToString() : type.Name;
		}

		#endregion // Overridden Methods

		#endregion // Methods
	}
}
