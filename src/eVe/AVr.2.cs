/*
 * Keyboard handling and node reordering for a tree of OVo nodes in AVr. YFvo sends each key event
 * to wf5 before the base handler. wf5 first checks fixed key combinations, then navigation keys
 * that depend on the current selection (bZc). Any key still unhandled goes to the selected node's
 * own item. Move keys run through iFr2, which groups the selected root nodes, builds one edit per
 * group and applies them together.
 */
using System;
using System.Collections.Generic;

using CL3;
using FHt;
using Quaratia.Constants;
using Quaratia.Platform;
using irxv;
using jVJ;
using kHp;
using K7T;
using ML6;
using P7V;
using Ywq;
using yLB;

namespace eVe
{
	public partial class AVr : Gwu
	{
		public IEnumerable<OVo> KZ5()
		{
			// The filter delegate is built once and cached in the static AVr.ef.cvd field, so
			// later calls reuse it.
			IEnumerable<OVo> nodes = mPA.BOUx();
			VHP<OVo, bool> filter = AVr.ef.cvd;
			if (filter == null)
			{
				filter = new VHP<OVo, bool>(AVr.ef.cvc.cvn);
				AVr.ef.cvd = filter;
			}
			return jHD.G2Em<OVo>(nodes, filter);
		}

		public virtual void tFry()
		{
		}

		public virtual void iFra()
		{
		}

		public virtual void yFrf(OVo a)
		{
		}

		public virtual void tFr4(OVo a)
		{
		}

		protected internal override void YFvo(y7K a)
		{
			// wf5 runs before the base handler, so the event's handled state is already set when
			// the base sees it.
			wf5(a);
			base.YFvo(a);
		}

