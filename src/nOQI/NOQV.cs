/*
 * Keeps share preferences for one project in memory and persists them in a revision store under a
 * fixed two-part key. The public constructor loads any stored state and subscribes to two events,
 * a successful login and a change of active configuration, and both clear the cached login account
 * so ResolveLoginInfo looks it up again. Most per-file collections are keyed by a string built
 * from the path array with JOtS.NOtZ.zOtC, while path values use KeyData keys. Save writes the
 * whole state back to a stream opened on the same key.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.Storage.RevisionTracking;

namespace nOQI
{
	public partial class NOQV
	{
		/// <summary>
		/// This two-segment key is where the preferences are stored: Load checks for it and reads
		/// it, and Save wraps it in a KeyData to open the write stream.
		/// </summary>
		private readonly string[] preferencesPath;

		private readonly WIxj.HIxT revisionStore;

		private Guid projectId;

		private string shortcut;

		private readonly Dictionary<string, string> values;

		private string valdeRoServer;

		private string autoGenUrl;

		private bool isUserOnly;

		private string valdeRoLoginEmail;

		private Accounts.LoginAccount loginInfo;

		/// <summary>
		/// Holds one version per path key; MarkDeleted and RemoveFileVersion drop entries.
		/// </summary>
		private readonly ConcurrentDictionary<string, int> fileVersions;

		private readonly ConcurrentDictionary<string, PreUploadInfo> preUploads;

		/// <summary>
		/// A path has three states here: absent, false or true, and IsUploaded reports false for
		/// both absent and false.
		/// </summary>
		private readonly Dictionary<string, bool> uploadStates;

		/// <summary>
		/// This is a list, so marking the same path twice stores it twice, and List.Remove in
		/// UnmarkDeleted takes out only the first copy.
		/// </summary>
		private readonly List<string> deletedFiles;

		/// <summary>
		/// SetFileVersion also writes here by casting its string array to a KeyData.
		/// </summary>
		private ConcurrentDictionary<PackageStore.Keys.KeyData, string> pathValues;

		public NOQV(WIxj.HIxT a)
			: this()
		{
			// The store is kept so that Save writes back to the same store that Load read from.
			revisionStore = a;
			Load(a);
			// Both handlers only clear the cached login account.
			yUsD.YUs7.XUTB(new wUsS.MUsZ(OnLoginSucceeded));
			Configurations.ActiveChanged += OnActiveConfigurationChanged;
		}

		/// <summary>
		/// The public constructor chains here with this(), so every collection exists before Load
		/// fills them.
		/// </summary>
		private NOQV()
		{
			preferencesPath = new string[2] { "design.prefs", "interaction.prefs" };
			values = new Dictionary<string, string>();
			fileVersions = new ConcurrentDictionary<string, int>();
			preUploads = new ConcurrentDictionary<string, PreUploadInfo>();
			uploadStates = new Dictionary<string, bool>();
			deletedFiles = new List<string>();
			pathValues = new ConcurrentDictionary<PackageStore.Keys.KeyData, string>();
		}

		/// <summary>
		/// Clearing the cache makes the next ResolveLoginInfo call match against the new
		/// configuration.
		/// </summary>
		private void OnActiveConfigurationChanged(object sender, EventArgs e)
		{
			SetLoginInfo(null);
		}

		private void OnLoginSucceeded(object sender, yUsK.uUsu e)
		{
			SetLoginInfo(null);
		}

		public void Save()
		{
			using IDisposable timer = BIAq.tIAM.Time("Saving quaratia share preferences", Array.Empty<object>());
			using Stream stream = revisionStore.lLDG(new PackageStore.Keys.KeyData(preferencesPath), (DateTime?)null);
			fO0g.YO0r.Save((object)LOQU(), (object)stream, (object)xIFu.xIFS.rIFl());
		}

		private void Load(WIxj.HIxT store)
		{
			// When nothing has been stored yet, every field keeps its default value.
			if (!store.kIxK(preferencesPath, false))
			{
				return;
			}
			Stream stream = store.gLD9(preferencesPath);
			try
			{
				// If loading or JOOO throws, the finally block still disposes the stream.
				qOZB.iOZi preferences = (qOZB.iOZi)fO0g.YO0r.Load(stream, 96.0, false);
				JOQO(preferences);
			}
			finally
			{
				if (stream != null)
				{
					stream.Dispose();
				}
			}
		}

		public Guid GetProjectId()
		{
			return projectId;
		}

		public void SetProjectId(Guid value)
		{
			projectId = value;
		}

		public string Shortcut
		{
			get
			{
				return shortcut;
			}
			set
			{
				shortcut = value;
			}
		}

		public string GetValue(string key)
		{
			if (values.TryGetValue(key, out var value))
			{
				return value;
			}
			return null;
		}

		/// <summary>
		/// Guid keys are looked up in "D" form: 32 lowercase hex digits with hyphens.
		/// </summary>
		public string GetValue(Guid id)
		{
			if (values.TryGetValue(id.ToString("D"), out var value))
			{
				return value;
			}
			return null;
		}

		public string ValdeRoServer
		{
			get
			{
				return valdeRoServer;
			}
			set
			{
				valdeRoServer = value;
			}
		}

		public string AutoGenUrl
		{
			get
			{
				return autoGenUrl;
			}
			set
			{
				autoGenUrl = value;
			}
		}

		public bool IsUserOnly
		{
			get
			{
				return isUserOnly;
			}
			set
			{
				isUserOnly = value;
			}
		}

		public string ValdeRoLoginEmail
		{
			// The getter is private, so ResolveLoginInfo is the only place that reads the email.
			private get
			{
				return valdeRoLoginEmail;
			}
			set
			{
				valdeRoLoginEmail = value;
			}
		}

		public Accounts.LoginAccount GetLoginInfo()
		{
			return loginInfo;
		}

		public void SetLoginInfo(Accounts.LoginAccount value)
		{
			loginInfo = value;
		}

		/// <summary>
		/// Returns the cached account if there is one; otherwise it lowercases and trims the
		/// server, for example " Example.COM" becomes "example.com", and then looks for a matching
		/// account.
		/// </summary>
		public Accounts.LoginAccount ResolveLoginInfo()
		{
			if (GetLoginInfo() != null)
			{
				return GetLoginInfo();
			}
			string server = (ValdeRoServer ?? "").ToLower().Trim();
			// With a single server allowed, only the active account is considered, and a host
			// mismatch returns null without caching anything.
			if (!Configurations.Active.AllowMultipleServers)
			{
				string activeHost = yUsD.YUs7.VUHm().Host.ToLower();
				if (!activeHost.Contains(server) && !server.Contains(activeHost))
				{
					return null;
				}
				SetLoginInfo(yUsD.YUs7.VUHm());
				return GetLoginInfo();
			}
			// With multiple servers allowed, it first tries an account with the same email and a
			// matching host, then any account with a matching host, and otherwise creates a new
			// one.
			string email = (ValdeRoLoginEmail ?? "").ToLower().Trim();
			IEnumerable<Accounts.LoginAccount> loginInfos = yUsD.YUs7.bUHt();
			Accounts.LoginAccount match = eVaz.mVap.vV7G<Accounts.LoginAccount>(loginInfos, new pVaY.jVai<Accounts.LoginAccount>((Accounts.LoginAccount x) => x.Email.ToLower().Trim() == email && HostMatches(x.Host, server)));
			if (match == null)
			{
				match = eVaz.mVap.vV7G<Accounts.LoginAccount>(loginInfos, new pVaY.jVai<Accounts.LoginAccount>((Accounts.LoginAccount x) => HostMatches(x.Host, server)));
			}
			if (match == null)
			{
				// An empty server falls back to the Quaratia login type; any other server derives
				// the type from its URL.
				Quaratia.Platform.LoginType loginType = EVXj.StringExtensions.IsNullOrEmpty(server) ? Quaratia.Platform.LoginType.Quaratia : Accounts.LoginAccount.LoginTypeFromUrl(server);
				match = yUsD.YUs7.hU9I(loginType);
				// The new account takes the normalized server and email, and is cached below so
				// later calls return the same instance.
				match.Host = server;
				match.Email = email;
			}
			SetLoginInfo(match);
			return GetLoginInfo();
		}

		/// <summary>
		/// Matches when either string contains the other, so host "eu.example.com" matches server
		/// "example.com". An empty server therefore matches every host.
		/// </summary>
		private static bool HostMatches(string host, string server)
		{
			return host.ToLower().Contains(server) || server.Contains(host.ToLower());
		}

		public void RemoveValue(string key)
		{
			values.Remove(key);
		}

		public void SetValue(string key, string value)
		{
			values[key] = value;
		}

		public bool HasValue(string key)
		{
			return values.ContainsKey(key);
		}

		/// <summary>
		/// Records the version by string key and also stores the value in pathValues under the
		/// KeyData form of the same path.
		/// </summary>
		public void SetFileVersion(string[] path, int version, string value)
		{
			string key = JOtS.NOtZ.zOtC(path);
			fileVersions[key] = version;
			pathValues[(PackageStore.Keys.KeyData)path] = value;
		}

		public int? GetFileVersion(string[] path)
		{
			if (fileVersions.TryGetValue(JOtS.NOtZ.zOtC(path), out var value))
			{
				return value;
			}
			return null;
		}

		/// <summary>
		/// Unlike the other setters, this one persists the change at once.
		/// </summary>
		public void ClearPreUploads()
		{
			preUploads.Clear();
			Save();
		}

		public void SetPreUpload(string[] path, PreUploadInfo info)
		{
			preUploads[JOtS.NOtZ.zOtC(path)] = info;
		}

		/// <summary>
		/// Returns true only when a record exists, is marked uploaded, has an exactly equal hex
		/// value and has not expired.
		/// </summary>
		public bool IsPreUploaded(string[] path, string hexValue)
		{
			if (!preUploads.TryGetValue(JOtS.NOtZ.zOtC(path), out var value))
			{
				return false;
			}
			if (!value.Uploaded)
			{
				return false;
			}
			if (!value.HexValue.Equals(hexValue))
			{
				return false;
			}
			if (!value.Expired)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets Uploaded only on an existing record whose hex value matches; it returns false
		/// otherwise, and no record is created.
		/// </summary>
		public bool MarkPreUploaded(string[] path, string hexValue)
		{
			if (!preUploads.TryGetValue(JOtS.NOtZ.zOtC(path), out var value))
			{
				return false;
			}
			if (!value.HexValue.Equals(hexValue))
			{
				return false;
			}
			value.Uploaded = true;
			return true;
		}

		/// <summary>
		/// Creates the entry as false if it is missing, so HasUploadState is true afterwards.
		/// </summary>
		public void ResetUploadState(string[] path)
		{
			if (uploadStates.ContainsKey(JOtS.NOtZ.zOtC(path)))
			{
				uploadStates[JOtS.NOtZ.zOtC(path)] = false;
			}
			else
			{
				uploadStates.Add(JOtS.NOtZ.zOtC(path), false);
			}
		}

		public void RemoveUploadState(string[] path)
		{
			uploadStates.Remove(JOtS.NOtZ.zOtC(path));
		}

		public bool HasUploadState(string[] path)
		{
			return uploadStates.ContainsKey(JOtS.NOtZ.zOtC(path));
		}

		public void SetUploaded(string[] path)
		{
			uploadStates[JOtS.NOtZ.zOtC(path)] = true;
		}

		public void ClearUploaded(string[] path)
		{
			uploadStates[JOtS.NOtZ.zOtC(path)] = false;
		}

		public bool IsUploaded(string[] path)
		{
			uploadStates.TryGetValue(JOtS.NOtZ.zOtC(path), out var value);
			return value;
		}

		public void MarkDeleted(string[] path)
		{
			deletedFiles.Add(JOtS.NOtZ.zOtC(path));
			fileVersions.TryRemove(JOtS.NOtZ.zOtC(path), out var _);
		}

		public void RemoveFileVersion(string[] path)
		{
			fileVersions.TryRemove(JOtS.NOtZ.zOtC(path), out var _);
		}

		public bool IsDeleted(string[] path)
		{
			return deletedFiles.Contains(JOtS.NOtZ.zOtC(path));
		}

		/// <summary>
		/// Also drops any upload state, so the path starts again from the absent state.
		/// </summary>
		public void UnmarkDeleted(string[] path)
		{
			deletedFiles.Remove(JOtS.NOtZ.zOtC(path));
			if (HasUploadState(path))
			{
				uploadStates.Remove(JOtS.NOtZ.zOtC(path));
			}
		}

		public void SetPathValue(PackageStore.Keys.KeyData path, string value)
		{
			pathValues[path] = value;
		}

		public string GetPathValue(PackageStore.Keys.KeyData path)
		{
			if (pathValues.TryGetValue(path, out var value))
			{
				return value;
			}
			return null;
		}

		/// <summary>
		/// Flattens the map into alternating items, so the entry (["a","b"], "v") becomes
		/// [["a","b"], "v"].
		/// </summary>
		private ValueModel.ValueList SerializePathValues()
		{
			ValueModel.ValueList result = new ValueModel.ValueList();
			foreach (KeyValuePair<PackageStore.Keys.KeyData, string> item in pathValues)
			{
				string[] path = item.Key.Path;
				result.Add((jO6I.xO6V)new ValueModel.ValueList(eVaz.mVap.Select<string, jO6I.xO6V>(path, (string x) => (jO6I.xO6V)x)));
				result.Add((jO6I.xO6V)item.Value);
			}
			return result;
		}

		private void DeserializePathValues(ValueModel.ValueList a)
		{
			// Reads the pairs written by SerializePathValues and expects an even count.
			for (int i = 0; i < a.Count; i += 2)
			{
				string[] path = POuZ.UOuX.AOKx<string>((ValueModel.ValueList)(object)a[i], (jO6I.xO6V x) => (string)x);
				string value = (string)a[i + 1];
				// Overwrites any value already held for the same path.
				pathValues[(PackageStore.Keys.KeyData)path] = value;
			}
		}
	}
}
