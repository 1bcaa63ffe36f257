/*
 * Describes one column of a flow: its width, alignment, borders, margins, paddings and background,
 * plus a float ActiveWidth that callers set and Reset clears to zero. Alignment, Background,
 * Borders, Paddings and Margins are created on first get, so those getters never return null and
 * hand back an object the caller can edit. AlignmentResolved, BordersResolved and MarginsResolved
 * instead return a shared static default, so reading them never allocates. Width starts as
 * MaxWidth.Instance and rejects null.
 */
namespace Infragistics.Documents.Reports.Report.Flow
{
	using System;

	using Composition = Projection.Composition;
	using IGraphics = Graphics.IGraphics;

	internal class FlowColumn : Element, IFlowColumn
	{
		#region Data members

		Flow _flow;

		ContentAlignment _alignment;
		Width _width;
		Borders _borders;
		Margins _margins;
		Paddings _paddings;
		Background _background;
		float _activeWidth;

		#endregion

		#region Constructor

		public FlowColumn(Report report, Flow flow)
			: base(report)
		{
			_flow = flow;
			// Every other setting stays null until first read; only the width needs a value up
			// front because its setter forbids null.
			_width = MaxWidth.Instance;
		}

		#endregion

		#region Processing

		public override void Process(Visitor visitor)
		{
			// A column has no child elements, so a visit is only the enter and exit calls.
			visitor.Process(this);
			visitor.Exit(this);
		}
		#endregion

		#region Overridings

		public override void Reset()
		{
			// Only the computed width is cleared; style settings and the parent flow survive
			// across layout passes.
			_activeWidth = 0;
		}

		public override ElementType Type
		{
			get
			{
				return ElementType.FlowColumn;
			}
		}

		#endregion

		#region Properties

		public float ActiveWidth
		{
			get
			{
				return _activeWidth;
			}
			set
			{
				_activeWidth = value;
			}
		}

		public ContentAlignment Alignment
		{
			get
			{
				if (_alignment == null)
					_alignment = new ContentAlignment();

				return _alignment;
			}
			set
			{
				_alignment = value;
			}
		}

		/// <summary>
		/// One instance is shared by every column with no alignment of its own, so anything read
		/// through AlignmentResolved must not be modified or all such columns would change.
		/// </summary>
		static ContentAlignment DefaultAlignment = new ContentAlignment();
		internal ContentAlignment AlignmentResolved
		{
			get
			{ 
				if (_alignment == null)
					return DefaultAlignment;
				return _alignment;
			}
		}


		public Background Background
		{
			get
			{
				if (_background == null)
					_background = new Background();

				return _background;
			}
			set
			{
				_background = value;
			}
		}

		public Borders Borders
		{
			get
			{
				if (_borders == null)
					_borders = new Borders();

				return _borders;
			}
			set
			{
				_borders = value;
			}
		}
		static Borders DefaultBorders = new Borders();
		internal Borders BordersResolved
		{
			get
			{
				if (_borders == null)
					return DefaultBorders;
				return _borders;
			}
		}

		public Flow Flow
		{
			get
			{
				return _flow;
			}
		}

		public Paddings Paddings
		{
			get
			{
				if (_paddings == null)
					_paddings = new Paddings();

				return _paddings;
			}
			set
			{
				_paddings = value;
			}
		}

		/// <summary>
		/// Exposes the owning flow through the IFlow interface that IFlowColumn requires.
		/// </summary>
		public IFlow Parent
		{
			get
			{
				return this.Flow;
			}
		}

		static Margins DefaultMargins = new Margins();
		public Margins Margins
		{
			get
			{
				if (_margins == null)
					_margins = new Margins();

				return _margins;
			}
			set
			{
				_margins = value;
			}
		}

		internal Margins MarginsResolved
		{
			get
			{
				if (_margins == null)
					return DefaultMargins;
				return _margins;
			}
		}

		public Width Width
		{
			get
			{
				return _width;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				_width = value;
			}
		}
		#endregion
	}
}
