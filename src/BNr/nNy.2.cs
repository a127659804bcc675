/*
 * Connects the editor's commands to this nNy grid definition's handler methods and handles a few
 * of those commands directly. HookCommandHandlers takes each command from Client.KF3R() or the
 * static Wrkl.irkj set and passes a handler to its Info.ncof. It also builds 27 more commands from
 * three position-matched arrays and hands them, plus a one-entry list command, to EFY6().
 * OnUnhookCommands passes the same handler methods for all 22 Wrkl.irkj commands to qcoT. The
 * small accessor methods each return one member of Client.KF3R(), and the remaining handlers act
 * on Editor or Client for images, shapes, text fields and the current item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaratia.Platform;
using Quaratia;
using Wrkl;
                        
namespace BNr {						
	public partial class nNy : GridDefinitions.GridDefinition, BJx.qJb, yoj.Kow, RJr.VJy, urkE.KrkT, pJN.kJe
	{			
		/// <summary>
		/// Returns the ZoomList member of Client.KF3R(). HookCommandHandlers reaches this command
		/// and the other mode commands through these accessors, so changing what one returns
		/// changes which command's Info receives the matching handler.
		/// </summary>
		private DrkD.irkI ZoomListCommand()
		{
			return Client.KF3R().ZoomList;
		}

		/// <summary>
		/// Takes each of the 22 Wrkl.irkj commands that HookCommandHandlers passes to ncof and
		/// passes the same handler method to qcoT instead. Commands taken from Client.KF3R() are
		/// not touched here. New delegate instances are built for each call; C# delegates compare
		/// equal when their target and method match, so these match the ones built in
		/// HookCommandHandlers.
		/// </summary>
		private void OnUnhookCommands(object sender, EventArgs e)
		{
			Wrkl.irkj.MaskDynamicPanels.Info.qcoT(new EventHandler(MyM));
			Wrkl.irkj.MaskRepeaters.Info.qcoT(new EventHandler(oya));
			Wrkl.irkj.MaskImageMaps.Info.qcoT(new EventHandler(CyV));
			Wrkl.irkj.MaskHyperlinks.Info.qcoT(new EventHandler(ryH));
			Wrkl.irkj.MaskHiddenObjects.Info.qcoT(new EventHandler(yyW));
			Wrkl.irkj.MaskMasters.Info.qcoT(new EventHandler(Yyw));
			Wrkl.irkj.ShowFootnotes.Info.qcoT(new EventHandler(JyT));
			Wrkl.irkj.ShowHalo.Info.qcoT(new EventHandler(jyZ));
			Wrkl.irkj.ShowGrid.Info.qcoT(new EventHandler(z5E));
			Wrkl.irkj.SnapToGrid.Info.qcoT(new EventHandler(w5e));
			Wrkl.irkj.ShowGlobalGuides.Info.qcoT(new EventHandler(d5u));
			Wrkl.irkj.ShowPageGuides.Info.qcoT(new EventHandler(o5l));
			Wrkl.irkj.ShowAdaptiveGuides.Info.qcoT(new EventHandler(G5R));
			Wrkl.irkj.ShowPrintGuides.Info.qcoT(new EventHandler(C5i));
			Wrkl.irkj.LockGuides.Info.qcoT(new EventHandler(t53));
			Wrkl.irkj.SnapToGuides.Info.qcoT(new EventHandler(q5F));
			Wrkl.irkj.RenderGuidesInBack.Info.qcoT(new EventHandler(A5S));
			Wrkl.irkj.ShowGuideLocations.Info.qcoT(new EventHandler(T55));
			Wrkl.irkj.ShowBackgroundStyles.Info.qcoT(new EventHandler(DyD));
			Wrkl.irkj.ShowRulers.Info.qcoT(new EventHandler(k5I));
			Wrkl.irkj.ShowLocSizeTooltip.Info.qcoT(new EventHandler(GyP));
			Wrkl.irkj.SnapToObjects.Info.qcoT(new EventHandler(E5J));
			// The one call here that is not on a Wrkl.irkj command: vSe goes to qqD6 on
			// hOX.TOf.Current.
			hOX.TOf.Current.qqD6(new EventHandler(vSe));
		}

		/// <summary>
		/// Does nothing when Client.sFYo() returns null. Otherwise it calls sFYo() a second time to
		/// read its Guid through PFVq(), wraps that id with FHt.jHD.B2eT&lt;Guid&gt;, and passes it
		/// with Client to wZK.cZN.FO6M.
		/// </summary>
		private void OnOpenCurrentItem(object sender, EventArgs e)
		{
			if (Client.sFYo() != null)
			{
				Guid id = Client.sFYo().PFVq();
				wZK.cZN.FO6M(this.Client, FHt.jHD.B2eT<Guid>(id));
			}
		}

		private DrkD.irkI PointerIntersectModeCommand()
		{
			return Client.KF3R().PointerIntersectMode;
		}

		private DrkD.irkI PointerContainsModeCommand()
		{
			return Client.KF3R().PointerContainsMode;
		}

		private DrkD.irkI ConnectorModeCommand()
		{
			return Client.KF3R().ConnectorMode;
		}

		private DrkD.irkI VectorModeCommand()
		{
			return Client.KF3R().VectorMode;
		}

		private DrkD.irkI VectorEditModeCommand()
		{
			return Client.KF3R().VectorEditMode;
		}

		private DrkD.irkI RectangleModeCommand()
		{
			return Client.KF3R().RectangleMode;
		}

		private DrkD.irkI OvalModeCommand()
		{
			return Client.KF3R().OvalMode;
		}

		private DrkD.irkI LineModeCommand()
		{
			return Client.KF3R().LineMode;
		}

		/// <summary>
		/// Unlike the other accessors, this gets its command by calling the method AcPl() rather
		/// than by reading a property.
		/// </summary>
		private DrkD.irkI ShapeModeCommand()
		{
			return Client.KF3R().AcPl();
		}

		private DrkD.irkI InsertImageCommand()
		{
			return Client.KF3R().InsertImage;
		}

		/// <summary>
		/// Gives every editing command its handler, in four stages. First, named commands from
		/// Client.KF3R() and Wrkl.irkj each get a handler through Info.ncof. Next, 27 unnamed
		/// commands are built from the parallel arrays below and handed to EFY6().kcUo. Then
		/// LockObjects, UnlockObjects and InsertLink go to EFY6().mcUQ. Finally, a single list
		/// command goes to EFY6().tcUh.
		/// </summary>
		private void HookCommandHandlers()
		{
			XSW();
			Client.KF3R().LimboObjects.Info.ncof(new EventHandler(eye));
			Client.KF3R().Hidden.Info.ncof(new EventHandler(uyE));
			Client.KF3R().LockObjects.Info.ncof(new EventHandler(L5H));
			Client.KF3R().UnlockObjects.Info.ncof(new EventHandler(c5V));
			Client.KF3R().ResetZoom.Info.ncof(new EventHandler(TJj));
			Client.KF3R().CenterCanvas.Info.ncof(new EventHandler(UJr));
			Client.KF3R().ZoomToSelection.Info.ncof(new EventHandler(oyz));
			Client.KF3R().CenterSelection.Info.ncof(new EventHandler(Myt));
			Client.KF3R().MoveToOrigin.Info.ncof(new EventHandler(Gy8));
			ZoomListCommand().Info.ncof(new EventHandler(CyC));
			PointerIntersectModeCommand().Info.ncof(new EventHandler(hSU));
			PointerContainsModeCommand().Info.ncof(new EventHandler(FSQ));
			ConnectorModeCommand().Info.ncof(new EventHandler(tSL));
			VectorModeCommand().Info.ncof(new EventHandler(PSh));
			VectorEditModeCommand().Info.ncof(new EventHandler(tSo));
			RectangleModeCommand().Info.ncof(new EventHandler(RSK));
			OvalModeCommand().Info.ncof(new EventHandler(USf));
			LineModeCommand().Info.ncof(new EventHandler(WST));
			ShapeModeCommand().Info.ncof(new EventHandler(kSZ));
			Client.KF3R().XcP3().Info.ncof(new EventHandler(OnShapeSelected));
			InsertImageCommand().Info.ncof(new EventHandler(OnInsertImage));
			Client.KF3R().TextFieldMode.Info.ncof(new EventHandler(OnTextFieldMode));
			Client.KF3R().TextAreaMode.Info.ncof(new EventHandler(nS9));
			Client.KF3R().CheckboxMode.Info.ncof(new EventHandler(NSx));
			Client.KF3R().RadioButtonMode.Info.ncof(new EventHandler(USs));
			Client.KF3R().DroplistMode.Info.ncof(new EventHandler(iS6));
			Client.KF3R().ListBoxMode.Info.ncof(new EventHandler(hSA));
			Client.KF3R().DynamicPanelMode.Info.ncof(new EventHandler(zSk));
			Client.KF3R().RepeaterMode.Info.ncof(new EventHandler(wSd));
			Client.KF3R().InlineFrameMode.Info.ncof(new EventHandler(DS4));
			Client.KF3R().ImageMapMode.Info.ncof(new EventHandler(YSJ));
			Client.KF3R().ScreenshotMode.Info.ncof(new EventHandler(aSy));
			Client.KF3R().WidgetStyleDialog.Info.ncof(new EventHandler(O57));
			Client.KF3R().PageStyleDialog.Info.ncof(new EventHandler(O5G));
			Client.KF3R().CustomFieldsDialog.Info.ncof(new EventHandler(P5O));
			Client.KF3R().jcWr().Info.ncof(new EventHandler(y52));
			Client.KF3R().GlobalVariablesDialog.Info.ncof(new EventHandler(N5g));
			Client.KF3R().RaisedEventsDialog.Info.ncof(new EventHandler(q5q));
			Client.KF3R().WebLayout.Info.ncof(new EventHandler(RyK));
			Client.KF3R().PrintLayout.Info.ncof(new EventHandler(lyf));
			// These 22 Wrkl.irkj registrations must stay in step with the qcoT calls in
			// OnUnhookCommands. A command added here without a matching line there is left out
			// when OnUnhookCommands runs.
			Wrkl.irkj.MaskHiddenObjects.Info.ncof(new EventHandler(yyW));
			Wrkl.irkj.MaskMasters.Info.ncof(new EventHandler(Yyw));
			Wrkl.irkj.MaskDynamicPanels.Info.ncof(new EventHandler(MyM));
			Wrkl.irkj.MaskRepeaters.Info.ncof(new EventHandler(oya));
			Wrkl.irkj.MaskHyperlinks.Info.ncof(new EventHandler(ryH));
			Wrkl.irkj.MaskImageMaps.Info.ncof(new EventHandler(CyV));
			Wrkl.irkj.ShowFootnotes.Info.ncof(new EventHandler(JyT));
			Wrkl.irkj.ShowHalo.Info.ncof(new EventHandler(jyZ));
			Wrkl.irkj.ShowLocSizeTooltip.Info.ncof(new EventHandler(GyP));
			Wrkl.irkj.ShowBackgroundStyles.Info.ncof(new EventHandler(DyD));
			Wrkl.irkj.ShowRulers.Info.ncof(new EventHandler(k5I));
			Wrkl.irkj.ShowGrid.Info.ncof(new EventHandler(z5E));
			Wrkl.irkj.SnapToGrid.Info.ncof(new EventHandler(w5e));
			// GridSettings, CreateGuides, DeleteAllGuides, GuideSettings and ObjectSnapSettings
			// come from Client.KF3R(), so OnUnhookCommands does not pass them to qcoT.
			Client.KF3R().GridSettings.Info.ncof(new EventHandler(z51));
			Wrkl.irkj.ShowGlobalGuides.Info.ncof(new EventHandler(d5u));
			Wrkl.irkj.ShowPageGuides.Info.ncof(new EventHandler(o5l));
			Wrkl.irkj.ShowAdaptiveGuides.Info.ncof(new EventHandler(G5R));
			Wrkl.irkj.ShowPrintGuides.Info.ncof(new EventHandler(C5i));
			Wrkl.irkj.LockGuides.Info.ncof(new EventHandler(t53));
			Wrkl.irkj.SnapToGuides.Info.ncof(new EventHandler(q5F));
			Wrkl.irkj.RenderGuidesInBack.Info.ncof(new EventHandler(A5S));
			Wrkl.irkj.ShowGuideLocations.Info.ncof(new EventHandler(T55));
			Client.KF3R().CreateGuides.Info.ncof(new EventHandler(h5d));
			Client.KF3R().DeleteAllGuides.Info.ncof(new EventHandler(A5k));
			Client.KF3R().GuideSettings.Info.ncof(new EventHandler(X5y));
			Wrkl.irkj.SnapToObjects.Info.ncof(new EventHandler(E5J));
			Client.KF3R().ObjectSnapSettings.Info.ncof(new EventHandler(O54));
			// Names for the 27 commands built below. Entry i here, entry i of commandHandlers and
			// entry i of commandInfos describe the same command, so an insertion or removal must
			// be made at the same index in all three arrays.
			string[] commandNames = new string[]
			{
				fraD.xraI.qESJ(15174),
				fraD.xraI.qESJ(15212),
				fraD.xraI.qESJ(15248),
				fraD.xraI.qESJ(15294),
				fraD.xraI.qESJ(15350),
				fraD.xraI.qESJ(15386),
				fraD.xraI.qESJ(15424),
				fraD.xraI.qESJ(15464),
				fraD.xraI.qESJ(15522),
				fraD.xraI.qESJ(15556),
				fraD.xraI.qESJ(15586),
				fraD.xraI.qESJ(15620),
				fraD.xraI.qESJ(15648),
				fraD.xraI.qESJ(15688),
				fraD.xraI.qESJ(15720),
				fraD.xraI.qESJ(15756),
				fraD.xraI.qESJ(15784),
				fraD.xraI.qESJ(15812),
				fraD.xraI.qESJ(15850),
				fraD.xraI.qESJ(15894),
				fraD.xraI.qESJ(15918),
				fraD.xraI.qESJ(15940),
				fraD.xraI.qESJ(15972),
				fraD.xraI.qESJ(16004),
				fraD.xraI.qESJ(16026),
				fraD.xraI.qESJ(16062),
				fraD.xraI.qESJ(16090)
			};
			// Handlers for the 27 commands, matched to commandNames and commandInfos by position
			// only. The loop below walks this array's length. If commandInfos were shorter,
			// indexing it would throw IndexOutOfRangeException.
			EventHandler[] commandHandlers = new EventHandler[]
			{
				new EventHandler(G5Y),
				new EventHandler(E5c),
				new EventHandler(ey1),
				new EventHandler(uyu),
				new EventHandler(OyY),
				new EventHandler(ryn),
				new EventHandler(xyc),
				new EventHandler(zyI),
				new EventHandler(Hyp),
				new EventHandler(D5D),
				new EventHandler(b5N),
				new EventHandler(g50),
				new EventHandler(w5C),
				new EventHandler(c58),
				new EventHandler(zyR),
				new EventHandler(oyl),
				new EventHandler(Dyi),
				new EventHandler(wy3),
				new EventHandler(lyF),
				new EventHandler(CyS),
				new EventHandler(Dy5),
				new EventHandler(Fyy),
				new EventHandler(gyJ),
				new EventHandler(q5v),
				new EventHandler(j5b),
				new EventHandler(o5X),
				new EventHandler(z5B)
			};
			// Command objects for the 27 names. The ninth entry is a Prk1.Srkc built with false,
			// two null shortcuts and an empty array. All the others are urk9.EditCommand. Six
			// entries carry a first shortcut: three are built from combined AxKeys flags, and
			// three pair ControlShift, ControlShiftAlt or ControlAlt with V. Every other entry
			// passes null for both shortcuts.
			Quaratia.Commands.Command[] commandInfos = new Quaratia.Commands.Command[]
			{
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new Prk1.Srkc(false, (Quaratia.Commands.Shortcuts.CommandShortcut)null, (Quaratia.Commands.Shortcuts.CommandShortcut)null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(new Quaratia.Commands.Shortcuts.CommandShortcut(Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt), null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(new Quaratia.Commands.Shortcuts.CommandShortcut(Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt), null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(new Quaratia.Commands.Shortcuts.CommandShortcut(Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt), null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(new Quaratia.Commands.Shortcuts.CommandShortcut(Quaratia.Constants.AxKeys.ControlShift, Quaratia.Constants.AxKeys.V), null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(new Quaratia.Commands.Shortcuts.CommandShortcut(Quaratia.Constants.AxKeys.ControlShiftAlt, Quaratia.Constants.AxKeys.V), null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(new Quaratia.Commands.Shortcuts.CommandShortcut(Quaratia.Constants.AxKeys.ControlAlt, Quaratia.Constants.AxKeys.V), null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()),
				new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>())
			};
			// Arrange, group, align and distribute commands get their handlers the same way as the
			// commands above. Several are reached through methods such as hcfB() and IcTI() rather
			// than properties.
			Client.KF3R().BringToFront.Info.ncof(new EventHandler(S5Z));
			Client.KF3R().SendToBack.Info.ncof(new EventHandler(U5P));
			Client.KF3R().BringForward.Info.ncof(new EventHandler(k5W));
			Client.KF3R().SendBackward.Info.ncof(new EventHandler(w5w));
			Client.KF3R().Group.Info.ncof(new EventHandler(B5M));
			Client.KF3R().Ungroup.Info.ncof(new EventHandler(s5a));
			Client.KF3R().AlignWidgetsOption.Info.ncof(new EventHandler(w5t));
			Client.KF3R().hcfB().Info.ncof(new EventHandler(ryr));
			Client.KF3R().Hcf0().Info.ncof(new EventHandler(vyj));
			Client.KF3R().Jcft().Info.ncof(new EventHandler(oy7));
			Client.KF3R().QcTj().Info.ncof(new EventHandler(xyG));
			Client.KF3R().AlignWidgetsVertMiddle.Info.ncof(new EventHandler(byO));
			Client.KF3R().KcTg().Info.ncof(new EventHandler(Fy2));
			Client.KF3R().DistributeWidgetsOption.Info.ncof(new EventHandler(s5z));
			Client.KF3R().IcTI().Info.ncof(new EventHandler(cyg));
			// After the last handler is passed on, the next two lines cast the Info of
			// AlignWidgetsOption and DistributeWidgetsOption to qrk7.Erk5 to set their images.
			// That cast throws InvalidCastException if either Info is some other type.
			Client.KF3R().wcT1().Info.ncof(new EventHandler(Nyq));
			((qrk7.Erk5)Client.KF3R().AlignWidgetsOption.Info).Image = t7O.c77.align_left;
			((qrk7.Erk5)Client.KF3R().DistributeWidgetsOption.Info).Image = t7O.c77.distribute_horizontally;
			// Pairs each handler with the command at the same index before any command reaches
			// kcUo, so every command already holds its handler when it is handed over.
			for (int index = 0; index < commandHandlers.Length; index++)
			{
				commandInfos[index].ncof(commandHandlers[index]);
			}
			// DrkD.irkI.wchF receives the names and command objects together, so both arrays must
			// stay the same length and in the same order.
			EFY6().kcUo(DrkD.irkI.wchF(commandNames, commandInfos));
			// These three existing commands from Client.KF3R() go to mcUQ one at a time, separate
			// from the kcUo batch above.
			EFY6().mcUQ(Client.KF3R().LockObjects);
			EFY6().mcUQ(Client.KF3R().UnlockObjects);
			EFY6().mcUQ(Client.KF3R().InsertLink);
			// Builds a List-style command whose single shown label is the string i2JE returns for
			// qESJ(16122), paired by position with the single value Guid.Empty. A second label
			// would need a matching second value at the same index.
			Wrhg.urhS listInfo = new Wrhg.urhS(Quaratia.Platform.Component.Commands.ListStyle.List, new string[]
			{
				DfF.nf1.i2JE(fraD.xraI.qESJ(16122))
			}, new object[]
			{
				Guid.Empty
			}, 0, false, true);
			// C5p becomes the list's handler before the list is wrapped in a DrkD.irkI.
			listInfo.ncof(new EventHandler(C5p));
			// Wraps the list in a named command with its four remaining arguments null, then hands
			// it to tcUh as a one-element array.
			DrkD.irkI listCommand = new DrkD.irkI(fraD.xraI.qESJ(16138), listInfo, null, null, null, null);
			EFY6().tcUh(new DrkD.irkI[]
			{
				listCommand
			});
		}

		/// <summary>
		/// Passes straight to Editor.InsertImage; HookCommandHandlers connects this method to
		/// InsertImageCommand().
		/// </summary>
		private void OnInsertImage(object sender, EventArgs e)
		{
			Editor.InsertImage();
		}

		/// <summary>
		/// Either turns off the current shape tool or starts a new one, depending on whether the
		/// chosen shape is already active.
		/// </summary>
		private void OnShapeSelected(object sender, EventArgs e)
		{
			// A null command value falls back to Shape.Star. A non-null value that is not a boxed
			// Shape makes this unboxing cast throw InvalidCastException.
			Quaratia.Platform.Shape shape = (Quaratia.Platform.Shape)(Client.KF3R().XcP3().Info.Value ?? Quaratia.Platform.Shape.Star);
			Q0K.K0N selectedShape = Editor.dGCA() as Q0K.K0N;
			// The current editor state counts as the same tool only when dGCA() returns a Q0K.K0N
			// whose JO1E() equals the chosen shape. For example, choosing Star while a Star K0N is
			// active calls yGpn and returns, and choosing Star again after that goes past this
			// check.
			if (selectedShape != null && selectedShape.JO1E() == shape)
			{
				Editor.yGpn();
				return;
			}
			// In every other case, including no current K0N or a K0N for a different shape, a new
			// K0N for the chosen shape is built with bO1j and passed to jGpq with both flags true.
			Editor.jGpq(Q0K.K0N.bO1j(Editor, shape), true, true);
		}

		/// <summary>
		/// The text-field mode handler passes a fixed string from qESJ(16166) to GSm;
		/// HookCommandHandlers connects it to TextFieldMode.
		/// </summary>
		private void OnTextFieldMode(object sender, EventArgs e)
		{
			GSm(fraD.xraI.qESJ(16166));
		}
	}
}
