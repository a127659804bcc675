/*
 * Holds static handlers that set a boolean or string value on diagram objects, plus helpers that
 * list names and dispatch on object type. The public setters all pick their targets the same way.
 * They use explicit objects if given, otherwise whatever McmD returns for the ids. If mVap.yV7Q
 * rejects that set, they fall back to objects taken from VcmC(). The private handlers read a bool
 * from the sending CommandModel.Command and call a setter with null ids and objects.
 */
using System;
using System.Collections.Generic;

using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using pyA7;
using eIpl;
using eI6b;
using eVaz;
using Wguf;
using lMoT;
using u1fA;
using zVPW;

namespace Ocmk
{
	public abstract partial class Hcma
	{
		private static void ocQ3(object sender, object e)
		{
			WcQS().Tcqp(false, false);
		}

		public static void PcQG(ICollection<string> ids, bool value, IEnumerable<FI6j> objects = null)
		{
			// Explicit objects win over ids, so ids is ignored whenever objects is non-null.
			IEnumerable<FI6j> items = objects ?? McmD(ids);
			// When the check fails, mVap.CVkx narrows VcmC() with a selector specific to this
			// setter before the value is applied.
			if (!mVap.yV7Q<FI6j>(items))
			{
				items = mVap.CVkx<FI6j>(VcmC(), uz.fjm.fqr);
			}
			qcm6<bool, FI6j>(items, value, uz.fjm.fqs, uz.fjm.fqt);
		}

		private static void CcQE(object sender, object e)
		{
			// The sender must be a CommandModel.Command whose Value is a boxed bool, or the cast
			// throws.
			PcQG(null, (bool)((CommandModel.Command)sender).Value, null);
		}

		public static void ecQw(ICollection<string> ids, bool value, IEnumerable<FI6j> objects = null)
		{
			IEnumerable<FI6j> items = objects ?? McmD(ids);
			if (!mVap.yV7Q<FI6j>(items))
			{
				items = mVap.CVkx<FI6j>(VcmC(), uz.fjm.fqu);
			}
			icQt(value, items);
		}

		public static void icQt(bool value, IEnumerable<FI6j> items)
		{
			qcm6<bool, FI6j>(items, value, uz.fjm.fqv, uz.fjm.fqw);
		}

		private static void LcQd(object sender, object e)
		{
			ecQw(null, (bool)((CommandModel.Command)sender).Value, null);
		}

		public static void LcQm(ICollection<string> ids, bool value, IEnumerable<FI6j> objects = null)
		{
			IEnumerable<FI6j> items = objects ?? McmD(ids);
			if (!mVap.yV7Q<FI6j>(items))
			{
				items = mVap.CVkx<FI6j>(VcmC(), uz.fjm.fqx);
			}
			AcQh(value, items);
		}

		public static void AcQh(bool value, IEnumerable<FI6j> items)
		{
			qcm6<bool, FI6j>(items, value, uz.fjm.fqy, uz.fjm.fqz);
		}

		private static void KcQo(object sender, object e)
		{
			LcQm(null, (bool)((CommandModel.Command)sender).Value, null);
		}

		private static void ncQQ(object sender, object e)
		{
			bool value = (bool)((CommandModel.Command)sender).Value;
			// Unlike the other handlers, this one takes PlainTextObject items straight from
			// Selection, with no id lookup or fallback.
			qcm6<bool, PlainTextObject>(mVap.qVk1<PlainTextObject>(Selection), value, uz.fjm.fra, uz.fjm.frb);
		}

		private static void jcQf(object sender, object e)
		{
			McQv(null, (bool)((CommandModel.Command)sender).Value, null);
		}

		public static void McQv(ICollection<string> ids, bool value, IEnumerable<FI6j> objects = null)
		{
			IEnumerable<FI6j> items = objects ?? McmD(ids);
			if (!mVap.yV7Q<FI6j>(items))
			{
				items = mVap.CVkx<FI6j>(VcmC(), uz.fjm.frc);
			}
			qcm6<bool, FI6j>(items, value, uz.fjm.frd, uz.fjm.fre);
		}

