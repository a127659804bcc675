/*
 * Builds the right-click menus for nodes on this page and opens them when a node asks for one.
 * CreateContextCommands must run before CreateContextMenus, because each menu item wraps one of
 * the command fields. Three menus are built: KgCz is the default menu, hgRx is for YUlT.KUlH
 * nodes, and YgRr is the extra menu. Mouse events and context-menu queries both pass through
 * GetContextCell, which decides whether a node gets a menu at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quaratia.Platform;


public partial class UIPage : hUXG.TUXY<YUlT.KUlH>
{
		private void ShowExtraContextMenu(global::Quaratia.Geometry.Vector2D at, cVMk element)
		{
			// Nothing happens if YgRr was never built, which is the case when TgDv gave no items,
			// or if lgD1 finds no node for the element.
			if (YgRr == null)
			{
				return;
			}
			XOFN.YOFg target = lgD1(element);
			if (target == null)
			{
				return;
			}
			if (!element.UVMJ())
			{
				DgDy(element);
			}
			xgCT(target);
			element.MOF8(at, YgRr);
		}

		public override void ShowContextMenu(global::Quaratia.Geometry.Vector2D at, XOFN.YOFg o)
		{
			ValueTypes.ValuePair<int, int>? val = GetContextCell(o);
			if (!val.HasValue)
			{
				return;
			}
			ValueTypes.ValuePair<int, int> cell = val.Value;
			bool isPrimaryNode = o is YUlT.KUlH;
			// When AUZn is false for the cell, IUuM runs before the menu opens. For KUlH nodes
			// this runs inside the disposable from mUZB, and RUZb gets the pair from cUS2 and
			// tUu1.
			if (!AUZn(cell.First, cell.Second))
			{
				IDisposable disposable = isPrimaryNode ? mUZB() : null;
				try
				{
					IUuM(o);
					if (isPrimaryNode)
					{
						RUZb(new ValueTypes.ValuePair<int, int>(cUS2(), tUu1()));
					}
				}
				finally
				{
					// The disposable is released in finally, so it ends even if IUuM or RUZb
					// throws.
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			xgCT(o);
			// KUlH nodes get hgRx and every other node gets KgCz.
			o.MOF8(at, isPrimaryNode ? hgRx : KgCz);
		}

		private void OnNodeMouseEvent(object sender, q1JU.P1J1 e)
		{
			if (!CO95())
			{
				return;
			}
			// Only right-button events go on, and b1Jm(true) is set on them before the menu opens.
			if (e.J1JM() != AxMouseButtons.Right)
			{
				return;
			}
			e.b1Jm(true);
			XOFN.YOFg node = (XOFN.YOFg)sender;
			ShowContextMenu(e.Location, node);
		}

		private void OnNodeContextMenuQuery(object sender, b14t.c14w e)
		{
			if (!CO95())
			{
				return;
			}
			ValueTypes.ValuePair<int, int>? val = GetContextCell((XOFN.YOFg)sender);
			// U14n gets true exactly when ShowContextMenu would return without showing a menu.
			e.U14n(!val.HasValue);
		}

		private ValueTypes.ValuePair<int, int>? GetContextCell(XOFN.YOFg node)
		{
			if (node is YUlT.KUlH)
			{
				// hgRx stays null unless aUSG was true when the menus were built, so KUlH nodes
				// then get no cell.
				if (!LUS9() || hgRx == null)
				{
					return null;
				}
			}
			ValueTypes.ValuePair<int, int> val = GUZi(node);
			// A cell whose Second value passes tUZL also gets no menu.
			if (tUZL(val.Second))
			{
				return null;
			}
			return val;
		}

		private void CreateContextCommands()
		{
			bgR9 = CreateCommand(116432, ggkX);
			BgRH = CreateCommand(116456, FgkW);
			BgRT = CreateCommand(116476, PgkZ);
			dgRj = CreateCommand(116510, HgkS);
			lgRb = CreateCommand(116544, Vgku);
			HgRi = CreateCommand(116568, HgkK);
			ngRB = CreateCommand(116584, sgkl);
			xgRY = CreateCommand(116604, LgkP);
			YgR3 = CreateCommand(116634, Vgka);
			lgRG = CreateCommand(116672, Kgkk);
			QgRE = CreateCommand(116712, Qgk7);
			xgRw = CreateCommand(116742, zgkD);
			XgRt = CreateCommand(116768, wgkC);
			bgRd = CreateCommand(116796, tgkR);
			BgRm = CreateCommand(116824, sgk6);
		}

		private HMfC.RMfD CreateCommand(int textId, EventHandler onExecute)
		{
			// The command has no shortcuts, and running it raises OnFire, which calls onExecute.
			ButtonCommands.ButtonCommand handler = new ButtonCommands.ButtonCommand(null, null, Array.Empty<CommandModel.Shortcuts.CommandShortcut>());
			handler.OnFire += onExecute;
			return new HMfC.RMfD(lLQ0.ELQe.ULf1(textId), handler, null, null, null, null);
		}

		private void CreateContextMenus()
		{
			tgRg = CreateMenuItem(bgR9, 116860);
			rgRN = CreateMenuItem(BgRH, 116898);
			SgRc = CreateMenuItem(BgRT, 86330);
			QgRV = CreateMenuItem(dgRj, 86366);
			VgRI = CreateMenuItem(lgRb, 86402);
			ogRy = CreateMenuItem(HgRi, 116932);
			wgR1 = CreateMenuItem(ngRB, 116958);
			OgRU = CreateMenuItem(xgRY, 116988);
			wgRO = CreateMenuItem(YgR3, 86426);
			mgRA = CreateMenuItem(lgRG, 86466);
			HgRM = CreateMenuItem(QgRE, 86508);
			ugRq = CreateMenuItem(xgRw, 117018);
			lgRL = CreateMenuItem(XgRt, 117054);
			bgRF = CreateMenuItem(bgRd, 117092);
			bgRs = CreateMenuItem(BgRm, 117122);

			List<global::Menus.MenuItem> defaultItems = new List<global::Menus.MenuItem>();
			defaultItems.Add(tgRg);
			defaultItems.Add(rgRN);
			List<global::Menus.MenuItem> primaryNodeItems = new List<global::Menus.MenuItem>();
			List<global::Menus.MenuItem> extraItems = new List<global::Menus.MenuItem>();

			// For example, with TgDv true and aUSG false, the default menu holds tgRg, rgRN and
			// YMQR followed by the seven firstGroup entries. extraItems gets those same seven, and
			// primaryNodeItems stays empty.
			if (TgDv())
			{
				global::Menus.MenuItem[] firstGroup = new global::Menus.MenuItem[] { SgRc, QgRV, VgRI, OgRU, global::Menus.MenuItem.YMQR, ogRy, wgR1 };
				defaultItems.Add(global::Menus.MenuItem.YMQR);
				defaultItems.AddRange(firstGroup);
				extraItems.AddRange(firstGroup);
			}
			if (aUSG())
			{
				// secondGroup goes into both the default menu and the KUlH menu, and in the KUlH
				// menu it follows bgRF and YMQR.
				global::Menus.MenuItem[] secondGroup = new global::Menus.MenuItem[] { wgRO, mgRA, HgRM, bgRs, global::Menus.MenuItem.YMQR, ugRq, lgRL };
				defaultItems.Add(global::Menus.MenuItem.YMQR);
				defaultItems.AddRange(secondGroup);
				primaryNodeItems.Add(bgRF);
				primaryNodeItems.Add(global::Menus.MenuItem.YMQR);
				primaryNodeItems.AddRange(secondGroup);
			}

			KgCz = CreateMenu(defaultItems);
			// Empty lists leave YgRr and hgRx unset, which the show paths check for null.
			if (extraItems.Any())
			{
				YgRr = CreateMenu(extraItems);
			}
			if (primaryNodeItems.Any())
			{
				hgRx = CreateMenu(primaryNodeItems);
			}
		}

		private global::Menus.MenuItem CreateMenuItem(HMfC.RMfD command, int textId)
		{
			return new global::Menus.MenuItem(command, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(textId)), null);
		}

		private static lMoT.MMoH CreateMenu(List<global::Menus.MenuItem> items)
		{
			lMoT.MMoH menu = new lMoT.MMoH(null);
			menu.AddItems(items.ToArray());
			return menu;
		}
}
