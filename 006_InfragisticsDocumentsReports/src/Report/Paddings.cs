/*
 * Inner spacing on four sides. Image adds it when sizing Fixed and Auto boxes and takes it away
 * again when deriving an Auto height from the width. Every constructor and setter rejects a
 * negative value and accepts zero. One value fills all sides, and two values mean horizontal then
 * vertical. All, Horizontal and Vertical only write, setting several sides together.
 */
using System;
namespace Infragistics.Documents.Reports.Report {

	public class Paddings {

		private		float		_left;
		private		float		_right;
		private		float		_top;
		private		float		_bottom;

		#region Constructor

		/// <summary>
		/// Every side stays at 0.
		/// </summary>
		public 

		Paddings ()

		{
		}

		public

		Paddings (

			float			value
		)

		{
			if (value < 0f)
			{
				throw new ArgumentOutOfRangeException ("value", "[0.0, ...]");
			}

			_left	= value;
			_right	= value;
			_top	= value;
			_bottom	= value;
		}

		public

		Paddings (

			float			h,
			float			v
		)

		{
			// h is checked before v, so when both are negative the exception names h.
			if (h < 0f)
			{
				throw new ArgumentOutOfRangeException ("h", "[0.0, ...]");
			}

			if (v < 0f)
			{
				throw new ArgumentOutOfRangeException ("v", "[0.0, ...]");
			}

			_left	= h;
			_right	= h;
			_top	= v;
			_bottom	= v;
		}

		public

		Paddings (

			float			left,
			float			right,
			float			top,
			float			bottom
		)

		{
			// The sides are checked in the order left, right, top, bottom, and the exception names
			// the first negative one.
			if (left < 0f)
			{
				throw new ArgumentOutOfRangeException ("left", "[0.0, ...]");
			}

			if (right < 0f)
			{
				throw new ArgumentOutOfRangeException ("right", "[0.0, ...]");
			}

			if (top < 0f)
			{
				throw new ArgumentOutOfRangeException ("top", "[0.0, ...]");
			}

			if (bottom < 0f)
			{
				throw new ArgumentOutOfRangeException ("bottom", "[0.0, ...]");
			}

			_left	= left;
			_right	= right;
			_top	= top;
			_bottom	= bottom;
		}

		#endregion // Constructor

		#region All

		public float All

		{
			set	{

				if (value < 0f)
				{
					// The setters pass null as the parameter name; the message gives the allowed
					// range.
					throw new ArgumentOutOfRangeException (null, "[0.0, ...]");
				}

				this._left = value;
                this._right = value;
                this._top = value;
                this._bottom = value;
            }
        }

		#endregion // All

		#region Bottom

		public float Bottom

		{
			get	{

				return _bottom;
			}
			set	{

				if (value < 0f)
				{
					throw new ArgumentOutOfRangeException (null, "[0.0, ...]");
				}

				_bottom = value;
			}
		}

		#endregion // Bottom
		
		#region Horizontal

		public float Horizontal

		{
			set	{

				if (value < 0f)
				{
					throw new ArgumentOutOfRangeException (null, "[0.0, ...]");
				}

				// Top and bottom keep their previous values.
				_left	= value;
				_right	= value;
			}
		}

		#endregion // Horizontal

		#region Left

		public float Left

		{
			get	{

				return _left;
			}
			set	{

				if (value < 0f)
				{
					throw new ArgumentOutOfRangeException (null, "[0.0, ...]");
				}

				_left = value;
			}
		}

		#endregion // Left

		#region Right

		public float Right

		{
			get	{

				return _right;
			}
			set	{

				if (value < 0f)
				{
					throw new ArgumentOutOfRangeException (null, "[0.0, ...]");
				}

				_right = value;
			}
		}

		#endregion // Right

		#region Top

		public float Top

		{
			get	{

				return _top;
			}
			set	{

				if (value < 0f)
				{
					throw new ArgumentOutOfRangeException (null, "[0.0, ...]");
				}

				_top = value;
			}
		}

		#endregion // Top

		#region Vertical

		public float Vertical

		{
			set	{

				if (value < 0f)
				{
					throw new ArgumentOutOfRangeException (null, "[0.0, ...]");
				}

				// Left and right keep their previous values.
				_top	= value;
				_bottom	= value;
			}
		}

		#endregion // Vertical
    }
}
