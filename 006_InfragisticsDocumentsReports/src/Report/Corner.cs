/*
 * Describes one rounded corner as a pen plus a radius that must not be negative. The setters call
 * VerifyNotSealed before changing anything. Sealing the corner also seals its pen, which lets
 * VerifyMembersSealed report both as frozen.
 */
using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report {

	public class Corner : SealableBase {

		private Pen _pen;
		private float _radius;

		#region Constructor

		public

		Corner ()

		{
		}

		public

		Corner (

			Pen			pen,
			float 		radius
		)

		{
			// Zero passes; only a negative radius throws.
			if (radius < 0f)
			{
				throw new ArgumentOutOfRangeException ("radius", "[0.0, ...]");
			}

			_pen 	= pen;
			_radius	= radius;
		}

		#endregion // Constructor

		#region Pen

		public Pen Pen

		{
			get	{
		
				return _pen;
			}
			set	{

				SealableBase.VerifyNotSealed (this);
				_pen = value;
			}
		}

		#endregion // Pen

		#region Radius 

		public float Radius

		{
			get	{
		
				return _radius;
			}
			set	{
		
				SealableBase.VerifyNotSealed (this);

				if (value < 0f)
				{
					throw new ArgumentOutOfRangeException (null, "[0.0, ...]");
				}

				_radius = value;
			}
		}

		#endregion // Radius 

		#region Seal

		public override

		 void

		 Seal ()
		 {
		 	// The base is sealed first and then the pen; a null pen is skipped.
		 	base.Seal();

			if (Pen != null)
			{
				Pen.Seal();
			}
		 }

		#endregion // Seal

		#region VerifyMembersSealed

		internal override

		 bool

		 VerifyMembersSealed ()
		 {
		 	// A null pen counts as sealed, since it has nothing to freeze.
		 	if (Pen != null && !Pen.IsSealed)
		 	{
		 		return false;
		 	}

		 	return true;
		 }

		#endregion // VerifyMembersSealed
	}
}