		public void wf5(y7K a)
		{
			// These combinations are checked whether or not anything is selected; each one marks
			// the event handled.
			switch (a.sqFb())
			{
				case AxKeys.Back | AxKeys.LineFeed | AxKeys.Shift | AxKeys.Control:
				case AxKeys.Back | AxKeys.LineFeed | AxKeys.Shift | AxKeys.MacControl:
					Focus();
					JFrq();
					a.CqFz(true);
					break;
				case AxKeys.Back | AxKeys.LineFeed | AxKeys.Control:
				case AxKeys.Back | AxKeys.LineFeed | AxKeys.MacControl:
					Focus();
					RFrG();
					a.CqFz(true);
					break;
				case AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control:
					// Select-all runs only when VFdv is false, but the key is marked handled
					// either way.
					if (!VFdv())
					{
						Focus();
						SelectAll();
					}
					a.CqFz(true);
					break;
			}
			if (a.sqFt())
			{
				return;
			}

			OVo selectedNode = null;
			// With nothing selected, only plain Up or Down does anything: Hf1 is called, and the
			// first newly selected node becomes the candidate for forwarding.
			if (jHD.IsEmpty((object)bZc()))
			{
				AxKeys navigationKeys = a.sqFb();
				if (navigationKeys == AxKeys.Up || navigationKeys == AxKeys.Down)
				{
					Hf1();
					if (!jHD.IsEmpty((object)bZc()))
					{
						selectedNode = jHD.First<OVo>(bZc());
					}
					a.CqFz(true);
				}
			}
			else
			{
				selectedNode = jHD.First<OVo>(bZc());
				AxKeys keys = a.sqFb();
				switch (keys)
				{
					case AxKeys.Escape:
						jZY(null);
						// Escape clears via jZY(null) but is marked handled only when aTt exists
						// and its C7WW reports false.
						if (aTt() != null && !aTt().C7WW())
						{
							a.CqFz(true);
						}
						break;
					case AxKeys.Tab:
					case AxKeys.Right | AxKeys.Control:
						// Tab indents whenever AcceptsInput and LFrZ hold; Ctrl+Right does so only
						// when VFdv is also false.
						if ((keys == AxKeys.Tab || !VFdv()) && AcceptsInput() && LFrZ())
						{
							Focus();
							FfJ();
							a.CqFz(true);
						}
						break;
					case AxKeys.Cancel | AxKeys.Back | AxKeys.Shift:
					case AxKeys.Left | AxKeys.Control:
						// Ctrl+Left needs VFdv false, and every variant also needs lfl false
						// before outdenting.
						if ((keys != (AxKeys.Left | AxKeys.Control) || !VFdv()) && AcceptsInput() && LFrZ() && !lfl())
						{
							Focus();
							wfy();
							a.CqFz(true);
						}
						break;
					case AxKeys.Up | AxKeys.Control:
						if (AcceptsInput())
						{
							Focus();
							Kfd();
							a.CqFz(true);
						}
						break;
					case AxKeys.Down | AxKeys.Control:
						if (AcceptsInput())
						{
							Focus();
							cf4();
							a.CqFz(true);
						}
						break;
					case AxKeys.PageUp:
					case AxKeys.Cancel | AxKeys.Back | AxKeys.ImeAccept | AxKeys.Shift:
						if (!VFdv())
						{
							// WZJ supplies the page size; its negation steps the same distance
							// upward.
							bf9(-WZJ(), false);
							a.CqFz(true);
						}
						break;
					case AxKeys.PageDown:
					case AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.Shift:
						if (!VFdv())
						{
							bf9(WZJ(), false);
							a.CqFz(true);
						}
						break;
					case AxKeys.Home:
						if (!VFdv() && oTT() > 0)
						{
							OVo firstNode = jHD.First<OVo>(YTh());
							ufb(firstNode);
							// A synthetic left-button C7v is passed so Home acts like a click on
							// the first node.
							Rfp(firstNode, new C7v(AxMouseButtons.Left, 0L, srxh.BcjK, 0d, 0d, 0d, 0d, false), true);
							a.CqFz(true);
						}
						break;
					case AxKeys.End:
						if (!VFdv() && oTT() > 0)
						{
							OVo lastNode = jHD.Last<OVo>(YTh());
							ufb(lastNode);
							Rfp(lastNode, new C7v(AxMouseButtons.Left, 0L, srxh.BcjK, 0d, 0d, 0d, 0d, false), true);
							a.CqFz(true);
						}
						break;
					case AxKeys.Left:
						if (!VFdv())
						{
							Pf8();
							a.CqFz(true);
						}
						break;
					case AxKeys.Right:
						if (!VFdv())
						{
							cft();
							a.CqFz(true);
						}
						break;
					case AxKeys.Up:
						if (!lfl())
						{
							// When VFdv is true, bf9 is called with true and the node from
							// Q2eO(bZc()) is passed to cTn.
							if (VFdv())
							{
								bf9(-1, true);
								OVo upNode = jHD.Q2eO<OVo>(bZc());
								if (upNode != null)
								{
									cTn(upNode);
								}
							}
							else
							{
								bf9(-1, false);
							}
							a.CqFz(true);
						}
						break;
					case AxKeys.Down:
						if (VFdv())
						{
							bf9(1, true);
							OVo downNode = jHD.Q2eO<OVo>(bZc());
							if (downNode != null)
							{
								cTn(downNode);
							}
						}
						else
						{
							bf9(1, false);
						}
						a.CqFz(true);
						break;
					case AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Shift:
						if (!VFdv())
						{
							bf9(-1, false);
							a.CqFz(true);
						}
						break;
					case AxKeys.Back | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Shift:
						if (!VFdv())
						{
							bf9(1, false);
							a.CqFz(true);
						}
						break;
				}
			}

			// Once any branch above has handled the event, it is not forwarded to the selected
			// node's item.
			if (a.sqFt())
			{
				return;
			}
			if (selectedNode != null)
			{
				bV0.OwnedItem nodeHandler = ufq(selectedNode);
				if (nodeHandler != null)
				{
					nodeHandler.oFmL(a);
				}
			}
		}

		protected void wfy()
		{
			iFr2(MoveNodesDirection.Outdent, true);
		}

		protected void FfJ()
		{
			iFr2(MoveNodesDirection.Indent, true);
		}

		protected void cf4()
		{
			iFr2(MoveNodesDirection.Down, true);
		}

		protected void Kfd()
		{
			iFr2(MoveNodesDirection.Up, true);
		}

