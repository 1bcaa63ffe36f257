/*
 * Tracks whether an item is protected and what guards it: a plain string, a SecureString, or only
 * a verifier (the pending validation info) when the plain password is not known. Callers set a
 * password or protect, then unprotect by validating a candidate. A successful match against a
 * pending verifier swaps the verifier for the real password. Hashes come from the pending verifier
 * when present, otherwise they are computed from the stored password. Changes to IsProtected
 * through its property raise the optional constructor callback.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Infragistics.Documents.Core;
using MsoCrypto = Infragistics.Documents.Core.MsoCrypto;

namespace Infragistics.Documents.Excel
{
	internal class WorkbookPasswordInfo
	{
		#region Private Members

		private Action _onIsProtectedChanged;
		/// <summary>
		/// Holds a string, a SecureString, or null when no password is set; GetPasswordUnicode
		/// reads whichever type is present.
		/// </summary>
		private object _password;
		private bool _isProtected;
		private MsoCrypto.ProtectionValidationInfo _pendingValidationInfo;

		#endregion Private Members

		#region Internal Methods

		internal void SetPassword(string password)
		{
			// An empty string counts as no password, so HasPassword stays false after it.
			if (String.IsNullOrEmpty(password))
				password = null;

			this.SetPasswordImpl(password);
		}

		internal void SetPassword(System.Security.SecureString password)
		{
			this.SetPasswordImpl(password);
		}

		private void SetPasswordImpl(object password)
		{
			// A newly supplied password always replaces any pending verifier. It is stored first,
			// so clearing the verifier does not find the info without a password and unprotect it.
			_password = password;
			this.PendingValidationInfo = null;
		}

		/// <summary>
		/// Does nothing when already unprotected. A candidate that is neither string nor
		/// SecureString reaches ValidatePassword as null. A wrong password throws
		/// InvalidPasswordException.
		/// </summary>
		internal void Unprotect(object password)
		{
			if (this.IsProtected)
			{
				if (!this.HasPassword)
					this.Unprotect();
				else if (password is System.Security.SecureString)
					if (this.ValidatePassword(password as System.Security.SecureString))
						this.Unprotect();
					else
						throw new Documents.Core.InvalidPasswordException();
				else if (this.ValidatePassword(password as string))
					this.Unprotect();
				else
					throw new Documents.Core.InvalidPasswordException();
			}	
		}

		internal bool ValidatePassword(string password)
		{
			return this.ValidatePasswordImpl(password);
		}


		internal bool ValidatePassword(System.Security.SecureString password)
		{
			string passwordAsString = null;
			// The SecureString is passed along too, so a pending-verifier match stores it rather
			// than the decoded plain text.
			if (password != null)
				passwordAsString = Encoding.Unicode.GetString(Utilities.ExtractSecureStringUnicode(password, true));

			return this.ValidatePasswordImpl(passwordAsString, password);
		}

		private bool ValidatePasswordImpl(string password, System.Security.SecureString sourceSecureString = null)
		{
			if (this.PendingValidationInfo != null)
			{
				// For a pending password, just try to use it and calculate
				// the hash. If it matches then we can switch from using the
				// pending settings to using the original password.
				if (password == null || !this.PendingValidationInfo.ValidatePassword(Encoding.Unicode.GetBytes(password)))
					return false;

				if (sourceSecureString != null)
					this.SetPasswordImpl(sourceSecureString);
				else
					this.SetPasswordImpl(password);

				return true;
			}

			// Without a pending verifier, the candidate must equal the stored password decoded
			// from its UTF-16 bytes; with nothing stored this is false.
			return this.HasPassword && password == Encoding.Unicode.GetString(this.GetPasswordUnicode());
		}

		#endregion Internal Methods

		#region Public Properties

		public bool IsProtected
		{
			get { return _isProtected; }
			private set
			{
				if (value != _isProtected)
				{
					_isProtected = value;

					if (_onIsProtectedChanged != null)
						_onIsProtectedChanged();
				}
			}
		}

		#endregion Public Properties

		#region Internal Methods

		internal WorkbookPasswordInfo(Action onIsProtectedChanged = null)
		{
			_onIsProtectedChanged = onIsProtectedChanged;
		}
		#endregion Internal Methods

		#region Internal Properties

		internal bool HasPassword
		{
			get
			{
				if (this.PendingValidationInfo != null)
					return true;

				return _password != null;
			}
		}
		internal MsoCrypto.ProtectionValidationInfo PendingValidationInfo
		{
			get
			{
				return _pendingValidationInfo;
			}
			set
			{
				// Reassigning the same reference does nothing. A change while unprotected turns
				// protection on. A change while protected turns it off once neither a verifier nor
				// a password remains.
				if (value != _pendingValidationInfo)
				{
					_pendingValidationInfo = value;

					// If we're not already protected and we're giving this
					// this protection info, go ahead and enable protection.
					if (!_isProtected)
					{
						this.IsProtected = true;
					}
					else if (!this.HasPassword)
					{
						this.IsProtected = false;
					}						
				}
			}
		}

		#endregion Internal Properties

		#region Internal Methods

		internal byte[] GetPasswordUnicode()
		{
			return Utilities.GetPasswordUnicode(_password as string, _password as System.Security.SecureString);
		}

		/// <summary>
		/// With neither a verifier nor a password, or when hashing yields null, every output is
		/// null and false is returned.
		/// </summary>
		internal bool GetStrictPasswordValue(out string algorithmName, out byte[] hashValue, out byte[] saltValue, out uint? spinCount)
		{
			// Prefer the pending verifier over the actual password, if we have one.
			if (this.PendingValidationInfo != null)
				return this.PendingValidationInfo.GetStrictVerifier(out algorithmName, out hashValue, out saltValue, out spinCount);

			uint localSpinCount;
			var passwordUnicode = GetPasswordUnicode();
			if (passwordUnicode != null)
			{
				hashValue = MsoCrypto.ProtectionValidationInfo.GetStrictVerifier(passwordUnicode, out algorithmName, out saltValue, out localSpinCount);
				if (hashValue != null)
				{
					spinCount = localSpinCount;
					return true;
				}
			}

			algorithmName = null;
			hashValue = saltValue = null;
			spinCount = null;
			return false;
		}

		internal ushort? GetXorPasswordValue()
		{
			// Prefer the pending verifier over the actual password, if we have one.
			if (this.PendingValidationInfo != null)
				return this.PendingValidationInfo.GetXorObfuscationVerifier();

			var passwordUnicode = GetPasswordUnicode();
			if (passwordUnicode != null)
				return MsoCrypto.InPlaceXorObfuscationTransform.CreateXorPasswordHashUnicode(passwordUnicode);

			return null;
		}

		/// <summary>
		/// Sets the field directly, so no callback is raised and password state is untouched.
		/// </summary>
		internal void InitializeIsProtected(bool isProtected)
		{
			_isProtected = isProtected;
		}

		/// <summary>
		/// When already protected, nothing changes and the existing password is kept. Otherwise the
		/// password is stored before the flag is raised, so the callback already sees it.
		/// </summary>
		internal void Protect(object password)
		{
			if (!this.IsProtected)
			{
				this.SetPassword(password);
				this.PendingValidationInfo = null;
				this.IsProtected = true;
			}
		}

		/// <summary>
		/// Anything that is not a string goes to the SecureString overload and is stored as null.
		/// </summary>
		private void SetPassword(object password)
		{
			if (password is string)
				this.SetPassword(password as string);
			else
				this.SetPassword(password as System.Security.SecureString);
		}

		/// <summary>
		/// The fields are cleared directly, bypassing the PendingValidationInfo setter and its own
		/// IsProtected changes. The last assignment raises the callback only if the item was
		/// protected.
		/// </summary>
		internal void Unprotect()
		{
			_password = null;
			_pendingValidationInfo = null;
			this.IsProtected = false;
		}

		#endregion Internal Methods
	}
}
