using System;
using Quaratia.Platform;
using Quaratia.Constants;

namespace tNID
{
	/// <summary>
	/// Dialog that runs a request when it is shown and reports its progress and outcome.
	/// </summary>
	public partial class qNI7 : CNUY.lNUB
	{
		/// <summary>
		/// Indicates the dialog state
		/// </summary>
		private enum DialogState
		{
			/// <summary>Indicates that the request is running</summary>
			Loading,
			/// <summary>Indicates that the request failed</summary>
			ErrorLoading,
			/// <summary>Indicates that the request succeeded</summary>
			Success
		}

		/// <summary>
		/// The backing field for the <see cref="Client" /> property
		/// </summary>
		private rVnT.aVnH _mClient;

		/// <summary>
		/// The backing field for the <see cref="Request" /> property
		/// </summary>
		private hr2a.Ar2l _request;

		/// <summary>
		/// Keeps track of the dialog state
		/// </summary>
		private DialogState _state;

		/// <summary>
		/// The main dialog layout
		/// </summary>
		private WUWq.GridDefinition _dialogLayout;

		/// <summary>
		/// The static dialog instance
		/// </summary>
		static qNI7? _sDialog;

		/// <summary>
		/// The loading icon
		/// </summary>
		private vUEa.oUEl _loadingIcon;

		/// <summary>
		/// The title label
		/// </summary>
		private nUd5.yUdP _titleLabel;

		/// <summary>
		/// The description label
		/// </summary>
		private nUd5.yUdP _descLabel;

		/// <summary>
		/// The info label
		/// </summary>
		private nUd5.yUdP _infoLabel;

		/// <summary>
		/// The progress indicator
		/// </summary>
		private jUoV.gUoc _progress;

		/// <summary>
		/// The cancel/close button
		/// </summary>
		private OOVv.SOVf _actionButton;

		/// <summary>
		/// The link button
		/// </summary>
		private NOVQ.nOVo _linkButton;

		/// <summary>
		/// Set when the user cancelled while the request was running
		/// </summary>
		private bool _cancelRequested;

		/// <summary>
		/// Creates and shows the dialog
		/// </summary>
		/// <param name="param1">The parameter1.</param>
		/// <param name="param2">The parameter2.</param>
		/// <returns>The dialog result</returns>
		public static Quaratia.Platform.AxDialogResult uNIC(object param1, object param2)
		{
			Sr8t.Xr8w globals = new Sr8t.Xr8w((Jymw.IymE)param1);
			qNI7 dialog = new qNI7(globals);
			// Stored in the static field before the request is assigned, and cleared again in
			// OnClosed.
			_sDialog = dialog;
			_sDialog.Request = globals;
			_sDialog.Client = (rVnT.aVnH)param2;
			_sDialog.TNUd().Modal = true;
			// The request starts only once the dialog is on screen, so progress and status events
			// have visible controls to update.
			_sDialog.TNUd().Shown += _sDialog.OnShown;
			// Blocks until the dialog closes and returns its result.
			return dialog.cNUw();
		}

		/// <summary>
		/// Fires when the dialog is displayed, and starts the request
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void OnShown(object? sender, EventArgs e)
		{
			_request.WLuC();
		}

		/// <summary>
		/// Gets or sets the client.
		/// </summary>
		/// <value>The client.</value>
		protected rVnT.aVnH Client { get => _mClient; set => _mClient = value; }

		/// <summary>
		/// Gets or sets the request.
		/// </summary>
		/// <value>The request.</value>
		protected hr2a.Ar2l Request
		{
			get => _request;
			set
			{
				// Assigning the same request again is ignored, so handlers are never attached
				// twice to one request.
				if (_request != value)
				{
					_request = value;
					if (_request != null)
					{
						// Handlers are attached to the new request only; a request replaced later
						// keeps the handlers attached here.
						_request.Finished += OnRequestFinished;
						_request.hrpN(OnProgressChanged);
						_request.XrpI(OnStatusChanged);
					}
					// Queued rather than called directly because this setter runs before the
					// dialog is shown; the loading texts are applied once the queue runs.
					QueueShowLoading();
				}
			}
		}

		/// <summary>
		/// Starts the request again
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void OnRequestContinue(object? sender, EventArgs e)
		{
			Request.WLuC();
		}

		/// <summary>
		/// Fires when the request progress has updated
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void OnProgressChanged(object? sender, EventArgs e)
		{
			QueueUpdateProgress();
		}

		/// <summary>
		/// Fires when the request status has changed
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void OnStatusChanged(object? sender, EventArgs e)
		{
			QueueShowStatus();
		}

