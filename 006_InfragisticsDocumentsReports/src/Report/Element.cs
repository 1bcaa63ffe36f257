/*
 * Base type for report elements that are measured into a composition. Each element carries its
 * report, an optional panel and a MeasureState. The base Measure moves the state to End and Reset
 * moves it back to Start, so an element must be reset before it can be laid out again. The
 * parameterless Measure builds a throwaway letter-size page, runs a MasterFlush measure on it,
 * reads the size of the first area produced and then resets the element.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report {

	internal abstract class Element {

        protected Report _report;
		protected IPanel _panel;
        /// <summary>
        /// In Image this is set on the call after a BreakBefore, so the fit check is skipped on
        /// that retry.
        /// </summary>
        protected bool _freshBreak;
		protected MeasureState _state;

        #region Type

        public abstract ElementType Type
        {
            get;
        }

        #endregion // Type

        public Element(Report report)
        {
            this._report = report;
            this._state = MeasureState.Start;
        }

        #region Measured

        public bool Measured
        {
            get
            {
                // Only End counts as measured; every other state reads as false.
                if (this._state == MeasureState.End)
                    return true;

                return false;
            }
        }

        #endregion // Measured

        #region Panel

		public virtual IPanel Panel
		{
			get {
				return this._panel;
			}
			set {
				this._panel = value;
			}
		} 

        #endregion // Panel

        #region Report

		public virtual Report Report
		{
			get {
				return this._report;
			}
		} 

        #endregion // Report

        #region GetBounds

		public virtual Bounds GetBounds(Composition composition, IGraphics graphics) {
			// The default bounds run from zero up to the full scene width of the composition.
			return new Bounds(0, composition.Scene.Width);
		} 

        #endregion // GetBounds

        #region Measure

		public virtual MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			this._state = MeasureState.End;
			
			return MeasureResult.Ok;
		} 

        #endregion // Measure

        #region Process

		public virtual void Process(Visitor visitor) {
		} 

        #endregion // Process

        #region Reset

		public virtual void Reset() {
			this._state = MeasureState.Start;
		} 

        #endregion // Reset

        #region Measure

        public Size Measure()
		{
			// Create the composition
			Projection.Projection projection = new Projection.Projection();
			// Letter size serves only as a working area; after ResetScene the scene takes the
			// composition's full width and height.
			ProjectionPage page = projection.AddPage(PageSizes.Letter.Width, PageSizes.Letter.Height);
			Composition composition = page.AddComposition();
			composition.Width = PageSizes.Letter.Width;
			composition.Height = PageSizes.Letter.Height;
			composition.ResetScene();

			var graphics = new VirtualGraphics(this._report.TTFonts);

			// Measure the size of the element
			this.Measure(composition, graphics, MeasureMode.MasterFlush);

			// Get the width and height of the measured element
			float width = 0;
			float height = 0;

			// An element that adds no area gives a size of 0 by 0, and only the first area is
			// read.
			if (composition.Content.Count > 0) {
				var area = composition.Content[0];

				width = area.Width;
				height = area.Height;
			}

			// Reset the element
			this.Reset();

			// Return the size
			return new Size(width, height);
		}

        #endregion // Measure
    }
}
