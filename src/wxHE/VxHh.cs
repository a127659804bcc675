/*
 * Keeps a list of NameManager items alongside one NamespaceManager and raises separate change
 * events when either one is replaced or the list changes. Each item's own change notification is
 * forwarded as a list-changed event. Items are linked to the NamespaceManager through their qmIz
 * value, which is registered with bmlV and removed with Xml2. EmIQ makes copies of both that point
 * at each other. wmIC merges named entries and items from another instance.
 */
using Quaratia.Platform;
using AxHn;
using MxHm;
using nxH2;
using pxsC;
using rVz;
using System;
using System.Collections.Generic;
using System.Linq;

namespace wxHE
{
	public class VxHh : gxsT
	{
		private List<NameManager> views;

        /// <summary>
        /// Only the first constructor and hmIF set this. The Guid constructor leaves it null, so
        /// hmIF must run before any method that calls jmIH.
        /// </summary>
        private NamespaceManager actions;

		public override string TypeName => wxDc.FxDB.bJku(297106);

        private readonly qVm actionsChanged;
		private readonly qVm viewsChanged;

		public void LmI2(EventHandler handler)
		{
			actionsChanged.Add(handler, true);
		}

		public void UmIf(EventHandler handler)
		{
			actionsChanged.Remove(handler);
		}

		private void OnActionsChanged(EventArgs e)
		{
			actionsChanged.Raise(this, e);
		}

		public void fmIe(EventHandler handler)
		{
			viewsChanged.Add(handler, true);
		}

		public void YmIc(EventHandler handler)
		{
			viewsChanged.Remove(handler);
		}

		protected void XmIk(EventArgs e)
		{
			viewsChanged.Raise(this, e);
		}

		public VxHh(wxsG.ixs8 owner)
			: base((gzw.qzn)owner)
		{
            VxDz.txDm.oWct5B();
            views = new List<NameManager>();
			actionsChanged = new qVm();
			viewsChanged = new qVm();
			actions = new NamespaceManager(Vmsi());
		}

		public VxHh(gzw.qzn owner, Guid id)
			: base(owner, id)
		{
			VxDz.txDm.oWct5B();
			views = new List<NameManager>();
			actionsChanged = new qVm();
			viewsChanged = new qVm();
		}

		public List<NameManager> ImI7()
		{
			return views;
		}

		/// <summary>
		/// Subscribes each item of the new list and registers its qmIz with the current
		/// NamespaceManager. It raises the list-changed event once, after the loop.
		/// </summary>
		public void ymIo(List<NameManager> value)
		{
			views = value;
			foreach (NameManager item in views)
			{
				item.uCa3(OnViewChanged);
				jmIH().bmlV(item.qmIz);
			}
			XmIk(EventArgs.Empty);
		}

		public IEnumerable<string> tmId()
		{
			return ImI7().Select((NameManager view) => view.Name);
		}

		public NamespaceManager jmIH()
		{
			return actions;
		}

		public void hmIF(NamespaceManager value)
		{
			actions = value;
			OnActionsChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Each item is unsubscribed and its qmIz removed from the NamespaceManager before the base
		/// class is disposed.
		/// </summary>
		public override void Dispose()
		{
			foreach (NameManager item in views)
			{
				item.rCam(OnViewChanged);
				jmIH().Xml2(item.qmIz);
			}
			base.Dispose();
		}

		/// <summary>
		/// Only the first item whose Name matches is renamed. If no item matches, nothing changes.
		/// </summary>
		public void amI3(string oldName, string newName)
		{
			foreach (NameManager item in views)
			{
				if (item.Name == oldName)
				{
					item.Name = newName;
					break;
				}
			}
		}

		/// <summary>
		/// Two nulls are equal, and a single null is not. Non-null arguments must be NameManager
		/// instances, or the cast throws. Example: equal names with two entries each, where index 0
		/// passes cmlY and index 1 fails, leads to a break and returns false.
		/// </summary>
		public static bool QmI1(object first, object second)
		{
			if (first == null && second == null)
			{
				return true;
			}
			if (first == null || second == null)
			{
				return false;
			}
			NameManager firstView = (NameManager)first;
			NameManager secondView = (NameManager)second;
			if (firstView.Name != secondView.Name)
			{
				return false;
			}
			if (Wgh.zgc.Count(firstView.jmlw()) != Wgh.zgc.Count(secondView.jmlw()))
			{
				return false;
			}
			int index = 0;
			while (true)
			{
				if (index < Wgh.zgc.Count(firstView.jmlw()))
				{
					if (!Wgh.zgc.uT4I(firstView.jmlw(), index).cmlY(Wgh.zgc.uT4I(secondView.jmlw(), index)))
					{
						break;
					}
					index++;
					continue;
				}
				return true;
			}
			return false;
		}

		public static bool fmIK(object first, object second)
		{
			return ((ItemType)first).cmlY((ItemType)second);
		}

		/// <summary>
		/// Each copied item is cleared with DmIA and refilled with entries looked up by name in the
		/// copied NamespaceManager. This way the copies refer to the copy rather than to this
		/// instance's entries.
		/// </summary>
		public void EmIQ(out NamespaceManager resourceManager, out List<NameManager> views)
		{
			resourceManager = (NamespaceManager)jmIH().Copy(Vmsi());
			views = new List<NameManager>();
			foreach (NameManager item in this.views)
			{
				NameManager copy = (NameManager)item.Copy(Vmsi());
				IEnumerable<ItemType> variables = item.jmlw();
				copy.DmIA();
				using (IEnumerator<ItemType> enumerator = variables.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ItemType variable = enumerator.Current;
						copy.cmIX(resourceManager.aml1(variable.Name));
					}
				}
				views.Add(copy);
			}
		}

