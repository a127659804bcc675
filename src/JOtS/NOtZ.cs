/*
 * Keeps a local key store in step with a remote repository manifest. A status check (aOdF, tOdL,
 * tOd9) sends the local revision to a cloud API, refreshes lock info and server time, and may
 * start a background manifest fetch (BackgroundUpdate, GetUpdateResult) whose task is held in
 * gOmh. Update waits for that fetch, copies changed entries from a temporary area into local and
 * working paths, deletes keys the manifest no longer lists, and saves. The flag jOmm marks a
 * foreground operation, and qOmL blocks background work while it is set. Changes to the polling
 * interval are raised to subscribers, and part checksums use MD5 hashes cached by key and last
 * write time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Quaratia.International;
using Quaratia.Platform.Configuration;
using BIAq;
using EVXj;
using lIcW;
using lLQ0;
using MOtd;
using MV8j;
using Newtonsoft.Json;
using OOwz;
using Sitemap.CloudServices;
using sVXr;
using V15o;
using VVJB;
using WIxj;
using wORE;
using Accounts;
using PackageStore.Keys;
using zVPW;

namespace JOtS
{
	public partial class NOtZ
	{
		/// <summary>
		/// Returns two segments when the first is in TOmd, otherwise one, and null for paths
		/// shorter than two. Example: ["a","b","c"] with "a" in TOmd gives ["a","b"].
		/// </summary>
		public static string[] DOdU(string[] path)
		{
			if (path.Length >= 2)
			{
				if (TOmd.Contains(path.First()))
				{
					return new string[2] { path[0], path[1] };
				}
				return new string[1] { path[0] };
			}
			return null;
		}

		/// <summary>
		/// Picks the same boundary segment as DOdU as one string: index 1 when the first segment is
		/// in TOmd, else index 0. Update parses this value as a Guid.
		/// </summary>
		public static string DOdO(string[] path)
		{
			if (path.Length >= 2)
			{
				return path[TOmd.Contains(path.First()) ? 1 : 0];
			}
			return null;
		}

		public void Delete(string[] localPath, HIxT store)
		{
			// An existing entry is deleted and its path is recorded through uOdA. Otherwise only
			// Delete is called, with true as the second argument.
			if (store.kIxK(localPath, false))
			{
				store.Delete(localPath, false);
				uOdA(localPath, store);
			}
			else
			{
				store.Delete(localPath, true);
			}
		}

		/// <summary>
		/// Creates the repository state from the store on first use, then records the path and
		/// saves at once.
		/// </summary>
		public void uOdA(string[] path, HIxT store)
		{
			if (rOmr() == null)
			{
				pOmg(qOtz(store));
			}
			rOmr().yOh1().JOQt(path);
			rOmr().yOh1().Save();
		}

		/// <summary>
		/// Works like uOdA but saves once after every path is recorded.
		/// </summary>
		public void KOdM(IEnumerable<string[]> paths, HIxT store)
		{
			if (rOmr() == null)
			{
				pOmg(qOtz(store));
			}
			foreach (string[] item in paths)
			{
				rOmr().yOh1().JOQt(item);
			}
			rOmr().yOh1().Save();
		}

		/// <summary>
		/// Background work may start only when no foreground operation is running and no fetch task
		/// is held in gOmh.
		/// </summary>
		private bool qOmL()
		{
			if (!jOmm)
			{
				return gOmh == null;
			}
			return false;
		}

		public void dOmB(EventHandler<N15m<int>> handler)
		{
			LOmv.Add(handler, true);
		}

		public void zOmY(EventHandler<N15m<int>> handler)
		{
			LOmv.Remove(handler);
		}

		private void eOdq(N15m<int> interval)
		{
			LOmv.vIyi(this, interval);
		}

		public int YOms()
		{
			return cOmn;
		}

		private void aOm9(int interval)
		{
			// The event is raised only on a real change, so repeated calls with the same interval
			// notify subscribers once.
			if (cOmn != interval)
			{
				cOmn = interval;
				eOdq(new N15m<int>(cOmn));
			}
		}

		/// <summary>
		/// Runs a status check in the foreground. It sets jOmm under FOmf and takes any pending
		/// HOmQ task. With no pending task it calls tOd9 directly; otherwise it waits up to 30
		/// seconds. A faulted task rethrows its inner exception, a timeout falls back to a direct
		/// tOd9, and a cancelled task is ignored.
		/// </summary>
		private void tOdL()
		{
			try
			{
				object obj = FOmf;
				bool lockTaken = false;
				Task<bool> pending;
				try
				{
					Monitor.Enter(obj, ref lockTaken);
					jOmm = true;
					pending = HOmQ;
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(obj);
					}
				}
				if (pending == null)
				{
					tOd9();
					return;
				}
				pending.Wait(30000);
				if (pending.Status != TaskStatus.RanToCompletion)
				{
					if (pending.IsCompleted)
					{
						if (pending.IsFaulted)
						{
							throw pending.Exception?.InnerException ?? new wVXx(ValderoErrorType.UnKnown, ELQe.ULf1(411440));
						}
					}
					else
					{
						tOd9();
					}
				}
			}
			finally
			{
				jOmm = false;
			}
		}

		/// <summary>
		/// Starts a check only when none is pending, background work is allowed and dOtl(false)
		/// passes. With server support the check runs on the thread pool and is stored in HOmQ.
		/// Without support a manifest fetch starts instead and null is returned.
		/// </summary>
		public Task<bool> aOdF()
		{
			lock (FOmf)
			{
				if (HOmQ == null && qOmL() && dOtl(false))
				{
					if (nOds())
					{
						HOmQ = Task.Run(tOd9);
						return HOmQ;
					}
					BackgroundUpdate(hOtK());
				}
			}
			return null;
		}

		public Dictionary<Guid, LockInfo> DOmT()
		{
			return rOmr()?.kOhq();
		}

		public bool nOds()
		{
			if (yOme.HasValue)
			{
				return yOme.Value;
			}
			LoginAccount uOhh = hOtK();
			if (uOhh.Host == ELQe.ULf1(39502))
			{
				yOme = true;
				aOm9(30000);
				return true;
			}
			RpResponseObject<bool?> rpResponseObject = COdl(uOhh);
			if (rpResponseObject?.Payload == null || rpResponseObject.ErrorType == ValderoErrorType.ServerNoResponse)
			{
				aOm9(300000);
				throw new wVXx(ValderoErrorType.VersionNotSupport, "", null, "");
			}
			if (rpResponseObject.success || rpResponseObject.ErrorType == ValderoErrorType.InReadonlyMode)
			{
				if (Version.TryParse(rpResponseObject.message, out var result))
				{
					yOme = result >= new Version(1, 0, 0, 179);
				}
				else
				{
					yOme = false;
				}
				aOm9(yOme.Value ? 30000 : 300000);
				return yOme.Value;
			}
			throw new wVXx(rpResponseObject.ErrorType, rpResponseObject.LocalMessage);
		}

		/// <summary>
		/// Posts the shortcut, token, revision, out-of-date flag and hOhs value. With a payload it
		/// replaces the manifest, keeping the current one when the text is empty, replaces the
		/// locks and stores the UTC server time. An unparsable time is only logged.
		/// </summary>
		private bool tOd9()
		{
			try
			{
				bool result = false;
				LoginAccount login = hOtK();
				Manifest manifest = rOmr().QOhV();
				RpResponseObject<cVJj<string, string>> rpResponseObject = CloudServiceHttp.CallApi<cVJj<string, string>>(ELQe.ULf1(411510), new cVJj<string, string>
				{
					[ELQe.ULf1(50270)] = rOmr().yOh1().Shortcut,
					[ELQe.ULf1(50256)] = login.Token,
					[ELQe.ULf1(411208)] = manifest.Revision.ToString(),
					[ELQe.ULf1(411236)] = manifest.OutDate.ToString(),
					[ELQe.ULf1(411550)] = rOmr().hOhs()?.ToString()
				}, login, ELQe.ULf1(407040), jOmm, false, true, null, false, null);
				if (rpResponseObject.success)
				{
					if (rpResponseObject.Payload != null)
					{
						string text = rpResponseObject.Payload[ELQe.ULf1(411154)];
						rOmr().TOhA(StringExtensions.IsNotNullOrEmpty(text) ? JsonConvert.DeserializeObject<Manifest>(text) : manifest);
						rOmr().nOhL(JsonConvert.DeserializeObject<Dictionary<Guid, LockInfo>>(rpResponseObject.Payload[ELQe.ULf1(411576)]));
						if (DateTime.TryParse(rpResponseObject.Payload[ELQe.ULf1(411598)], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var result2))
						{
							rOmr().FOh9(result2);
						}
						else
						{
							GOdt(string.Format(ELQe.ULf1(411632), rpResponseObject.Payload[ELQe.ULf1(411598)], CultureInfo.CurrentCulture));
						}
						result = true;
					}
					else
					{
						// A successful response without a payload still leaves a non-null lock
						// dictionary for DOmT.
						if (rOmr().kOhq() == null)
						{
							rOmr().nOhL(new Dictionary<Guid, LockInfo>());
						}
					}

					// A fetch follows when the manifest is flagged out of date or the revision
					// from yOhO differs. The yOhO manifest is passed on, so a non-null one skips
					// the fetch call.
					if (manifest.OutDate || rOmr().yOhO()?.Revision != manifest.Revision)
					{
						BackgroundUpdate(login, rOmr().yOhO());
					}
					aOm9(30000);
				}
				else
				{
					aOm9((rpResponseObject.ErrorType == ValderoErrorType.ServerNoResponse) ? 300000 : 30000);
					throw new wVXx(rpResponseObject.ErrorType, rpResponseObject.message, null, rpResponseObject.XMmk);
				}
				return result;
			}
			finally
			{
				// Clearing HOmQ on every exit lets aOdF start a new check after failures too.
				HOmQ = null;
			}
		}

		private void BackgroundUpdate(LoginAccount login, Manifest newManifest = null)
		{
			lock (yOmo)
			{
				// The task stored in gOmh is the one Update later waits for.
				if (qOmL() && login != null && login.HasCredentials())
				{
					gOmh = Task.Run(() => GetUpdateResult(interactWithUi: false, skipLoggingPost: false, newManifest));
				}
			}
		}

		/// <summary>
		/// Applies a manifest by calling fOd7, mOhI, dOm4 and AOdG in that order. Errors are logged
		/// and mark the current manifest out of date. They are rethrown only during a foreground
		/// operation, unwrapping an AggregateException's inner exception; background errors return
		/// false.
		/// </summary>
		private bool GetUpdateResult(bool interactWithUi, bool skipLoggingPost = false, Manifest newManifest = null)
		{
			try
			{
				Manifest manifest = rOmr().QOhV();
				if (newManifest == null)
				{
					LoginAccount login = hOtK();
					RpResponseObject<Manifest> response = CloudServiceHttp.CallApi<Manifest>(ELQe.ULf1(411174), new cVJj<string, string>
					{
						{
							ELQe.ULf1(50270),
							rOmr().yOh1().Shortcut
						},
						{
							ELQe.ULf1(50256),
							login.Token
						},
						{
							ELQe.ULf1(411208),
							manifest.Revision.ToString(CultureInfo.InvariantCulture)
						},
						{
							ELQe.ULf1(411236),
							manifest.OutDate.ToString()
						},
						{
							ELQe.ULf1(411254),
							false.ToString()
						}
					}, login, ELQe.ULf1(407040), interactWithUi, interactWithUi, skipLoggingPost, null, false, null);
					if (!response.success)
					{
						return false;
					}
					newManifest = response.Payload;
				}
				// A successful response with a null payload returns true without applying
				// anything.
				if (newManifest != null)
				{
					fOd7(rOmr().UOmz(), newManifest, manifest);
					rOmr().mOhI(newManifest);
					rOmr().dOm4();
					AOdG();
				}
				return true;
			}
			catch (Exception ex)
			{
				GOdt(string.Format(ELQe.ULf1(411862), ex.Message, jOmm));
				if (rOmr() != null)
				{
					rOmr().QOhV().OutDate = true;
				}
				if (jOmm)
				{
					if (ex is AggregateException && ex.InnerException != null)
					{
						throw ex.InnerException;
					}
					throw;
				}
				return false;
			}
			finally
			{
				gOmh = null;
			}
		}

		public IEnumerable<Guid> Update(HIxT store, bool forUpgrade = false)
		{
			bool upgradeFailed = false;
			bool needSave = false;
			PVPe<Guid> r = new PVPe<Guid>();
			try
			{
				if (!dOtl(true))
				{
					return r;
				}
				Task<bool> task;
				lock (yOmo)
				{
					jOmm = true;
					task = gOmh;
				}
				bool flag;
				if (task != null)
				{
					Task.WaitAny(task);
					// The background result is reused unless the task faulted or returned false,
					// in which case the manifest is fetched again interactively.
					flag = (task.IsFaulted || !task.Result) ? GetUpdateResult(interactWithUi: true) : task.Result;
				}
				else
				{
					flag = GetUpdateResult(interactWithUi: true);
				}
				if (!flag || rOmr().QOhV().OutDate)
				{
					GOdt(ELQe.ULf1(411966));
					rOmr().QOhV().OutDate = true;
					throw new wVXx(ValderoErrorType.UnKnown, ELQe.ULf1(412142));
				}
				// Nothing to copy when the local revision is already at or past the fetched one
				// and not flagged out of date.
				if (rOmr().UOhg().Revision >= rOmr().QOhV().Revision && !rOmr().UOhg().OutDate)
				{
					return r;
				}
				// Starts with every known path and removes each one the manifest lists. The
				// leftovers are keys the manifest no longer lists, deleted after the loop.
				List<string[]> list = eVaz.mVap.lVD1(rOmr().UOhg().Paths);
				foreach (KeyInfo tempStoreKeyinfo in rOmr().QOhV().KeyInfos.Values)
				{
					KeyInfo keyInfo = rOmr().UOhg().GetKeyInfo(tempStoreKeyinfo.Path);
					eVaz.mVap.wVDf(list, (string[] rp) => rp.SequenceEqual(tempStoreKeyinfo.Path));
					if (keyInfo != null && tempStoreKeyinfo.Revision == keyInfo.Revision)
					{
						continue;
					}
					string[] path = aOdy(tempStoreKeyinfo.Path);
					string[] array = rOd1(tempStoreKeyinfo.Path);
					string[] localPath = EOdI(tempStoreKeyinfo.Path);
					// Version entries go to both the local and working paths with no checksum
					// check, and their ids are not returned.
					if (tempStoreKeyinfo.IsVersion)
					{
						PackageStore.Extensions.KeyHelper.CopyEntry(store, (KeyData)array, (KeyData)localPath);
						PackageStore.Extensions.KeyHelper.CopyEntry(store, (KeyData)array, (KeyData)path);
						continue;
					}
					string text = (tempStoreKeyinfo.IsDdoc ? pOdH(store, array) : DOdO(tempStoreKeyinfo.Path));
					PackageStore.Extensions.KeyHelper.CopyEntry(store, (KeyData)array, (KeyData)localPath);
					// Once any copy has begun, leaving before needSave is set logs a message in
					// finally.
					upgradeFailed = true;
					string partChecksum = GetPartChecksum(path, store);
					// A working copy changed since its recorded checksum is kept, unless
					// forUpgrade is set. Its path and id are recorded through hOQB and DOQL
					// instead. Example: recorded "A" with the file now hashing to "B" skips the
					// overwrite.
					if (!forUpgrade && keyInfo != null && partChecksum != null && partChecksum != keyInfo.Checksum)
					{
						rOmr().yOh1().hOQB(tempStoreKeyinfo.Path);
						rOmr().yOh1().DOQL(text);
						continue;
					}
					PackageStore.Extensions.KeyHelper.CopyEntry(store, (KeyData)array, (KeyData)path);
					r.Add(Guid.Parse(text));
					rOmr().yOh1().FOQ9(tempStoreKeyinfo.Path, tempStoreKeyinfo.Revision, tempStoreKeyinfo.Checksum);
				}
				foreach (string[] item in list)
				{
					rOmr().UOhg().KeyInfos.Remove(zOtC(item));
					store.Delete(EOdI(item), false);
				}
				// needSave is set only after the save and the manifest updates, so the finally
				// logs when any of these throw.
				rOmr().yOh1().Save();
				Manifest manifest = rOmr().QOhV();
				rOmr().tOhN(manifest);
				rOmr().TOhA(manifest);
				rOmr().TOm5();
				needSave = true;
				return r;
			}
			finally
			{
				jOmm = false;
				if (upgradeFailed && !needSave)
				{
					GOdt(ELQe.ULf1(412244));
				}
			}
		}

		/// <summary>
		/// Reads a gzip-compressed document and formats its kFra value with a fixed format string.
		/// </summary>
		private string pOdH(HIxT store, string[] path)
		{
			RORG document;
			using (Stream stream = store.gLD9(path))
			using (Stream stream2 = StreamExtensions.CreateGZipInput(stream))
			{
				document = RORG.IORQ(stream2);
			}
			return document.kFra().ToString(ELQe.ULf1(48948));
		}

		/// <summary>
		/// Returns null for a missing entry. oOdT already returns an MD5 hash, so the result is the
		/// base64 MD5 of that hash.
		/// </summary>
		private static string GetPartChecksum(object path, object store)
		{
			using IDisposable timer = tIAM.Time(ELQe.ULf1(412342));
			if (!((HIxT)store).kIxK((string[])path, false))
			{
				return null;
			}
			return Convert.ToBase64String(new MD5CryptoServiceProvider().ComputeHash(oOdT(path, store)));
		}

		/// <summary>
		/// FOm0 is keyed by the joined path. The stream is hashed again only when there is no entry
		/// or the last write time differs.
		/// </summary>
		private static byte[] oOdT(object path, object store)
		{
			string text = zOtC((string[])path);
			DateTime lastWriteTime = ((HIxT)store).cIxX(new KeyData((string[])path)).LastWriteTime;
			ValueTypes.ValuePair<byte[], DateTime>? value = FOm0[text];
			if (!value.HasValue || !lastWriteTime.Equals(value.Value.Second))
			{
				value = new ValueTypes.ValuePair<byte[], DateTime>(POdb(path, store), lastWriteTime);
				FOm0[text] = value;
			}
			return value.Value.First;
		}

		/// <summary>
		/// Base64 of the cached stream hash alone, without the second hash that GetPartChecksum
		/// applies.
		/// </summary>
		private static string ROdj(object path, object store)
		{
			return Convert.ToBase64String(oOdT(path, store));
		}

		private static byte[] POdb(object path, object store)
		{
			using Stream stream = ((HIxT)store).gLD9((string[])path);
			return new MD5CryptoServiceProvider().ComputeHash(stream);
		}

		public void fOdi(HIxT store)
		{
			if (rOmr() == null)
			{
				pOmg(qOtz(store));
			}
			rOmr().yOh1().Save();
		}

		/// <summary>
		/// Shows the login prompt. Returns false on cancel, otherwise true only when the login now
		/// holds a non-empty token.
		/// </summary>
		public static bool EOdB(LoginAccount login)
		{
			var prompt = new eOwp();
			prompt.COtU(true);
			prompt.DOtT(login);
			ROtt.mOtm(prompt);
			if (prompt.Cancel)
			{
				return false;
			}
			return !EVXj.StringExtensions.IsNullOrEmpty(login.Token);
		}

		/// <summary>
		/// Joins the repository id, the sOQe value and the name with the same separator.
		/// </summary>
		private string uOdY(string name)
		{
			return rOmr().RepositoryId.ToString() + ELQe.ULf1(28644) + rOmr().yOh1().sOQe() + ELQe.ULf1(28644) + name;
		}

		/// <summary>
		/// Escapes in pieces of at most 30000 characters, so each Uri.EscapeDataString call stays
		/// short. Example: 70000 characters give pieces of 30000, 30000 and 10000. num shrinks to
		/// the remaining length, so the last Substring stays in range. Null or empty input gives
		/// "".
		/// </summary>
		private static string qOd3(string text)
		{
			if (EVXj.StringExtensions.IsNullOrEmpty(text))
			{
				return "";
			}
			int num = 30000;
			if (text.Length > num)
			{
				StringBuilder stringBuilder = new StringBuilder();
				while (text.Length > 0)
				{
					string str = text.Substring(0, num);
					stringBuilder.Append(Uri.EscapeDataString(str));
					text = text.Substring(num);
					num = Math.Min(text.Length, num);
				}
				return stringBuilder.ToString();
			}
			return Uri.EscapeDataString(text);
		}
	}
}
