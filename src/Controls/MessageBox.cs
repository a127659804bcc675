/*
 * Shows a message dialog with an optional extra button. With no extra button text, the message
 * fills a one-cell grid and the dialog's own button bar supplies OK and Cancel. With extra text,
 * that bar is hidden and a two-row grid adds a custom row: the extra button on the left, Cancel
 * and OK on the right. OK and Cancel call Accept or Cancel on TNUd(), and the extra button raises
 * ExtraButtonClicked through a weak event store.
 */
using System;
using Quaratia.Constants;
using Quaratia.Platform;

namespace Controls {
	public partial class MessageBox : CNUY.lNUB {
		private readonly string _message;
		private readonly string _extraButtonText;
		private oOIL.zOIq _okButton;
		/// <summary>
		/// Holds the ExtraButtonClicked subscribers; the event's add and remove accessors forward
		/// to it.
		/// </summary>
		private readonly pIyO.SimpleWeakEvent _extraButtonClickedHandlers;

		/// <summary>
		/// Each object argument is cast to string, so a non-string argument throws
		/// InvalidCastException; no extra button text is passed, and the result of cNUw() is
		/// returned.
		/// </summary>
		public static AxDialogResult ShowMessage(object title, object message, object okButton, object cancelButton, global::Geometry.Size2D size = default(global::Geometry.Size2D)) =>
			new MessageBox((string)title, (string)message, (string)okButton, (string)cancelButton, "", size).cNUw();

		/// <summary>
		/// The dialog takes the title, the button captions and the size; with extra button text the
		/// dialog's own buttons are replaced by a row holding the extra button, Cancel and OK.
		/// </summary>
		public MessageBox(string title, string message, string okButton, string cancelButton, string extraButtonText, global::Geometry.Size2D size) {
			dLvA.DLvO.MTTr();
			_message = message;
			_extraButtonText = extraButtonText;
			_extraButtonClickedHandlers = new pIyO.SimpleWeakEvent();
			TNUd().Title = title;
			TNUd().AcceptText = okButton;
			TNUd().CancelText = cancelButton;
			TNUd().InitialSize = size;
			// Must run after the TNUd() settings above, because the custom button row reads
			// CancelText and AcceptText back from TNUd().
			BuildLayout();
		}

		private string Message => _message;

		private string ExtraButtonText => _extraButtonText;

		private oOIL.zOIq OkButton {
			get {
				return _okButton;
			}
			set {
				_okButton = value;
			}
		}

		public event EventHandler ExtraButtonClicked {
			add {
				_extraButtonClickedHandlers.Add(value, true);
			}
			remove {
				_extraButtonClickedHandlers.Remove(value);
			}
		}

		private void BuildLayout() {
			// Without extra button text, only the message is laid out and the dialog's button bar
			// stays visible.
			if (EVXj.StringExtensions.IsNullOrEmpty(ExtraButtonText)) {
				var messagePanel = new WUWq.GridDefinition();

				messagePanel.bUWD(new iU02.GridSize[] { iU02.GridSize.PUWI });

				messagePanel.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });

				messagePanel.pUWp(10.0);

				messagePanel.vOFS(new nUd5.yUdP(Message, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), true);

				vOFS(messagePanel, true);

				return;
			}

			// Hidden because the row built below has its own Cancel and OK buttons; leaving the
			// bar visible would show two sets.
			TNUd().ButtonBarVisible = false;

			var contentPanel = new WUWq.GridDefinition();

			// Two rows: the message first, the button row second.
			contentPanel.bUWD(new iU02.GridSize[] { iU02.GridSize.PUWI, iU02.GridSize.VUWy });

			contentPanel.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });

			contentPanel.pUWp(10.0);

			var buttonRow = new WUWq.GridDefinition();

			// Two columns: the extra button first, then the column that holds the right-aligned
			// Cancel and OK buttons.
			buttonRow.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });

			buttonRow.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });

			buttonRow.KO99(new BAW8.BoundingBox(0.0, 5.0, 0.0, 0.0));

			var extraButton = new oOIL.zOIq();

			extraButton.UO9S(true);

			extraButton.Text = ExtraButtonText;

			extraButton.GOLJ(new EventHandler<b14t.c14w>(ExtraButton_Click));

			var rightAlignment = new vUEa.oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BAW8.BoundingBox));

			// Far alignment pushes Cancel and OK to the right edge of their column.
			rightAlignment.HorizontalAlignment = LayoutAlignment.Far;

			rightAlignment.VerticalAlignment = LayoutAlignment.Fit;

			rightAlignment.Padding = new BAW8.BoundingBox(0.0, 0.0, 0.0, 1.0);

			var dialogButtons = new hOM0.wOMe(true, 0.0, true, null);

			dialogButtons.Vertical = false;

			dialogButtons.KO99(new BAW8.BoundingBox(0.0, 0.0, 0.0, 0.0));

			var cancelButton = new oOIL.zOIq();

			cancelButton.UO9S(true);

			cancelButton.KO99(new BAW8.BoundingBox(0.0, 0.0, 5.0, 0.0));

			// Button captions come from TNUd(), which the constructor gave the caller's okButton
			// and cancelButton texts.
			cancelButton.Text = TNUd().CancelText;

			cancelButton.GOLJ(new EventHandler<b14t.c14w>(CancelButton_Click));

			var okButton = new oOIL.zOIq();

			okButton.UO9S(true);

			okButton.Text = TNUd().AcceptText;

			// Stored in a field so Dialog_Shown can focus it once the dialog appears.
			OkButton = okButton;

			OkButton.GOLJ(new EventHandler<b14t.c14w>(OkButton_Click));

			dialogButtons.WOFX(new XOFN.YOFg[] { cancelButton, OkButton });

			rightAlignment.vOFS(dialogButtons, true);

			buttonRow.WOFX(new XOFN.YOFg[] { extraButton, rightAlignment });

			contentPanel.WOFX(new XOFN.YOFg[]
			{
				new nUd5.yUdP(Message, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true),
				buttonRow
			});

			vOFS(contentPanel, true);

			// Subscribed only in the extra-button layout; the simple layout never sets focus here.
			TNUd().Shown += new EventHandler(Dialog_Shown);
		}

		private void Dialog_Shown(object sender, EventArgs e) {
			OkButton.Focus();
		}

		protected internal override void OL0r(S18i.p18b e) {
			// Enter accepts the dialog, and the event still reaches the base handler afterwards.
			if (e.l18X() == AxKeys.Enter) {
				TNUd().Accept();

				e.J18n(true);
			}

			base.OL0r(e);
		}

		private void OkButton_Click(object sender, b14t.c14w e) {
			TNUd().Accept();
		}

		private void CancelButton_Click(object sender, b14t.c14w e) {
			TNUd().Cancel();
		}

		private void ExtraButton_Click(object sender, b14t.c14w e) {
			// The sender is this dialog, and the dialog stays open because neither Accept nor
			// Cancel is called here.
			_extraButtonClickedHandlers.Raise(this, EventArgs.Empty);
		}
	}
}
