/*
 * Builds the menu command objects for arranging selected widgets and for a resources menu, and
 * stores each one in a property whose setter is, in most cases, private to this class.
 * PopulateFunctionalWidgetObject creates the grouping, stacking-order, alignment and distribution
 * commands through DoMenuItem and DoMenuOption. PopulateResourcesMenuObject does the same for help
 * and information entries. Every label and resource string is fetched at run time by numeric key
 * through lLQ0.ELQe.ULf1 rather than written inline. The properties return whatever was last
 * assigned to their backing fields, and these two methods make those assignments, so running
 * either method again replaces the objects it set.
 */
using System;

namespace OMn7
{
	public partial class VMnk
	{
		#region Functional Widget object

		/// <summary>
		/// Aligns the multiple selected widgets to the right based on the right-most selected widget.
		/// </summary>
		public HMfC.RMfD AlignRight { get { return RMaZ; } private set { RMaZ = value; } }
		/// <summary>
		/// Aligns the multiple selected widgets to the top based on the top-most selected widget.
		/// </summary>
		public HMfC.RMfD AlignTop { get { return KMaS; } private set { KMaS = value; } }
		/// <summary>
		/// Aligns the multiple selected widgets to the middle based on the distance between the middle of the top-most/bottom-most selected widget.
		/// </summary>
		public HMfC.RMfD AlignMiddle { get { return vMaK; } private set { vMaK = value; } }
		/// <summary>
		/// Aligns the multiple selected widgets to the bottom based on the bottom-most selected widget.
		/// </summary>
		public HMfC.RMfD AlignBottom { get { return aMak; } private set { aMak = value; } }
		/// <summary>
		/// Distributes the multiple selected widgets horizontally.
		/// </summary>
		public HMfC.RMfD DistributeHorizontally { get { return oMaa; } private set { oMaa = value; } }
		/// <summary>
		/// Align Widgets Vertical Middle.
		/// </summary>
		public HMfC.RMfD AlignWidgetsVertMiddle { get { return NMau; } private set { NMau = value; } }
		/// <summary>
		/// Distribute Widgets Options Dropdown.
		/// </summary>
		public HMfC.RMfD DistributeWidgetsOption { get { return OMal; } private set { OMal = value; } }

		/// <summary>
		/// Creates all arrangement commands in one pass. Each DoMenuItem call gets a text key and a
		/// key combination made by OR-ing AxKeys flags into one value. It then gets two pairs of
		/// arguments: a text run through AIVB.sIVi.UIVh followed by a resource name, with the same
		/// name passed in both pairs. Each result is stored through a property setter, so calling
		/// this again drops the objects held before.
		/// </summary>
		public void PopulateFunctionalWidgetObject()
		{
			// The combination's meaning comes from the combined bits, not from any single flag
			// name. Group and Ungroup differ only by the Shift bit: Back, ImeAccept, Delete and
			// Control versus the same four flags plus Shift.
			Group = DoMenuItem(lLQ0.ELQe.ULf1(84172), Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(536626)), pU1q.HU1M.group.Name, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(84172)), pU1q.HU1M.group.Name);

