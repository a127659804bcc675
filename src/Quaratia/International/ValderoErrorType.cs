namespace Quaratia.International
{
	/// <summary>
	/// preupload and error related operations
	/// </summary>
	/// <remarks>
	/// the value of this enum must not be changed!
	/// </remarks>
	public enum ValderoErrorType
	{
		/// <summary>
		/// Values are stored or sent elsewhere, so existing numbers must never change; only add new
		/// ones.
		/// </summary>
		None = 0,
		
		UnKnown = 1,
		ValdeRoError = 2,
		ValdeRoException = 3,
		
		AuthenticationFailed = 4,
		TokenExpired = 5,
		LoginLockedOut = 6,
		InReadonlyMode = 7,
		NoPermissionToAccess = 8,
		
		CreateShortCutParentDeleted = 9,
		
		ShortcutNotExist = 10,
		ShortcutHasNoRepository = 11,
		ShortcutDeleted = 12,
		
		CannotFindVersionFile = 13,
		
		EntryForShortcutNotFound = 14,
		
		CannotFindFileKeyFor = 15,
		
		RepoTranTaken = 16,
		
		LockFileFailed = 17,
		UnlockFileFailed = 18,
		
		CommitFailed = 19,
		CommitFilesOutDated = 20,
		FilesCheckedOutByOthers = 21,
		FilesDeleted = 22,
		HaveConflicts = 23,
		ExportPathReadOnly = 24,
		OpenFileReadOnly = 25,
		
		ServerNoResponse = 26,
		ConnectionErrorOffline = 27,
		
		SVNCannotFindTeamDirectory = 28,
		InvalidReturnValue = 29,
		WorkingCopyLocked = 30,
		TeamDirectoryNotFound = 31,

		CleanUpBackUpFileNotCreated = 32,
		CleanUpFileLocked = 33,
		NotATeamProject = 34,

		LocalFolderAccessError = 35,

		// User errors
		AccountNotFound = 36,

		// Shortcut Generation Error
		ShortcutTypeMissMatch = 37,
		/// <summary>
		/// Numbers are not contiguous; UserPasswordTooShortRP9 sits at 60, past the 41 to 50 block.
		/// </summary>
		ShortcutGenerationFailed = 38,
		ShortcutStillGenerating = 39,
		FileTooNew = 40,
		EnterpriseRequired = 41,
		CannotCreateUser = 42,
		PreventNewUsers = 43,
		UserPasswordTooShort = 44,
		/// <summary>
		/// Placed among the other password errors but keeps its own number, 60.
		/// </summary>
		UserPasswordTooShortRP9 = 60,
		TrailingSpaceInPassword = 45,
		EmptyPassword = 46,
		EmailIsInvalid = 47,
		EmailAlreadyInUse = 48,
		SaveFromPreuploadFailed = 49,
		TeamProjectDowngraded = 50,

		// Project Upgrade Cancellation aka not an error
		ShouldNotPublishToTeam = 100,

		// Saml Login
		SamlRedirectToIdp = 600,
		/// <summary>
		/// Wider gaps, such as 600, 700, 800 and 900, group related errors; new ones go inside
		/// their group.
		/// </summary>
		SamlUserMismatched = 601,
		SamlCannotResetPassword = 602,

		// Ldap Login
		LdapRequiresClearPassword = 700,

		// Ase Error
		AseExpired = 800,
		/// <summary>
		/// Shares the 800 group with AseExpired.
		/// </summary>
		NotUsingEnterprise = 810,

		// Redemption error
		RedemptionKeyNotFound = 900
	}
}
