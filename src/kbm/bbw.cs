using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;

namespace kbm
{
	/// <summary>
	/// Widget picker whose selectable widgets and types are limited by the chosen interaction
	/// action (build B's twin is cMl.EMj).
	/// </summary>
	public class bbw : Fyd.hyx
	{
		private eWC nodeFactory;
		private IxAction action;

		public bbw(string a)
			: base(a, ControlSize.Regular)
		{
		}

		public IxAction LMZo()
		{
			return action;
		}

		/// <summary>
		/// The node factory is registered before the selection limits are applied; when f is null
		/// the action's own special widgets apply. The flag d is not read.
		/// </summary>
		public void aMZD(IxAction a, YJv.oJ2 b, eWC c, bool d, pJE.tJh e, SpecialWidgets? f = null)
		{
			action = a;
			nodeFactory = c;
			if (c != null)
			{
				iMGV().ByCh(CreateNode);
			}
			// Only objects whose type the action allows can be picked.
			gMZn(f ?? a.SpecialWidgets, a.SpecialSelectable, Quaratia.Platform.Containers.All, obj => a.PassesFilter(rJw.PJn.Q0mt(obj)));
			if (iMGV() != null)
			{
				iMZY(b, e);
			}
		}

		private tQX.ElementBase CreateNode(Gxd9.MxdE a, tQX.ElementBase b)
		{
			return nodeFactory(a, b, this);
		}

		protected override bool NCUI()
		{
			if (base.NCUI())
			{
				oeu.Ceq node = iMGV().GetSelectedItem() as oeu.Ceq;
				// A selection with no such node, or one matching the current path, is always
				// accepted.
				if (node == null || node.VylF().q0Jy(tMCW()))
				{
					return true;
				}
				// An action node is accepted only when its action does not already hold its path.
				if (node is xTK.vTS actionNode)
				{
					return !actionNode.Ghsr();
				}
				return true;
			}
			return false;
		}

		public delegate tQX.ElementBase eWC(Gxd9.MxdE obj, tQX.ElementBase parentNode, bbw editor);
	}
}
