namespace oU7I
{
    /// <summary>
    /// A single-line text box placed in a host window (the platform's implementation is
    /// sqj4.Mqj5, made through ALpy): its text, selection, font, colours and change events.
    /// </summary>
    public interface AU7V : XUkp.FUk2
    {
        c17M.P17A AttributedString { get; set; }

        string Text { get; set; }

        FontServices.FontSpec Font { set; }

        Quaratia.Platform.Controls.Capabilities Capabilities { get; set; }

        bool ReadOnly { get; set; }

        void cLze(bool enabled);

        long sL5t();

        long jLzW();

        string ULzS();

        void nLzu(string text);

        global::Geometry.Rect iLzK();

        void cL72(bool value);

        void XLza(bool value);

        void wLz6(KABK.fABu color);

        void ELz5(bool value);

        void eLzo(System.EventHandler handler);

        void oLzQ(System.EventHandler handler);

        void wLeK(System.EventHandler handler);

        void WLzf(System.EventHandler<O155.J15P> handler);

        void PLzv(System.EventHandler<O155.J15P> handler);

        void iLz7(bool a, bool b = true, bool c = false, bool d = true);

        void Select(long start, long length = 0L);

        void SelectAll();

        /// <summary>The text with its formatting.</summary>
        c17M.P17A gLzX();

        void PLzZ(c17M.P17A text);

        /// <summary>Pastes the clipboard as plain text.</summary>
        void uLz0();

        /// <summary>The document the text box edits in (sqj4.Mqj5 implements these two explicitly).</summary>
        object dLRx();

        void tLzD(object document);
    }
}
