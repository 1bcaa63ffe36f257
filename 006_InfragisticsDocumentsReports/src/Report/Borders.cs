using System;

using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Specifies the border around a <see cref="AbstractDisplayBlock&lt;T&gt;"/>.
	/// </summary>
	public class Borders : SealableBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Borders"/> class.
		/// </summary>
		public Borders()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Borders"/> class with the specified <paramref name="pen"/> for all sides.
		/// </summary>
		/// <param name="pen">The pen to use to draw the borders.</param>
		public Borders( Pen pen )
		{
			// One Border instance is shared by all four sides.
			this.All = new Border( pen );
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Borders"/> class with the specified round corner <paramref name="radius"/>.
		/// </summary>
		/// <param name="pen">The pen to use to draw the borders.</param>
		/// <param name="radius">A value larger than one to produce rounded corners.</param>
		public Borders( Pen pen, Single radius )
			:
			this( pen )
		{
			// The corners use the same pen as the sides; the radius controls the rounding.
			_corners = new Corners( pen, radius );
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Borders"/> class with the specified <paramref name="h"/> pen for the horizontal side and <paramref name="v"/> pen for the vertical sides.
		/// </summary>
		/// <param name="h">The pen to use to draw the horizontal side.</param>
		/// <param name="v">The pen to use to draw the vertical sides.</param>
		public Borders( Pen h, Pen v )
		{
			// A null pen leaves that pair of sides unset, so its Has properties stay false.
			if ( h != null )
				this.Horizontal = new Border( h );

			if ( v != null )
				this.Vertical = new Border( v );
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Borders"/> class with the specified <paramref name="left"/>, <paramref name="right"/>, <paramref name="top"/>, and <paramref name="bottom"/> pens.
		/// </summary>
		/// <param name="left">The pen to use to draw the left side.</param>
		/// <param name="right">The pen to use to draw the right side.</param>
		/// <param name="top">The pen to use to draw the top side.</param>
		/// <param name="bottom">The pen to use to draw the bottom side.</param>
		public Borders( Pen left, Pen right, Pen top, Pen bottom )
		{
			// Each side is wrapped even when its pen is null, so all Has properties become true.
			_left = new Border( left );
			_right = new Border( right );
			_top = new Border( top );
			_bottom = new Border( bottom );
		}

		/// <summary>
		/// Sets all sides.
		/// </summary>
		public Border All
		{
			set
			{
				VerifyNotSealed( this );

				// Null is rejected here, but the single-side setters accept null except Bottom.
				if ( value == null )
					throw new ArgumentNullException();

				_left = value;
				_right = value;
				_top = value;
				_bottom = value;
			}
		}

		/// <summary>
		/// Gets or sets the border on the left side.
		/// </summary>
		public Border Left
		{
			get
			{
				// Reading a side creates an empty border and stores it, after which that side's
				// Has property reports true.
				if ( _left == null )
					_left = new Border();

				return _left;
			}
			set
			{
				VerifyNotSealed( this );
				_left = value;
			}
		}

		/// <summary>
		/// Gets or sets the border on the right side.
		/// </summary>
		public Border Right
		{
			get
			{
				if ( _right == null )
					_right = new Border();

				return _right;
			}
			set
			{
				VerifyNotSealed( this );
				_right = value;
			}
		}

		/// <summary>
		/// Sets the border on both the left and right sides.
		/// </summary>
		public Border Horizontal
		{
			// Horizontal sets the left and right sides, despite its name.
			set
			{
				VerifyNotSealed( this );
				_left = value;
				_right = value;
			}
		}

		/// <summary>
		/// Gets or sets the border on the top side.
		/// </summary>
		public Border Top
		{
			get
			{
				if ( _top == null )
					_top = new Border();

				return _top;
			}
			set
			{
				VerifyNotSealed( this );
				_top = value;
			}
		}

		/// <summary>
		/// Gets or sets the border on the bottom side.
		/// </summary>
		public Border Bottom
		{
			get
			{
				if ( _bottom == null )
					_bottom = new Border();

				return _bottom;
			}
			set
			{
				VerifyNotSealed( this );

				if ( value == null )
					throw new ArgumentNullException();

				_bottom = value;
			}
		}

		/// <summary>
		/// Sets the border for the top and bottom sides.
		/// </summary>
		public Border Vertical
		{
			// Vertical sets the top and bottom sides.
			set
			{
				VerifyNotSealed( this );
				_top = value;
				_bottom = value;
			}
		}

		/// <summary>
		/// Gets whether all four sides have been set.
		/// </summary>
		public Boolean HasAll
		{
			// The Has properties check the fields directly, so they do not create borders the way
			// the getters do.
			get { return this.HasBottom && this.HasLeft && this.HasRight && this.HasTop; }
		}

		/// <summary>
		/// Gets whether the bottom side has been set.
		/// </summary>
		public Boolean HasBottom
		{
			get { return _bottom != null; }
		}

		/// <summary>
		/// Gets whether the left side has been set.
		/// </summary>
		public Boolean HasLeft
		{
			get { return _left != null; }
		}

		/// <summary>
		/// Gets whether the right side has been set.
		/// </summary>
		public Boolean HasRight
		{
			get { return _right != null; }
		}

		/// <summary>
		/// Gets whether the top side has been set.
		/// </summary>
		public Boolean HasTop
		{
			get { return _top != null; }
		}

		private Border _left;
		private Border _right;
		private Border _top;
		private Border _bottom;

		/// <summary>
		/// Gets or sets the corners to use to create rounded corners.
		/// </summary>
		public Corners Corners
		{
			get
			{
				// Created on demand; Seal reads this getter, so sealing always creates a Corners
				// object.
				if ( _corners == null )
					_corners = new Corners();

				return _corners;
			}
			set
			{
				VerifyNotSealed( this );
				_corners = value;
			}
		}

		private Corners _corners;

		/// <summary>
		/// See <see cref="SealableBase.Seal"/>.
		/// </summary>
		public override void Seal()
		{
			base.Seal();
			this.Corners.Seal();
		}

		/// <summary>
		/// The sides are not checked here; only the corners must be sealed.
		/// </summary>
		internal override Boolean VerifyMembersSealed()
		{
			if ( _corners != null && !_corners.IsSealed )
				return false;

			return true;
		}
	}
}
