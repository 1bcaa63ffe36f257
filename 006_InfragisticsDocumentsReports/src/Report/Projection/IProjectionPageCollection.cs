/*
 * Pages readable by foreach through IEnumerable<IProjectionPage>, or by Int32 index alongside
 * Count.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Projection
{
    public interface IProjectionPageCollection : IEnumerable<IProjectionPage>
    {
        Int32 Count { get; }
        IProjectionPage this[Int32 index] { get; }
    }
}