		protected virtual bool iFr2(AVr.MoveNodesDirection a, bool b = false)
		{
			// The selection goes through the overridable sFrt hook before grouping; an empty
			// result means there is nothing to move.
			List<OVo> nodes = sFrt(jHD.c2ed<OVo>(bZc()));
			if (jHD.pqo((object)nodes))
			{
				return false;
			}
			// These ids are captured before any move and are passed to wFrS after the edit is
			// applied.
			List<Guid> nodeIds = jHD.c2ed<Guid>(JZ1());
			List<OVo> rootNodes;
			Mf6(nodes, out rootNodes);
			IEnumerable<List<OVo>> groups = qfs(rootNodes);
			List<EditBase> moves = new List<EditBase>();
			switch (a)
			{
				case MoveNodesDirection.Up:
					foreach (List<OVo> group in groups)
					{
						OVo first = jHD.First<OVo>((IEnumerable<OVo>)group);
						// A group already at index 0 under its parent is skipped.
						if (first.GetIndex() > 0)
						{
							EditBase move = AFd8(group, first.GetParent(), first.GetIndex() - 1);
							if (EditExtensions.IsValidEdit(move))
							{
								moves.Add(move);
							}
						}
					}
					break;
				case MoveNodesDirection.Down:
					groups = jHD.B21A<List<OVo>>(groups);
					foreach (List<OVo> group in groups)
					{
						OVo parent = jHD.First<OVo>((IEnumerable<OVo>)group).GetParent();
						// Top-level nodes have no parent, so the sibling count comes from Children
						// instead.
						int siblingCount = parent != null ? parent.GetChildCount() : jHD.Count((object)Children);
						int lastIndex = jHD.Last<OVo>((IList<OVo>)group).GetIndex();
						if (lastIndex < siblingCount - 1)
						{
							// The target index is lastIndex + 2; for example, a group ending at
							// index 3 among 6 siblings gets target 5.
							EditBase move = AFd8(group, parent, lastIndex + 2);
							if (EditExtensions.IsValidEdit(move))
							{
								moves.Add(move);
							}
						}
					}
					break;
				case MoveNodesDirection.Indent:
					foreach (List<OVo> group in groups)
					{
						OVo first = jHD.First<OVo>((IEnumerable<OVo>)group);
						if (CanIndent(first))
						{
							OVo newParent = first.GetPreviousSibling();
							// The group is appended after the existing children of its previous
							// sibling, which becomes the new parent.
							EditBase move = AFd8(group, newParent, newParent.GetChildCount());
							if (EditExtensions.IsValidEdit(move))
							{
								moves.Add(move);
							}
						}
					}
					// When DFrk is true and more than one group moved, only the first group's node
					// ids are passed to wFrS.
					if (DFrk() && jHD.Count<EditBase>((ICollection<EditBase>)moves) > 1)
					{
						List<OVo> firstGroup = jHD.First<List<OVo>>(groups);
						VHP<OVo, Guid> idSelector = AVr.ef.cve;
						if (idSelector == null)
						{
							idSelector = new VHP<OVo, Guid>(AVr.ef.cvc.cvo);
							AVr.ef.cve = idSelector;
						}
						nodeIds = jHD.c2ed<Guid>(jHD.Select<OVo, Guid>((IEnumerable<OVo>)firstGroup, idSelector));
					}
					break;
				case MoveNodesDirection.Outdent:
					foreach (List<OVo> group in jHD.B21A<List<OVo>>(groups))
					{
						OVo first = jHD.First<OVo>((IEnumerable<OVo>)group);
						if (CanOutdent(first))
						{
							OVo parent = first.GetParent();
							// The group is placed in its grandparent right after its old parent; a
							// parent at index 2 gives index 3.
							EditBase move = AFd8(group, parent.GetParent(), parent.GetIndex() + 1);
							if (EditExtensions.IsValidEdit(move))
							{
								moves.Add(move);
							}
						}
					}
					break;
			}
			if (moves.Count > 0)
			{
				// With b false, iFr2 only reports whether any move is possible and changes
				// nothing.
				if (!b)
				{
					return true;
				}
				// All moves go into one CompositeEdit, so the whole key press acts as a single change.
				WFYV(new CompositeEdit((IEnumerable<EditBase>)moves));
				wFrS(nodeIds);
				return true;
			}
			return false;
		}

		private bool CanOutdent(OVo a)
		{
			// A top-level node has no parent, so it cannot be outdented.
			if (a.GetParent() == null)
			{
				return false;
			}
			List<OVo> movedNodes = new List<OVo>();
			movedNodes.Add(a);
			// lFdk checks whether the node may move under its grandparent, which is null when its
			// parent is top-level.
			return lFdk(movedNodes, a.GetParent().GetParent());
		}

		private bool CanIndent(OVo a)
		{
			// Indenting needs a previous sibling to become the new parent.
			OVo newParent = a.GetPreviousSibling();
			if (newParent == null)
			{
				return false;
			}
			List<OVo> movedNodes = new List<OVo>();
			movedNodes.Add(a);
			return lFdk(movedNodes, newParent);
		}

		/// <summary>
		/// By default the selection is returned unchanged; subclasses can override this to change
		/// which nodes are moved.
		/// </summary>
		protected virtual List<OVo> sFrt(List<OVo> a)
		{
			return a;
		}
	}
}
