/*
 * Ordered list of defines in which later entries are rewritten by position when an earlier one is
 * replaced.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Reveal.Core.Query {
    public class DefinesListNode : QueryNode {
        public List<DefineNode> List {
            get; private set;
        }

        public DefinesListNode(List<DefineNode> list) {
            this.List = list;
        }

        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode) {
            throw new Exception("Unsupported");
        }

        /// <summary>
        /// Builds a new list in which entries before the index are kept, the index slot gets
        /// newDefineNode, and each later entry is rewritten so its references into the old list
        /// point at the same position in newList. For example, replacing index 1 of [d0, d1, d2]
        /// turns d2's reference to d1 into one to the new define.
        /// </summary>
        internal List<DefineNode> DefineNodeListByReplacingDefineNode(int oldDefineNodeIndex, DefineNode newDefineNode) {
            List<DefineNode> newList = new List<DefineNode>();

            for (int i = 0; i < List.Count; ++i) {
                if (i < oldDefineNodeIndex) {
                    newList.Add(List[i]);
                }
                else if (i == oldDefineNodeIndex) {
                    newList.Add(newDefineNode);
                }
                else {
                    DefineNode n = (DefineNode)List[i].QueryNodeByReplacingDefines(List, newList);
                    newList.Add(n);
                }
            }

            return newList;
        }

        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList,
                                                                           List<DefineNode> newDefinesList) {
            throw new Exception("Unexpected invocation to create node using defines in DefineListNode");
        }
    }
}
