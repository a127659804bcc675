/*
 * Keeps the same metadata objects in two indexes, one by name and one by numeric id, and updates
 * both on every add, delete and indexer set so lookups by either key agree.
 */
using System.Collections.Generic;

namespace QuaratiaRP.Drawio.X.VN
{
	public class VirtualFileCollection
	{
		private readonly Dictionary<string, VirtualFileMetaData> byName;
		private readonly SortedDictionary<int, VirtualFileMetaData> byId;

		public VirtualFileCollection()
		{
			byName = new Dictionary<string, VirtualFileMetaData>();
			byId = new SortedDictionary<int, VirtualFileMetaData>();
		}

		public IEnumerable<string> Names
		{
			get { return byName.Keys; }
		}

		public void Add(VirtualFileMetaData md)
		{
			byId[md.Id] = md;
			byName[md.Name] = md;
		}

		public void DeleteById(VirtualFileMetaData md)
		{
			byId.Remove(md.Id);
			byName.Remove(md.Name);
		}

		/// <summary>
		/// Throws KeyNotFoundException for an absent name, because it reads through the dictionary
		/// indexer before removing anything.
		/// </summary>
		public void DeleteByName(string name)
		{
			VirtualFileMetaData md = byName[name];
			byId.Remove(md.Id);
			byName.Remove(name);
		}

		/// <summary>
		/// Returns null instead of throwing for an unknown name, and the string indexer reuses
		/// this.
		/// </summary>
		public VirtualFileMetaData GetMetaData(string name)
		{
			if (byName.TryGetValue(name, out VirtualFileMetaData md))
				return md;
			return null;
		}

		public VirtualFileMetaData this[string name]
		{
			get
			{
				return GetMetaData(name);
			}
			set
			{
				byName[name] = value;
				byId[value.Id] = value;
			}
		}

		public VirtualFileMetaData this[int id]
		{
			get
			{
				if (byId.TryGetValue(id, out VirtualFileMetaData md))
					return md;
				return null;
			}
		}

		/// <summary>
		/// Returns the lowest unused id counting up from 1, so freed ids are reused: with ids 1, 2
		/// and 4 taken it returns 3.
		/// </summary>
		public int GetNextId()
		{
			int id = 1;
			while (byId.ContainsKey(id))
				id++;
			return id;
		}
	}
}
