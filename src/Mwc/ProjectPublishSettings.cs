/*
 * Keeps a project's publishing settings: its instance GUID, shortcut, server details, named
 * variables, per-folder visibility, image-set upload records, folder flags, marked folders and
 * path values. The public constructor reads them from the store through Load and QsYA, and Save
 * writes them back through BsYX. Both change handlers clear the cached PublishHost, so the next
 * ResolvePublishHost call matches the server again. The folder-keyed maps use the path joined by
 * AwX.Lwp.JoinPath as their key, while pathValues is keyed by the path converted to VV5.HVg.
 */
using Quaratia.Platform.Configuration;
using Hvl;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Mwc
{
	public partial class ProjectPublishSettings
	{
		/// <summary>
		/// Creates an instance with no store, with nothing loaded and with no change handlers
		/// attached.
		/// </summary>
		private ProjectPublishSettings()
		{
		}

		/// <summary>The settings of the project in store, read from it when present (jwP.uwl).</summary>
		public ProjectPublishSettings(GVD.dVe store)
		{
			this.store = store;
			this.Load(store);
			// Registering these handlers makes the app settings and Configurations keep a
			// reference to this object, so a change there clears its cached host.
			ets.AppSettings.rv2p(new svn.ActionEventHandler(this.OnPropertyChanged));
			Configurations.ActiveChanged += this.OnChanged;
		}

		private void OnChanged(object sender, EventArgs e)
		{
			this.PublishHost = null;
		}

		private void OnPropertyChanged(object sender, Qvm.Rvw e)
		{
			this.PublishHost = null;
		}

		public void Save()
		{
			// The timing scope is released in the outer finally, so it covers opening the stream
			// and serializing, even when either of them throws.
			IDisposable disposable = d3M.d3i.Time("save-project-data");
			try
			{
				Stream stream = this.store.sC5h(this.settingsPath, null);
				try
				{
					// BsYX builds the object that is written, and Load casts what it reads back to
					// CmB.kmo for QsYA, so the two must stay matched.
					global::Quaratia.Platform.ObjectPersistence.Save(this.BsYX(), stream, iNq.lN7.TTb0());
				}
				finally
				{
					if (stream != null)
					{
						stream.Dispose();
					}
				}
			}
			finally
			{
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		private void Load(GVD.dVe store)
		{
			// When nothing exists at settingsPath, every field keeps its initial value: empty
			// collections, null strings and Guid.Empty.
			if (store.tTgZ(this.settingsPath))
			{
				Stream stream = store.NC5e(this.settingsPath);
				try
				{
					// The cast throws if the stored object has another type, and any exception
					// here escapes the constructor.
					CmB.kmo data = (CmB.kmo)global::Quaratia.Platform.ObjectPersistence.Load(stream, 96.0, false);
					this.QsYA(data);
				}
				finally
				{
					if (stream != null)
					{
						stream.Dispose();
					}
				}
			}
		}

		public Guid InstanceGuid
		{
			get
			{
				return this.instanceGuid;
			}
			set
			{
				this.instanceGuid = value;
			}
		}

		public string Shortcut
		{
			get
			{
				return this.shortcut;
			}
			set
			{
				this.shortcut = value;
			}
		}

		/// <summary>
		/// Returns null both for an unknown name and for a name stored with a null value. Use
		/// HasVariable to tell these apart. A null name throws, as it does in any Dictionary
		/// lookup.
		/// </summary>
		public string GetVariable(string variableName)
		{
			string result;
			if (this.globalVariables.TryGetValue(variableName, out result))
			{
				return result;
			}
			return null;
		}

		/// <summary>
		/// The GUID is formatted with the "B" specifier, which gives hyphenated hex in braces, so
		/// variables saved under that text form are found here.
		/// </summary>
		public string GetVariable(Guid instanceGuid)
		{
			string result;
			if (this.globalVariables.TryGetValue(instanceGuid.ToString("B"), out result))
			{
				return result;
			}
			return null;
		}

		public string ValdeRoServer
		{
			get
			{
				return this.valdeRoServer;
			}
			set
			{
				this.valdeRoServer = value;
			}
		}

		public string AutoGenUrl
		{
			get
			{
				return this.autoGenUrl;
			}
			set
			{
				this.autoGenUrl = value;
			}
		}

		public bool IsUserOnly
		{
			get
			{
				return this.isUserOnly;
			}
			set
			{
				this.isUserOnly = value;
			}
		}

		/// <summary>
		/// The getter is private, so only ResolvePublishHost reads the email.
		/// </summary>
		public string ValdeRoLoginEmail
		{
			private get
			{
				return this._valdeRoLoginEmail;
			}
			set
			{
				this._valdeRoLoginEmail = value;
			}
		}

		public kvr PublishHost
		{
			get
			{
				return this._publishHost;
			}
			set
			{
				this._publishHost = value;
			}
		}

		/// <summary>
		/// Returns the cached host if there is one. Otherwise it matches the server against the
		/// known hosts and caches what it finds.
		/// </summary>
		public kvr ResolvePublishHost()
		{
			if (this.PublishHost != null)
			{
				return this.PublishHost;
			}
			// Host matching is a substring test in both directions: server "alpha" matches host
			// "alpha-2" because the host contains it, and it also matches host "alp" because the
			// server contains that.
			string server = (this.ValdeRoServer ?? "").ToLower().Trim();
			if (Configurations.Active.AllowMultipleServers)
			{
				string email = (this.ValdeRoLoginEmail ?? "").ToLower().Trim();
				IEnumerable<kvr> hosts = ets.AppSettings.Jv2h();
				// The first pass needs both the email and the host to match. The second pass drops
				// the email condition.
				kvr host = Wgh.zgc.dTqq<kvr>(hosts, (kvr x) => x.Email.ToLower().Trim() == email && (x.Host.ToLower().Contains(server) || server.Contains(x.Host.ToLower())));
				if (host == null)
				{
					host = Wgh.zgc.dTqq<kvr>(hosts, (kvr x) => x.Host.ToLower().Contains(server) || server.Contains(x.Host.ToLower()));
				}
				if (host == null)
				{
					// When no host matches, a new entry is filled with the normalized server and
					// email.
					host = ets.AppSettings.NewValue();
					host.Host = server;
					host.Email = email;
				}
				// The cached host is returned until OnChanged or OnPropertyChanged clears it.
				this.PublishHost = host;
				return this.PublishHost;
			}
			// With a single server, only the host from Tv2y is compared and the email is ignored.
			// A failed match returns null and caches nothing, so each later call tries again.
			string defaultHost = ets.AppSettings.Tv2y().Host.ToLower();
			if (defaultHost.Contains(server) || server.Contains(defaultHost))
			{
				this.PublishHost = ets.AppSettings.Tv2y();
				return this.PublishHost;
			}
			return null;
		}

		public void RemoveVariable(string variableName)
		{
			this.globalVariables.Remove(variableName);
		}

		public void SetVariable(string variableName, string variableValue)
		{
			this.globalVariables[variableName] = variableValue;
		}

		public bool HasVariable(string variableName)
		{
			return this.globalVariables.ContainsKey(variableName);
		}

		/// <summary>
		/// Stores the visibility under the joined path and the value in pathValues under the HVg
		/// form of the same folder, so GetPathValue can read it back.
		/// </summary>
		public void SetVariableVisibility(string[] folder, int visibility, string value)
		{
			string key = AwX.Lwp.JoinPath(folder);
			this._variablePropertyVisibility[key] = visibility;
			this.pathValues[(VV5.HVg)folder] = value;
		}

		/// <summary>
		/// Returns null when no visibility is stored. MarkFolder and ClearVariableVisibility both
		/// remove the entry.
		/// </summary>
		public int? GetVariableVisibility(string[] folder)
		{
			int value;
			if (this._variablePropertyVisibility.TryGetValue(AwX.Lwp.JoinPath(folder), out value))
			{
				return new int?(value);
			}
			return null;
		}

		/// <summary>
		/// This is the only method besides Save that persists. Every other change stays in memory
		/// until Save is called.
		/// </summary>
		public void ResetImageSets()
		{
			this.imageSets.Clear();
			this.Save();
		}

		/// <summary>
		/// Replaces any set already recorded for the folder.
		/// </summary>
		public void SetImageSet(string[] folder, global::Quaratia.Platform.Storage.RevisionTracking.PreUploadInfo imageSet)
		{
			this.imageSets[AwX.Lwp.JoinPath(folder)] = imageSet;
		}

		/// <summary>
		/// Returns true only when the set is marked uploaded, its hex value still equals hexValue,
		/// and it has not expired. A folder with no set is never current.
		/// </summary>
		public bool IsImageSetCurrent(string[] folder, string hexValue)
		{
			global::Quaratia.Platform.Storage.RevisionTracking.PreUploadInfo imageSet;
			if (!this.imageSets.TryGetValue(AwX.Lwp.JoinPath(folder), out imageSet))
			{
				return false;
			}
			return imageSet.Uploaded && imageSet.HexValue.Equals(hexValue) && !imageSet.Expired;
		}

		/// <summary>
		/// Changes the stored object in place, and only when the hex value matches. Expiry is not
		/// checked, so a set marked here can still fail IsImageSetCurrent.
		/// </summary>
		public bool MarkImageSetUploaded(string[] folder, string hexValue)
		{
			global::Quaratia.Platform.Storage.RevisionTracking.PreUploadInfo imageSet;
			if (this.imageSets.TryGetValue(AwX.Lwp.JoinPath(folder), out imageSet) && imageSet.HexValue.Equals(hexValue))
			{
				imageSet.Uploaded = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Afterwards HasFolder returns true and GetFolderFlag returns false, whether or not the
		/// folder was present before.
		/// </summary>
		public void ResetFolder(string[] folder)
		{
			if (this.folderFlags.ContainsKey(AwX.Lwp.JoinPath(folder)))
			{
				this.folderFlags[AwX.Lwp.JoinPath(folder)] = false;
				return;
			}
			this.folderFlags.Add(AwX.Lwp.JoinPath(folder), false);
		}

		public void RemoveFolder(string[] folder)
		{
			this.folderFlags.Remove(AwX.Lwp.JoinPath(folder));
		}

		public bool HasFolder(string[] folder)
		{
			return this.folderFlags.ContainsKey(AwX.Lwp.JoinPath(folder));
		}

		public void SetFolderFlag(string[] folder)
		{
			this.folderFlags[AwX.Lwp.JoinPath(folder)] = true;
		}

		public void ClearFolderFlag(string[] folder)
		{
			this.folderFlags[AwX.Lwp.JoinPath(folder)] = false;
		}

		/// <summary>
		/// A missing folder gives the default false, the same as a cleared flag. HasFolder tells
		/// the two cases apart.
		/// </summary>
		public bool GetFolderFlag(string[] folder)
		{
			bool result;
			this.folderFlags.TryGetValue(AwX.Lwp.JoinPath(folder), out result);
			return result;
		}

		/// <summary>
		/// The list allows duplicates. Marking a folder twice adds two entries, UnmarkFolder then
		/// removes only one, and es6a returns it twice.
		/// </summary>
		public void MarkFolder(string[] folder)
		{
			int removed;
			this.markedFolders.Add(AwX.Lwp.JoinPath(folder));
			this._variablePropertyVisibility.TryRemove(AwX.Lwp.JoinPath(folder), out removed);
		}

		public void ClearVariableVisibility(string[] folder)
		{
			int removed;
			this._variablePropertyVisibility.TryRemove(AwX.Lwp.JoinPath(folder), out removed);
		}

		public bool IsFolderMarked(string[] folder)
		{
			return this.markedFolders.Contains(AwX.Lwp.JoinPath(folder));
		}

		/// <summary>The marked folders (deleted here, not yet committed), each split back into its path.</summary>
		public IEnumerable<string[]> es6a()
		{
			return this.markedFolders.ConvertAll(folder => AwX.Lwp.SplitPath(folder));
		}

		/// <summary>
		/// Also drops the folder's flag. The visibility that MarkFolder removed is not restored.
		/// </summary>
		public void UnmarkFolder(string[] folder)
		{
			this.markedFolders.Remove(AwX.Lwp.JoinPath(folder));
			if (this.HasFolder(folder))
			{
				this.folderFlags.Remove(AwX.Lwp.JoinPath(folder));
			}
		}

		public void SetPathValue(VV5.HVg path, string value)
		{
			this.pathValues[path] = value;
		}

		public string GetPathValue(VV5.HVg path)
		{
			string result;
			if (this.pathValues.TryGetValue(path, out result))
			{
				return result;
			}
			return null;
		}

		/// <summary>
		/// Produces a flat list that alternates a path list with its value, for example [["a","b"],
		/// "v1", ["c"], "v2"].
		/// </summary>
		private yz5.Azg WritePathValues()
		{
			yz5.Azg list = new yz5.Azg();
			foreach (KeyValuePair<VV5.HVg, string> item in this.pathValues)
			{
				string[] path = item.Key.Path;
				list.Add(new yz5.Azg(Wgh.zgc.Select<string, QxsL.kxsj>(path, (string x) => (QxsL.kxsj)x)));
				list.Add((QxsL.kxsj)item.Value);
			}
			return list;
		}

		/// <summary>
		/// Reads the list in pairs, so an odd count makes the last index go past the end. Entries
		/// read here overwrite existing keys, and nothing is cleared first.
		/// </summary>
		private void ReadPathValues(yz5.Azg list)
		{
			for (int index = 0; index < list.Count; index += 2)
			{
				string[] key = Wgh.zgc.vTqL<string>(Wgh.zgc.Select<QxsL.kxsj, string>((yz5.Azg)(object)list[index], (QxsL.kxsj x) => (string)x));
				string value = (string)list[index + 1];
				this.pathValues[(VV5.HVg)key] = value;
			}
		}

		private readonly string[] settingsPath = new string[] { wxDc.FxDB.bJku(400382), wxDc.FxDB.bJku(403538) };

		private readonly GVD.dVe store;

		private Guid instanceGuid;

		private string shortcut;

		private readonly Dictionary<string, string> globalVariables = new Dictionary<string, string>();

		private string valdeRoServer;

		private string autoGenUrl;

		private bool isUserOnly;

		private string _valdeRoLoginEmail;

		private kvr _publishHost;

		private readonly ConcurrentDictionary<string, int> _variablePropertyVisibility = new ConcurrentDictionary<string, int>();

		private readonly ConcurrentDictionary<string, global::Quaratia.Platform.Storage.RevisionTracking.PreUploadInfo> imageSets = new ConcurrentDictionary<string, global::Quaratia.Platform.Storage.RevisionTracking.PreUploadInfo>();

		private readonly Dictionary<string, bool> folderFlags = new Dictionary<string, bool>();

		private readonly List<string> markedFolders = new List<string>();

		private ConcurrentDictionary<VV5.HVg, string> pathValues = new ConcurrentDictionary<VV5.HVg, string>();
	}
}
