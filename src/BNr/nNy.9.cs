/*
 * Connects the editor's view commands and document events to the diagram editor control. Most
 * handlers cast the sender to a Command and copy its boolean Value into one editor display option.
 * The web and print layout handlers also adjust each other's command so that at least one of the
 * two stays on. NyX moves the document-state subscription from the previous document to the
 * current one, and each state change then refreshes panel visibility. Zoom text is turned into a
 * fit action or a clamped scale by gJ7.
 */
using System;
using System.Runtime.CompilerServices;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform.Configuration;

namespace BNr;

public partial class nNy : GridDefinitions.GridDefinition, BJx.qJb, yoj.Kow, RJr.VJy, urkE.KrkT, pJN.kJe
{
	[SpecialName]
	public Guid NFYf()
	{
		// With no U4g there is no identifier to report, so Guid.Empty is returned.
		if (U4g != null)
		{
			return U4g.PFVq();
		}
		return Guid.Empty;
	}

	private void OnEditActivated(object a, t5F.d51 b)
	{
		// The editor call runs when either condition holds: the event argument's flag is set, or
		// the editor's SG89 value is a NumericSpinBox.
		if (b.uq30() || Editor.SG89() is Quaratia.NumericSpinBox)
		{
			Editor.xGX5(true);
		}
	}

	private void OnWebLayoutChanged(object a, EventArgs b)
	{
		bool value = (bool)((Quaratia.Commands.Command)a).Value;
		bool value2 = (bool)Client.KF3R().PrintLayout.Info.Value;
		// Web turned on while print is on clears print. Web turned off while print is off sets web
		// back on, so these handlers never leave both layouts off.
		if (value && value2)
		{
			Client.KF3R().PrintLayout.Info.Value = false;
		}
		else if (!value && !value2)
		{
			Client.KF3R().WebLayout.Info.Value = true;
		}
	}

	private void OnPrintLayoutChanged(object a, EventArgs b)
	{
		bool value = (bool)((Quaratia.Commands.Command)a).Value;
		// Print guides follow the print command only while web layout is on. Turning print on then
		// clears web, and turning print off with web already off sets print back on.
		if ((bool)Client.KF3R().WebLayout.Info.Value)
		{
			Editor.ShowPrintGuides = value;
			if (value)
			{
				Client.KF3R().WebLayout.Info.Value = false;
			}
		}
		else if (!value)
		{
			Client.KF3R().PrintLayout.Info.Value = true;
		}
	}

	private void OnEditorOptionChanged(object a, EventArgs b)
	{
		Editor.sG02((bool)((Quaratia.Commands.Command)a).Value);
	}

	private void OnShowHaloChanged(object a, EventArgs b)
	{
		Editor.ShowHalo = (bool)((Quaratia.Commands.Command)a).Value;
	}

	private void OnShowLocSizeTooltipChanged(object a, EventArgs b)
	{
		Editor.ShowLocSizeTooltip = (bool)((Quaratia.Commands.Command)a).Value;
	}

	private void OnMaskHiddenObjectsChanged(object a, EventArgs b)
	{
		Editor.MaskHiddenObjects = (bool)((Quaratia.Commands.Command)a).Value;
	}

	private void OnMaskMastersChanged(object a, EventArgs b)
	{
		Editor.MaskMasters = (bool)((Quaratia.Commands.Command)a).Value;
	}

	private void OnMaskDynamicPanelsChanged(object a, EventArgs b)
	{
		Editor.MaskDynamicPanels = (bool)((Quaratia.Commands.Command)a).Value;
	}

	private void OnMaskRepeatersChanged(object a, EventArgs b)
	{
		Editor.MaskRepeaters = (bool)((Quaratia.Commands.Command)a).Value;
	}

	private void OnMaskHyperlinksChanged(object a, EventArgs b)
	{
		Editor.MaskHyperlinks = (bool)((Quaratia.Commands.Command)a).Value;
	}

	private void OnMaskImageMapsChanged(object a, EventArgs b)
	{
		Editor.MaskImageMaps = (bool)((Quaratia.Commands.Command)a).Value;
	}

	private void OnShowBackgroundStylesChanged(object a, EventArgs b)
	{
		Editor.ShowBackgroundStyles = (bool)((Quaratia.Commands.Command)a).Value;
	}

	private void OnDocumentChangeStarted(object a, EventArgs b)
	{
	}

	private void OnDocumentChanged(object a, C5a.j5B<DocumentChangeAction> b)
	{
	}

	public void NyX(bool a)
	{
		// The handler is detached from the old document before X42 is replaced; otherwise the old
		// document would keep refreshing panel visibility.
		if (X42 != null)
		{
			X42.Tn2w(new EventHandler<V56.i5U<int>>(OnDocumentStateChanged));
		}
		X42 = Client.bF35();
		if (X42 != null)
		{
			// SSX runs only when the active configuration allows page notes.
			if (Configurations.Active.AllowPageNotes)
			{
				SSX();
			}
			WJt.MO2p(X42);
			R4j.rOOC(X42);
			X42.Bn2W(new EventHandler<V56.i5U<int>>(OnDocumentStateChanged));
		}
		// uJC and TabManager are updated even when X42 is null.
		uJC.fFN(X42);
		TabManager.kjJl(a);
	}

