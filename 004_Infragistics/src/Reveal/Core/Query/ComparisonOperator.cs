/*
 * Lists the binary comparison operators available to query expressions; Equals is the enum's
 * default zero value.
 */
using Infragistics.Reveal.Core.Db;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Util;
using Infragistics.Reveal.Core.Utils;

namespace Infragistics.Reveal.Core.Query
{
  public enum ComparisonOperator { Equals, GreaterThan, LessThan, GreaterThanOrEqual, LessThanOrEqual, NotEquals }
}
