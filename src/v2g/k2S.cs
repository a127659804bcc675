using System;

namespace v2g
{
    /// <summary>
    /// Build B's text editing control as the rest of the program sees it (VrEh.HrEk is the one the
    /// tree holds): its text, the selection (start IFS5, length jFSQ), the formatting it offers,
    /// the document it edits (FFb8 / hFSq) and its click and interaction events. The generic
    /// control factory also treats it as an R2e.t2r control (k2S.2.cs), and callers read and
    /// write its attributed text (AttributedString, HFSW, AFSH, of type P5x.t5b); those are not
    /// listed while P5x.t5b is not in the tree.
    /// </summary>
    public partial interface k2S
    {
        string Text { get; set; }

        Quaratia.Platform.Controls.Capabilities Capabilities { get; set; }

        /// <summary>The document (SzW.rz2) the edited text belongs to.</summary>
        object FFb8();

        /// <summary>Sets the document the edited text belongs to.</summary>
        void hFSq(object value);

        /// <summary>Start of the selection.</summary>
        long IFS5();

        /// <summary>Length of the selection.</summary>
        long jFSQ();

        /// <summary>Replaces the selected text with plain text.</summary>
        void HFSy(string value);

        void Select(long start, long length = 0);

        void SelectAll();

        void uFSx(bool isPaintable);

        void gFSG(bool a, bool b = true, bool c = false, bool d = true);

        void bFxc();

        void CFSV();

        void dFx1(double value);

        double nFxp();

        void MFxD(bool value);

        void wFS4(bool value);

        /// <summary>Adds a click handler.</summary>
        void DFSU(EventHandler a);

        /// <summary>Removes a click handler.</summary>
        void tFSA(EventHandler a);

        /// <summary>Adds an interaction handler.</summary>
        void FFY7(EventHandler a);

        /// <summary>Removes an interaction handler.</summary>
        void yFYS(EventHandler a);
    }
}
