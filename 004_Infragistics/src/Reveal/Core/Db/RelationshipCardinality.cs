/*
 * Lists relationship cardinalities between database objects; Unknown is the enum's default zero
 * value.
 */
using Infragistics.Reveal.Core.Mdm;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.Reveal.Core.Db
{
  public enum RelationshipCardinality
  {
    Unknown,
    ManyToOne,
    OneToOne,
    ManyToMany,
    OneToMany,
  }
}
