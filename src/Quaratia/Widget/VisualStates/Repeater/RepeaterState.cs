/*
 * Restores a repeater's saved styling. The items are reset from the item info, the repeater style
 * and each item style are replaced with copies of the saved ones, and then the styles are applied.
 */
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Properties.Collections;
using System.Linq;
using MelsaVan.Diagrams.States.WidgetStyle;
using aOzC;

namespace Quaratia.Widget.VisualStates.Repeater {
	public partial class RepeaterState : u1te.d1tn {
		public partial class RepeaterItemInfoState : State<Quaratia.DocumentModel.Objects.Repeater> {

			public override void Apply() {
				this.item.ResetItemsToItemInfo();
				this.item.MyRepeaterStyle = (StyleProperties)this.MyRepeaterStyle.Copy();
				// Clearing first drops item styles whose keys are not in the saved set.
				this.item.MyItemStyles.Clear();
				foreach(var entry in this.MyItemStyles) {
					this.item.MyItemStyles[entry.Key] = (StyleProperties)entry.Value.Copy();
				}
				this.item.ApplyStyles();
			}

			/// <summary>
			/// Returns false only when the repeater style and every current item style pass IsShown
			/// against the saved style with the same key.
			/// </summary>
			public bool Shown(Quaratia.DocumentModel.Objects.Repeater item) {
				return !(item.MyRepeaterStyle.IsShown(this.MyRepeaterStyle) &&
					item.MyItemStyles.All(entry => entry.Value.IsShown(this.MyItemStyles[entry.Key])));
			}
		}
	}
}
