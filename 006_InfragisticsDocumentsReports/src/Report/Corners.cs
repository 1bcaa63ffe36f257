/*
 * Holds the four corners of a rectangle, each a Corner that may be shared between slots. Each
 * getter creates and keeps a default Corner on first read. Because of that, a HasX property stays
 * false only until the matching getter is used, so test HasX before reading X. The pen and radius
 * constructor and the All setter put one instance in all four slots, so a later change to that
 * instance shows at every corner.
 */
using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report {

	public class Corners : SealableBase {

		private Corner _topLeft;
		private Corner _topRight;
		private Corner _bottomLeft;
		private Corner _bottomRight;

		#region Constructor

		public

		Corners ()

		{
		}

		public

		Corners (

			Pen			pen,
			float 		radius
		)

		{
			// One Corner is built and shared by all four slots through All, so its radius check
			// applies here too.
			All = new Corner (pen, radius);
		}

		#endregion // Constructor

		#region All

		/// <summary>
		/// All shares a single Corner instance across the four corners, so changing one changes
		/// them all. Like the single-corner setters, it checks that the object is not sealed.
		/// </summary>
		public Corner All

		{
			set	{

				SealableBase.VerifyNotSealed (this);

				if (value == null)
				{
					throw new ArgumentNullException();
				}

				// The same reference goes into each slot; no copies are made.
				_topLeft		= value;
				_topRight		= value;
				_bottomLeft 	= value;
				_bottomRight	= value;
			}
		}

		#endregion // All

		#region BottomLeft

		public Corner BottomLeft

		{
			get	{

				// Reading creates a default Corner and stores it, which makes HasBottomLeft true
				// from then on.
				if (_bottomLeft == null)
				{
					_bottomLeft = new Corner();
				}

				return _bottomLeft;
			}
			set	{

				SealableBase.VerifyNotSealed (this);
				// Unlike All, this setter accepts null, which empties the slot so the next read
				// creates a fresh default.
				_bottomLeft = value;
			}
		}

		#endregion // BottomLeft

		#region BottomRight

		public Corner BottomRight

		{
			get	{

				if (_bottomRight == null)
				{
					_bottomRight = new Corner();
				}

				return _bottomRight;
			}
			set	{

				SealableBase.VerifyNotSealed (this);
				_bottomRight = value;
			}
		}

		#endregion // BottomRight

		#region HasAll

		public bool HasAll

		{
			get	{

				// True only when all four fields hold a value, whether it was set directly or
				// created by a getter.
				return (HasBottomLeft && HasBottomRight && HasTopLeft && HasTopRight);
			}
		}

		#endregion // HasAll

		#region HasBottomLeft

		public bool HasBottomLeft

		{
			get	{

				return (_bottomLeft != null);
			}
		}

		#endregion // HasBottomLeft

		#region HasBottomRight

		public bool HasBottomRight

		{
			get	{

				return (_bottomRight != null);
			}
		}

		#endregion // HasBottomRight

		#region HasTopLeft

		public bool HasTopLeft

		{
			get	{

				return (_topLeft != null);
			}
		}

		#endregion // HasTopLeft

		#region HasTopRight

		public bool HasTopRight

		{
			get	{

				return (_topRight != null);
			}
		}

		#endregion // HasTopRight

		#region TopLeft

		public Corner TopLeft

		{
			get	{

				// Same lazy creation as the other corner getters; after the first read HasTopLeft
				// is true.
				if (_topLeft == null)
				{
					_topLeft = new Corner();
				}

				return _topLeft;
			}
			set	{

				SealableBase.VerifyNotSealed (this);
				_topLeft = value;
			}
		}

		#endregion // TopLeft

		#region TopRight

		public Corner TopRight

		{
			get	{

				if (_topRight == null)
				{
					_topRight = new Corner();
				}

				return _topRight;
			}
			set	{

				SealableBase.VerifyNotSealed (this);
				_topRight = value;
			}
		}

		#endregion // TopRight
	}
}