			Ungroup = DoMenuItem(lLQ0.ELQe.ULf1(536642), Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(536660)), pU1q.HU1M.ungroup.Name, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(536642)), pU1q.HU1M.ungroup.Name);

			// BringForward and BringToFront share Cancel, Back, LineFeed, ImeAccept, BrowserHome
			// and Control, and BringToFront adds Shift. The two stacking pairs follow one scheme:
			// the step-wise variant lacks Shift and the to-the-end variant has it.
			BringForward = DoMenuItem(lLQ0.ELQe.ULf1(536782), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Control,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(536810)), pU1q.HU1M.move_forward.Name, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(536842)), pU1q.HU1M.move_forward.Name);

			BringToFront = DoMenuItem(lLQ0.ELQe.ULf1(351216), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(536680)), pU1q.HU1M.send_top.Name, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(536714)), pU1q.HU1M.send_top.Name);

			// The backward pair drops the Back flag that the forward pair carries. SendToBack
			// again adds Shift to SendBackward's combination.
			SendBackward = DoMenuItem(lLQ0.ELQe.ULf1(536860), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Control,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(536888)), pU1q.HU1M.move_back.Name, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(536920)), pU1q.HU1M.move_back.Name);

			SendToBack = DoMenuItem(lLQ0.ELQe.ULf1(536728), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(536752)), pU1q.HU1M.send_bottom.Name, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(358058)), pU1q.HU1M.send_bottom.Name);

			// From AlignLeft through AlignMiddle, every key combination includes both Control and
			// Alt. AlignBottom and DistributeHorizontally use Shift and Control without Alt.
			// Changing a flag here can make two commands share one combination.
			AlignLeft = DoMenuItem(lLQ0.ELQe.ULf1(536980), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(537024)), pU1q.HU1M.align_left.Name, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62102)), pU1q.HU1M.align_left.Name);

			// AlignCenter fills both resource-name slots with a string fetched by ULf1 instead of
			// the Name of a pU1q.HU1M member. AlignTop, both middle alignments, AlignBottom and
			// DistributeHorizontally do the same, while the entries above and AlignRight use
			// pU1q.HU1M names.
			AlignCenter = DoMenuItem(lLQ0.ELQe.ULf1(537050), Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(537098)), lLQ0.ELQe.ULf1(378516), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62086)), lLQ0.ELQe.ULf1(378516));

			AlignRight = DoMenuItem(lLQ0.ELQe.ULf1(537128), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(537174)), pU1q.HU1M.align_right.Name, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62072)), pU1q.HU1M.align_right.Name);

			AlignTop = DoMenuItem(lLQ0.ELQe.ULf1(537202), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(537244)), lLQ0.ELQe.ULf1(378752), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62690)), lLQ0.ELQe.ULf1(378752));

			// AlignWidgetsVertMiddle and AlignMiddle are separate objects with different text
			// keys, key combinations and resource names, so changing one leaves the other as it
			// was.
			AlignWidgetsVertMiddle = DoMenuItem(lLQ0.ELQe.ULf1(537268), Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(537316)), lLQ0.ELQe.ULf1(378632), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182546)), lLQ0.ELQe.ULf1(378632));

			AlignMiddle = DoMenuItem(lLQ0.ELQe.ULf1(537346), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(537394)), lLQ0.ELQe.ULf1(378454), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62708)), lLQ0.ELQe.ULf1(378454));

			// AlignBottom's combination is built on the U letter flag plus Shift and Control. It
			// is the only combination in this method that includes a letter flag.
			AlignBottom = DoMenuItem(lLQ0.ELQe.ULf1(537574), Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(537618)), lLQ0.ELQe.ULf1(381558), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54134)), lLQ0.ELQe.ULf1(381558));

			// DistributeHorizontally and DistributeWidgetsOption both pass ULf1(381508) as their
			// resource name, so the item and the option refer to the same resource string.
			DistributeHorizontally = DoMenuItem(lLQ0.ELQe.ULf1(537474), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(537522)), lLQ0.ELQe.ULf1(381508), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54154)), lLQ0.ELQe.ULf1(381508));

			// DoMenuOption takes an rMvK.xMvu object in its second slot where DoMenuItem takes a
			// key combination, and it gets nulls in the next two slots. Each option receives its
			// own new xMvu built with false, so the two options never share one instance.
			DistributeWidgetsOption = DoMenuOption(lLQ0.ELQe.ULf1(537424), new rMvK.xMvu(false),
				null, null, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(16668)), lLQ0.ELQe.ULf1(381508));

			// This option's resource name, ULf1(378578), differs from the names passed for each of
			// the single alignment items above.
			AlignWidgetsOption = DoMenuOption(lLQ0.ELQe.ULf1(536940), new rMvK.xMvu(false),
				null, null, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(16654)), lLQ0.ELQe.ULf1(378578));
		}

		/// <summary>
		/// The resource-menu properties below are set by PopulateResourcesMenuObject, and most of
		/// them expose only a getter outside this class.
		/// </summary>
		public HMfC.RMfD Help { get { return EMa7; } private set { EMa7 = value; } }
		public HMfC.RMfD Search { get { return VMaD; } private set { VMaD = value; } }
		public HMfC.RMfD Tutorials { get { return nMaC; } private set { nMaC = value; } }
		public HMfC.RMfD Videos { get { return jMaR; } private set { jMaR = value; } }
		public HMfC.RMfD Forum { get { return XMa6; } private set { XMa6 = value; } }
		/// <summary>
		/// Unlike its neighbours, GettingStarted has a public setter, so code outside this class
		/// can overwrite the object PopulateResourcesMenuObject stored here.
		/// </summary>
		public HMfC.RMfD GettingStarted { get { return NMaP; } set { NMaP = value; } }
		public HMfC.RMfD SubmitFeedback { get { return qMa5; } private set { qMa5 = value; } }
		public HMfC.RMfD ManageLicenseKey { get { return xMa4; } private set { xMa4 = value; } }
		public HMfC.RMfD AboutUbiquity { get { return dMa8; } private set { dMa8 = value; } }
		public HMfC.RMfD StartDialog { get { return nMaJ; } private set { nMaJ = value; } }
		public HMfC.RMfD KeyboardShortcuts { get { return dMa2; } private set { dMa2 = value; } }
		public HMfC.RMfD ThanksDialog { get { return VMap; } private set { VMap = value; } }
		public HMfC.RMfD CheckForUpdate { get { return sMaz; } private set { sMaz = value; } }

		/// <summary>
		/// Creates the resources entries. Every entry except Help comes from DoMenuOption with a
		/// text key and nulls for all other arguments, so these entries carry no option object,
		/// texts or resource names. Assignment order differs from declaration order, which has no
		/// effect because each property is set independently.
		/// </summary>
		public void PopulateResourcesMenuObject()
		{
			GettingStarted = DoMenuOption(lLQ0.ELQe.ULf1(537704), null, null, null, null, null);

			Tutorials = DoMenuOption(lLQ0.ELQe.ULf1(537666), null, null, null, null, null);

			Videos = DoMenuOption(lLQ0.ELQe.ULf1(537688), null, null, null, null, null);

			Forum = DoMenuOption(lLQ0.ELQe.ULf1(142198), null, null, null, null, null);

			// Help is the only resources entry built with DoMenuItem. Its combination is F1 alone
			// with no modifier flags, and all four text and resource arguments are null, unlike
			// the arrangement items, which fill all four.
			Help = DoMenuItem(lLQ0.ELQe.ULf1(190794), Quaratia.Constants.AxKeys.F1, null, null, null, null);

			CheckForUpdate = DoMenuOption(lLQ0.ELQe.ULf1(7562), null, null, null, null, null);

			Search = DoMenuOption(lLQ0.ELQe.ULf1(34970), null, null, null, null, null);

			SubmitFeedback = DoMenuOption(lLQ0.ELQe.ULf1(537736), null, null, null, null, null);

			AboutUbiquity = DoMenuOption(lLQ0.ELQe.ULf1(537804), null, null, null, null, null);

			// The last four entries follow the same single-key DoMenuOption pattern as the ones
			// above.
			ManageLicenseKey = DoMenuOption(lLQ0.ELQe.ULf1(537768), null, null, null, null, null);
			KeyboardShortcuts = DoMenuOption(lLQ0.ELQe.ULf1(537860), null, null, null, null, null);
			StartDialog = DoMenuOption(lLQ0.ELQe.ULf1(537834), null, null, null, null, null);
			// ThanksDialog is the last assignment. Neither populate method in this part of the
			// class sets the Widget Usage properties declared below.
			ThanksDialog = DoMenuOption(lLQ0.ELQe.ULf1(537898), null, null, null, null, null);
		}
        #endregion
		#region Widget Usage object

		/// <summary>
		/// Add Team Project Widget.
		/// </summary>
		public HMfC.RMfD AddTeamProject { get { return gMkx; } private set { gMkx = value; } }
		/// <summary>
		/// Get Team Project Widget.
		/// </summary>
		public HMfC.RMfD GetTeamProject { get { return cMkr; } private set { cMkr = value; } }
		/// <summary>
		/// Update Team Project Widget.
		/// </summary>
		public HMfC.RMfD UpdateTeamProject { get { return MMkg; } private set { MMkg = value; } }
		/// <summary>
		/// Commit Team Project Widget.
		/// </summary>
		public HMfC.RMfD CommitTeamProject { get { return HMkN; } private set { HMkN = value; } }
		/// <summary>
		/// Check In Team Project Widget.
		/// </summary>
		public HMfC.RMfD CheckInTeamProject { get { return uMkc; } private set { uMkc = value; } }
		/// <summary>
		/// Check Out Team Project Widget.
		/// </summary>
		public HMfC.RMfD CheckOutTeamProject { get { return HMkV; } set { HMkV = value; } }
		/// <summary>
		/// Undo Check Out Team Project Widget.
		/// </summary>
		public HMfC.RMfD UndoCheckOutTeamProject { get { return aMkI; } private set { aMkI = value; } }
		/// <summary>
		/// Undo Check Out Outer Object Widget.
		/// </summary>
		public HMfC.RMfD UndoCheckOutOuterObject { get { return xMky; } private set { xMky = value; } }
		/// <summary>
		/// Update Outer Object Widget.
		/// </summary>
		public HMfC.RMfD UpdateOuterObject { get { return WMk1; } private set { WMk1 = value; } }
		/// <summary>
		/// Commit Outer Object Widget.
		/// </summary>
		public HMfC.RMfD CommitOuterObject { get { return EMkU; } private set { EMkU = value; } }

        #endregion
    }
}
