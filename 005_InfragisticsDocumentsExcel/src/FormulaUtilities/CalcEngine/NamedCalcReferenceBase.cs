using System;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	#region NamedCalcReferenceBase
	/// <summary>
	/// A base class for all NamedCalcReference implementations.
	/// </summary>
	internal abstract class NamedCalcReferenceBase : RefBase
	{
		#region Constructor

		protected NamedCalcReferenceBase()
		{
		}

		#endregion //Constructor    

		#region ColumnIndex
		/// <summary>
		/// Named references have no position on a sheet, so ColumnIndex is always -1 and Row is
		/// always null.
		/// </summary>
		public sealed override short ColumnIndex
		{
			get { return -1; }
		}
		#endregion //ColumnIndex

		#region IsNamedReference
		/// <summary>
		/// Indicates whether this is a named reference (rather than a region or cell reference).
		/// </summary>
		public sealed override bool IsNamedReference
		{
			get { return true; }
		}
		#endregion //IsNamedReference    

		#region Row
		public sealed override WorksheetRow Row
		{
			get { return null; }
		}
		#endregion //Row
	}
	#endregion //NamedCalcReferenceBase

	#region NamedCalcReferenceUnconnected
	/// <summary>
	/// A base implementation of a NamedCalcReference that is unconnected.
	/// </summary>
    internal class NamedCalcReferenceUnconnected : NamedCalcReferenceBase
	{
		#region Member Vars

		private NamedReferenceUnconnected _namedReference;

		#endregion //Member Vars

		#region Constructor
		
		public NamedCalcReferenceUnconnected(NamedReferenceUnconnected namedReference) : base()
		{
			_namedReference = namedReference;
		}

		#endregion //Constructor

		#region ContainsReference

		/// <summary>
		/// An unconnected name contains nothing but a reference equal to itself.
		/// </summary>
		public sealed override bool ContainsReference(IExcelCalcReference inReference)
		{
			return this.Equals(inReference);
		}

		#endregion // ContainsReference

		#region Context
		/// <summary>
		/// Returns non-null for references used internally in the engine. In this case, it returns the NamedReferenceUnconnected instance.
		/// </summary>
		public override object Context
		{
			get { return _namedReference; }
		}
		#endregion //Context

		#region ElementName
		public sealed override string ElementName
		{
			// The display text is whatever the wrapped name's ToString returns.
			get { return _namedReference.ToString(); }
		}
		#endregion //ElementName

		#region EqualsReferenceHelper

		/// <summary>
		/// Compares this reference with the <paramref>resolvedReference</paramref>
		/// </summary>
		/// <param name="resolvedReference">A fully resolved reference to be compared with</param>
		/// <returns>True if this reference equals <paramref>resolvedReference</paramref></returns>
		protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
		{
			NamedCalcReferenceUnconnected namedRef = resolvedReference as NamedCalcReferenceUnconnected;

			if (namedRef == null)
				return false;

			// Equality and GetHashCode both defer to the wrapped NamedReferenceUnconnected, which
			// keeps the two consistent.
			return _namedReference.Equals(namedRef._namedReference);
		}
		#endregion //EqualsReferenceHelper
    
		#region GetHashCode
		public override int GetHashCode()
		{
			return _namedReference.GetHashCode();
		}
		#endregion //GetHashCode

		#region IsSubsetReference

		/// <summary>
		/// Determines whether this reference is a superset of the specified reference. A reference is a superset of itself.
		/// </summary>
		/// <param name="inReference">The reference being tested for being a subset of this reference.</param>
		/// <returns>True if this reference is a superset (or equal to) of the specified reference. 
		/// Returns false if this is a subset or if the references are distinctive.
		/// </returns>
		public sealed override bool IsSubsetReference(IExcelCalcReference inReference)
		{
			// This reduces to equality, the same as ContainsReference.
			return this.Equals(inReference);
		}
		#endregion //IsSubsetReference    

		#region ValueInternal
		/// <summary>
		/// Every read creates a new NameError value; no result is cached.
		/// </summary>
		protected sealed override ExcelCalcValue ValueInternal
		{
			// we were unable to convert it into a sheet reference
            get { return new ExcelCalcValue(ExcelCalcErrorValue.NameError); }
		}
		#endregion //ValueInternal
	}
	#endregion //NamedCalcReferenceUnconnected
}
