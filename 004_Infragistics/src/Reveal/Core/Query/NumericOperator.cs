/*
 * Lists the unary sign operators and the binary arithmetic operators for numeric query
 * expressions.
 */
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.Reveal.Core.Db;

namespace Infragistics.Reveal.Core.Query
{
  public enum NumericUnaryOperator { Plus, Minus }
  public enum NumericOperator { Addition, Subtraction, Exponentiation, Multiplication, Division }
}
