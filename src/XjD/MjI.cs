/*
 * Keeps per-project publishing state for one store: project id, shortcut, string settings keyed by
 * text or Guid, server and login details, a cached user account, and per-path ids, upload hashes,
 * flags, removed marks and values. The constructor reads the settings file from the store if it
 * exists, and Save writes the map built by oYvR back to it. Any notification or change of active
 * configuration clears the cached account, so the next MYvS call picks an account again. Most path
 * maps key on the string from tja.RYaB(path); pathValues keys on FileKey instead.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaratia.Platform.Configuration;
using dryh;
using ejZ;
using User = Quaratia.User;
using T7w;
using UfB;
using ElI;
using LzU;
using Storage;
using Aj8;

namespace XjD
{
	public partial class MjI
	{
		/// <summary>
		/// The whole array is handed to the store as a single path argument in both Load and Save.
		/// </summary>
		private readonly string[] settingsPath = new string[2]
		{
			"Publish\\XjD.xml",
			"XjD.xml"
		};

		private readonly If0 store;

		private Guid projectId;

		private string shortcut;

		private readonly Dictionary<string, string> keyValues = new Dictionary<string, string>();

		private string valdeRoServer;

		private string autoGenUrl;

		private bool isUserOnly;

		private string valdeRoLoginEmail;

		private User account;

		/// <summary>
		/// pathIds and uploadHashes are concurrent dictionaries; pathFlags and removedPaths are
		/// plain collections.
		/// </summary>
		private readonly ConcurrentDictionary<string, int> pathIds = new ConcurrentDictionary<string, int>();

		private readonly ConcurrentDictionary<string, MjB> uploadHashes = new ConcurrentDictionary<string, MjB>();

		private readonly Dictionary<string, bool> pathFlags = new Dictionary<string, bool>();

		private readonly List<string> removedPaths = new List<string>();

		private ConcurrentDictionary<FileKey, string> pathValues = new ConcurrentDictionary<FileKey, string>();

		public MjI(If0 store)
		{
			this.store = store;
			// Loading runs before the handlers are attached, so the load itself cannot clear the
			// account.
			Load(store);
			n7l.f7j.oqPK(OnNotification);
			Configurations.ActiveChanged += OnActiveConfigurationChanged;
		}

		private MjI()
		{
		}

		private void OnActiveConfigurationChanged(object sender, EventArgs e)
		{
			// Clearing the cached account makes MYvS pick one again on its next call.
			qYvt(null);
		}

		private void OnNotification(object sender, F7W message)
		{
			qYvt(null);
		}

		public void Save()
		{
			using (tXp.aXM.Time("XjD.MyRpPageStore.Save"))
			{
				using Stream stream = store.MF6q(new FileKey(settingsPath), null);
				vlv.Wlh.Save(oYvR(), stream, xiV.HiK.V29b());
			}
		}

		private void Load(If0 store)
		{
			// With no settings file, every field keeps its default value.
			if (store.N2Fy(settingsPath))
			{
				using Stream stream = store.BF6H(settingsPath);
				PersistMap document = (PersistMap)vlv.Wlh.Load(stream, 96d, false);
				YYvi(document);
			}
		}

		public Guid iYvM()
		{
			return projectId;
		}

		public void IYva(Guid value)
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

		public string YYv3(string key)
		{
			if (keyValues.TryGetValue(key, out string value))
			{
				return value;
			}
			return null;
		}

		/// <summary>
		/// The "N" format gives 32 hex digits with no hyphens, so Guid lookups share keyValues with
		/// plain string keys.
		/// </summary>
		public string RYvF(Guid id)
		{
			if (keyValues.TryGetValue(id.ToString("N"), out string value))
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
			private get
			{
				return valdeRoLoginEmail;
			}
			set
			{
				valdeRoLoginEmail = value;
			}
		}

		public User YYv8()
		{
			return account;
		}

		public void qYvt(User value)
		{
			account = value;
		}

		public User MYvS()
		{
			if (YYv8() != null)
			{
				return YYv8();
			}
			// A null server becomes "", and every host contains "", so an empty server matches the
			// first account it checks.
			string server = (ValdeRoServer ?? "").ToLower().Trim();
			if (Configurations.Active.AllowMultipleServers)
			{
				string email = (ValdeRoLoginEmail ?? "").ToLower().Trim();
				IEnumerable<User> accounts = n7l.f7j.hqZa();
				// Host matching works in both directions, so host "abc" matches server "abc:8080",
				// and the reverse also holds. The first pass also requires the email to match; the
				// next pass drops that check.
				User match = accounts.FirstOrDefault((User x) => x.Email.ToLower().Trim() == email && (x.Host.ToLower().Contains(server) || server.Contains(x.Host.ToLower())));
				if (match == null)
				{
					match = accounts.FirstOrDefault((User x) => x.Host.ToLower().Contains(server) || server.Contains(x.Host.ToLower()));
				}
				if (match == null)
				{
					// When nothing matches, a new account from YqTF takes the server and email and
					// is cached like a found one.
					match = n7l.f7j.YqTF();
					match.Host = server;
					match.Email = email;
				}
				qYvt(match);
				return YYv8();
			}
			// With only one server allowed, just the active account is checked; on a mismatch
			// nothing is cached and null is returned.
			string activeHost = n7l.f7j.OqZV().Host.ToLower();
			if (activeHost.Contains(server) || server.Contains(activeHost))
			{
				qYvt(n7l.f7j.OqZV());
				return YYv8();
			}
			return null;
		}

		public void XYv5(string key)
		{
			if (keyValues.ContainsKey(key))
			{
				keyValues.Remove(key);
			}
		}

		public void LYvy(string key, string value)
		{
			keyValues[key] = value;
		}

		public bool NYvJ(string key)
		{
			return keyValues.ContainsKey(key);
		}

		/// <summary>
		/// The id is stored under the string key and the value under the FileKey built from the
		/// same path.
		/// </summary>
		public void xYv4(string[] path, int id, string value)
		{
			string key = tja.RYaB(path);
			pathIds[key] = id;
			pathValues[(FileKey)path] = value;
		}

		public int? mYvd(string[] path)
		{
			if (pathIds.TryGetValue(tja.RYaB(path), out int value))
			{
				return value;
			}
			return null;
		}

		/// <summary>
		/// Hashes are cleared before saving, so the saved state no longer holds any upload hashes.
		/// </summary>
		public void kYvk()
		{
			uploadHashes.Clear();
			Save();
		}

		public void FYvA(string[] path, MjB hash)
		{
			uploadHashes[tja.RYaB(path)] = hash;
		}

		/// <summary>
		/// Returns true only if a hash is recorded, already marked uploaded, equal to hexValue, and
		/// oYaP returns false.
		/// </summary>
		public bool VYv6(string[] path, string hexValue)
		{
			if (uploadHashes.TryGetValue(tja.RYaB(path), out MjB value) && value.Uploaded && value.HexValue.Equals(hexValue))
			{
				return !value.oYaP();
			}
			return false;
		}

		/// <summary>
		/// A matching hash is marked uploaded in place; a missing or different hash is left as it
		/// is.
		/// </summary>
		public bool mYvs(string[] path, string hexValue)
		{
			if (uploadHashes.TryGetValue(tja.RYaB(path), out MjB value) && value.HexValue.Equals(hexValue))
			{
				value.Uploaded = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Always leaves the flag present and false, the same end state as aYvQ.
		/// </summary>
		public void zYvx(string[] path)
		{
			if (pathFlags.ContainsKey(tja.RYaB(path)))
			{
				pathFlags[tja.RYaB(path)] = false;
			}
			else
			{
				pathFlags.Add(tja.RYaB(path), value: false);
			}
		}

		public void uYv9(string[] path)
		{
			pathFlags.Remove(tja.RYaB(path));
		}

		public bool hYvm(string[] path)
		{
			return pathFlags.ContainsKey(tja.RYaB(path));
		}

		public void OYvU(string[] path)
		{
			pathFlags[tja.RYaB(path)] = true;
		}

		public void aYvQ(string[] path)
		{
			pathFlags[tja.RYaB(path)] = false;
		}

		/// <summary>
		/// A path with no flag reads as false, just like a path whose flag is false.
		/// </summary>
		public bool PYvL(string[] path)
		{
			pathFlags.TryGetValue(tja.RYaB(path), out bool value);
			return value;
		}

		public void UYvh(string[] path)
		{
			pathIds.TryRemove(tja.RYaB(path), out _);
			// removedPaths is a list, so marking a path twice adds it twice, and one DYvf call
			// then removes only one of those entries.
			removedPaths.Add(tja.RYaB(path));
		}

		public void nYvo(string[] path)
		{
			pathIds.TryRemove(tja.RYaB(path), out _);
		}

		public bool eYvK(string[] path)
		{
			return removedPaths.Contains(tja.RYaB(path));
		}

		public void DYvf(string[] path)
		{
			if (hYvm(path))
			{
				pathFlags.Remove(tja.RYaB(path));
			}
			removedPaths.Remove(tja.RYaB(path));
		}

		public void aYvZ(FileKey path, string value)
		{
			pathValues[path] = value;
		}

		public string hYvP(FileKey path)
		{
			if (pathValues.TryGetValue(path, out string value))
			{
				return value;
			}
			return null;
		}

		private lzJ WritePathValues()
		{
			// Produces a flat list of pairs: first the path as a nested list, then its value.
			lzJ list = new lzJ();
			foreach (KeyValuePair<FileKey, string> item in pathValues)
			{
				list.Add(new lzJ(from x in item.Key.Path
				select (Vryk)x));
				list.Add(item.Value);
			}
			return list;
		}

		private void ReadPathValues(lzJ values)
		{
			// Reads the pairs back two entries at a time, so the list must have an even count in
			// that order.
			for (int i = 0; i < values.Count; i += 2)
			{
				string[] path = Vzs.bzP.kYz4<string>((lzJ)values[i], (Vryk x) => (string)x);
				string value = (string)values[i + 1];
				pathValues[(FileKey)path] = value;
			}
		}
	}
}
