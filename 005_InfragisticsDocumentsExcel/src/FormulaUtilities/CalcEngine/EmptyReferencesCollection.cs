/*
 * Shared, stateless reference collection that enumerates nothing. RefBase returns it from
 * Predecessors when a reference has no References, so callers can enumerate the result without
 * checking for null.
 */
using Infragistics.Documents.Excel.CalcEngine;
using System.Collections.Generic;
using System.Collections;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	internal class EmptyReferencesCollection : IExcelCalcReferenceCollectionEx
    {
		#region Constructor

        private EmptyReferencesCollection()
            : base()
        {
        }

		#endregion // Constructor

        #region Member Variables

        /// <summary>
        /// This is the only instance, because the constructor is private.
        /// </summary>
        public static readonly EmptyReferencesCollection Instance = new EmptyReferencesCollection();

        #endregion Member Variables

        #region Base Class Overrides

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public IEnumerator<IExcelCalcReference> GetEnumerator()
        {
            // Ends the iterator at once, so each enumeration yields no references.
            yield break;
        }

        #endregion Base Class Overrides
    }
}
