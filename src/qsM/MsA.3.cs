/*
 * Routes cut, copy, paste, delete and select-all to the edit target from cLnf, and refreshes six
 * enabled flags from that target and from the value of xLnn. Keyboard input goes through a chain
 * of shortcut tables, then a digit-key fallback, then three fixed key combinations. p9t wires
 * find, replace and alignment commands to handlers. The find handlers pass this object to the app
 * host connections; the alignment handlers call aLne(null) and then set Controller's alignment.
 * The other members cover the window, a text property that raises an event, reloading in aLet and
 * committing the outer object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Client;
using Quaratia.Constants;
using Quaratia.Platform;

namespace qsM
{
	public abstract partial class MsA : rVnT.aVnH
	{
		public void v9w()
		{
			// With no edit target, all four edit flags become false. AH4 and VHP change only when
			// xLnn's value is one of the two cast types; otherwise they keep their previous
			// values.
			fVnE.sVnG editTarget = this.cLnf();
			if (editTarget != null)
			{
				this.JHl(editTarget.sLeD());
				this.wHk(editTarget.GLeC());
				this.SHD(editTarget.iLeR());
				this.cHR(editTarget.HLe6());
			}
			else
			{
				this.JHl(false);
				this.wHk(false);
				this.SHD(false);
				this.cHR(false);
			}
			object current = this.xLnn();
			GVn3.aVnY simpleTarget = current as GVn3.aVnY;
			if (simpleTarget != null)
			{
				this.AH4(simpleTarget.nLe5());
				this.VHP(simpleTarget.zLeP());
				return;
			}
			aVnB.TVni compositeTarget = current as aVnB.TVni;
			if (compositeTarget == null)
			{
				return;
			}
			// For the composite type, each flag also needs yV7Q to hold for the items from T9G or
			// N93.
			this.AH4(compositeTarget.nLe5() && eVaz.mVap.yV7Q<R1w1.D1wy>(this.T9G(compositeTarget)));
			this.VHP(compositeTarget.zLeP() && eVaz.mVap.yV7Q<R1w1.D1wy>(this.N93(compositeTarget)));
		}

		/// <summary>
		/// Cut returns false only when cLnf gives no target. Copy and Paste follow the same
		/// pattern, while Delete and SelectAll do nothing in that case.
		/// </summary>
		public bool Cut()
		{
			fVnE.sVnG editTarget = this.cLnf();
			if (editTarget != null)
			{
				editTarget.Cut();
			}
			else
			{
				return false;
			}
			return true;
		}

		public bool Copy()
		{
			fVnE.sVnG editTarget = this.cLnf();
			if (editTarget == null)
			{
				return false;
			}
			editTarget.Copy();
			return true;
		}

		public bool Paste()
		{
			fVnE.sVnG editTarget = this.cLnf();
			if (editTarget == null)
			{
				return false;
			}
			editTarget.Paste();
			return true;
		}

		public void Delete()
		{
			fVnE.sVnG editTarget = this.cLnf();
			if (editTarget != null)
			{
				editTarget.Delete();
			}
		}

		public void SelectAll()
		{
			fVnE.sVnG editTarget = this.cLnf();
			if (editTarget != null)
			{
				editTarget.SelectAll();
			}
		}

		[SpecialName]
		public global::Geometry.Rect LLei()
		{
			return ((global::AppUI.IAppWindow)this.KLnS()).Rect;
		}

		public bool IsClosed
		{
			get
			{
				// A missing view counts as closed.
				yVnf.pVnQ view = this.KLnS();
				if (view != null)
				{
					return view.IsClosed;
				}
				return true;
			}
		}

		public void CloseClient()
		{
			((global::AppUI.IAppWindow)this.KLnS()).Close();
			global::MIyr.MemoryCollector.Collect();
		}

		public bool MLeY(string _externalFileName)
		{
			// Returns true whatever trOv does, unlike JLe3, which returns FrOn's result.
			this.zHb().HFq().trOv(_externalFileName, true);
			return true;
		}

		public bool JLe3(string _externalFileName)
		{
			return this.zHb().HFq().FrOn(_externalFileName);
		}

		public void wLeG(bool? value)
		{
		}

		[SpecialName]
		public string jLeE()
		{
			return this.XjO;
		}

		[SpecialName]
		public void VLew(string value)
		{
			// Cs3 fires on every set, even when the value is unchanged.
			this.XjO = value;
			this.Cs3(EventArgs.Empty);
		}

		public void aLet()
		{
			if (this.fLer() != null)
			{
				// The folder id and set are captured before the reset so that the reload can reuse
				// them.
				Guid folderID = this.hHh();
				Guid set = Editor.Pcjo();
				using (this.PHG().TabManager.srdk())
				{
					// The reset runs inside the tab manager's srdk scope, and it calls the base
					// nLec rather than this class's nLec.
					base.nLec(Guid.Empty, Guid.Empty, false);
				}
				this.zTF.Clear();
				this.SHQ(null);
				this.nLec(folderID, set, false);
			}
			// DLnw runs whether or not fLer is null.
			this.DLnw();
		}

		public void CommitOuterObject(bool clearEditors = true)
		{
			if (clearEditors)
			{
				this.vLn0(this.eLnZ(), null);
			}
			if (this.fLer() != null)
			{
				this.PHG().gbX();
			}
			this.pLeV();
			// Pending QjI items are flushed only when fLer's rFrX equals hLn7. They are grouped by
			// WWho, each group is passed to Ssp, and the list is then cleared so the same items
			// are not passed again.
			if (this.fLer() != null && this.fLer().rFrX() == this.hLn7())
			{
				this.AsJ();
				foreach (sVPy.lVPc<cOam.GOad, cOam.GOad> group in eVaz.mVap.RV7y<cOam.GOad, cOam.GOad>(this.QjI, (cOam.GOad item) => item.WWho))
				{
					this.Ssp(group.Group);
				}
				this.QjI.Clear();
			}
		}

		private void p9t()
		{
			// Each call adds another subscription, so calling p9t twice would make each handler
			// run twice per fire.
			this.qLnu().FindAll.Info.OnFire += new EventHandler(this.OnFindAll);
			this.qLnu().Find.Info.OnFire += new EventHandler(this.OnFind);
			this.qLnu().Replace.Info.OnFire += new EventHandler(this.OnReplace);
			this.qLnu().AlignTextLeft.Info.OnFire += new EventHandler(this.OnAlignTextLeft);
			this.qLnu().AlignTextCenter.Info.OnFire += new EventHandler(this.OnAlignTextCenter);
			this.qLnu().AlignTextRight.Info.OnFire += new EventHandler(this.OnAlignTextRight);
		}

		private void OnAlignTextRight(object sender, EventArgs e)
		{
			this.aLne(null);
			Controller.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Far;
		}

		private void OnAlignTextCenter(object sender, EventArgs e)
		{
			this.aLne(null);
			Controller.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
		}

		private void OnAlignTextLeft(object sender, EventArgs e)
		{
			this.aLne(null);
			Controller.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Near;
		}

		private void OnReplace(object sender, EventArgs e)
		{
			// The three find handlers differ only in the FindReplaceMode they pass.
			ClientApp.AppHost.GetConnections().PLlS(this, FindReplaceMode.Replace);
		}

		private void OnFindAll(object sender, EventArgs e)
		{
			ClientApp.AppHost.GetConnections().PLlS(this, FindReplaceMode.SearchAll);
		}

		private void OnFind(object sender, EventArgs e)
		{
			ClientApp.AppHost.GetConnections().PLlS(this, FindReplaceMode.Search);
		}

		[SpecialName]
		public bool aLed()
		{
			return this.HjA;
		}

		[SpecialName]
		public void GLem(bool value)
		{
			this.HjA = value;
		}

		[SpecialName]
		public bool WTg()
		{
			return this.LLnv() != null;
		}

		[SpecialName]
		private bool SingleKeyShortcutsAllowed()
		{
			// Single-key shortcuts need the client setting and also need LLnv to return null.
			return ClientSettings.AllowSingleKeyShortcuts && !this.WTg();
		}

		public void m9v(S18i.p18b keyEvent)
		{
			// When a18Y is true, the event is left as it is and is not marked.
			if (keyEvent.a18Y())
			{
				return;
			}
			AxKeys keys = AIVB.sIVi.PIVo(keyEvent.Q18m());
			// Shortcut tables win over the fixed combinations below. J18n(true) marks the event as
			// handled.
			if (this.HandleShortcut(keys))
			{
				keyEvent.J18n(true);
				return;
			}
			if (keys == (AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control))
			{
				// When aLed is true, the combination is ignored and the event stays unmarked.
				if (this.aLed())
				{
					return;
				}
				this.aLne(null);
				Controller.nMd0();
				keyEvent.J18n(true);
			}
			else if (keys == (AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control))
			{
				if (this.aLed())
				{
					return;
				}
				this.aLne(null);
				Controller.dMdX();
				keyEvent.J18n(true);
			}
			else if (keys == (AxKeys.U | AxKeys.Control))
			{
				if (this.aLed())
				{
					return;
				}
				this.aLne(null);
				Controller.bMdS();
				keyEvent.J18n(true);
			}
		}

		private bool HandleShortcut(AxKeys keys)
		{
			// The checks run in order, and the first one that succeeds stops the chain: single-key
			// table kMDX, then EMDZ, then FMDS, then digit keys.
			return this.TrySingleKeyShortcut(keys) || this.TryPrimaryShortcut(keys) || this.TrySecondaryShortcut(keys) || this.TryApplyNumberKey(keys);
		}

		private bool TrySingleKeyShortcut(AxKeys keys)
		{
			return this.SingleKeyShortcutsAllowed() && this.TryInvokeShortcut(keys, this.qLnu().kMDX);
		}

		private bool TryPrimaryShortcut(AxKeys keys)
		{
			return this.TryInvokeShortcut(keys, this.qLnu().EMDZ);
		}

		private bool TrySecondaryShortcut(AxKeys keys)
		{
			return this.TryInvokeShortcut(keys, this.qLnu().FMDS);
		}

		private bool TryInvokeShortcut(AxKeys keys, Dictionary<AxKeys, HMfC.RMfD> shortcuts)
		{
			HMfC.RMfD command;
			bool flag;
			// A missing key, or a command whose VMvM returns false, gives false. Only a successful
			// command gets Info.Value set to true.
			if (shortcuts.TryGetValue(keys, out command))
			{
				flag = command.VMvM();
			}
			else
			{
				flag = false;
			}
			if (flag)
			{
				command.Info.Value = true;
			}
			return flag;
		}

		private bool TryApplyNumberKey(AxKeys keys)
		{
			// Digit keys are ignored when any of the three Bcum checks on McTM holds, when
			// single-key shortcuts are off, when a modifier is held, when the selection is empty,
			// or when the key is not a top-row or numeric-pad digit.
			if (Bcum.mcud.ucuQ(Editor.McTM()))
			{
				return false;
			}
			if (Bcum.mcud.Shape(Editor.McTM()))
			{
				return false;
			}
			if (Bcum.mcud.Wcun(Editor.McTM()))
			{
				return false;
			}
			bool flag = global::Quaratia.Constants.AxKeysExtensions.Range(keys, AxKeys.NumPad0, AxKeys.NumPad9);
			bool flag2 = global::Quaratia.Constants.AxKeysExtensions.Range(keys, AxKeys.D0, AxKeys.D9) || flag;
			if (!this.SingleKeyShortcutsAllowed())
			{
				return false;
			}
			if (global::Quaratia.Constants.AxKeysExtensions.Modifier(keys) != AxKeys.None)
			{
				return false;
			}
			if (Editor.Selection.IsEmpty())
			{
				return false;
			}
			if (!flag2)
			{
				return false;
			}
			// Numeric-pad keys are converted with AsNotModifier before their integer value is
			// taken. Top-row keys use their raw value.
			double num = flag ? ((double)((int)global::Quaratia.Constants.AxKeysExtensions.AsNotModifier(keys))) : ((double)((int)keys));
			// For a key value of 49: 1 - (44 - 49) / 10 = 1.5. Each step of one in the key value
			// changes the result by 0.1.
			double num2 = 1.0 - (44.0 - num) / 10.0;
			Controller.xMdu(num2);
			return true;
		}

		private void M9S(object sender, EventArgs e)
		{
			// The static popup GTu is hidden only if set. NwS is null-checked before its Client is
			// compared with LH9, and ngXn is called only on a match.
			this.zTF.Clear();
			global::KUeR.rUeC popup = MsA.GTu;
			if (popup != null)
			{
				popup.Hide();
			}
			if (x3P.P36.NwS != null && this.LH9().Equals(x3P.P36.NwS.Client))
			{
				x3P.P36.NwS.ngXn();
			}
			this.NHN().Qdw();
		}
	}
}
