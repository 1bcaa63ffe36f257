using System.Runtime.CompilerServices;

#region Namespace Aliases

using N_Drawing	= System.Drawing;

#endregion // Namespace Aliases

namespace Infragistics.Documents.Reports.Graphics
{
	#region Point

	/// <summary>
	/// Represents a point in two-dimensional space
	/// </summary>
	/// <remarks>
	/// <para class="body">This class exposes the same members as
	///
	///	<see cref="N_Drawing::PointF" />
	///
	/// </para>
	/// </remarks>
	public class Point 
		: SealableBase
	{
		#region Private Variables

		private	float			_x;
		private	float			_y;

		#endregion // Private Variables

		#region Constructors

		/// <summary>
		/// Creates an uninitialized instance of the struct with default values.
		/// </summary>
		public Point()
		{
		}

		/// <summary>
		/// Creates an initialized instance of the struct with default values.
		/// </summary>
		/// <param name="x">The horizontal component of the point</param>
		/// <param name="y">The vertical component of the point</param>
		public Point( float x, float y )
		{
			// Constructors write the fields directly and never check sealing, since a new instance
			// cannot be sealed yet.
			_x = x;
			_y = y;
		}

		/// <summary>
		/// Creates an initialized instance of the struct with specified native values.
		/// </summary>
		/// <param name="point">The native PointF</param>
		public Point( N_Drawing::PointF point )
		{
			_x = point.X;
			_y = point.Y;
		}

		#endregion // Constructors

		#region Public Properties

		#region IsEmpty

		/// <summary>
		/// Gets a value indicating whether this point object is empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				// Empty means both coordinates are exactly zero, so a point at the origin is empty
				// even when set explicitly.
				if ( _x == 0.0f && _y == 0.0f )
					return true;
				return false;
			}
		}

		#endregion // IsEmpty

		#region X

		/// <summary>
		/// Gets or sets the x-coordinate of this Point.
		/// </summary>
		public float X
		{
			get
			{
				return _x;
			}
			set
			{
				// Once sealed through SealableBase, the coordinate setters throw instead of
				// changing the point, so shared sealed points stay fixed.
				SealableBase.VerifyNotSealed(this);
				_x = value;
			}
		}

		#endregion // X

		#region Y

		/// <summary>
		/// Gets or sets the y-coordinate of this Point.
		/// </summary>
		public float Y
		{
			get
			{
				return _y;
			}
			set
			{
				SealableBase.VerifyNotSealed(this);
				_y = value;
			}
		}

		#endregion // Y

		#endregion // Public Properties

		#region Public Methods

		#region Clone

		/// <summary>
		/// Returns a copy of this <b>Point</b>.
		/// </summary>
		/// <returns>A copy of this <b>Point</b>.</returns>
		public Point Clone()
		{
			// The copy is built through the constructor, which does not seal, so a clone of a
			// sealed point can be edited.
			return new Point( _x, _y );
		}

		#endregion // Clone

		#region Equals

		/// <summary>
		/// Determines whether this <b>Point</b> object and another are equal.
		/// </summary>
		/// <param name="point">A <b>Point</b> object.</param>
		/// <returns>
		/// <b>true</b> if the values of the two <b>Point</b> object are equal; otherwise, <b>false</b>.
		/// </returns>
		public bool Equals( Point point )
		{
			if ( point == null )
				return false;

			// Reference identity short-circuits before the field compare; the null check above
			// keeps it from ever seeing null.
			if ( point == this )
				return true;

            // Exact float comparison, so values that differ only by rounding are unequal, and 0.0f
            // equals -0.0f.
            if ( _x == point.X && 
                 _y == point.Y )
                return true;

			return false;
		}

		#endregion // Equals

		#region ToNative

		/// <summary>
		/// Converts the <b>Point</b> object to native <b>PointF</b> object.
		/// </summary>
		/// <returns>A <see cref="N_Drawing::PointF" /> object.</returns>
		public N_Drawing::PointF ToNative()
		{
			// Both coordinates carry over unchanged; no unit or scale conversion happens here.
			return new N_Drawing::PointF( _x, _y );
		}

		#endregion // ToNative

		#endregion // Public Methods
	}

	#endregion // Point

}
