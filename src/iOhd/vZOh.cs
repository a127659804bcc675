/*
 * vOht holds the settable state of one repository item, such as its URL, GUID, state and manifest
 * entry. Its flag properties classify the item by comparing the segment chosen by mVap.Last from
 * UrlSegments with fixed keys, then combine those tests into groups; nothing is cached, so each
 * read recomputes from the current UrlSegments.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using lLQ0;
using bOe7;
using eVaz;
namespace iOhd
{	public 	class vOht
	{
		private string url;
		private System.Guid guid;
		private Quaratia.Platform.Storage.RevisionTracking.RepositoryItemState state;
		private Quaratia.Platform.Storage.RevisionTracking.RepositoryItemState action;
		private string[] urlSegments;
		private bool locked;
		private string[] serverSplitted;
		private string[] localSplitted;
		private KOoY.wOoB itemManifest;
		public  string Url
		{
			get
			{
				return url;
			}
			 set
			{
				url = value;
			}
		}
		public System.Guid Guid
		{
			get
			{
				return guid;
			}
			 set
			{
				guid = value;
			}
		}
		public Quaratia.Platform.Storage.RevisionTracking.RepositoryItemState State
		{
			get
			{
				return state;
			}
			 set
			{
				state = value;
			}
		}
		public Quaratia.Platform.Storage.RevisionTracking.RepositoryItemState Action
		{
			get
			{
				return action;
			}
			 set
			{
				action = value;
			}
		}
		public  string[] UrlSegments
		{
			get
			{
				return urlSegments;
			}
			 set
			{
				urlSegments = value;
			}
		}
		public  bool Locked
		{
			get
			{
				return locked;
			}
			 set
			{
				locked = value;
			}
		}
		/// <summary>
		/// Derived from State only; there is no separate field.
		/// </summary>
		public bool Conflicted
		{
			get
			{
				return State == Quaratia.Platform.Storage.RevisionTracking.RepositoryItemState.Conflicted;
			}
		}
		public  string[] ServerSplitted
		{
			get
			{
				return serverSplitted;
			}
			 set
			{
				serverSplitted = value;
			}
		}
		public  string[] LocalSplitted
		{
			get
			{
				return localSplitted;
			}
			 set
			{
				localSplitted = value;
			}
		}
		public  KOoY.wOoB ItemManifest
		{
			get
			{
				return itemManifest;
			}
			 set
			{
				itemManifest = value;
			}
		}
		public  bool IsManifestFolder
		{
			get
			{
				return eVaz.mVap.Last<string>(UrlSegments) == bOe7.NOek.KOeC(lLQ0.ELQe.ULf1(299776));
			}
		}
		public  bool IsManifestMasterFolder
		{
			get
			{
				return eVaz.mVap.Last<string>(UrlSegments) == lLQ0.ELQe.ULf1(229098);
			}
		}
		public  bool IsManifestMasterFile
		{
			get
			{
				// Splits the chosen segment on '.' keeping empty parts and tests the piece
				// mVap.Last picks from it; a name with no dot yields a one-element array holding
				// the whole name.
				return eVaz.mVap.Last<string>(eVaz.mVap.Last<string>(UrlSegments).Split(new[] { '.' }, System.StringSplitOptions.None)) == lLQ0.ELQe.ULf1(115150);
			}
		}
		public  bool IsManifestPageFolder
		{
			get
			{
				return eVaz.mVap.Last<string>(UrlSegments) == bOe7.NOek.KOeC(lLQ0.ELQe.ULf1(304748));
			}
		}
		public  bool ManifestItemAllowed
		{
			get
			{
				// Unlike ManifestItemPostedOrDeletable, this accepts the master file and page
				// folder but not the master folder or a local file.
				return IsManifestMasterFile || IsManifestFolder || IsManifestPageFolder;
			}
		}
		public  bool ManifestItemPostedOrDeletable
		{
			get
			{
				return IsManifestFolder || IsManifestMasterFolder || LocalFile;
			}
		}
		public  bool IsMasterFolderOrLocalFile
		{
			get
			{
				return IsManifestMasterFolder || LocalFile;
			}
		}
		public  bool LocalFile
		{
			get
			{
				if (!(eVaz.mVap.Last<string>(UrlSegments) == lLQ0.ELQe.ULf1(220468)))
				return false;
				// Also requires exactly three segments, so the same key at a deeper or shallower
				// path does not count.
				return UrlSegments.Length == 3;
			}
		}
		public  bool LocalFileWithGuid
		{
			get
			{
				// Reading Length here throws NullReferenceException if UrlSegments is null.
				int segmentCount = UrlSegments.Length;
				if (!(eVaz.mVap.Last<string>(UrlSegments) == lLQ0.ELQe.ULf1(220468)))
				return false;
				// At least three segments are needed to index the two positions before the last.
				if (segmentCount <= 2)
				return false;
				System.Guid tempGuid;
				if (!System.Guid.TryParse(UrlSegments[segmentCount - 3], out tempGuid))
				return false;
				// Both segments before the last must parse as GUIDs; with four segments the
				// checked indexes are 1 and 2.
				return System.Guid.TryParse(UrlSegments[segmentCount - 2], out tempGuid);
			}
		}
		public vOht()
		{
			dLvA.DLvO.MTTr();
		}
	}
}
