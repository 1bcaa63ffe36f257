using System;

namespace Infragistics.Documents.Reports
{
	/// <summary>
	/// Base of the value objects (fonts, brushes, pens, alignments, borders, ...) that can be
	/// locked: once sealed, their setters throw, so a shared instance cannot be changed.
	/// </summary>
	public abstract class SealableBase : ISealable
	{
		private bool _isSealed;

		/// <summary>
		/// Gets whether this object has been sealed.
		/// </summary>
		public bool IsSealed
		{
			get { return _isSealed; }
		}

		/// <summary>
		/// Locks this object; overrides seal their members too.
		/// </summary>
		public virtual void Seal()
		{
			_isSealed = true;
		}

		/// <summary>
		/// Whether every member that is sealed with this object is sealed.
		/// </summary>
		internal virtual bool VerifyMembersSealed()
		{
			return true;
		}

		/// <summary>
		/// Throws when the object is sealed; setters call it before they change anything.
		/// </summary>
		internal static void VerifyNotSealed(ISealable value)
		{
			if (value != null && value.IsSealed)
			{
				throw new InvalidOperationException("The object is sealed and cannot be modified.");
			}
		}
	}
}