		/// <summary>
		/// Subscribes the item's change event but does not call bmlV, unlike ymIo.
		/// </summary>
		public void rmIG(NameManager view)
		{
			views.Add(view);
			view.uCa3(OnViewChanged);
			XmIk(EventArgs.Empty);
		}

		private void SubscribeViews()
		{
            foreach (NameManager item in views)
            {
                item.uCa3(OnViewChanged);
                jmIH().bmlV(item.qmIz);
            }
        }

		public void EmII(NameManager view)
		{
			views.Remove(view);
			view.rCam(OnViewChanged);
			jmIH().Xml2(view.qmIz);
			XmIk(EventArgs.Empty);
		}

		public NameManager VmIl(string name)
		{
			return views.FirstOrDefault((NameManager view) => view.Name == name);
		}

		/// <summary>
		/// The result is materialized, so later changes to the NamespaceManager do not alter it.
		/// </summary>
		public IEnumerable<string> imIZ(IEnumerable<string> names)
		{
			return names.Where(new Func<string, bool>(IsUnknownVariable)).ToList();
		}

		/// <summary>
		/// Both name lists are materialized because they are enumerated several times. A name
		/// missing here is added with the source's type. A name whose type differs is removed and
		/// re-added. SelectList entries also copy YmZw from the source.
		/// </summary>
		public void wmIC(IEnumerable<string> variableNames, IEnumerable<string> viewNames, VxHh source, bool removeMissing = false)
		{
			variableNames = variableNames.ToList();
			viewNames = viewNames.ToList();
			foreach (string name in variableNames)
			{
				if (!jmIH().omli(name))
				{
					DocumentDataType sourceType = source.jmIH().KmlG(name);
					jmIH().Nml4(name, sourceType, "");
					if (sourceType == DocumentDataType.SelectList)
					{
						jmIH().amll(name, source.jmIH().aml1(name).YmZw());
					}
				}
				else
				{
					DocumentDataType sourceType = source.jmIH().KmlG(name);
					DocumentDataType ownType = jmIH().KmlG(name);
					if (sourceType != ownType)
					{
						jmIH().Hmlx(name);
						jmIH().Nml4(name, sourceType, "");
					}
					if (sourceType == DocumentDataType.SelectList)
					{
						jmIH().amll(name, source.jmIH().aml1(name).YmZw());
					}
				}
			}
			// Every view name must exist in source, or sourceView is null and jmlw throws. Items
			// missing here are created and added. Each item is then rebuilt only from own entries
			// whose names appear in the source item.
			foreach (string viewName in viewNames)
			{
				NameManager sourceView = source.VmIl(viewName);
				NameManager view = VmIl(viewName);
				if (view == null)
				{
					view = new NameManager(Vmsi(), viewName, jmIH());
					rmIG(view);
				}
				view.DmIA();
				foreach (ItemType variable in sourceView.jmlw())
				{
					if (jmIH().omli(variable.Name))
					{
						ItemType ownVariable = jmIH().aml1(variable.Name);
						if (ownVariable != null)
						{
							view.cmIX(ownVariable);
						}
					}
				}
			}
			if (!removeMissing)
			{
				return;
			}
			// An empty list skips removal for that kind. ToList snapshots the selection before the
			// removals change the underlying collections.
			if (variableNames.Any())
			{
				foreach (string name in Wgh.zgc.iTuS(jmIH().umlo(), variableNames).ToList())
				{
					jmIH().Hmlx(name);
				}
			}
			if (viewNames.Any())
			{
				foreach (NameManager view in Wgh.zgc.XTuU<NameManager, string>(ImI7(), viewNames, (NameManager candidate) => candidate.Name).ToList())
				{
					// Removal goes through EmII, so the item is unsubscribed and unregistered.
					EmII(view);
				}
			}
		}

		/// <summary>
		/// The item's change is passed on with its original arguments.
		/// </summary>
		private void OnViewChanged(object sender, EventArgs e)
		{
			XmIk(e);
		}

		private bool IsUnknownVariable(string name)
		{
			return !jmIH().omli(name);
		}
	}
}