	private void OnDocumentStateChanged(object a, EventArgs b)
	{
		UpdatePanelVisibility();
	}

	private void UpdatePanelVisibility()
	{
		// Visible is written only when it differs from the state TJH reports.
		bool flag = TJH();
		if (flag)
		{
			if (!uJC.Visible)
			{
				uJC.Visible = true;
			}
		}
		else if (uJC.Visible)
		{
			uJC.Visible = false;
		}
	}

	private void OnOpenReferencedPage(object a, C5a.j5B<ReferenceDiagramObject> b)
	{
		Client.CommitOuterObject(true);
		Guid packageId = b.Value.ReferredPage.PackageId;
		// default(Guid) is Guid.Empty, which is passed as the second argument to uFYD.
		Guid guid = default(Guid);
		Client.uFYD(packageId, guid, false);
	}

	private void OnOpenRepeater(object a, C5a.j5B<Repeater> b)
	{
		Client.CommitOuterObject(true);
		Client.uFYD(b.Value.TngZ().PFVq(), b.Value.BaseDiagram.EmsJ(), false);
	}

	private void OnZoomValueChanged(object a, EventArgs b)
	{
		// The zoom command's value is passed to gJ7 as text, so it takes the same preset and
		// percentage path as typed input.
		gJ7(uJd().Info.Value.ToString());
	}

	private void OnEditorCommand(object a, EventArgs b)
	{
		Editor.uGDz();
	}

	private void OnEditorUpdate(object a, EventArgs b)
	{
		Editor.YGD8(update: true);
	}

	private void OnFitToSelection(object a, EventArgs b)
	{
		Editor.HGD0(boundToSelection: true);
	}

	private void OnFitToPage(object a, EventArgs b)
	{
		Editor.HGD0(boundToSelection: false);
	}

	private void OnZoomPresetSelected(object a, EventArgs b)
	{
		uJd().Info.Value = Wrkl.irkj.XcaN;
	}

	/// <summary>
	/// Two preset strings call HGD0; the fit-to-selection preset also calls C5T. Any other text has
	/// a configured substring removed and is read as a percentage. For example, "150" gives 1.5,
	/// "5" gives 0.05 clamped to 0.1, and "2000" gives 20 clamped to 10. Text that doesn't parse is
	/// ignored.
	/// </summary>
	public void gJ7(string a)
	{
		if (a == Wrkl.irkj.WcaX)
		{
			Editor.HGD0(boundToSelection: false);
			return;
		}
		if (a == Wrkl.irkj.pcaB)
		{
			Editor.HGD0(boundToSelection: true);
			C5T();
			return;
		}
		if (double.TryParse(a.Replace(fraD.xraI.qESJ(19288), ""), out double result))
		{
			Editor.sGCJ(global::MathUtilities.MathExtensions.Clamp(result / 100.0, 0.1, 10.0));
		}
	}

	public void YJG(Guid a, Guid b)
	{
		// Guid.Empty stands for "no current diagram" when the editor has none.
		Guid current = (Editor.sG8W() != null) ? Editor.sG8W().vngU() : Guid.Empty;
		// Navigation happens only when the package or the diagram differs from what is shown.
		if (a != Client.viB() || b != current)
		{
			Client.uFYD(a, b, false);
		}
	}

	private FRF.sR1 FindDiagramObject(Guid a)
	{
		mRL.NRt nRt = Client.SFY9();
		// With no current object from SFY9, the lookup yields null rather than searching.
		if (nRt == null)
		{
			return null;
		}
		return nRt.DiagramObjects.pgnS(a, true, false, false);
	}

	private void OnObjectPlaced(object a, UJo.SearchResultEventArgs b)
	{
		gJQ.SearchMatch item = b.GetResult().X22Q();
		// Only text matches are placed in the editor; other result kinds are ignored.
		if (!item.IsTextObject())
		{
			return;
		}
		// GetTarget is cast to sR1, and a null target skips the YGX1 call.
		FRF.sR1 sR = (FRF.sR1)item.GetTarget();
		if (sR != null)
		{
			Editor.YGX1(sR, item.GetStart(), item.GetLength(), b.GetResult().o22h());
		}
	}

