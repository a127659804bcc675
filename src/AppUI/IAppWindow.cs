/*
 * Declares a disposable top-level window contract. It raises lifecycle, activation, size and
 * display events, and exposes content scale, window state, bounds and title text. It can also
 * close, center and bring itself to front. Invoke accepts any Delegate. BeforeClose carries
 * O155.J15P arguments, while the other events use plain EventHandler.
 */
using System;

using Quaratia.Platform;

namespace AppUI {
    public interface IAppWindow : IDisposable
    {
        event EventHandler VisibleChanged;
        event EventHandler BeforeClosed;
        event EventHandler Closed;
        event EventHandler Activated;
        event EventHandler Deactivate;
        event EventHandler Load;
        event EventHandler<O155.J15P> BeforeClose;
        event EventHandler SizeChanged;
        event EventHandler<S18i.p18b> CommandKeyPressed;
        event EventHandler DisplayPropertiesChanged;

        double ContentScale { get; }
        AxFormWindowState AxWindowState { get; set; }
        void BringToFront();
        global::Geometry.Rect Rect { get; set; }
        string Text { get; set; }
        void Close();
        void Invoke(Delegate method);
        void Center();
        double TrialDays { get; set; }

    }
}
