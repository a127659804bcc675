/*
 * Renders a selection button into the painter's output: first its normal state, then every further
 * style state the box has in the view, then an input element whose type depends on whether the box
 * is a RadioButton. RenderSelectionButton drives the pass and calls RenderStateText once per
 * state. RenderStateText briefly forces the element's Selected flag and uses GetSelectionBoxOffset
 * for bounds. Radio and selection group names can take painter-derived suffixes when isolation is
 * on in the diagram object or through W0cw.
 */
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Ecx {
	public static partial class Rcs {
		static void RenderSelectionButton(this object element, object painter) {
			var scope = new aqq();
			scope.box = (SelectionButton)element;
			var box = scope.box;
			ReferenceDiagramObject diagramObject = (painter as cBB.QBo).k0er();
			// A default view counts as no view, so the O0MG calls and the jlp filter below get
			// null instead of it.
			scope.viewToRender = diagramObject?.CurrentView;
			if (scope.viewToRender != null && scope.viewToRender.Default)
				scope.viewToRender = null;
			w0SU(box);
			// These flags are read once and only choose which state's text is written as current
			// after the loop.
			bool disabled = box.Disabled;
			bool selected = box.Selected;
			bool error = box.Error;
			string radioGroup = null;
			// This using declaration holds the preview state until the method returns, so it also
			// covers the input element written after the outer block.
			using var trap = box.PreviewState(false, false);
			var elementId = (painter as cBB.QBo).a054(box);
			(painter as cBB.QBo).F05K(elementId, box, disabled);
			var bounds = box.GetRectInOwner();
			var containerId = AddIdSuffix(elementId);
			var textId = elementId + wxDc.FxDB.bJku(315996);
			using (var normalScope = box.O0MG(IxStyleState.Normal, scope.viewToRender, true, true) ) {
				(painter as cBB.QBo).k0eT().p0cz(elementId, (painter as cBB.QBo).L05h(box, disabled, selected, error), box.Name, box.ToolTip, S0n3(box), GetSelectionGroupName(painter, box is RadioButton radio ? radio.RadioGroup : box.SelectedStyleGroup), false, AddRawTooltip(bounds, (painter as cBB.QBo).k0es().E0fQ(), true, null));
				(painter as cBB.QBo).k0eT().J0NM(containerId);
				(painter as cBB.QBo).k0es().g029(elementId);
				string normalText;
				gxqi.Qxqy normalBounds;
				using (var textScope = box.O0MG(IxStyleState.Normal, scope.viewToRender, true, false)) {
					normalText = RenderStateText(box, painter, elementId, IxStyleState.Normal, out normalBounds);
					(painter as cBB.QBo).k0es().N02F(textId, normalBounds, 0, 1, null, null, null);
				}
				(painter as cBB.QBo).k0es().N02F(elementId, bounds, 0, box.Opacity, box, null, null, false, default, false, true);
				// The switch has no SelectedDisabled case; selectedDisabledText is filled only
				// inside the Disabled branch, so it stays null when the box has no Disabled style.
				string selectedText = null, disabledText = null, errorText = null, selectedDisabledText = null;
				foreach (var state in S0nl.Where(scope.jlp)) {
					using var stateScope = box.O0MG(state, scope.viewToRender, true, false);
					var stateText = RenderStateText(box, painter, elementId, state, out var stateBounds);
					switch (state) {
					case IxStyleState.Selected: selectedText = stateText; break;
					case IxStyleState.Disabled: disabledText = stateText; break;
					case IxStyleState.Error: errorText = stateText; break;
					}
					(painter as cBB.QBo).k0es().M02o(textId, stateBounds, 0, 1, "", state);
					(painter as cBB.QBo).k0es().M02o(elementId, bounds, 0, box.Opacity, "", state);
					// SelectedDisabled is rendered right after Disabled and is never tested with
					// jlp on its own.
					if (state == IxStyleState.Disabled) {
						var selectedDisabled = IxStyleState.SelectedDisabled;
						selectedDisabledText = RenderStateText(box, painter, elementId, selectedDisabled, out var selectedDisabledBounds);
						(painter as cBB.QBo).k0es().M02o(textId, selectedDisabledBounds, 0, 1, "", selectedDisabled);
						(painter as cBB.QBo).k0es().M02o(elementId, bounds, 0, box.Opacity, "", selectedDisabled);
					}
				}
				// Selected plus disabled comes first, and error text is used only when the box is
				// neither selected nor disabled. For example, a selected, disabled box with no
				// Disabled style falls back to normalText.
				var currentText = normalText;
				if (disabled && selected)
					currentText = selectedDisabledText ?? normalText;
				else if (selected)
					currentText = selectedText ?? normalText;
				else if (disabled)
					currentText = disabledText ?? normalText;
				else if (error)
					currentText = errorText ?? normalText;
				(painter as cBB.QBo).k0eT().D0Ns(textId, currentText, "", wxDc.FxDB.bJku(322072) + ((painter as cBB.QBo).k0es().E0fI() ? textId : ""));
				J0SY(box, painter, false);
				(painter as cBB.QBo).k0eT().y0Ny();
				if (box is RadioButton radioButton) {
					// An empty RadioGroup takes its name from k0eT().S0cY for this element.
					if (string.IsNullOrEmpty(radioButton.RadioGroup))
						radioGroup = (painter as cBB.QBo).k0eT().S0cY(elementId);
					else {
						radioGroup = radioButton.RadioGroup;
						// Both isolation checks can pass, so the name can get two suffixes, one
						// after the other.
						if ((painter as cBB.QBo).k0er() != null && (painter as cBB.QBo).k0er().IsolateRadioGroups)
							radioGroup += (painter as cBB.QBo).s0eX();
						if ((painter as cBB.QBo).W0cw()) {
							if ((painter as cBB.QBo).z0ej().IsolateRadioGroups)
								radioGroup += wxDc.FxDB.bJku(19750) + (painter as cBB.QBo).Y0e9();
						}
					}
				}
			}
			// The same type string goes into both type arguments of k0cr.
			var inputType = box is RadioButton ? wxDc.FxDB.bJku(322104) : wxDc.FxDB.bJku(322084);
			string containerLabel = (painter as cBB.QBo).k0es().E0fI() ? (containerId) : "";
			(painter as cBB.QBo).k0eT().k0cr(containerId, inputType, inputType, containerLabel, null, box.ToolTip, box.Disabled, false, int.MaxValue, box.Selected, radioGroup, box.Error);
			(painter as cBB.QBo).k0es().N02F(containerId, gxqi.Qxqy.rWyH, 0, 0, null, null, null);
			(painter as cBB.QBo).k0eT().h0Nw();

		}
		/// <summary>
		/// Bounds are the button offset plus u0hj. Selected is forced true for the three selected
		/// states and false only when state is the enum's default value. Other states keep the
		/// current flag, which is restored after C0nq.
		/// </summary>
		static string RenderStateText(this object element, object painter, object elementId, IxStyleState state, out gxqi.Qxqy bounds) {
			bounds = GetSelectionBoxOffset(element, out var selectionBox) + (element as YJv.oJ2).u0hj((painter as cBB.QBo).h0eV(), true, false);
			var wasSelected = (element as YJv.oJ2).Selected;
			switch (state) {
			case IxStyleState.Selected:
			case IxStyleState.SelectedDisabled:
			case IxStyleState.SelectedFocused:
				(element as YJv.oJ2).Selected = true;
				break;
			default:
				if (state == default)
					(element as YJv.oJ2).Selected = false;
				break;
			}
			var text = C0nq(element, painter, elementId, state, selectionBox);
			(element as YJv.oJ2).Selected = wasSelected;
			return text;
		}

		/// <summary>
		/// The button rectangle is moved by the element's location: a button at x=110 in an element
		/// at x=100 gives x=10.
		/// </summary>
		static gxqi.Qxqy GetSelectionBoxOffset(object element, out gxqi.Qxqy selectionBox) {
			selectionBox = (element as SelectionButton).GetButtonRect();
			var rect = (element as YJv.oJ2).Rect;
			return selectionBox - rect.Location;
		}
		/// <summary>
		/// A null or empty group comes back unchanged. Diagram isolation prefixes s0eX and takes
		/// precedence over the W0cw check, which formats the group with Y0e9.
		/// </summary>
		static string GetSelectionGroupName(object painter, object group) {
			if (string.IsNullOrEmpty(group as string))
				return (string)group;
			var diagramObject = (painter as cBB.QBo).k0er();
			if (diagramObject != null && diagramObject.IsolateSelectionGroups)
				return (painter as cBB.QBo).s0eX() + (string)group;
			if ((painter as cBB.QBo).W0cw() && (painter as cBB.QBo).z0ej().IsolateSelectionGroups)
				return string.Format(wxDc.FxDB.bJku(33084), group, (painter as cBB.QBo).Y0e9());
			return (string)group;
		}
		/// <summary>
		/// The scope of RenderSelectionButton: a state is written only when the box has a style
		/// for it in the view (the test Rcs.2's state loops make).
		/// </summary>
		private sealed class aqq {
			public SelectionButton box;
			public Jm8.Pma viewToRender;
			public aqq() {
				VxDz.txDm.oWct5B();
			}
			/// <summary>
			/// This is the predicate passed to Where in RenderSelectionButton. It asks the scoped
			/// box about the state in the scoped view.
			/// </summary>
			internal bool jlp(IxStyleState state) {
				return box.V0Ml(state, viewToRender);
			}
		}
	}
}