		/// <summary>
		/// Fires when the request is finished, and updates the dialog with the results
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void OnRequestFinished(object? sender, EventArgs e)
		{
			// Finished may be raised off the UI thread, so the result is handled through the same
			// queue the other updates use rather than touching controls here.
			B12G.C123.O127().gLpN(new rVaK.dVau(HandleFinished), true);
		}

		/// <summary>
		/// Initializes the component.
		/// </summary>
		private void InitializeComponent()
		{
			_dialogLayout = new WUWq.GridDefinition();
			_dialogLayout.iUWR(new[] { iU02.GridSize.PUWI });
			_dialogLayout.bUWD(new[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });
			_dialogLayout.pUWp(5);
			_dialogLayout.KO99(new BAW8.BoundingBox(0, 20, 0, 0));

			var horizonal1 = new WUWq.GridDefinition();
			horizonal1.bUWD(new[] { iU02.GridSize.VUWy });
			horizonal1.PUWJ(15);

			_titleLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(""), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Font = new FontServices.FontSpec(B12G.C123.v128().XUBP(), 18),
			};

			var descRow = new WUWq.GridDefinition();
			descRow.iUWR(new[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
			descRow.bUWD(new[] { iU02.GridSize.VUWy });
			descRow.PUWJ(6);

			_descLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Font = new FontServices.FontSpec(B12G.C123.v128().XUBP(), 10),
			};

			var loadingIcon = new BUaS.PUaZ()
			{
				Visible = false,
			};
			loadingIcon.MUkO(new global::Geometry.Size2D(17, 17));
			loadingIcon.aUk9(global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.PrepareImage(pU1q.HU1M.team_checkedout, "", 0, true));
			_loadingIcon = loadingIcon;

			descRow.WOFX(new XOFN.YOFg[] { _loadingIcon, _descLabel });

			var stack1 = new hOM0.wOMe(true, 5, true, null);
			stack1.WOFX(new XOFN.YOFg[] { _titleLabel, descRow });

			var logo = new XOFN.YOFg();
			logo.BO9L(new global::Geometry.Size2D(55, 55));
			logo.OOH6(OnLogoPaint);

			horizonal1.iUWR(new[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
			horizonal1.WOFX(new XOFN.YOFg[] { logo, stack1 });

			_infoLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Font = new FontServices.FontSpec(B12G.C123.v128().XUBP(), 10),
			};
			_infoLabel.KO99(new BAW8.BoundingBox(0, 15, 0, 0));

			_progress = new jUoV.gUoc();
			_progress.BO9L(new global::Geometry.Size2D(200, gUig.yUir.Current.iU3E()));
			_progress.Size = new global::Geometry.Size2D(200, gUig.yUir.Current.iU3E());
			_progress.KO99(new BAW8.BoundingBox(0, 5, 0, 0));

			_actionButton = new OOVv.SOVf();
			_actionButton.UO9S(true);

			_linkButton = new NOVQ.nOVo()
			{
				Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56218)),
			};
			_linkButton.UO9S(true);

			var buttonRow = new WUWq.GridDefinition();
			buttonRow.pUWp(10);
			buttonRow.iUWR(new[] { iU02.GridSize.PUWI, iU02.GridSize.VUWy, iU02.GridSize.VUWy });
			buttonRow.bUWD(new[] { iU02.GridSize.VUWy });
			buttonRow.WOFX(new XOFN.YOFg[] { new XOFN.YOFg(), _actionButton, _linkButton });

			_dialogLayout.WOFX(new XOFN.YOFg[] { horizonal1, _infoLabel, _progress, new XOFN.YOFg(), buttonRow });

			_actionButton.GOLJ(OnActionButtonClick);
			_linkButton.GOLJ(OnLinkButtonClick);

			_state = DialogState.Loading;
			Content = _dialogLayout;
		}

		/// <summary>
		/// Paints the logo
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The paint event data.</param>
		private void OnLogoPaint(object? sender, f1JK.i1Ju e)
		{
			var graphics = e.a1Jl();
			// The resource can have a type other than the one tested here; in that case it is
			// drawn into a fixed 58 by 58 rectangle with no scaling.
			SAQD.sAQ7? logo = (object)pU1q.HU1M.rp_logo as SAQD.sAQ7;
			if (logo == null)
			{
				graphics.bFg8(pU1q.HU1M.rp_logo, new global::Geometry.Rect(0, 0, 58, 58));
				return;
			}
			// Scales so the image fills the 55 by 55 logo control whatever its own size; a 110 by
			// 110 image is drawn at half size.
			graphics.DFg6(55d / logo.Width, 55d / logo.Height);
			graphics.bFg8((EAkj.xAkT)logo, new global::Quaratia.Geometry.Vector2D(0, 0));
			// Pairs with the scaling set above so later drawing on the same graphics is not
			// scaled.
			graphics.hFgC();
		}

