/*
 * Keeps a drop-down list of cloud library shortcuts up to date, one cached list per user id plus a
 * fixed id for the host libraries. When a load is requested, one background task starts for the
 * host libraries and one for each login that has credentials and is not already loading. Each task
 * stores its result in libraries. If the result changed, it posts work through gLpN that removes
 * that user's items and inserts them again under a header. Failures are queued in pendingErrors
 * and shown together in one popup when the last running task finishes. They are then kept in
 * reportedErrors, so an identical message is not shown again until a successful fetch or an item
 * removal clears it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

namespace yrjO
{
	/// <summary>
	/// Implements a shortcut pool that provides up to date cloud library shortcuts.
	/// </summary>
	public class CloudLibsPool : COxV.cOxc
	{
		/// <summary>
		/// Latest file nodes per user id. UpdateLibraries replaces the whole list, and load errors
		/// or logouts remove the entry.
		/// </summary>
		private readonly ConcurrentDictionary<Guid, List<Pglm.Cgld.YVMi>> libraries;
		/// <summary>
		/// Running load per user id. While an entry exists, CanLoad refuses a second load for that
		/// user, and FinishLoading removes it.
		/// </summary>
		private readonly ConcurrentDictionary<Guid, Task> loadTasks;
		/// <summary>
		/// Messages collected during the current round of loads, waiting until no task is running.
		/// </summary>
		private readonly ConcurrentDictionary<Guid, string> pendingErrors;
		/// <summary>
		/// Last message shown per user id. A new error equal to it is not queued again.
		/// </summary>
		private readonly ConcurrentDictionary<Guid, string> reportedErrors;
		/// <summary>
		/// Key for the host libraries in every dictionary here, assigned once by the static
		/// constructor.
		/// </summary>
		public static readonly Guid HostLibsUserId;
		/// <summary>
		/// Shared header for host libraries and for logins whose IsQuaratiaLogin is true.
		/// </summary>
		private readonly ErTo.KrTh hostLibsHeader;

		static CloudLibsPool()
		{
			dLvA.DLvO.MTTr();
			CloudLibsPool.HostLibsUserId = new Guid(lLQ0.ELQe.ULf1(52546));
		}

		public static bool IsHostLib(Guid id)
		{
			return id == CloudLibsPool.HostLibsUserId;
		}

		private Guid CurrentUserId
		{
			get
			{
				return yUsD.YUs7.VUHm().UserId;
			}
		}

		public CloudLibsPool()
		{
			dLvA.DLvO.MTTr();
			this.libraries = new ConcurrentDictionary<Guid, List<Pglm.Cgld.YVMi>>();
			this.loadTasks = new ConcurrentDictionary<Guid, Task>();
			this.pendingErrors = new ConcurrentDictionary<Guid, string>();
			this.reportedErrors = new ConcurrentDictionary<Guid, string>();
			this.hostLibsHeader = new ErTo.KrTh();
			this.BOgM(true);
			this.ROgD(true);
			this.VONO(true);
			this.mOg6(15);
			this.pOg4(400.0);
			// Loading is driven by OnLoadRequested, handed to vONJ here, so the constructor itself
			// fetches nothing.
			this.vONJ(new EventHandler<B148.r144>(this.OnLoadRequested));
			yUsD.YUs7.XUTB(new wUsS.MUsZ(this.OnLoginChanged));
			this.nOxT(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(52412)));
			this.DOr8(Quaratia.Platform.ControlSize.Regular);
			this.uOrP().Anchor = new global::Quaratia.Geometry.Vector2D(0.0, 0.0);
		}

		/// <summary>
		/// With no login id in the event, stale cached users are swept. Otherwise that user's
		/// cached list is dropped, and items are removed only when such a list existed.
		/// </summary>
		private void OnLoginChanged(object sender, yUsK.uUsu e)
		{
			if (!e.vUsl().HasValue)
			{
				this.RemoveStaleLogins();
				return;
			}
			Accounts.LoginAccount login = yUsD.YUs7.NU9U(e.vUsl().Value);
			List<Pglm.Cgld.YVMi> removed;
			if (this.libraries.TryRemove(login.UserId, out removed))
			{
				this.RemoveUserItems(login.UserId);
			}
		}

		/// <summary>
		/// For the user ids picked from the cached keys by the IsHostLib-based filter, keeps an
		/// entry while its login still has credentials and otherwise drops both the cached list and
		/// the user's items.
		/// </summary>
		private void RemoveStaleLogins()
		{
			List<Guid> userIds = eVaz.mVap.lVD1<Guid>(eVaz.mVap.gVkc<Guid>(this.libraries.Keys, (Guid id) => CloudLibsPool.IsHostLib(id)));
			foreach (Guid userId in userIds)
			{
				Accounts.LoginAccount login = yUsD.YUs7.IU9x(userId, true);
				if (login != null && login.HasCredentials())
				{
					continue;
				}
				List<Pglm.Cgld.YVMi> removed;
				if (this.libraries.TryRemove(userId, out removed))
				{
					this.RemoveUserItems(userId);
				}
			}
		}

		private void OnLoadRequested(object sender, B148.r144 e)
		{
			// The host load is started only while no host task is registered. TryAdd below
			// likewise ignores a user whose task is already present.
			if (!this.loadTasks.ContainsKey(CloudLibsPool.HostLibsUserId))
			{
				this.loadTasks.TryAdd(CloudLibsPool.HostLibsUserId, this.LoadHostLibraries());
			}
			this.RemoveStaleLogins();
			foreach (Accounts.LoginAccount login in eVaz.mVap.CVkx<Accounts.LoginAccount>(yUsD.YUs7.bUHt(), this.CanLoad))
			{
				this.loadTasks.TryAdd(login.UserId, this.LoadLibraries(login));
			}
		}

		/// <summary>
		/// A login qualifies only with credentials and no load of its own in progress.
		/// </summary>
		private bool CanLoad(Accounts.LoginAccount login)
		{
			return login.HasCredentials() && !this.loadTasks.ContainsKey(login.UserId);
		}

		private Task LoadHostLibraries()
		{
			return Task.Run(new Action(this.FetchHostLibraries));
		}

		/// <summary>
		/// Runs on the thread pool through LoadHostLibraries. FinishLoading in the finally block
		/// always runs, so the shared error popup cannot be held back by this task.
		/// </summary>
		private void FetchHostLibraries()
		{
			try
			{
				Quaratia.Platform.Configuration.ResponseObject<Quaratia.Platform.Configuration.CloudLibrariesJs> response = tO3b.oO3j.RO3Y<Quaratia.Platform.Configuration.ResponseObject<Quaratia.Platform.Configuration.CloudLibrariesJs>>(Sitemap.CloudServices.CloudServiceHttp.DOGi(), false);
				List<Pglm.Cgld.YVMi> list = new List<Pglm.Cgld.YVMi>();
				if (response.success)
				{
					list.AddRange(eVaz.mVap.Select<Quaratia.Platform.Configuration.CloudLibraryJs, Pglm.Cgld.YVMi>(response.data.defaultLibraries, (Quaratia.Platform.Configuration.CloudLibraryJs lib) =>
					{
						Pglm.Cgld.YVMi node = new Pglm.Cgld.YVMi(lib.shortcut, lib.name, Pglm.Cgld.YVMi.NodeType.File);
						Quaratia.Platform.ShortcutFileType fileType;
						// Enum.TryParse is case-sensitive, so a fileType of "lib" instead of "Lib"
						// yields Unknown rather than a failure.
						if (Enum.TryParse<Quaratia.Platform.ShortcutFileType>(lib.fileType, out fileType))
						{
							node.TVMG(fileType);
						}
						else
						{
							node.TVMG(Quaratia.Platform.ShortcutFileType.Unknown);
						}
						return node;
					}));
					string removed;
					// A success clears the last reported host error, so a later identical failure
					// is shown again.
					this.reportedErrors.TryRemove(CloudLibsPool.HostLibsUserId, out removed);
				}
				else
				{
					string message = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(52622)) + lLQ0.ELQe.ULf1(52656) + response.message;
					string reported;
					if (!this.reportedErrors.TryGetValue(CloudLibsPool.HostLibsUserId, out reported) || reported != message)
					{
						// AddOrUpdate lets the newest host message replace an older pending one.
						this.pendingErrors.AddOrUpdate(CloudLibsPool.HostLibsUserId, message, (Guid key, string existing) => message);
					}
				}
				// On an unsuccessful response the list is empty. Storing it makes UpdateLibraries
				// remove previously shown host items.
				this.UpdateLibraries(CloudLibsPool.HostLibsUserId, list);
			}
			catch (Exception exception)
			{
				this.HandleLoadError(exception, CloudLibsPool.HostLibsUserId, lLQ0.ELQe.ULf1(52666));
			}
			finally
			{
				this.FinishLoading(CloudLibsPool.HostLibsUserId);
			}
		}

		/// <summary>
		/// Stores the new list unconditionally, then compares it with the previous one, treating a
		/// missing entry as empty. Example: on a first load the old value is null, so tVDc gets an
		/// empty list. Only when tVDc returns false are the items rebuilt.
		/// </summary>
		private void UpdateLibraries(Guid userId, List<Pglm.Cgld.YVMi> result)
		{
			List<Pglm.Cgld.YVMi> value;
			this.libraries.TryGetValue(userId, out value);
			this.libraries[userId] = result;
			bool flag = eVaz.mVap.tVDc<Pglm.Cgld.YVMi>(result, value ?? new List<Pglm.Cgld.YVMi>());
			if (!flag)
			{
				B12G.C123.O127().gLpN(new rVaK.dVau(delegate()
				{
					// Removal and reinsertion run inside one VOFf scope, posted through gLpN
					// instead of being done on the task thread.
					using (this.VOFf(true))
					{
						this.RemoveUserItems(userId);
						this.InsertLibraries(userId);
					}
				}), true);
			}
		}

		private Task LoadLibraries(Accounts.LoginAccount login)
		{
			return Task.Run(delegate()
			{
				try
				{
					// A login without a user id is logged in first. If it still has no credentials
					// or id, nothing is stored.
					if (login.UserId == Guid.Empty)
					{
						login.Login();
						if (!login.HasCredentials() || login.UserId == Guid.Empty)
						{
							return;
						}
					}
					// The id is captured before the fetch, so a result is discarded if the login
					// lost its credentials or changed user while fetching.
					Guid userId = login.UserId;
					List<Pglm.Cgld.YVMi> list = this.FetchLibraries(login);
					if (login.HasCredentials() && userId == login.UserId)
					{
						this.UpdateLibraries(userId, list);
					}
				}
				catch (Exception exception)
				{
					this.HandleLoadError(exception, login.UserId, login.Host);
				}
				finally
				{
					this.FinishLoading(login.UserId);
				}
			});
		}

		/// <summary>
		/// Drops the cached list and posts removal of the user's items, then logs the host with the
		/// exception wrapped in the current stack trace. No popup message is queued from here.
		/// </summary>
		private void HandleLoadError(Exception e, Guid userId, string host)
		{
			List<Pglm.Cgld.YVMi> removed;
			this.libraries.TryRemove(userId, out removed);
			B12G.C123.O127().gLpN(new rVaK.dVau(delegate()
			{
				using (this.VOFf(true))
				{
					this.RemoveUserItems(userId);
				}
			}), true);
			global::Logging.Logger.zVzF(lLQ0.ELQe.ULf1(52456) + host + lLQ0.ELQe.ULf1(52472) + nIy6.ExceptionExtensions.ToDetailedString(nIy6.ExceptionExtensions.Wrap(e, new StackTrace())));
		}

		/// <summary>
		/// Each finishing task removes its own entry. The popup is built only once no task remains
		/// and errors are pending. Example: if two logins fail and the host load succeeds, one
		/// popup with two lines appears after all three finish.
		/// </summary>
		public void FinishLoading(Guid userId)
		{
			Task task;
			this.loadTasks.TryRemove(userId, out task);
			if (!this.loadTasks.IsEmpty || this.pendingErrors.IsEmpty)
			{
				return;
			}
			StringBuilder errors = new StringBuilder();
			foreach (KeyValuePair<Guid, string> current in this.pendingErrors)
			{
				errors.AppendLine(current.Value);
				// Recording each message as reported is what stops FetchLibraries and
				// FetchHostLibraries from queuing the same text next time.
				this.reportedErrors[current.Key] = current.Value;
			}
			this.pendingErrors.Clear();
			B12G.C123.O127().gLpN(new rVaK.dVau(delegate()
			{
				global::Quaratia.Geometry.Vector2D position = this.uOFt(new global::Quaratia.Geometry.Vector2D(this.Width, this.Top));
				KUeR.rUeC popup = new KUeR.rUeC(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(207994)), errors.ToString(), 300.0, Quaratia.Platform.WindowlessControls.PopupShape.Normal);
				popup.BU0j(true);
				popup.WU0q(true);
				popup.VU0F(false);
				popup.YU0g(3);
				popup.Show(position);
			}), true);
		}

		private List<Pglm.Cgld.YVMi> FetchLibraries(Accounts.LoginAccount login)
		{
			List<Pglm.Cgld.YVMi> list = new List<Pglm.Cgld.YVMi>();
			VVJB.cVJj<string, object> metaData;
			string error;
			// Requests metadata limited to Lib and TeamLib shortcut types for this login.
			bool flag = Pglm.Cgld.sglS(login, out metaData, out error, true, new Quaratia.Platform.ShortcutFileType[]
			{
				Quaratia.Platform.ShortcutFileType.Lib,
				Quaratia.Platform.ShortcutFileType.TeamLib
			});
			if (flag)
			{
				bool flag2 = eVaz.mVap.yV7Q<KeyValuePair<string, object>>(metaData);
				if (flag2)
				{
					object children;
					Pglm.Cgld.YVMi root = this.CreateNode(metaData, null, out children);
					// The root joins the result only when it has no children. Children are
					// flattened depth first, and only file nodes are kept.
					bool flag3 = root.Type == Pglm.Cgld.YVMi.NodeType.File;
					if (flag3)
					{
						list.Add(root);
					}
					list.AddRange(eVaz.mVap.CVkx<Pglm.Cgld.YVMi>(this.CreateChildNodes(children, root), (Pglm.Cgld.YVMi node) => node.Type == Pglm.Cgld.YVMi.NodeType.File));
				}
				string removed;
				// Any success clears the user's reported error, even when yV7Q rejected the
				// metadata and the list stays empty.
				this.reportedErrors.TryRemove(login.UserId, out removed);
			}
			else
			{
				string text;
				if (!EVXj.StringExtensions.IsNullOrEmpty(error))
				{
					// The message is the host alone, or the host joined to the error text when one
					// was returned.
					text = login.Host + lLQ0.ELQe.ULf1(34912) + error;
				}
				else
				{
					text = login.Host;
				}
				string message = text;
				string reported;
				bool flag4 = !this.reportedErrors.TryGetValue(login.UserId, out reported) || reported != message;
				if (flag4)
				{
					// TryAdd keeps the first pending message for a user, unlike the host path,
					// which overwrites.
					this.pendingErrors.TryAdd(login.UserId, message);
				}
			}
			return list;
		}

		/// <summary>
		/// Yields the brTK entries from Items whose CrTR() is false.
		/// </summary>
		public IEnumerable<YrTl.brTK> GetLibraryItems()
		{
			return eVaz.mVap.CVkx<YrTl.brTK>(eVaz.mVap.qVk1<YrTl.brTK>(this.Items), (YrTl.brTK item) => !item.CrTR());
		}

		public bool ContainsLibrary(string text)
		{
			return eVaz.mVap.AV7e<YrTl.brTK>(this.GetLibraryItems(), (YrTl.brTK item) => item.Text == text);
		}

		/// <summary>
		/// Without a target, the raw path becomes the item text. With a target, a segment built
		/// around target.jVNY is cut from the path and the target's fields are copied. The icon is
		/// image_holder when MVNb is true, cloud when yVNM() is true, else the default.
		/// </summary>
		public void AddLibrary(string path, string displayName, IrMg.srMr.eVNU target)
		{
			if (target == null)
			{
				this.UOrx(new YrTl.brTK(path));
				return;
			}
			YrTl.brTK item = new YrTl.brTK(path.Replace(lLQ0.ELQe.ULf1(52480) + target.jVNY + lLQ0.ELQe.ULf1(21124), ""))
			{
				lrTz = target.jVNY,
				Brjx = target.hVNB,
				WrT2 = target.mVNi,
				Mrjc = target.MVNb,
				Srjy = displayName,
				ToolTip = target.WVNj
			};
			if (target.MVNb)
			{
				item.RrTa(pU1q.HU1M.image_holder);
			}
			else if (target.yVNM())
			{
				item.RrTa(pU1q.HU1M.cloud);
			}
			this.UOrx(item);
		}

		/// <summary>
		/// Matches on lrTz, which InsertLibraries fills with the shortcut id.
		/// </summary>
		private bool HasShortcut(string shortcutId)
		{
			return eVaz.mVap.AV7e<YrTl.brTK>(eVaz.mVap.qVk1<YrTl.brTK>(this.Items), (YrTl.brTK item) => item.lrTz == shortcutId);
		}

		public void InsertLibraries(Guid userId)
		{
			List<Pglm.Cgld.YVMi> list;
			if (!this.libraries.TryGetValue(userId, out list))
			{
				return;
			}
			bool forQuaratiaHosted = CloudLibsPool.IsHostLib(userId);
			// Cached nodes are narrowed with gVkc by a test that is true for host entries accepted
			// by crMN and for shortcuts already in the list. If WV67 reports nothing left, no
			// header is added.
			List<Pglm.Cgld.YVMi> list2 = eVaz.mVap.lVD1<Pglm.Cgld.YVMi>(eVaz.mVap.gVkc<Pglm.Cgld.YVMi>(list, (Pglm.Cgld.YVMi lib) => (forQuaratiaHosted && IrMg.srMr.crMN(lib.Text)) || this.HasShortcut(lib.dVMw())));
			if (eVaz.mVap.WV67(list2))
			{
				return;
			}
			Accounts.LoginAccount login = null;
			ErTo.KrTh header;
			if (forQuaratiaHosted)
			{
				header = this.hostLibsHeader;
			}
			else
			{
				login = yUsD.YUs7.IU9x(userId, true);
				// A non-host user without a usable login gets no items, even though its list stays
				// cached.
				if (login == null || !login.HasCredentials())
				{
					return;
				}
				if (login.IsQuaratiaLogin())
				{
					header = this.hostLibsHeader;
				}
				else
				{
					header = new ErTo.KrTh(login);
				}
			}
			using (this.VOFf(true))
			{
				// New items go right after the header, or, for the current user, after the item
				// found by BV6K whose wrT5() is true.
				int num = this.InsertHeader(header);
				if (userId == this.CurrentUserId)
				{
					int num2 = eVaz.mVap.BV6K<XOFN.YOFg>(this.Items, (XOFN.YOFg i) => i is YrTl.brTK && ((YrTl.brTK)i).wrT5());
					if (num2 >= 0)
					{
						num = num2;
					}
				}
				string label;
				if (forQuaratiaHosted)
				{
					label = Sitemap.CloudServices.CloudServiceHttp.Server + lLQ0.ELQe.ULf1(28644);
				}
				else if (login != null && EVXj.StringExtensions.IsNotNullOrEmpty(login.Host))
				{
					label = login.Host + lLQ0.ELQe.ULf1(28644);
				}
				else
				{
					label = "";
				}
				foreach (Pglm.Cgld.YVMi lib in list2)
				{
					YrTl.brTK item = new YrTl.brTK(lib.Text.Replace(lLQ0.ELQe.ULf1(21116) + lib.dVMw() + lLQ0.ELQe.ULf1(21124), ""));
					item.lrTz = lib.dVMw();
					item.Brjx = lib.kVM3();
					item.ErT6(true);
					item.srTD(login);
					// UserId, login and lrTz let RemoveUserItems and HasShortcut find these items
					// again.
					item.UserId = userId;
					item.WrT2 = lib.Text;
					item.ToolTip = label + lib.dVMw();
					item.RrTa(pU1q.HU1M.cloud_download);
					global::Prototype.Library.Core.ControlExtensions.SetValue<bool>(item, Quaratia.Components.ComboBox.KeepsTextProperty, true);
					// Each item goes one slot below the previous one. Example: header at 4 puts
					// three libraries at 5, 6 and 7 in list order.
					int insertIndex = num + 1;
					num = insertIndex;
					this.ItemList.InsertItem(insertIndex, item);
				}
				this.RefreshFilter();
			}
		}

		public void InsertAllLibraries()
		{
			// Nothing is inserted while any item passes OUe1 or is a brTK with CrTR() true.
			if (eVaz.mVap.AV7e<XOFN.YOFg>(this.Items, (XOFN.YOFg i) => kUey.oUeI.OUe1(i) || (i is YrTl.brTK && ((YrTl.brTK)i).CrTR())))
			{
				return;
			}
			foreach (Guid userId in this.libraries.Keys)
			{
				this.InsertLibraries(userId);
			}
		}

		/// <summary>
		/// Keeps headers ordered by erTv. An existing header with the same value is reused.
		/// Otherwise the new header goes before the first one with a larger value, or at the end.
		/// Example: headers valued 1 and 3, inserting 2, puts it at the index of 3. The returned
		/// index is where entries start after.
		/// </summary>
		private int InsertHeader(ErTo.KrTh header)
		{
			int insertIndex = -1;
			for (int i = 0; i < this.ItemList.GetCount(); i++)
			{
				ErTo.KrTh existing = this.ItemList.GetItemAt(i) as ErTo.KrTh;
				if (existing == null)
				{
					continue;
				}
				if (existing.erTv() == header.erTv())
				{
					return i;
				}
				if (existing.erTv() > header.erTv())
				{
					insertIndex = i;
					break;
				}
			}
			if (insertIndex < 0)
			{
				insertIndex = eVaz.mVap.Count(this.Items);
			}
			this.ItemList.InsertItem(insertIndex, header);
			return insertIndex;
		}

		private void RemoveHostHeaderIfEmpty()
		{
			int index = eVaz.mVap.BV7w<XOFN.YOFg>(this.Items, (XOFN.YOFg i) => i is ErTo.KrTh && ((ErTo.KrTh)i).IrT0());
			if (index < 0)
			{
				return;
			}
			// The header is removed when the item after it is null or another header, meaning
			// nothing is listed under it.
			XOFN.YOFg next = this.ItemList.GetItemAt(index + 1);
			if (next == null || next is ErTo.KrTh)
			{
				this.ItemList.RemoveAt(index);
			}
		}

		public void RemoveUserItems(Guid userId)
		{
			// An empty id is ignored, so the id of a login that never got one matches nothing
			// here.
			bool flag = userId == Guid.Empty;
			if (!flag)
			{
				string removed;
				// Clearing the reported error lets the same failure be shown again later.
				this.reportedErrors.TryRemove(userId, out removed);
				List<XOFN.YOFg> list = eVaz.mVap.QVDO<XOFN.YOFg>(eVaz.mVap.CVkx<XOFN.YOFg>(this.Items, (XOFN.YOFg item) => item is mrTm.XrTd && ((mrTm.XrTd)item).UserId == userId));
				bool flag2 = eVaz.mVap.owv(list);
				if (!flag2)
				{
					using (this.VOFf(true))
					{
						foreach (XOFN.YOFg current in list)
						{
							this.ItemList.RemoveItem(current);
						}
						// Only removals for the host id or the current user check the header whose
						// IrT0() is true.
						if (CloudLibsPool.IsHostLib(userId) || userId == this.CurrentUserId)
						{
							this.RemoveHostHeaderIfEmpty();
						}
						this.RefreshFilter();
					}
				}
			}
		}

		private void RefreshFilter()
		{
			// Does nothing unless XOrD() is true. Otherwise it reapplies a non-empty COxF() filter
			// and remeasures the drop-down after items changed.
			if (!this.XOrD())
			{
				return;
			}
			if (EVXj.StringExtensions.IsNotNullOrEmpty(this.COxF()))
			{
				this.ItemList.Filter(this.COxF(), false);
			}
			this.MeasureDropDown();
		}

		private Pglm.Cgld.YVMi CreateNode(VVJB.cVJj<string, object> metaData, fD0.rDe parent, out object children)
		{
			bool hasChildren;
			// A node is a Folder only when the children key exists with a non-null value. The
			// children come back to the caller for recursion.
			if (metaData.TryGetValue(lLQ0.ELQe.ULf1(52486), out children))
			{
				hasChildren = children != null;
			}
			else
			{
				hasChildren = false;
			}
			string text = metaData[lLQ0.ELQe.ULf1(52506)] as string;
			string displayName = metaData[lLQ0.ELQe.ULf1(52514)] as string;
			Pglm.Cgld.YVMi node = new Pglm.Cgld.YVMi(text, displayName, hasChildren ? Pglm.Cgld.YVMi.NodeType.Folder : Pglm.Cgld.YVMi.NodeType.File);
			node.YLZd(parent);
			// Indent counts depth: 0 for the root, parent plus one below it.
			node.Indent = ((parent == null) ? 0 : (parent.Indent + 1));
			object obj;
			string s;
			if (!metaData.TryGetValue(lLQ0.ELQe.ULf1(52526), out obj))
			{
				s = "";
			}
			else
			{
				s = (obj as string);
			}
			string value = s;
			Quaratia.Platform.ShortcutFileType shortcutFileType;
			// A missing, empty or unparsable type becomes Unknown.
			bool flag3 = EVXj.StringExtensions.IsNotNullOrEmpty(value) && Enum.TryParse<Quaratia.Platform.ShortcutFileType>(value, out shortcutFileType);
			if (flag3)
			{
				node.TVMG(shortcutFileType);
			}
			else
			{
				node.TVMG(Quaratia.Platform.ShortcutFileType.Unknown);
			}
			return node;
		}

		/// <summary>
		/// Entries that are not metadata dictionaries are skipped. Siblings are sorted by the
		/// node's own ordering, then each is followed by its descendants, giving pre-order.
		/// Example: folder A holding a1, and file B, give A, a1, B when A sorts first.
		/// </summary>
		private IEnumerable<Pglm.Cgld.YVMi> CreateChildNodes(object data, Pglm.Cgld.YVMi parent)
		{
			List<Pglm.Cgld.YVMi> list = new List<Pglm.Cgld.YVMi>();
			List<object> list2 = data as List<object>;
			bool flag = list2 != null;
			if (flag)
			{
				List<Pglm.Cgld.YVMi> list3 = new List<Pglm.Cgld.YVMi>();
				Dictionary<Pglm.Cgld.YVMi, object> dictionary = new Dictionary<Pglm.Cgld.YVMi, object>();
				foreach (object current in list2)
				{
					VVJB.cVJj<string, object> metaData = current as VVJB.cVJj<string, object>;
					if (metaData != null)
					{
						object obj;
						Pglm.Cgld.YVMi node = this.CreateNode(metaData, parent, out obj);
						dictionary.Add(node, obj);
						list3.Add(node);
					}
				}
				list3.Sort();
				foreach (Pglm.Cgld.YVMi node in list3)
				{
					list.Add(node);
					list.AddRange(this.CreateChildNodes(dictionary[node], node));
				}
			}
			return list;
		}
	}
}
