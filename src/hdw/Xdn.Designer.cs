namespace hdw
{
	using System;

	public abstract partial class Xdn : Ppf.opO
	{
		public bool NCQo()
		{
			if (cCAx() == null)
			{
				return false;
			}
			if (PCAU().Team.FvBh())
			{
				return PCAU().Team.BvsA(cCAx().WCEd()).CanSubmit;
			}
			return true;
		}

		private static void SetCutCopyEnabled(bool enabled)
		{
			kxd().DCA6().Cut.eWdI(enabled);
			kxd().DCA6().Copy.eWdI(enabled);
		}

		private static void SetPasteEnabled(bool enabled)
		{
			kxd().DCA6().Paste.eWdI(enabled);
		}

		private static void SetDeleteEnabled(bool enabled)
		{
			kxd().DCA6().Delete.eWdI(enabled);
		}

		private static void SetSelectAllEnabled(bool enabled)
		{
			kxd().DCA6().SelectAll.eWdI(enabled);
		}

		private static void SetUndoEnabled(bool enabled)
		{
			kxd().DCA6().Undo.eWdI(enabled);
		}

		private static void SetRedoEnabled(bool enabled)
		{
			kxd().DCA6().Redo.eWdI(enabled);
		}

		public void Uax(bool value)
		{
			uiG = value;
		}

		public void Mai(bool value)
		{
			ViE = value;
		}

		public bool FaP()
		{
			if (uiG)
			{
				return true;
			}
			return ViE;
		}

		public void cRS(uXQ.IMasterCacheEntry page)
		{
			if (ReferenceEquals(nCAP(), page))
			{
				tRn();
			}
		}

		public void tRn()
		{
			gXH.XXd editor = CCAr();
			if (editor != null)
			{
				SetCutCopyEnabled(editor.JCQF());
				SetPasteEnabled(editor.BCQc());
				SetDeleteEnabled(editor.vCQa());
				SetSelectAllEnabled(editor.dCQY());
			}
			else
			{
				SetCutCopyEnabled(false);
				SetPasteEnabled(false);
				SetDeleteEnabled(false);
				SetSelectAllEnabled(false);
			}

			object selection = sCAA();
			hXx.xXs textSelection = selection as hXx.xXs;
			if (textSelection != null)
			{
				SetRedoEnabled(textSelection.HCQe());
				SetUndoEnabled(textSelection.wCQi());
				return;
			}

			Ipz.apm objectSelection = selection as Ipz.apm;
			if (objectSelection == null)
			{
				return;
			}

			bool canRedo;
			if (objectSelection.HCQe())
			{
				canRedo = Wgh.zgc.PTqx<global::MelsaVanLib.Edits.CommandEditBase>(fRN(objectSelection));
			}
			else
			{
				canRedo = false;
			}
			SetRedoEnabled(canRedo);

			bool canUndo;
			if (objectSelection.wCQi())
			{
				canUndo = Wgh.zgc.PTqx<global::MelsaVanLib.Edits.CommandEditBase>(VRc(objectSelection));
			}
			else
			{
				canUndo = false;
			}
			SetUndoEnabled(canUndo);
		}

		public bool Cut()
		{
			gXH.XXd editor = CCAr();
			if (editor != null)
			{
				editor.Cut();
				return true;
			}
			return false;
		}

		public bool Copy()
		{
			gXH.XXd editor = CCAr();
			if (editor != null)
			{
				editor.Copy();
				return true;
			}
			return false;
		}

		public bool Paste()
		{
			gXH.XXd editor = CCAr();
			if (editor != null)
			{
				editor.Paste();
				return true;
			}
			return false;
		}

		public void Delete()
		{
			gXH.XXd editor = CCAr();
			if (editor != null)
			{
				editor.Delete();
			}
		}

		public void SelectAll()
		{
			gXH.XXd editor = CCAr();
			if (editor != null)
			{
				editor.SelectAll();
			}
		}

		public gxqi.Qxqy MCQj()
		{
			return ((EO3.kOV)RCAD()).Rect;
		}

		public bool IsClosed
		{
			get
			{
				WXG.XX8 client = RCAD();
				if (client != null)
				{
					return client.IsClosed;
				}
				return true;
			}
		}

		public void CloseClient()
		{
			((EO3.kOV)RCAD()).Close();
			UVw.iVn.VTK5();
		}

		public bool YCQC(string name)
		{
			fxV().I4f().Kt0g(name, true);
			return true;
		}

		public bool LCQV(string name)
		{
			return fxV().I4f().Vt0P(name);
		}

		public void GCQ7(bool? value)
		{
		}

		public string bCQw()
		{
			return ViI;
		}

		public void ACQX(string value)
		{
			ViI = value;
			uON(System.EventArgs.Empty);
		}

		public void NCQB()
		{
			if (cCAx() != null)
			{
				System.Guid a = ux6();
				System.Guid b = Editor.GetOpenDiagramId();
				using (Disposables.DisposableAction tabLock = Ixc().TabManager.yt39())
				{
					this.DCAH(System.Guid.Empty, default(System.Guid), false);
				}
				iaD.Clear();
				Vxp(null);
				DCAH(a, b, false);
			}
			UCAX();
		}

		public void CommitOuterObject(bool clearEditors = true)
		{
			if (clearEditors)
			{
				bCAM(nCAP(), null);
			}
			if (cCAx() != null)
			{
				Ixc().egp();
			}
			dCAb();
			if (cCAx() == null)
			{
				return;
			}
			if (!ReferenceEquals(cCAx().uCEn(), rCA5()))
			{
				return;
			}
			wRi();
			foreach (DrW.grK<gzw.qzn, gzw.qzn> group in Wgh.zgc.STqm<gzw.qzn, gzw.qzn>(pendingCommands, new YgM.igb<gzw.qzn, gzw.qzn>(cc.cmi.cnm)))
			{
				lRP(group.Group);
			}
			pendingCommands.Clear();
		}

		private void bRU()
		{
			DCA6().Find.Info.uW9Q(new System.EventHandler(OnFind));
			DCA6().FindAll.Info.uW9Q(new System.EventHandler(OnFindAll));
			DCA6().Replace.Info.uW9Q(new System.EventHandler(OnReplace));
			DCA6().AlignTextLeft.Info.uW9Q(new System.EventHandler(OnAlignTextLeft));
			DCA6().AlignTextCenter.Info.uW9Q(new System.EventHandler(OnAlignTextCenter));
			DCA6().AlignTextRight.Info.uW9Q(new System.EventHandler(OnAlignTextRight));
		}

		private void OnAlignTextRight(object sender, EventArgs e)
		{
			XCAQ(null);
			Controller.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Far;
		}

		private void OnAlignTextCenter(object sender, EventArgs e)
		{
			XCAQ(null);
			Controller.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
		}

		private void OnAlignTextLeft(object sender, EventArgs e)
		{
			XCAQ(null);
			Controller.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near;
		}

		private void OnReplace(object sender, EventArgs e)
		{
			TdI.AppEngine.esm().YCsM(this, Quaratia.Platform.FindReplaceMode.Replace);
		}

		private void OnFindAll(object sender, EventArgs e)
		{
			TdI.AppEngine.esm().YCsM(this, Quaratia.Platform.FindReplaceMode.SearchAll);
		}

		private void OnFind(object sender, EventArgs e)
		{
			TdI.AppEngine.esm().YCsM(this, Quaratia.Platform.FindReplaceMode.Search);
		}

		public bool gCQT()
		{
			return cil;
		}

		public void JCQq(bool value)
		{
			cil = value;
		}

		public bool Ma3()
		{
			return sCAv() != null;
		}

		private bool CanHandleOuterShortcut()
		{
			if (pdN.Yd3.FW9)
			{
				return !Ma3();
			}
			return false;
		}

		public void kRj(Cvq.gv7 args)
		{
			if (args.dvP0())
			{
				return;
			}

			Quaratia.Constants.AxKeys key = hVv.VV2.RT1P(args.ivPu());
			if (TryHandleShortcut(key))
			{
				args.RvPa(true);
				return;
			}

			if (key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control))
			{
				if (!gCQT())
				{
					XCAQ(null);
					Controller.cWDl();
					args.RvPa(true);
				}
				return;
			}

			if (key == (Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control))
			{
				if (!gCQT())
				{
					XCAQ(null);
					Controller.VWDC();
					args.RvPa(true);
				}
				return;
			}

			if (key == (Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Control))
			{
				if (!gCQT())
				{
					XCAQ(null);
					Controller.DWDD();
					args.RvPa(true);
				}
			}
		}

		private bool TryHandleShortcut(Quaratia.Constants.AxKeys key)
		{
			if (TryOuterShortcut(key))
			{
				return true;
			}
			if (TryPrimaryShortcut(key))
			{
				return true;
			}
			if (TrySecondaryShortcut(key))
			{
				return true;
			}
			return txM(key);
		}

		private bool TryOuterShortcut(Quaratia.Constants.AxKeys key)
		{
			if (CanHandleOuterShortcut())
			{
				return TryInvokeShortcut(key, DCA6().AWY2);
			}
			return false;
		}

		private bool TryPrimaryShortcut(Quaratia.Constants.AxKeys key)
		{
			return TryInvokeShortcut(key, DCA6().nWYf);
		}

		private bool TrySecondaryShortcut(Quaratia.Constants.AxKeys key)
		{
			return TryInvokeShortcut(key, DCA6().TWY5);
		}

		private bool TryInvokeShortcut(
		  Quaratia.Constants.AxKeys key,
		  System.Collections.Generic.Dictionary<Quaratia.Constants.AxKeys, jxTc.fxTB> commands)
		{
			jxTc.fxTB command;
			bool handled;
			if (commands.TryGetValue(key, out command))
			{
				handled = command.gWdE();
			}
			else
			{
				handled = false;
			}
			if (handled)
			{
				command.Info.Value = true;
			}
			return handled;
		}
	}
}
