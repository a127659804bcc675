/*
 * Wraps a button group as a platform ButtonGroup control. The constructor copies identity,
 * location, events and styles from the group, then derives a combined group state plus per-button
 * lists. Those lists (bounds, states, texts, images) are each built from the same visible-button
 * filter, so hidden buttons are left out of all of them.
 */
using Quaratia.Platform;
using System.Collections.Generic;
using System.Linq;
using T7L;
using sWC;
using NrVy;
using Rendering;
using Qw3;
using PrKP;
using hwr;
using FHt;
using kHp;
using P7R;


namespace Q7D {
	public class H79<TButton>: V7Y
	where TButton: MWO {
		readonly vWz<TButton> buttons;
				vWz<TButton> Buttons() { return buttons; }




		public H79(vWz<TButton> buttonGroup) {
			ControlType = Quaratia.Platform.ControlType.ButtonGroup;
			// Must be set before the Get* calls below, since they all read the group through
			// Buttons().
			buttons = buttonGroup;
			ID = buttonGroup.RY6d();
			Name = buttonGroup.fY6y();
			IsAdaptiveView = false;
			Location = buttonGroup.CYQ8();
			State = GetState();
			Bounds = GetBounds();
			ButtonStates = GetButtonStates();
			Texts = GetTexts();	
			Images = GetImages();
			ClickJsInterface = buttonGroup.GY6F();
			MouseEvents = buttonGroup.KY6R();
			KeyboardEvents = buttonGroup.BY6U();
			MobileEvents = buttonGroup.TY69();
			Limbo = buttonGroup.YY6K();
			AdaptiveStyles = buttonGroup.IY6Z();
			// First() throws if the group has no buttons, so an adaptive-bar group needs at least
			// one.
			if (Type == Quaratia.Platform.ControlContext.AdaptiveBar) EditAllAdaptive = ((Tle.plr)Buttons().hY6c().First()).OYB8.pFVH().EditAllAdaptive;
		
			}
		Quaratia.Platform.ControlState GetState() { var state = Quaratia.Platform.ControlState.Normal; 

			if (!Buttons().yYLP()) state |= Quaratia.Platform.ControlState.Disabled;
			if (Buttons().CYhI()) state |= Quaratia.Platform.ControlState.Focused;

			// All() is true on an empty sequence, so an enabled group with no visible buttons is
			// also marked Disabled.
			if (Buttons().yYLP() && VisibleButtons().All(q => !q.yYLP())) state |= Quaratia.Platform.ControlState.Disabled;

			return state; }
		IEnumerable<MWO> VisibleButtons() { return Buttons().Where(button => button.Visible); }
		/// <summary>
		/// The reported width adds the button's own width to dYLO().Width, e.g. 40 + 8 gives 48.
		/// </summary>
		IEnumerable<double> GetBounds() { return VisibleButtons().Select(button => button.Width + button.dYLO().Width); }
		IEnumerable<Quaratia.Platform.ControlState> GetButtonStates() {

			foreach (var button in VisibleButtons()) {
				Quaratia.Platform.ControlState state = Quaratia.Platform.ControlState.Normal; 

				// Flags are OR-ed, so one button can be Selected, Captured and MouseOver at once.
				if (button.EYkM()) state |= Quaratia.Platform.ControlState.Selected;
				if (button.CYQZ()) state |= Quaratia.Platform.ControlState.Captured;
				if (button.FYQh()) state |= Quaratia.Platform.ControlState.MouseOver;
				if (!button.yYLP()) state |= Quaratia.Platform.ControlState.Disabled;


				yield return state; } }
		IEnumerable<xrK4> GetTexts() { return VisibleButtons().Select(button => button.NYhj()); }
		IEnumerable<Rendering.Stroke> GetImages() { return VisibleButtons().Select(button => button.DYhg()); }}}