		/// <summary>
		/// Invoked when the dialog is closed
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event args.</param>
		private void OnClosed(object? sender, O155.J15P e)
		{
			_progress.Stop();
			_sDialog = null;
		}

		/// <summary>
		/// Invoked when the cancel/close button is clicked
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The click event data.</param>
		private void OnActionButtonClick(object? sender, b14t.c14w e)
		{
			_loadingIcon.Visible = false;
			// The state decides the meaning of the single button: cancel while loading, close
			// after success, and the other close call for any other state.
			switch (_state)
			{
				case DialogState.Loading:
					// Set before cancelling so that HandleFinished sees it even if Finished is
					// raised during the call to Cancel.
					_cancelRequested = true;
					Request?.Cancel();
					return;
				case DialogState.Success:
					TNUd().Accept();
					return;
				default:
					TNUd().Cancel();
					return;
			}
		}

		/// <summary>
		/// Invoked when the link button is clicked
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The click event data.</param>
		private void OnLinkButtonClick(object? sender, b14t.c14w e)
		{
			_loadingIcon.Visible = false;
			switch (_state)
			{
				case DialogState.ErrorLoading:
					break;
				default:
					// Any state other than ErrorLoading throws; nothing in the dialog makes the
					// link button visible, and the show methods hide it.
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Shows the loading state on the UI thread
		/// </summary>
		private void QueueShowLoading()
		{
			B12G.C123.O127().gLpN(new rVaK.dVau(ShowLoading), true);
		}

		/// <summary>
		/// Shows the request status on the UI thread
		/// </summary>
		private void QueueShowStatus()
		{
			B12G.C123.O127().gLpN(new rVaK.dVau(ShowStatus), true);
		}

		/// <summary>
		/// Updates the progress indicator on the UI thread
		/// </summary>
		private void QueueUpdateProgress()
		{
			B12G.C123.O127().gLpN(new rVaK.dVau(UpdateProgress), true);
		}

		/// <summary>
		/// Shows the success state on the UI thread
		/// </summary>
		private void QueueShowSuccess()
		{
			B12G.C123.O127().gLpN(new rVaK.dVau(ShowSuccess), true);
		}

		/// <summary>
		/// Handles the key down events for the dialog
		/// </summary>
		/// <param name="globals">The key event data.</param>
		protected internal override void OL0r(S18i.p18b globals)
		{
			// Escape closes the dialog only after success; in any other state the key goes to the
			// base handling, so it cannot close the dialog while the request runs.
			if (globals.Q18m() == AxKeys.Escape && !globals.L18v() && _state == DialogState.Success)
			{
				TNUd().Accept();
				// Marks the key as handled so the base handling does not act on it a second time.
				globals.J18n(true);
			}

			// Runs for every key, including an Escape that was handled above.
			base.OL0r(globals);
		}

		/// <summary>
		/// Handles the end of the request.
		/// </summary>
		private void HandleFinished()
		{
			// A cancelled request still raises Finished, so the flag set by the action button
			// decides here that the dialog closes instead of showing success.
			if (_cancelRequested)
			{
				TNUd().Cancel();
				return;
			}
			// The success view is queued and shown on a later turn, after the client call below
			// has run.
			QueueShowSuccess();
			// Only a client of this type is told about the finished request; any other client is
			// left alone.
			if (Client is qsM.MsA mAn)
			{
				mAn.k96();
			}
		}

		/// <summary>
		/// Shows the loading state.
		/// </summary>
		private void ShowLoading()
		{
			_state = DialogState.Loading;
			_titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(140728));
			_descLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(140776));
			_actionButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67902));
			_linkButton.Visible = false;
			_progress.Visible = true;
		}

		/// <summary>
		/// Shows the request status.
		/// </summary>
		private void ShowStatus()
		{
			_infoLabel.Text = Request?.hrpx();
		}

		/// <summary>
		/// Updates the progress indicator
		/// </summary>
		private void UpdateProgress()
		{
			// Clamps the reported value to 0..100 before scaling to 0..1, so a value of 150 shows
			// as a full bar and -5 as empty; 42 becomes 0.42.
			double num = Math.Max(Math.Min(Request.hr22(), 100), 0);
			_progress.Value = num / 100;
		}

		/// <summary>
		/// Shows the success state.
		/// </summary>
		private void ShowSuccess()
		{
			_state = DialogState.Success;
			_titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(140954));
			_descLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(141014));
			_actionButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56218));
			_linkButton.Visible = false;
			_infoLabel.Visible = false;
			_progress.Visible = false;

			// The action button is only given this call when the condition checked here holds.
			if (DebugTools.DebugSettings.Switch9)
			{
				_actionButton.POLP();
			}
		}
	}
}
