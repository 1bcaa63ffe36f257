/*
 * Exposes the page list through the page interfaces, so callers that hold only the interface types
 * can index and iterate the pages in list order.
 */
namespace Infragistics.Documents.Reports.Report.Projection
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Documents.Reports.Report.Section;

    internal class ProjectionPageCollection : List<ProjectionPage>, IProjectionPageCollection, IEnumerable<IProjectionPage>, IEnumerable
    {
        IProjectionPage IProjectionPageCollection.this[int index] { get { return base[index]; } }
        IEnumerator<IProjectionPage> IEnumerable<IProjectionPage>.GetEnumerator() { return new PageEnumerator(this); }
        /// <summary>
        /// Hides List's own enumerator, so a foreach over this concrete type gets elements typed as
        /// object.
        /// </summary>
        public new IEnumerator GetEnumerator() { return new PageEnumerator(this); }
    }

    /// <summary>
    /// The cursor starts before the first page, and MoveNext advances first and then checks the
    /// bound. Current reads the list at the current index every time it is called.
    /// </summary>
    internal class PageEnumerator : IEnumerator<IProjectionPage>, IEnumerator, IDisposable
    {
        private ProjectionPageCollection _pages;
        private int _index;

        public PageEnumerator(ProjectionPageCollection pages)
        {
            _pages = pages;
            _index = -1;
        }

        IProjectionPage IEnumerator<IProjectionPage>.Current { get { return _pages[_index]; } }
        public object Current { get { return _pages[_index]; } }
        public void Dispose() { _pages = null; }
        public bool MoveNext() { _index++; if (_index < _pages.Count) { return true; } return false; }
        public void Reset() { _index = -1; }
    }
}
