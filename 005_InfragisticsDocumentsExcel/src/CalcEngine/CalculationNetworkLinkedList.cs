/*
 * Keeps an ordered, doubly linked chain of RefBase references whose links live on the references
 * themselves (NextReferenceInCalcNetwork and PreviousReferenceInCalcNetwork), so the list holds
 * only the two ends. Inserting sets IsInCalcNetwork, and Remove checks that flag before unlinking.
 * Reset calls ResetCalcNetworkInfo on every reference in the chain before dropping both ends.
 * Enumeration follows the Next links from the first reference.
 */
using System.Collections.Generic;
using System.Collections;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class CalculationNetworkLinkedList : IEnumerable<RefBase>
    {
        /// <summary>
        /// The first and last references in the calculation network chain.
        /// </summary>
        private RefBase _firstReference;
        private RefBase _lastReference;

        public CalculationNetworkLinkedList() {}

        /// <summary>
        /// Walks lazily from the first reference along the Next links. The next link is read only
        /// after the caller resumes, so removing the reference just yielded ends the walk: Remove
        /// clears that link first.
        /// </summary>
        public IEnumerator<RefBase> GetEnumerator()
        {
            var node = _firstReference;
            while (node != null)
            {
                yield return node;
                node = node.NextReferenceInCalcNetwork;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// A null afterNode inserts value at the front. For A&lt;-&gt;B, AddAfter(A, X) links
        /// A&lt;-&gt;X&lt;-&gt;B and leaves B as last, while AddAfter(B, X) makes X the last
        /// reference.
        /// </summary>
        public void AddAfter(RefBase afterNode, RefBase value)
        {
            if (afterNode == null)
            {
                if (_firstReference != null)
                    _firstReference.PreviousReferenceInCalcNetwork = value;

                value.NextReferenceInCalcNetwork = _firstReference;
                _firstReference = value;

                // Only an empty chain has no last reference, so value becomes both ends.
                if (_lastReference == null)
                    _lastReference = value;
            }
            else
            {
                value.PreviousReferenceInCalcNetwork = afterNode;
                if (afterNode.NextReferenceInCalcNetwork != null)
                {
                    afterNode.NextReferenceInCalcNetwork.PreviousReferenceInCalcNetwork = value;
                    value.NextReferenceInCalcNetwork = afterNode.NextReferenceInCalcNetwork;
                }
                afterNode.NextReferenceInCalcNetwork = value;

                if (_lastReference == afterNode)
                    _lastReference = value;
            }
            // Remove returns early unless this flag is set.
            value.IsInCalcNetwork = true;
        }

        /// <summary>
        /// Mirrors AddAfter. A null beforeNode appends value at the end, and inserting before the
        /// first reference makes value the new first.
        /// </summary>
        public void AddBefore(RefBase beforeNode, RefBase value)
        {
            if (beforeNode == null)
            {
                if (_lastReference != null)
                    _lastReference.NextReferenceInCalcNetwork = value;

                value.PreviousReferenceInCalcNetwork = _lastReference;
                _lastReference = value;

                if (_firstReference == null)
                    _firstReference = value;
            }
            else
            {
                value.NextReferenceInCalcNetwork = beforeNode;
                if (beforeNode.PreviousReferenceInCalcNetwork != null)
                {
                    beforeNode.PreviousReferenceInCalcNetwork.NextReferenceInCalcNetwork = value;
                    value.PreviousReferenceInCalcNetwork = beforeNode.PreviousReferenceInCalcNetwork;
                }
                beforeNode.PreviousReferenceInCalcNetwork = value;

                if (_firstReference == beforeNode)
                    _firstReference = value;
            }
            value.IsInCalcNetwork = true;
        }

        public void AddToBeginning(RefBase value)
        {
            AddAfter(null, value);
        }

        public void AddToEnd(RefBase value)
        {
            AddBefore(null, value);
        }

        /// <summary>
        /// A reference not flagged as in the chain is ignored, so a second Remove of the same
        /// reference does nothing.
        /// </summary>
        public void Remove(RefBase value)
        {
            if (!value.IsInCalcNetwork)
                return;

            // Both ends are moved off value and its neighbours are joined while value's own links
            // are still intact; clearing them first would lose the neighbours. Removing the only
            // reference leaves both ends null.
            if (_firstReference == value)
                _firstReference = value.NextReferenceInCalcNetwork;
            if (_lastReference == value)
                _lastReference = value.PreviousReferenceInCalcNetwork;

            if (value.NextReferenceInCalcNetwork != null)
                value.NextReferenceInCalcNetwork.PreviousReferenceInCalcNetwork = value.PreviousReferenceInCalcNetwork;
            if (value.PreviousReferenceInCalcNetwork != null)
                value.PreviousReferenceInCalcNetwork.NextReferenceInCalcNetwork = value.NextReferenceInCalcNetwork;

            value.NextReferenceInCalcNetwork = null;
            value.PreviousReferenceInCalcNetwork = null;
            value.IsInCalcNetwork = false;
        }

        public void Reset()
        {
            // reset the network info of every reference in the chain
            for (var node = _firstReference; node != null; )
            {
                // Next is captured before ResetCalcNetworkInfo runs, so the walk continues from
                // the link as it stood before that reference is reset.
                var next = node.NextReferenceInCalcNetwork;
                node.ResetCalcNetworkInfo();
                node = next;
            }

            // Ends are cleared only after every reference in the chain has been reset.
            _firstReference = null;
            _lastReference = null;
        }

        public RefBase FirstReference
        {
            get { return _firstReference; }
        }

        public RefBase LastReference
        {
            get { return _lastReference; }
        }
    }
}
