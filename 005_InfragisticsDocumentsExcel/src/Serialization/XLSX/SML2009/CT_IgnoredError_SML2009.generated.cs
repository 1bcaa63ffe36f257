/*
 * Holds the nine on/off flags of an ignoredError element plus a range reference, and converts the
 * flags to and from XML attributes. Read resets all nine out parameters to null, then walks the
 * current element's attributes and sets each flag whose name matches. Every flag absent from the
 * element therefore comes back null. Write opens the named element and emits one attribute per
 * non-null flag, in alphabetical order of attribute name. The Sqref range is stored but neither
 * method reads or writes it, and nothing here links the properties to Read or Write; they are
 * plain storage.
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
	/// This class represents the &lt;ignoredError&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace.
	/// </summary>
	internal class CT_IgnoredError_SML2009
	{

		#region Private Members

        /// <summary>
        /// These nine constants each give false as the default for one flag; Read does not apply
        /// them and returns null for a missing attribute.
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
        /// The Sqref summary declares a required child, yet this field starts null and neither Read
        /// nor Write touches it.
        /// </summary>
        private Infragistics.Documents.Excel.Serialization.XLSX.Excel2006.CT_Sqref sqrefField;
        private Nullable<System.Boolean> evalErrorField;
        private Nullable<System.Boolean> twoDigitTextYearField;
        private Nullable<System.Boolean> numberStoredAsTextField;
        private Nullable<System.Boolean> formulaField;
        private Nullable<System.Boolean> formulaRangeField;
        private Nullable<System.Boolean> unlockedFormulaField;
        private Nullable<System.Boolean> emptyCellReferenceField;
        private Nullable<System.Boolean> listDataValidationField;
        private Nullable<System.Boolean> calculatedColumnField;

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
		/// Null means the attribute was absent when read and keeps it out when written; the same
		/// holds for the eight flag properties below.
		/// </summary>
		public Nullable<System.Boolean> EvalError
		{
			get { return this.evalErrorField; }
			set { this.evalErrorField = value; }
		}

		public Nullable<System.Boolean> TwoDigitTextYear
		{
			get { return this.twoDigitTextYearField; }
			set { this.twoDigitTextYearField = value; }
		}

		public Nullable<System.Boolean> NumberStoredAsText
		{
			get { return this.numberStoredAsTextField; }
			set { this.numberStoredAsTextField = value; }
		}

		public Nullable<System.Boolean> Formula
		{
			get { return this.formulaField; }
			set { this.formulaField = value; }
		}

		public Nullable<System.Boolean> FormulaRange
		{
			get { return this.formulaRangeField; }
			set { this.formulaRangeField = value; }
		}

		public Nullable<System.Boolean> UnlockedFormula
		{
			get { return this.unlockedFormulaField; }
			set { this.unlockedFormulaField = value; }
		}

		public Nullable<System.Boolean> EmptyCellReference
		{
			get { return this.emptyCellReferenceField; }
			set { this.emptyCellReferenceField = value; }
		}

		public Nullable<System.Boolean> ListDataValidation
		{
			get { return this.listDataValidationField; }
			set { this.listDataValidationField = value; }
		}

		public Nullable<System.Boolean> CalculatedColumn
		{
			get { return this.calculatedColumnField; }
			set { this.calculatedColumnField = value; }
		}

		#endregion // Public Properties

		#region Read/Write Methods

		/// <summary>
		/// Read's parameter order (evalError first, calculatedColumn last) differs from Write's
		/// alphabetical order. All nine share one type, so swapped positional arguments compile and
		/// land under the wrong names; named arguments avoid mixing them up.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out Nullable<System.Boolean> evalError, out Nullable<System.Boolean> twoDigitTextYear, out Nullable<System.Boolean> numberStoredAsText, out Nullable<System.Boolean> formula, out Nullable<System.Boolean> formulaRange, out Nullable<System.Boolean> unlockedFormula, out Nullable<System.Boolean> emptyCellReference, out Nullable<System.Boolean> listDataValidation, out Nullable<System.Boolean> calculatedColumn )
		{
            // Out parameters must be assigned before return; starting all at null also marks every
            // flag not found in the element.
            evalError = null;
            twoDigitTextYear = null;
            numberStoredAsText = null;
            formula = null;
            formulaRange = null;
            unlockedFormula = null;
            emptyCellReference = null;
            listDataValidation = null;
            calculatedColumn = null;
			
			// Iterate the attributes into a read-only collection.
			var attributes = partManager.XmlReadManager.CurrentElementAttributes;
			// Because each variable is assigned only on a match, the order of attributes in the
			// file does not change the result.
			foreach ( AttributeValue attr in attributes )
			{
				// Each case handles one attribute name and parses it with the same on/off parser;
				// a name matching no case is skipped, and a repeated name overwrites the earlier
				// value. Example: an element carrying only numberStoredAsText and formula leaves
				// the other seven outputs null.
				switch ( attr.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "evalError":
						evalError = ST_OnOff.ParseBool( attr.Value );
                        break;
                        
					case "twoDigitTextYear":
						twoDigitTextYear = ST_OnOff.ParseBool( attr.Value );
                        break;
                        
					case "numberStoredAsText":
						numberStoredAsText = ST_OnOff.ParseBool( attr.Value );
                        break;
                        
					case "formula":
						formula = ST_OnOff.ParseBool( attr.Value );
                        break;
                        
					case "formulaRange":
						formulaRange = ST_OnOff.ParseBool( attr.Value );
                        break;
                        
					case "unlockedFormula":
						unlockedFormula = ST_OnOff.ParseBool( attr.Value );
                        break;
                        
					case "emptyCellReference":
						emptyCellReference = ST_OnOff.ParseBool( attr.Value );
                        break;
                        
					case "listDataValidation":
						listDataValidation = ST_OnOff.ParseBool( attr.Value );
                        break;
                        
					case "calculatedColumn":
						calculatedColumn = ST_OnOff.ParseBool( attr.Value );
                        break;
                        


				}
			}
                    }

		/// <summary>
		/// Every flag defaults to null, so callers can pass only the ones they need by name;
		/// Write(partManager, "ignoredError", numberStoredAsText: true) writes a single attribute.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, Nullable<System.Boolean> calculatedColumn = null, Nullable<System.Boolean> emptyCellReference = null, Nullable<System.Boolean> evalError = null, Nullable<System.Boolean> formula = null, Nullable<System.Boolean> formulaRange = null, Nullable<System.Boolean> listDataValidation = null, Nullable<System.Boolean> numberStoredAsText = null, Nullable<System.Boolean> twoDigitTextYear = null, Nullable<System.Boolean> unlockedFormula = null )
        {
            // Only the start tag and its attributes are produced here; this method writes no end
            // tag.
            partManager.XmlWriteManager.WriteStartElement( elementName ); 

            // qName and strValue are reused for each attribute below, and both are reassigned
            // before every WriteAttribute call.
            string strValue;

            string qName = null;

            

			// Attributes go out in alphabetical order of name. Each is written only when its flag
			// is non-null, so false is written explicitly while null leaves the attribute out.
			if ( calculatedColumn != null )
			{
				qName = "calculatedColumn";
				// .Value cannot throw here because the check above excludes null;
				// ST_OnOff.ToString turns the Boolean into the attribute text.
				strValue = ST_OnOff.ToString( calculatedColumn.Value );
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}

			if ( emptyCellReference != null )
			{
				qName = "emptyCellReference";
				strValue = ST_OnOff.ToString( emptyCellReference.Value );
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}

			if ( evalError != null )
			{
				qName = "evalError";
				strValue = ST_OnOff.ToString( evalError.Value );
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}

			if ( formula != null )
			{
				qName = "formula";
				strValue = ST_OnOff.ToString( formula.Value );
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}

			if ( formulaRange != null )
			{
				qName = "formulaRange";
				strValue = ST_OnOff.ToString( formulaRange.Value );
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}

			if ( listDataValidation != null )
			{
				qName = "listDataValidation";
				strValue = ST_OnOff.ToString( listDataValidation.Value );
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}

			if ( numberStoredAsText != null )
			{
				qName = "numberStoredAsText";
				strValue = ST_OnOff.ToString( numberStoredAsText.Value );
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}

			if ( twoDigitTextYear != null )
			{
				qName = "twoDigitTextYear";
				strValue = ST_OnOff.ToString( twoDigitTextYear.Value );
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}

			if ( unlockedFormula != null )
			{
				qName = "unlockedFormula";
				strValue = ST_OnOff.ToString( unlockedFormula.Value );
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}
                    }

		#endregion // Read/Write Methods

    }
}
