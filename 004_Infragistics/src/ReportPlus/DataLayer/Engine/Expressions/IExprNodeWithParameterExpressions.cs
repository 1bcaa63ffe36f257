/*
 * Gives an expression node a settable list of parameter expressions, held as plain objects.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    public interface IExprNodeWithParameterExpressions
    {
        List<Object> ParameterExpressions { get; set; }
    }
}
