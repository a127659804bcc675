using System;
using MelsaVan.Commands.Shortcuts;

namespace cxCd
{
	/// <summary>
	/// The commands themselves. Each tree view holds its own set, and each command has its own
	/// info, so a handler added to one tree's command fires for that tree only. The commands are
	/// built without a name: build C names each with a hidden string that no code in the tree
	/// names, and nothing looks a tree command up by name except the hotspot toolbar of Bay.Uab,
	/// whose first item is FWru's.
	/// </summary>
	public partial class qxCx
	{
		private readonly jxTc.fxTB addChild = NewCommand();
		private readonly jxTc.fxTB addBefore = NewCommand();
		private readonly jxTc.fxTB moveUp = NewCommand();
		private readonly jxTc.fxTB moveDown = NewCommand();
		private readonly jxTc.fxTB edit = NewCommand();
		private readonly jxTc.fxTB indent = NewCommand();
		private readonly jxTc.fxTB outdent = NewCommand();
		private readonly jxTc.fxTB addAfter = NewCommand();
		private readonly jxTc.fxTB addFolder = NewCommand();
		private readonly jxTc.fxTB deleteNodes = NewCommand();
		// The search box is shown while this check command's value is true; it starts hidden.
		private readonly jxTc.fxTB search = new jxTc.fxTB(null, new ixT2.vxT9(false), null, null, null, null);
		private readonly jxTc.fxTB cut = NewCommand();
		private readonly jxTc.fxTB copy = NewCommand();
		private readonly jxTc.fxTB paste = NewCommand();
		private readonly jxTc.fxTB clearCondition = NewCommand();
		private readonly jxTc.fxTB toggleIfGroup = NewCommand();
		private readonly jxTc.fxTB cutPages = NewCommand();
		private readonly jxTc.fxTB copyPages = NewCommand();
		private readonly jxTc.fxTB pastePages = NewCommand();
		private readonly jxTc.fxTB pageOption = NewCommand();
		private readonly jxTc.fxTB pageCommand = NewCommand();
		private readonly jxTc.fxTB pageOption2 = NewCommand();
		private readonly jxTc.fxTB open = NewCommand();
		private readonly jxTc.fxTB moveStateUp = NewCommand();
		private readonly jxTc.fxTB moveStateDown = NewCommand();
		private readonly jxTc.fxTB addState = NewCommand();
		private readonly jxTc.fxTB duplicateState = NewCommand();
		private readonly jxTc.fxTB openInNewTab = NewCommand();
		private readonly jxTc.fxTB setAsWireframe = NewCommand();
		private readonly jxTc.fxTB setAsFlow = NewCommand();
		private readonly jxTc.fxTB createFlow = NewCommand();

		/// <summary>
		/// The delete command of the dynamic panel tree.
		/// </summary>
		public readonly jxTc.fxTB delete = NewCommand();

		private static jxTc.fxTB NewCommand()
		{
			return new jxTc.fxTB(null, new uxTo.NxTY(null, null, Array.Empty<CommandShortcut>()), null, null, null, null);
		}

		public jxTc.fxTB sWYA() { return addChild; }

		public jxTc.fxTB TWYL() { return addBefore; }

		public jxTc.fxTB QWYS() { return moveUp; }

		public jxTc.fxTB cWYU() { return moveDown; }

		public jxTc.fxTB pWYc() { return edit; }

		public jxTc.fxTB DWY6() { return indent; }

		public jxTc.fxTB nWYp() { return outdent; }

		public jxTc.fxTB UW6w() { return addAfter; }

		public jxTc.fxTB NW6x() { return addFolder; }

		public jxTc.fxTB qW6y() { return deleteNodes; }

		public jxTc.fxTB yW6s() { return search; }

		public jxTc.fxTB QW6q() { return cut; }

		public jxTc.fxTB yW6W() { return copy; }

		public jxTc.fxTB CW6J() { return paste; }

		public jxTc.fxTB AW60() { return clearCondition; }

		public jxTc.fxTB IW6O() { return toggleIfGroup; }

		public jxTc.fxTB iW6K() { return cutPages; }

		public jxTc.fxTB XW63() { return copyPages; }

		public jxTc.fxTB HW6G() { return pastePages; }

		public jxTc.fxTB kW6i() { return pageOption; }

		public jxTc.fxTB OW6h() { return pageCommand; }

		public jxTc.fxTB LW6P() { return pageOption2; }

		public jxTc.fxTB KWr0() { return open; }

		public jxTc.fxTB RWrs() { return moveStateUp; }

		public jxTc.fxTB pWrW() { return moveStateDown; }

		public jxTc.fxTB FWru() { return addState; }

		public jxTc.fxTB lWr4() { return duplicateState; }

		public jxTc.fxTB GWrR() { return openInNewTab; }

		public jxTc.fxTB UWrw() { return setAsWireframe; }

		public jxTc.fxTB dWrh() { return setAsFlow; }

		public jxTc.fxTB RWry() { return createFlow; }
	}
}
