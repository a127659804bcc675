/*
 * Part of NOtZ that talks to a cloud service through CloudServiceHttp.CallApi to upload items,
 * lock and unlock packages, fetch the latest revision and build item statuses, and that restores
 * local entries from their stored originals. Every remote call sends the Shortcut from
 * rOmr().yOh1() and the Token of the account from hOtK(). Public entry points first create the
 * shared rOmr() state with pOmg(qOtz(store)) when it is null. Lock and Unlock then record the
 * server's answer in both yOh1 (persisted by Save) and the kOhq lock table. GetStatus can also
 * refresh that state from the server through BOde before statuses are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Quaratia.International;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.Storage.RevisionTracking;

namespace JOtS
{
	public partial class NOtZ
	{
		/// <summary>
		/// Uploads every item in one call and returns true on success; it never returns false, so
		/// callers must catch the exception instead.
		/// </summary>
		private bool KOdh(string name,List<System.ValueTuple<string[],string,string>>items,WIxj.HIxT store,bool pingLastSeen,int version=-1)
		{
			// Each item i adds an indexed parameter from Item2 and an indexed file entry from the
			// text of the KeyData built from Item1; Item3 and the overall version are sent only
			// when version is above zero. The loop counts attempt from 5 down to 0, so there are
			// six tries. A false or null result retries at once, while an exception is logged and
			// followed by a 200 ms pause, except on the last try where it is dropped. When all six
			// fail, wVXx is thrown.
			var parameters=new VVJB.cVJj<string,string>{{lLQ0.ELQe.ULf1(50256),hOtK().Token},{lLQ0.ELQe.ULf1(50270),rOmr().yOh1().Shortcut}};if(version>0){parameters[lLQ0.ELQe.ULf1(413294)]=version.ToString();}var files=new VVJB.cVJj<string,string>();var data=store;for(int index=0;index < items.Count;index++){var item=items[index];var itemPath=new PackageStore.Keys.KeyData(item.Item1);var pathText=itemPath.ToString();parameters[string.Format(lLQ0.ELQe.ULf1(413330), index)]=item.Item2;files[string.Format(lLQ0.ELQe.ULf1(413352), index)]=pathText;if(version>0){parameters[string.Format(lLQ0.ELQe.ULf1(413374), index)]=item.Item3;}}int attempt;for(attempt=5;attempt >= 0; attempt-- ){try {var result=Sitemap.CloudServices.CloudServiceHttp.CallApi<System.Nullable<bool>>(lLQ0.ELQe.ULf1(413400),parameters,hOtK(),lLQ0.ELQe.ULf1(407040),false,true,pingLastSeen,files,false,data).Payload;if(result.HasValue && result.Value){return true;}} catch (System.Exception ex) { if(attempt > 0) { global::Logging.Logger.zVzF(lLQ0.ELQe.ULf1(413422)+ex.Message);Thread.Sleep(200);} }}throw new sVXr.wVXx(Quaratia.International.ValderoErrorType.UnKnown, lLQ0.ELQe.ULf1(413144));
		}
		public void Lock(System.Collections.Generic.IEnumerable<string> packageIds,WIxj.HIxT store,string message,bool force)
		{
			// Returns without a call when WV67 holds for the ids or dOtl(true) fails. Ids go out
			// as indexed parameters together with force and the current revision from UOhg.
			var ids=eVaz.mVap.lVD1<string>(packageIds);if(eVaz.mVap.WV67(ids)){return ;}if(!dOtl(true)){return ;}if(rOmr()==null){pOmg(qOtz(store));}var account=hOtK();var parameters=new VVJB.cVJj<string,string>{{lLQ0.ELQe.ULf1(50270),rOmr().yOh1().Shortcut},{lLQ0.ELQe.ULf1(50256),account.Token},{lLQ0.ELQe.ULf1(413478),force.ToString()},{lLQ0.ELQe.ULf1(411208),rOmr().UOhg().Revision.ToString()}};for(int index=0;index < eVaz.mVap.Count<string>(ids);index++){parameters[(lLQ0.ELQe.ULf1(413492)+index.ToString())+lLQ0.ELQe.ULf1(44902)]=eVaz.mVap.yVRs<string>(ids,index);}var locks=Sitemap.CloudServices.CloudServiceHttp.CallApi<VVJB.cVJj<string,System.Guid>>(lLQ0.ELQe.ULf1(413510),parameters,account,lLQ0.ELQe.ULf1(407040),true,true,false,null,false,null).Payload;
			// Every key returned by the server is parsed with Guid.Parse, so a key that is not a
			// Guid throws before Save runs. Each lock is stored in yOh1 through pOQF and cached in
			// kOhq; Save runs once, after the loop.
			if(!eVaz.mVap.WV67(locks)){foreach(var entry in locks){rOmr().yOh1().pOQF(entry.Key,TOt4(entry.Value,rOmr().yOh1().sOQe()));rOmr().kOhq()[(System.Guid.Parse(entry.Key))]=new LockInfo(){Id=entry.Value,UserEmail=account.Email,UserId=account.UserId};}rOmr().yOh1().Save();
			}
		}
		public void Unlock(System.Collections.Generic.IEnumerable<string> packageIds,WIxj.HIxT store,bool force)
		{
			// Unlike Lock, no early return on an empty list. Without force, each package's stored
			// value from BOQA must parse as a Guid, and it is sent under a second indexed key that
			// shares the counter i.
			if(!dOtl(true)){return ;}if(rOmr()==null){pOmg(qOtz(store));}var parameters=new VVJB.cVJj<string,string>{{lLQ0.ELQe.ULf1(50270),rOmr().yOh1().Shortcut},{lLQ0.ELQe.ULf1(50256),hOtK().Token},{lLQ0.ELQe.ULf1(413478),force.ToString()}};int i=0;foreach(var packageId in packageIds){parameters[(lLQ0.ELQe.ULf1(413492)+i.ToString())+lLQ0.ELQe.ULf1(44902)]=packageId;if(!force){parameters[(lLQ0.ELQe.ULf1(413532)+i.ToString())+lLQ0.ELQe.ULf1(44902)]=TOt4(System.Guid.Parse(rOmr().yOh1().BOQA(packageId)),rOmr().yOh1().sOQe());}++i;
			}var result=Sitemap.CloudServices.CloudServiceHttp.CallApi<System.Nullable<bool>>(lLQ0.ELQe.ULf1(413548),parameters,hOtK(),lLQ0.ELQe.ULf1(407040),true,true,false,null,false,null).Payload;if(result.HasValue && result.Value){foreach(var packageId in packageIds){rOmr().yOh1().DOQL(packageId);
				// TryParse is used here, so ids that are not Guids are removed from yOh1 but
				// simply skipped for kOhq.
				System.Guid id;if(System.Guid.TryParse(packageId,out id)){rOmr().kOhq().Remove(id); }
			}rOmr().yOh1().Save();
			}
		}
		public void xOdo(string[] path,WIxj.HIxT store)
		{
			// When no copy is found at EOdI(localPath), the entry is deleted from the store
			// instead of restored. Otherwise the copy overwrites the entry, and yOh1 takes the
			// revision and checksum from UOhg. Save runs only when hOQ3 holds.
			if(rOmr()==null){pOmg(qOtz(store));}var item=store.cIxX((PackageStore.Keys.KeyData)path);PackageStore.Keys.KeyData key=item.Key;var localPath=qOdc(key.Path);var original=EOdI(localPath);if(!store.kIxK(original,false)){store.Delete(key.Path,false);return;
			}PackageStore.Extensions.KeyHelper.CopyEntry(store,(PackageStore.Keys.KeyData)original,(PackageStore.Keys.KeyData)key.Path);var keyInfo=rOmr().UOhg().GetKeyInfo(localPath);rOmr().yOh1().FOQ9(localPath,keyInfo.Revision,keyInfo.Checksum);if(rOmr().yOh1().hOQ3(localPath)){rOmr().yOh1().POQY(localPath);rOmr().yOh1().Save();
			}
		}
		public void VOdQ(System.Collections.Generic.IEnumerable<string[]> paths,WIxj.HIxT store)
		{
			// Paths are handled in order; an exception stops the rest.
			foreach(var path in paths){xOdo(path,store);
			}
		}
		public tV0a.TV0l qOdf(WIxj.HIxT store)
		{
			// When nOds() holds, the answer comes from local KeyInfos keys split on the path
			// separator, and AV0J() stands in if KOdv finds none.
			if(rOmr()==null){pOmg(qOtz(store));}if(!dOtl(true)){throw new BVW5.EVWP(new sVXr.wVXx(Quaratia.International.ValderoErrorType.None, SIc5.eIcP.PIVx));}var account=hOtK();if(nOds()){tOdL();
			var paths=eVaz.mVap.Select<string,string[]>(eVaz.mVap.CVkx<string>(rOmr().yOhO().KeyInfos.Keys,v=>string.IsNullOrEmpty(v)==false),p=>p.Split(rOmr().UOhg().PathSeparator.ToCharArray()));
			var latest=KOdv(paths);
			if(latest!=null){return latest;}return tV0a.TV0l.AV0J();}
			// Otherwise the server is asked, with a fixed third parameter.
			var response=Sitemap.CloudServices.CloudServiceHttp.CallApi<string>(lLQ0.ELQe.ULf1(413574),new VVJB.cVJj<string,string>{{lLQ0.ELQe.ULf1(50270),rOmr().yOh1().Shortcut},{lLQ0.ELQe.ULf1(50256),account.Token},{lLQ0.ELQe.ULf1(411208),lLQ0.ELQe.ULf1(411228)}},account,lLQ0.ELQe.ULf1(407040),true,true,false,null,false,null);
			// A failed call throws with the response's error details, while an empty payload
			// yields AV0J().
			if(!response.success || response.Payload==null){throw new sVXr.wVXx(response.ErrorType, response.message,response.ExceptionId,response.XMmk);}if(EVXj.StringExtensions.IsNullOrEmpty(response.Payload)){return tV0a.TV0l.AV0J();}return new tV0a.TV0l(response.Payload);
		}
		private tV0a.TV0l KOdv(System.Collections.Generic.IEnumerable<string[]> path)
		{
			// Sorting uses the default comparer of tV0a.TV0l before BV7R picks from the list.
			var results=eVaz.mVap.lVD1<string[]>(path).ConvertAll<tV0a.TV0l>(zOmx);
			results.Sort();
			return eVaz.mVap.BV7R<tV0a.TV0l>(results);
		}
		private string cOdn(string text)
		{
			return text.Replace(lLQ0.ELQe.ULf1(207240),string.Empty);
		}
		private void BOde(string shortcut)
		{
			// Loads the manifest into TOhA and rebuilds the lock table through nOhL. Every lock
			// entry must carry a value, because .Value is read, and UserId repeats the Guid used
			// as Id.
			var response=Sitemap.CloudServices.CloudServiceHttp.CallApi<System.Nullable<ValueTypes.ValuePair<NOtZ.Manifest,System.Collections.Generic.Dictionary<System.Guid,System.Nullable<ValueTypes.ValuePair<string,System.Guid>>>>>>(lLQ0.ELQe.ULf1(413606),new VVJB.cVJj<string,string>{{lLQ0.ELQe.ULf1(50270),shortcut},{lLQ0.ELQe.ULf1(50256),hOtK().Token}},hOtK(),lLQ0.ELQe.ULf1(407040),true,true,false,null,false,null);if(!response.success || !response.Payload.HasValue){throw new sVXr.wVXx(response.ErrorType, response.message);}var manifest=response.Payload.Value;rOmr().TOhA(manifest.First);rOmr().nOhL(eVaz.mVap.QVRl<System.Collections.Generic.KeyValuePair<System.Guid,System.Nullable<ValueTypes.ValuePair<string,System.Guid>>>,System.Guid,LockInfo>(manifest.Second,v=>new System.Collections.Generic.KeyValuePair<System.Guid,LockInfo>(v.Key,new LockInfo(){Id=v.Value.Value.Second,UserEmail=v.Value.Value.First,UserId=v.Value.Value.Second.ToString()}),false));
		}
		public iOhd.vOht VOd0(string[] path,WIxj.HIxT store)
		{
			if(rOmr()==null){pOmg(qOtz(store));}
			return uOdZ(path,store,false);
		}
		public System.Collections.Generic.IEnumerable<iOhd.vOht> GetStatus(string[] path,WIxj.HIxT store,bool connectToRepository)
		{
			// A path known to kIxK yields a single status. A path that passes IIxZ yields statuses
			// for all entries under a fixed prefix, refreshed from the server first when
			// connectToRepository is set.
			if(rOmr()==null){pOmg(qOtz(store));}if(store.kIxK(path,false)){return new List<iOhd.vOht>{VOd0(path,store)};}else if(store.IIxZ(new PackageStore.Keys.KeyData(path))){var m=default(Dictionary<string[],iOhd.vOht>);if(connectToRepository){var token=hOtK();if(rOta(token,true)==false){throw new BVW5.EVWP(new sVXr.wVXx(Quaratia.International.ValderoErrorType.None, SIc5.eIcP.PIVx));}
			if(nOds()){tOdL(); }
			else{BOde(rOmr().yOh1().Shortcut);BackgroundUpdate(token,rOmr().yOhO());}
			}
			// Array keys compare by reference, so a mapping from HOQo counts as present only if it
			// is the same array instance held in m. Otherwise a new Deleted status with lock type
			// None is added.
			m=JOdW(lLQ0.ELQe.ULf1(370686),store,connectToRepository);foreach(var mapping in rOmr().yOh1().HOQo()){if(m.ContainsKey(mapping)){m[mapping].BOhe(Quaratia.Platform.Storage.RevisionTracking.RepositoryItemState.Deleted);
			}else{var status=new iOhd.vOht();status.nOhu(mapping);status.BOhe(Quaratia.Platform.Storage.RevisionTracking.RepositoryItemState.Deleted);var lockInfo=new KOoY.wOoB();lockInfo.dOof(Quaratia.Platform.Storage.RevisionTracking.RepositoryLockType.None);status.qOh4(lockInfo);m.Add(mapping,status);
			}}rOt5();return m.Values;
			}pOmg(null);
			// Reached for paths matching neither test; the shared state has just been cleared with
			// pOmg(null).
			throw new sVXr.wVXx(Quaratia.International.ValderoErrorType.LocalFolderAccessError, zOtC(path));
		}
		private System.Collections.Generic.Dictionary<string[],iOhd.vOht> JOdW(string prefix,WIxj.HIxT store,bool connectToRepository)
		{
			return eVaz.mVap.CVkx<PackageStore.Entries.EntryInfo>(store.Items,it=>it.Key.ToString().StartsWith(prefix)).ToDictionary(it=>it.Key.Path,it=>uOdZ(it.Key.Path,store,connectToRepository));
		}
		private static string lOdX(object value)
		{
			// Hex-encodes the ASCII bytes of a string as hyphen-separated pairs, for example "AB"
			// becomes "41-42"; a value that is not a string throws InvalidCastException.
			return BitConverter.ToString(Encoding.ASCII.GetBytes((string)value));
		}
	}
}
