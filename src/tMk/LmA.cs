/*
 * Builds a bpC editor over the Eh0 tree returned by gG6N().fZq() and, on forced updates, applies a
 * MoveBehavior to that tree chosen from the event type last set through EventType, which is also
 * passed on to the editor.
 */
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using GA0;
using jp2;
using yhB;

namespace Tmk
{
    class LmA : zAm<Eh0>
    {
        private mRL.NRt state;
        private Quaratia.Constants.IxEventType currentEventType;

		public new bpC Editor => (bpC)base.Editor;

		protected override xAo.HAa<Eh0> HFwl(iej.eew pane)
		{

			// The default format is set first so that GetTextFormat passes it to the bpC
			// constructor.
			SetTextFormat(FormatPanels.FormatPanel.CreateDefaultTextFormat());
			var result = new bpC(pane, GetTextFormat());
			result.YjNI((Eh0)gG6N().fZq());

			return result;
		}

		public Quaratia.Constants.IxEventType EventType
		{
			set 
			{
				currentEventType = value;
				this.Editor.EventType = value;
			}
		}

		protected override void MFjc(J9E.k9T update, bool force)
		{
			base.MFjc(update, force);
			if (Editor == null)
				return;

			if (!force)
				return;

			Eh0 targetTree = (Eh0)gG6N().fZq();
			if (targetTree == null)
				return;

			IxEventType eventType = currentEventType;
			// Only click, drag-enter and mouse-move pick a behavior; any other event type leaves
			// the tree unchanged.
			switch (eventType)
			{
			case IxEventType.wClick:
				targetTree.G7ur(MoveBehavior.Drag);
				break;
			case IxEventType.wDragEnter:
				targetTree.G7ur(MoveBehavior.LocationBeforeDrag);
				break;
			case IxEventType.wMouseMove:
				targetTree.G7ur(MoveBehavior.WithThis);
				break;
			default:
				break;
			}
		}
	}
}
