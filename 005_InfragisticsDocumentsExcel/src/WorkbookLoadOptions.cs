using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.Excel.CalcEngine;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Security;
using System.Text;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Information about the options to be used when loading a workbook. Used by the static load methods
    /// on the <see cref="Workbook"/> class that take a <see cref="WorkbookLoadOptions"/>.
    /// </summary>
    public class WorkbookLoadOptions : WorkbookOptionsBase
    {
        #region Variables

        #region private variables

        private string _openPassword;
        private SecureString _openPasswordSecure;

        /// <summary>
        /// Calculations resume after load unless the caller opts out.
        /// </summary>
        private bool _autoResumeCalculations = true;
        private List<Assembly> _userDefinedFunctionLibraries;
        private List<ExcelCalcFunction> _userDefinedFunctions;
        private bool _isDuplicateFormulaParsingOptimized = true;
        /// <summary>
        /// Empty means no DPI was requested.
        /// </summary>
        private SizeF _screenDpi = SizeF.Empty;
        #endregion  // private variables

        #endregion  // Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkbookLoadOptions"/> class.
        /// </summary>
        /// <param name="openPassword">The password that is used to open the workbook.</param>
        /// <param name="packageFactory">The factory responsible for providing package reader and writer instances.</param>
        public WorkbookLoadOptions(string openPassword, IPackageFactory packageFactory = null)
            : base(packageFactory)
        {
            // Goes through the property setter rather than the field, so the secure password stays
            // null under the same exclusivity rule.
            this.OpenPassword = openPassword;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkbookLoadOptions"/> class.
        /// </summary>
        /// <param name="openPasswordSecure">The password that is used to open the workbook.</param>
        /// <param name="packageFactory">The factory responsible for providing package reader and writer instances.</param>
        /// <param name="verifyExcel2007Xml">Not used when loading.</param>
        public WorkbookLoadOptions(SecureString openPasswordSecure, IPackageFactory packageFactory = null, bool verifyExcel2007Xml = true)
            : base(packageFactory)
        {
            // verifyExcel2007Xml is accepted but never read here; only the secure password is
            // stored, and the plain password is cleared through the setter.
            this.OpenPasswordSecure = openPasswordSecure;
        }
        #endregion Constructor

        #region SetOpenPasswordOnWorkbook

        /// <summary>
        /// Applies whichever password form is set to the workbook. The setters keep at most one of
        /// the two fields non-null, so at most one SetOpenPassword call runs; with neither set, the
        /// workbook is left unchanged.
        /// </summary>
        internal void SetOpenPasswordOnWorkbook(Workbook workbook)
        {            
            if (this.OpenPassword != null)
            {
                workbook.SetOpenPassword(this.OpenPassword);
            }            

            if (this.OpenPasswordSecure != null)
            {
                workbook.SetOpenPassword(this.OpenPasswordSecure);
            }
        }
        #endregion //SetOpenPasswordOnWorkbook
     
        #region OpenPassword

        /// <summary>
        /// Returns the bytes of the workbook load password. If there is no locally defined password then the default
        /// password will be returned.
        /// </summary>
        internal byte[] GetOpenPasswordUnicode()
        {
            // When neither password form is set, a fixed built-in password is encoded instead, so
            // a caller always gets bytes back and never null.
            if (this.HasOpenPassword)
                return Utilities.GetPasswordUnicode(this.OpenPassword, this.OpenPasswordSecure);

            // default password
            return Encoding.Unicode.GetBytes("VelvetSweatshop");
        }

        /// <summary>
        /// True when either the plain or the secure password is non-null. An empty string still
        /// counts as a password here, so it does not fall back to the built-in one.
        /// </summary>
        internal bool HasOpenPassword
        {
            get { return _openPassword != null || _openPasswordSecure != null; }
        }

        /// <summary>
        /// Returns or sets the password which should be used when opening the workbook.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// If <b>NULL</b> is specified then the default password will be used. This occurs regardless if the propety
        /// is set or if the argument was <b>NULL</b> in the constructor.
        /// </para>
        /// <para class="note">
        /// If <b>String.Empty</b> is specified then
        /// it is assumed that the file is not encrypted and the password will not match the file password regardless
        /// of its encryption status.
        /// </para>
        /// </remarks>
        public string OpenPassword
        {
            get { return _openPassword; }
            // Assigning the plain password clears the secure one, so the two forms are mutually
            // exclusive and the last one assigned wins.
            set
            {
                // reset us
                _openPassword = value;

                // reset the secure password.
                _openPasswordSecure = null;
            }
        }

        /// <summary>
        /// Returns or sets the password which should be used when opening the workbook specified via SecureString instance.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// If <b>NULL</b> is specified then the default password will be used. This occurs regardless if the propety
        /// is set or if the argument was <b>NULL</b> in the constructor.
        /// </para>
        /// </remarks>
        public SecureString OpenPasswordSecure
        {
            get { return _openPasswordSecure; }
            // Mirror of OpenPassword: assigning the secure form clears the plain string, even when
            // the new value is null.
            set
            {
                // reset the normal password.
                _openPassword = null;

                // reset us
                _openPasswordSecure = value;
            }
        }
        #endregion //OpenPassword


        /// <summary>
        /// Initializes a new instance of the <see cref="WorkbookLoadOptions"/> class.
        /// </summary>
        /// <param name="packageFactory">The factory responsible for providing package reader and writer instances.</param>
        public WorkbookLoadOptions(IPackageFactory packageFactory = null)
            : base(packageFactory)
        {
        }

        #region AutoResumeCalculations

        /// <summary>
        /// Returns or sets a value that determines whether the workbook will automatically resume calculations
        /// when the workbook is loaded. The default is <b>true</b>.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Workbooks may be saved by Excel with calculations set to manual also known as optimized recalculation.
        /// This flag specified whether editing the workbook or loading it would cause the calculations to resume
        /// and the dependent cells to recalculate.
        /// </para>
        /// <para class="body">
        /// Development tools need to provide interfaces for controlling the automatic calculation options.
        /// However, until such a time this setting will determine the default behavior. The default is for it
        /// to be <b>true</b>.
        /// </para>
        /// </remarks>
        public bool AutoResumeCalculations
        {
            get { return _autoResumeCalculations; }
            set { _autoResumeCalculations = value; }
        }
        #endregion //AutoResumeCalculations

        #region Culture
        /// <summary>
        /// Gets or sets the culture used to resolve culture-dependent values in the workbook when loading.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Some formats are not independent of the culture in which they are loaded or were previously
        /// saved. For example, number formats that do not explicitly specify a currency symbol are culture dependent,
        /// or function names when loading Excel 2003 files are culture dependent. If a specific culture is specified
        /// in the load options that culture will be used to resolve those culture-dependent values.
        /// </para>
        /// </remarks>
        public CultureInfo Culture { get; set; }
        #endregion //Culture

        #region HasUserDefinedFunctions
        /// <summary>
        /// Checks the backing fields directly instead of the public properties, so asking this
        /// never creates the lazily built lists.
        /// </summary>
        internal bool HasUserDefinedFunctions
        {
            get
            {
                // A list that was created but left empty counts the same as a list that was never
                // created.
                return (_userDefinedFunctionLibraries != null &&
                    _userDefinedFunctionLibraries.Count > 0) ||
                    (_userDefinedFunctions != null &&
                    _userDefinedFunctions.Count > 0);
            }
        }
        #endregion //HasUserDefinedFunctions

        #region IsDuplicateFormulaParsingOptimized
        /// <summary>
        /// Gets or sets whether duplicate formulas are automatically optimized through the use of shared formulas. 
        /// </summary>
        /// <value> Returns whether duplicate formulas are automatically optimized. The default value is true.
        /// </value>
        /// <remarks><para class="body">
        /// Setting IsDuplicateFormulaParsingOptimized to True, will cause duplicate compatible formulas in 
        /// the workbook to be converted into shared formulas upon loading it. This will increase the performance
        /// when loading some workbooks. Setting IsDuplicateFormulaParsingOptimized to False, will cause all 
        /// duplicate formulas to be parsed when loading the workbook, which could impact performance for some
        /// workbooks.
        /// </para>
        /// </remarks>
        public bool IsDuplicateFormulaParsingOptimized
        {
            get { return _isDuplicateFormulaParsingOptimized; }
            set { _isDuplicateFormulaParsingOptimized = value; }
        }
        #endregion IsDuplicateFormulaParsingOptimized

        #region UserDefinedFunctionLibraries
        /// <summary>
        /// User defined function libraries referenced during the load of the workbook
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The loading logic won't call the methods on any of the libraries, but needs to 
        /// able to parse formulas that call the user defined functions. 
        /// </para>
        /// </remarks>
        public IList<Assembly> UserDefinedFunctionLibraries
        {
            // Created on first access and handed out by reference, so callers add libraries
            // straight into the list that load reads.
            get
            {
                if (_userDefinedFunctionLibraries == null)
                    _userDefinedFunctionLibraries = new List<Assembly>();

                return _userDefinedFunctionLibraries;
            }
        }
        #endregion //UserDefinedFunctionLibraries

        #region UserDefinedFunctions
        /// <summary>
        /// A list of user defined functions
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The loading logic won't call the On* methods of the function implementations, 
        /// but needs to able to parse formulas that call the user defined functions. 
        /// </para>
        /// </remarks>
        public IList<ExcelCalcFunction> UserDefinedFunctions
        {
            // Same lazy creation as UserDefinedFunctionLibraries; items added through the returned
            // list are the ones load uses.
            get
            {
                if (_userDefinedFunctions == null)
                    _userDefinedFunctions = new List<ExcelCalcFunction>();

                return _userDefinedFunctions;
            }
        }
        #endregion //UserDefinedFunctions

        #region ScreenDPI
        /// <summary>
        /// Gets or sets known desired screen DPI or Empty. 
        /// </summary>
        /// <remarks>
        /// <para class="body">Desired DPI is used when the workbook contains adjustments and the source workbook
        /// does not specify preferred DPI.</para>
        /// </remarks>
        public SizeF ScreenDpi
        {
            get { return _screenDpi; }
            set 
            {
                // Setting the current value again returns early and skips validation, so
                // re-assigning the default Empty never reaches ValidateScreenDpi.
                if (_screenDpi == value)
                    return;

                // Validation runs before the store, so a rejected value leaves the earlier DPI in
                // place.
                Workbook.ValidateScreenDpi(value);
                _screenDpi = value;
            }
        }
        #endregion //ScreenDPI
    }
}
