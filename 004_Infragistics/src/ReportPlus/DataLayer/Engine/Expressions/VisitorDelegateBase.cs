using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    /// <summary>
    /// Shared state of the delegates that turn a parse tree into a node list: the nodes, in the
    /// order they are to be evaluated, and the first error met while building them.
    /// </summary>
    public class VisitorDelegateBase
    {
        public VisitorDelegateBase()
        {
            this.Nodes = new List<object>();
        }

        public List<object> Nodes { get; private set; }

        public string ErrorMessage { get; protected set; }

        protected void SetError(string message)
        {
            if (this.ErrorMessage == null)
            {
                this.ErrorMessage = message;
            }
        }
    }
}
