/*
 * Owns a PublishPopup, relays clicks on its body as this controller's PopupClicked event, and
 * closes it when its close button is clicked. Visibility rests on IsClosed, which the constructor
 * sets to true: while it is false the controller is active, and each refresh or draw makes the
 * popup visible if CanShow allows. UpdatePopup places the popup against the editor's toolbar
 * bounds when it can be shown and hides it otherwise. It runs at construction, on every change of
 * IsClosed and whenever the editor is activated.
 */
using System;
using Quaratia.EventSystem;
using Quaratia.NewProject.RenderNew;
using Quaratia.NewProject.WE;
using Quaratia.Platform;
using AxGraphics = global::lrbk.FrbA;

namespace QuaratiaRP.Controllers
{
    public class PublishPopupController : ControllerBase
    {
        private bool _isClosed;

        private readonly EventMgrController _eventRaiser = new EventMgrController();

        private readonly PublishPopup _publishPopup;

        public event EventHandler PopupClicked
        {
            // Handlers are held by _eventRaiser, which OnPublishPopupClicked raises with this
            // controller as sender and empty event args.
            add => _eventRaiser.Add(value, true);
            remove => _eventRaiser.Remove(value);
        }

        public PublishPopupController(Editor.Editor editor) : base(editor, true)
        {
            _publishPopup = new PublishPopup(editor);
            _publishPopup.Clicked += OnPublishPopupClicked;
            _publishPopup.btnClose.Clicked += OnCloseButtonClicked;
            AddControl(_publishPopup.coachMarkLocator);

            Editor.AttachActivated(Editor_OnActivated);
            // _isClosed starts out false, so this assignment passes the equality guard and runs
            // SetActive(false) and UpdatePopup; the popup stays hidden until something sets
            // IsClosed to false.
            IsClosed = true;

            UpdatePopup();
        }

        private void OnPublishPopupClicked(object sender, MouseActionEventArgs eventArgs)
        {
            this._eventRaiser.Raise(this, EventArgs.Empty);
            eventArgs.Handled = true;
        }

        private void OnCloseButtonClicked(object sender, MouseActionEventArgs eventArgs)
        {
            IsClosed = true;
            eventArgs.Handled = true;
        }

        public bool IsClosed
        {
            get => _isClosed;
            set
            {
                // Assigning the current value again is a no-op, so SetActive and UpdatePopup run
                // only on a real change.
                if (_isClosed == value)
                {
                    return;
                }

                _isClosed = value;
                // The controller is active only while the popup is open.
                SetActive(!_isClosed);
                UpdatePopup();
            }
        }

        private void Editor_OnActivated(object sender, EventArgs args)
        {
            UpdatePopup();
        }

        private void UpdatePopup()
        {
            // When CanShow fails, the popup is hidden whatever IsClosed says; when it passes, the
            // popup is only repositioned here, and ShowPopupIfNeeded makes it visible later.
            if (CanShow())
            {
                var popup = _publishPopup;
                var toolbarBounds = Editor.GetToolbarBounds();
                popup.Update(toolbarBounds.ToRectF());
                return;
            }

            _publishPopup.Visible = false;
        }

        public override void OnRefresh(RefreshArgs args)
        {
            // The popup is made visible before the base refresh runs.
            ShowPopupIfNeeded();
            base.OnRefresh(args);
        }

        public override bool OnDraw(DrawContext context, AxGraphics graphics)
        {
            ShowPopupIfNeeded();
            return base.OnDraw(context, graphics);
        }

        private void ShowPopupIfNeeded()
        {
            // The non-short-circuit & means CanShow is evaluated even while closed; this method
            // only ever shows the popup, and hiding is left to UpdatePopup and OnHidden.
            if (!_isClosed & CanShow())
            {
                _publishPopup.Visible = true;
            }
        }

        public override void OnHidden()
        {
            // IsClosed is left unchanged, so a later refresh or draw can show the popup again if
            // it is still open.
            _publishPopup.Visible = false;
            base.OnHidden();
        }
    }
}