	static nNy()
	{
		// Lraj.eraw.uYtZJ6 runs before any array is built.
		Lraj.eraw.uYtZJ6();
		v44 = new string[3]
		{
			DfF.nf1.i2JE(fraD.xraI.qESJ(19402)),
			DfF.nf1.i2JE(fraD.xraI.qESJ(19444)),
			DfF.nf1.i2JE(fraD.xraI.qESJ(17322))
		};
		x4d = new string[2]
		{
			fraD.xraI.qESJ(19486),
			fraD.xraI.qESJ(19524)
		};
		// Each of the three u4k slots starts at -1.
		u4k = new int[3] { -1, -1, -1 };
		q4A = new string[3]
		{
			DfF.nf1.i2JE(fraD.xraI.qESJ(19562)),
			DfF.nf1.i2JE(fraD.xraI.qESJ(19600)),
			DfF.nf1.i2JE(fraD.xraI.qESJ(19646))
		};
		j46 = new string[3]
		{
			fraD.xraI.qESJ(15620),
			fraD.xraI.qESJ(15648),
			fraD.xraI.qESJ(15688)
		};
		// L4s and V4m are sized here but left with null entries.
		L4s = new BrbP.Jrb4[3];
		j4x = new string[7]
		{
			DfF.nf1.i2JE(fraD.xraI.qESJ(19682)),
			DfF.nf1.i2JE(fraD.xraI.qESJ(19708)),
			fraD.xraI.qESJ(19750),
			DfF.nf1.i2JE(fraD.xraI.qESJ(19756)),
			DfF.nf1.i2JE(fraD.xraI.qESJ(19800)),
			DfF.nf1.i2JE(fraD.xraI.qESJ(19834)),
			DfF.nf1.i2JE(fraD.xraI.qESJ(19868))
		};
		s49 = new string[7]
		{
			fraD.xraI.qESJ(15894),
			fraD.xraI.qESJ(15812),
			"",
			fraD.xraI.qESJ(15720),
			fraD.xraI.qESJ(15756),
			fraD.xraI.qESJ(15784),
			fraD.xraI.qESJ(15850)
		};
		V4m = new BrbP.Jrb4[7];
		D4U = new string[3]
		{
			DfF.nf1.i2JE(fraD.xraI.qESJ(19934)),
			DfF.nf1.i2JE(fraD.xraI.qESJ(19946)),
			DfF.nf1.i2JE(fraD.xraI.qESJ(19960))
		};
		a4Q = new string[3]
		{
			fraD.xraI.qESJ(15350),
			fraD.xraI.qESJ(15386),
			fraD.xraI.qESJ(15424)
		};
		t4L = new BrbP.Jrb4[3]
		{
			t7O.c77.cut_16,
			t7O.c77.copy_16,
			t7O.c77.paste_16
		};
		j4h = new string[5]
		{
			DfF.nf1.i2JE(fraD.xraI.qESJ(19960)),
			fraD.xraI.qESJ(19750),
			DfF.nf1.i2JE(fraD.xraI.qESJ(19976)),
			DfF.nf1.i2JE(fraD.xraI.qESJ(20002)),
			DfF.nf1.i2JE(fraD.xraI.qESJ(20040))
		};
		s4o = new string[6]
		{
			fraD.xraI.qESJ(15424),
			"",
			fraD.xraI.qESJ(15918),
			fraD.xraI.qESJ(15972),
			fraD.xraI.qESJ(15940),
			fraD.xraI.qESJ(16026)
		};
		// Only the first slot of O4K holds an image (paste); the other four are null.
		O4K = new BrbP.Jrb4[5]
		{
			t7O.c77.paste_16,
			null,
			null,
			null,
			null
		};
	}

	/// <summary>
	/// The explicit interface member forwards to the class's own Focus.
	/// </summary>
	void urkE.KrkT.Focus()
	{
		Focus();
	}

	/// <summary>
	/// A guide matches only when it is unlocked and both its adaptive view set id and its view id
	/// equal those derived from the current document.
	/// </summary>
	private bool IsLocationForCurrentView(RulerGuides.RulerGuide a)
	{
		if (a.Locked)
		{
			return false;
		}
		if (a.AdaptiveViewSetId != FjO.fj7.hYBS(Client.bF35().Cn2r()))
		{
			return false;
		}
		return a.ViewId == FjO.fj7.dYBF(Client.bF35().CurrentAdaptiveView);
	}

	private bool MatchesCurrentView(RulerGuides.RulerGuide a)
	{
		if (a.Locked)
		{
			return false;
		}
		if (a.AdaptiveViewSetId != FjO.fj7.hYBS(Client.bF35().Cn2r()))
		{
			return false;
		}
		return a.ViewId == FjO.fj7.dYBF(Client.bF35().CurrentAdaptiveView);
	}

	private bool IsAtEditorPoint(FRF.sR1 a)
	{
		// skipEnlargement is false, so the hit test does not skip enlargement.
		return a.IsAtPoint(Editor.EG8k(), skipEnlargement: false);
	}

	private void SetPendingFlag(bool a)
	{
		// SetPendingFlag overwrites g4W with the given value.
		g4W = a;
	}

	private void UpdatePendingFlag(bool a)
	{
		// UpdatePendingFlag does the same as SetPendingFlag: it overwrites g4W.
		g4W = a;
	}
}