		public static IEnumerable<string> gcQn(bool a = false)
		{
			PVPe<string> names = new PVPe<string>();
			if (a)
			{
				ecQe(names, AyAk.PyAR(WcQS().Diagram, uz.fjm.frf).DiagramObjects, uz.fjm.frg, uz.fjm.frh);
			}
			else
			{
				ecQe(names, AyAk.PyAR(WcQS().Diagram, uz.fjm.fri).DiagramObjects, uz.fjm.frj, uz.fjm.frk);
			}
			// Drops empty names before sorting, so the result has no blank entry.
			names.Remove("");
			names.Sort();
			return names;
		}

		private static void ecQe(PVPe<string> names, IEnumerable<FI6j> objects, LVaf.gVah<FI6j, string> selector, LVaf.gVah<IIsolates, bool> isolates)
		{
			// Walks descendants of the given roots and records one selector result per object
			// visited.
			using (IEnumerator<FI6j> enumerator = DiagramObjectExtensions.Descendants(objects, false, true, false, true, false, false, null).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					FI6j current = enumerator.Current;
					names.Add(selector.Invoke(current));
					// Recursion enters a reference's own objects only when its master is not bad
					// and the isolates predicate returns false. This keeps isolated or broken
					// references from contributing nested names.
					if (current is ReferenceDiagramObject reference && !reference.BadMaster && !isolates.Invoke(reference))
					{
						ecQe(names, reference.DiagramObjects, selector, isolates);
					}
				}
			}
		}

		private static void bcQ0(object sender, object e)
		{
			string selection = h1fO.X1fM<string, FI6j>(Selection, uz.fjm.frl);
			BguQ dialog = new BguQ(gcQn(false), selection);
			// The new name is applied only on OK and only if it differs from the current selection
			// value, so an unchanged name triggers no update.
			if (dialog.cNUw() == AxDialogResult.OK && dialog.kguW() != selection)
			{
				FcQW(null, dialog.kguW(), null);
			}
		}

		public static void FcQW(ICollection<string> ids, object groupName, IEnumerable<FI6j> objects = null)
		{
			// groupName is cast up front, so a non-string argument throws before any lookup; null
			// passes through.
			vg closure = new()
			{
				groupName = (string)groupName
			};
			IEnumerable<FI6j> items = objects ?? McmD(ids);
			if (!mVap.yV7Q<FI6j>(items))
			{
				// This fallback uses VcmC() as is, without the CVkx filter used by the other
				// setters.
				items = VcmC();
			}
			// qcm6 runs only if mVap.AV7e passes for the items under closure.frw; otherwise
			// nothing changes.
			if (mVap.AV7e<FI6j>(items, closure.frw))
			{
				qcm6<string, FI6j>(items, closure.groupName, uz.fjm.frm, uz.fjm.frn);
			}
		}

		private static void DeleteSelectedConnectorPoints(object sender, object e)
		{
			ocQk().Gcmy(true);
		}

		private static void EditConnectorPoints(object sender, object e)
		{
			WcQS().Focus();
			WcQS().ccAR();
		}

		internal static MMoH gcQX(object a)
		{
			// TableCell is tested first, and menu-item cells go to Mco3 rather than BcoA. Any type
			// other than TableCell or TreeNodeObject yields null.
			if (a is TableCell cell)
			{
				if (cell.IsMenuItem)
				{
					return Mco3(a);
				}
				return BcoA(a);
			}
			if (a is TreeNodeObject treeNodeObject)
			{
				return ccov(treeNodeObject);
			}
			return null;
		}

		internal static bool nFuI()
		{
			// pFuy may therefore return null; callers can test this first.
			return sFuV == null;
		}

		internal static Hcma pFuy()
		{
			return sFuV;
		}
	}
}
