/*
 * Maps an element carrying a space-separated sqref list and nine optional on/off flags to and from
 * .NET values. Static Read turns the current element's attributes into ten out values, each null
 * when absent. Static Write does the reverse, opening the element and writing only the values that
 * are non-null; the caller closes it. The instance properties are plain storage for the same
 * values, backed by private fields. Nothing in this class copies between them and the static
 * methods, so the caller moves the data across.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.AttributeValue;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	/// <summary>
	/// ROString="CT_IgnoredError"
	/// </summary>

	internal class CT_IgnoredError
	{
		#region Constructors

		public CT_IgnoredError()
		{		}
		#endregion //Constructors

		#region Methods

		#region Internal Methods

		#region Read
		/// <summary>
		/// Every out value starts as null, so an attribute missing from the element reads back as
		/// null and not as its Default constant.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out ST_Sqref sqref, out bool? evalError, out bool? twoDigitTextYear, out bool? numberStoredAsText, out bool? formula, out bool? formulaRange, out bool? unlockedFormula, out bool? emptyCellReference, out bool? listDataValidation, out bool? calculatedColumn )
		{
			// set all out variables to their defaults
			//
			sqref = null;
			evalError = null;
			twoDigitTextYear = null;
			numberStoredAsText = null;
			formula = null;
			formulaRange = null;
			unlockedFormula = null;
			emptyCellReference = null;
			listDataValidation = null;
			calculatedColumn = null;

			// pass out the values of the attributes
			//
			foreach( AttributeValue nextAttribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				// Attributes are matched by their strict qualified name. Unknown names are
				// skipped, and a repeated name overwrites the earlier value.
				QualifiedNameInfo attributeName = nextAttribute.AttributeName;

				switch( attributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "sqref" :
						// The whole attribute text goes to ST_Sqref.Parse, which turns it into a
						// list of strings.
						sqref = ST_Sqref.Parse( nextAttribute.Value );
						break;

					case "evalError" :
						// Each of the nine flags passes through ST_OnOff.ParseBool, so the same
						// on/off parsing applies to all of them.
						evalError = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "twoDigitTextYear" :
						twoDigitTextYear = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "numberStoredAsText" :
						numberStoredAsText = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "formula" :
						formula = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "formulaRange" :
						formulaRange = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "unlockedFormula" :
						unlockedFormula = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "emptyCellReference" :
						emptyCellReference = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "listDataValidation" :
						listDataValidation = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "calculatedColumn" :
						calculatedColumn = ST_OnOff.ParseBool( nextAttribute.Value );
						break;
				}
			}
		}
		#endregion //Read

		#region Write

		/// <summary>
		/// The flag parameters come in alphabetical order with sqref last, which differs from
		/// Read's out order, so arguments must be matched by name and not by Read's order. The
		/// attributes are written in this same order.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, bool? calculatedColumn, bool? emptyCellReference, bool? evalError, bool? formula, bool? formulaRange, bool? listDataValidation, bool? numberStoredAsText, bool? twoDigitTextYear, bool? unlockedFormula, ST_Sqref sqref)
		{
			// write the start tag
			//
			partManager.XmlWriteManager.WriteStartElement( elementName );

			// These two locals are reused for each attribute in turn.
			string attributeValue = null;
			string attributeName = null;

			// write the attributes
			//
			if ( calculatedColumn != null )
			{
				// A null flag writes nothing, so absent attributes stay absent after Read then
				// Write; a false flag is still written.
				attributeName = "calculatedColumn";
				// ST_OnOff.ToString formats the flag as an on/off attribute string, the
				// counterpart of ParseBool in Read.
				attributeValue = ST_OnOff.ToString(calculatedColumn.Value);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( emptyCellReference != null )
			{
				attributeName = "emptyCellReference";
				attributeValue = ST_OnOff.ToString(emptyCellReference.Value);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( evalError != null )
			{
				attributeName = "evalError";
				attributeValue = ST_OnOff.ToString(evalError.Value);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( formula != null )
			{
				attributeName = "formula";
				attributeValue = ST_OnOff.ToString(formula.Value);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( formulaRange != null )
			{
				attributeName = "formulaRange";
				attributeValue = ST_OnOff.ToString(formulaRange.Value);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( listDataValidation != null )
			{
				attributeName = "listDataValidation";
				attributeValue = ST_OnOff.ToString(listDataValidation.Value);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( numberStoredAsText != null )
			{
				attributeName = "numberStoredAsText";
				attributeValue = ST_OnOff.ToString(numberStoredAsText.Value);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( twoDigitTextYear != null )
			{
				attributeName = "twoDigitTextYear";
				attributeValue = ST_OnOff.ToString(twoDigitTextYear.Value);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( unlockedFormula != null )
			{
				attributeName = "unlockedFormula";
				attributeValue = ST_OnOff.ToString(unlockedFormula.Value);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			// sqref is a reference, so it is checked for null like the nullable flags before
			// anything is written.
			if ( sqref != null )
			{
				attributeName = "sqref";
				// ToXLSX joins the list entries with single spaces, e.g. a list of "A1" and
				// "C3:D4" becomes "A1 C3:D4".
				attributeValue = sqref.ToXLSX();
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

		}
		#endregion //Write


		#endregion // Internal Methods

		#region Public Methods

		/// <summary>
		/// Returns the runtime type name, e.g. "CT_IgnoredError".
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}

		#endregion // Public Methods

		#endregion //Methods

		#region Properties


		// DataType is 'ST_Sqref,ST_Sqref'

		public ST_Sqref Sqref
		{
			get
			{
				return this.sqrefField;
			}
			set
			{
				this.sqrefField = value;
			}
		}


		// DataType is 'Nullable<System.Boolean>,System.Nullable`1[System.Boolean]'

		public Nullable<bool> EvalError
		{
			get
			{
				return this.evalErrorField;
			}
			set
			{
				this.evalErrorField = value;
			}
		}


		// DataType is 'Nullable<System.Boolean>,System.Nullable`1[System.Boolean]'

		public Nullable<bool> TwoDigitTextYear
		{
			get
			{
				return this.twoDigitTextYearField;
			}
			set
			{
				this.twoDigitTextYearField = value;
			}
		}


		// DataType is 'Nullable<System.Boolean>,System.Nullable`1[System.Boolean]'

		public Nullable<bool> NumberStoredAsText
		{
			get
			{
				return this.numberStoredAsTextField;
			}
			set
			{
				this.numberStoredAsTextField = value;
			}
		}


		// DataType is 'Nullable<System.Boolean>,System.Nullable`1[System.Boolean]'

		public Nullable<bool> Formula
		{
			get
			{
				return this.formulaField;
			}
			set
			{
				this.formulaField = value;
			}
		}


		// DataType is 'Nullable<System.Boolean>,System.Nullable`1[System.Boolean]'

		public Nullable<bool> FormulaRange
		{
			get
			{
				return this.formulaRangeField;
			}
			set
			{
				this.formulaRangeField = value;
			}
		}


		// DataType is 'Nullable<System.Boolean>,System.Nullable`1[System.Boolean]'

		public Nullable<bool> UnlockedFormula
		{
			get
			{
				return this.unlockedFormulaField;
			}
			set
			{
				this.unlockedFormulaField = value;
			}
		}


		// DataType is 'Nullable<System.Boolean>,System.Nullable`1[System.Boolean]'

		public Nullable<bool> EmptyCellReference
		{
			get
			{
				return this.emptyCellReferenceField;
			}
			set
			{
				this.emptyCellReferenceField = value;
			}
		}


		// DataType is 'Nullable<System.Boolean>,System.Nullable`1[System.Boolean]'

		public Nullable<bool> ListDataValidation
		{
			get
			{
				return this.listDataValidationField;
			}
			set
			{
				this.listDataValidationField = value;
			}
		}


		// DataType is 'Nullable<System.Boolean>,System.Nullable`1[System.Boolean]'

		public Nullable<bool> CalculatedColumn
		{
			get
			{
				return this.calculatedColumnField;
			}
			set
			{
				this.calculatedColumnField = value;
			}
		}


		#endregion //Properties

		#region Member Variables
		/// <summary>
		/// All nine Default constants are false. Read and Write here never use them and report or
		/// skip absent flags as null, so any fallback to these values is left to the caller.
		/// </summary>
		internal const bool DefaultCalculatedColumn = false;

		internal const bool DefaultListDataValidation = false;

		internal const bool DefaultEmptyCellReference = false;

		internal const bool DefaultUnlockedFormula = false;

		internal const bool DefaultFormulaRange = false;

		internal const bool DefaultFormula = false;

		internal const bool DefaultNumberStoredAsText = false;

		internal const bool DefaultTwoDigitTextYear = false;

		internal const bool DefaultEvalError = false;

		/// <summary>
		/// These are the backing fields for the properties above. They start null, so a new
		/// instance has no sqref and no flags set.
		/// </summary>
		private ST_Sqref sqrefField;
		private Nullable<bool> evalErrorField;
		private Nullable<bool> twoDigitTextYearField;
		private Nullable<bool> numberStoredAsTextField;
		private Nullable<bool> formulaField;
		private Nullable<bool> formulaRangeField;
		private Nullable<bool> unlockedFormulaField;
		private Nullable<bool> emptyCellReferenceField;
		private Nullable<bool> listDataValidationField;
		private Nullable<bool> calculatedColumnField;
		
		#endregion //Member Variables
	}
}
