/*
 * Describes a titled set of worksheet regions guarded by an optional password and by a Windows
 * security descriptor that lists which accounts may or may not edit it. Password checks are
 * delegated to a WorkbookPasswordInfo created without a change callback. The range keeps its own
 * IsProtected flag, which only the Unprotect methods and internal code change. On Windows the
 * descriptor is held parsed. On other platforms, the binary or SDDL form given to
 * InitializeSecurityDescriptor is kept and returned unchanged.
 * WorksheetProtectedRangeUserPermission pairs an account name with an allow or deny flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;
using Infragistics.Documents.Core;



namespace Infragistics.Documents.Excel
{
	public class WorksheetProtectedRange
	{
		#region Private Members

		/// <summary>
		/// Parsed descriptor used on Windows; null means none is set.
		/// </summary>
		private GenericSecurityDescriptor _securityDescriptor;
		/// <summary>
		/// Used only off Windows to hand loaded bytes back to GetSecurityDescriptorAsBinaryForm;
		/// the SDDL field below is stored independently of it.
		/// </summary>
		private byte[] _roundTripSecurityDescriptorBinary;
		private string _roundTripSecurityDescriptorString;
		internal readonly WorkbookPasswordInfo PasswordInfo;

		private Worksheet _worksheet;
		private bool _isProtected;
		private string _title;
		private WorksheetProtectedRangeRegionCollection _ranges;

		#endregion  Private Members	

		#region Constructor

		/// <summary>
		/// Title is assigned before any owning worksheet is set, so no duplicate-title check runs
		/// here.
		/// </summary>
		public WorksheetProtectedRange(string title)
		{
			this.Title = title;

			_ranges = new WorksheetProtectedRangeRegionCollection(this);
			this.PasswordInfo = new WorkbookPasswordInfo(null);
		} 
		#endregion Constructor

		#region Public Methods

		public WorksheetProtectedRange(string name, System.Security.SecureString password)
			: this(name)
		{
			this.SetPassword(password);
		}

		public WorksheetProtectedRange(string name, string password)
			: this(name)
		{
			this.SetPassword(password);
		}

		#region SecurityDescriptor

		[System.Runtime.Versioning.SupportedOSPlatform("windows")]
		public string SecurityDescriptor
		{
			get { return _securityDescriptor?.GetSddlForm(AccessControlSections.All); }
			set
			{
				// Null or empty clears the descriptor; any other text must be valid SDDL, or the
				// RawSecurityDescriptor constructor throws.
				if (string.IsNullOrEmpty(value))
					_securityDescriptor = null;
				else
					_securityDescriptor = new RawSecurityDescriptor(value);
			}
		}

		internal WorksheetProtectedRangeUserPermission[] GetPermissions()
		{
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
				return new WorksheetProtectedRangeUserPermission[0];

			if (string.IsNullOrEmpty(this.SecurityDescriptor))
				return new WorksheetProtectedRangeUserPermission[0];

			// The descriptor is rebuilt from its SDDL text, so the loop reads a separate copy.
			var securityDescriptor = new RawSecurityDescriptor(this.SecurityDescriptor);
			var result = new WorksheetProtectedRangeUserPermission[securityDescriptor.DiscretionaryAcl.Count];

			for (int i = 0; i < result.Length; i++)
			{
				var ace = securityDescriptor.DiscretionaryAcl[i];
				SecurityIdentifier sid = null;
				if (ace is CommonAce)
					sid = ((CommonAce)ace).SecurityIdentifier;

				// For a non-common ACE, the ACE's whole binary form is tried as a SID. If that
				// fails, the slot is skipped and keeps the default permission, with a null account
				// name.
				if (sid == null)
				{
					try
					{
						var binaryForm = new byte[ace.BinaryLength];
						ace.GetBinaryForm(binaryForm, 0);
						sid = new SecurityIdentifier(binaryForm, 0);
					}
					catch
					{
						continue;
					}
				}

				var account = sid.Translate(typeof(NTAccount));
				// Every ACE type other than access-allowed, such as access-denied, is reported as
				// DenyEdit true.
				var denyEdit = ace.AceType != AceType.AccessAllowed;
				result[i] = new WorksheetProtectedRangeUserPermission(account.Value, denyEdit);
			}

			return result;
		}

		internal byte[] GetSecurityDescriptorAsBinaryForm()
		{
			// Off Windows, the stored bytes are returned. On Windows, the descriptor is
			// serialized, or null is returned when none is set.
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
				return _roundTripSecurityDescriptorBinary;

			byte[] result = null;
			if (_securityDescriptor != null)
			{
				result = new byte[_securityDescriptor.BinaryLength];
				_securityDescriptor.GetBinaryForm(result, 0);
			}
			return result;
		}

		internal string GetSecurityDescriptorAsSddlForm()
		{
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
				return _roundTripSecurityDescriptorString;

			string result = null;
			if (_securityDescriptor != null)
				result = _securityDescriptor.GetSddlForm(AccessControlSections.All);
			return result;
		}

		/// <summary>
		/// On Windows, input that cannot be parsed makes the constructor throw; other platforms
		/// keep the value without checking it.
		/// </summary>
		internal void InitializeSecurityDescriptor(byte[] binaryForm)
		{
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
				_roundTripSecurityDescriptorBinary = binaryForm;
			else
				_securityDescriptor = new RawSecurityDescriptor(binaryForm, 0);
		}

		internal void InitializeSecurityDescriptor(string sddlForm)
		{
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
				_roundTripSecurityDescriptorString = sddlForm;
			else
				_securityDescriptor = new RawSecurityDescriptor(sddlForm);
		}

		[System.Runtime.Versioning.SupportedOSPlatform("windows")]
		public void SetSecurityDescriptor(params WorksheetProtectedRangeUserPermission[] permissions)
		{
			if (permissions == null)
				throw new ArgumentNullException(nameof(permissions));

			// One ACE is added per permission, in the given order. An empty array yields an empty
			// DACL, which still replaces any earlier descriptor.
			var dacl = new RawAcl(GenericAcl.AclRevision, permissions.Length);
			for (int i = 0; i < permissions.Length; i++)
			{
				var permission = permissions[i];
				// An account name that cannot be mapped makes Translate throw before the field is
				// assigned, so the old descriptor stays in place.
				var account = new NTAccount(permission.AccountName);
				var sid = (SecurityIdentifier)account.Translate(typeof(SecurityIdentifier));
				var qualifier = permission.DenyEdit ? AceQualifier.AccessDenied : AceQualifier.AccessAllowed;
				// Access mask 1 is the only right written; the qualifier alone carries allow or
				// deny.
				var ace = new CommonAce(AceFlags.None, qualifier, 1, sid, false, null);
				dacl.InsertAce(i, ace);
			}

			// Owner and group are both the well-known Everyone SID.
			var everyone = new SecurityIdentifier("S-1-1-0");
			var securityDescriptor = new RawSecurityDescriptor(ControlFlags.DiscretionaryAclPresent | 
				ControlFlags.SelfRelative, everyone, everyone, null, dacl);
			_securityDescriptor = securityDescriptor;
		}

		#endregion Method [Get|Set]SecurityDescriptor

		#region Password

		/// <summary>
		/// Used to protect a WorksheetProtectedRange with a password
		/// </summary>
		public void SetPassword(string password)
		{
			this.PasswordInfo.SetPassword(password);
		}

		public void SetPassword(System.Security.SecureString password)
		{
			this.PasswordInfo.SetPassword(password);
		}

		/// <summary>
		/// Determines whether a given password matches the password set for this Worksheet Protected Range.
		/// If a match is found then this Worksheet Protected Range is unprotected.
		/// </summary>
		/// <param name="password">The password to check.</param>
		public void Unprotect(string password)
		{
			// A wrong password leaves the range protected without an error. A match against a
			// pending verifier replaces that verifier with this password. The stored password
			// itself is kept.
			if (!this.PasswordInfo.HasPassword || this.PasswordInfo.ValidatePassword(password))
				this.IsProtected = false;
		}

		public void Unprotect(System.Security.SecureString password)
		{
			if (!this.PasswordInfo.HasPassword || this.PasswordInfo.ValidatePassword(password))
				this.IsProtected = false;
		}

		#endregion Password

		#endregion Public Methods

		#region Public Properties

		public bool HasPassword
		{
			get { return this.PasswordInfo.HasPassword; }
		}

		public bool IsProtected
		{
			get { return _isProtected; }
			internal set
			{
				_isProtected = value;
			}
		}

		/// <summary>
		/// Gets the collection of <see cref="WorksheetRegion"/> instances which define the cells which
		/// comprise of the Worksheet Protected Range
		/// </summary>
		public ICollection<WorksheetRegion> Ranges
		{
			get { return _ranges; }
		}

		/// <summary>
		/// Gets or sets the name of the Worksheet Protected Range. The supplied title
		/// must be unique within a Worksheet and must not be <code>null</code> or empty, otherwise an ArgumentException
		/// is thrown.
		/// </summary>
		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				// Null or empty throws even when the title is unchanged. An unchanged title skips
				// the length and duplicate checks.
				if (string.IsNullOrEmpty(value))
					throw new ArgumentException(Utilities.GetString("LE_ArgumentNullException_WorksheetProtectedRangeTitleCantBeNull"));

				if (value != _title)
				{
					if (value.Length > 255)
						throw new ArgumentException(Utilities.GetString("LE_ArgumentException_WorksheetProtectedRangeTitleTooLong"));

					if (_worksheet != null)
					{
						// The lookup is by title among the worksheet's allowed edit ranges;
						// finding this same range is not an error.
						WorksheetProtectedRange range = _worksheet.Protection.AllowedEditRanges.Find(value);
						if (range != null && range != this)
						{
							throw new ArgumentException(Utilities.GetString("LE_ArgumentException_DuplicateWorksheetProtectedRangeTitle", value));
						}
					}

					_title = value;
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="Worksheet"/> that owns the Worksheet Protected Range.
		/// </summary>
		public Worksheet Worksheet
		{
			get { return _worksheet; }
			internal set { _worksheet = value; }
		}

		#endregion Public Properties

		#region Public Methods

		public void Unprotect()
		{
			// Only a range without a password can be unprotected this way; otherwise the call has
			// no effect.
			if (!this.PasswordInfo.HasPassword)
			{
				this.PasswordInfo.Unprotect();
				this.IsProtected = false;
			}
		}
		#endregion Public Methods
	}

	/// <summary>
	/// Immutable pair of an account name and a deny flag; its default value has a null account name
	/// and DenyEdit false.
	/// </summary>
	public struct WorksheetProtectedRangeUserPermission
	{
		#region Private Members

		private readonly bool _denyEdit;
		private readonly string _accountName;

		#endregion Private Members	

		#region Constructor
		public WorksheetProtectedRangeUserPermission(string accountName, bool denyEdit)
		{
			_accountName = accountName;
			_denyEdit = denyEdit;
		} 
		#endregion Constructor
		public bool DenyEdit => _denyEdit;
		public string AccountName => _accountName;
	}
}
