using System;

namespace v2g
{
    /// <summary>
    /// Build B's text editing control as the rest of the program sees it (VrEh.HrEk is the one the
    /// tree holds): its text, the selection (start IFS5, length jFSQ), the formatting it offers,
    /// the document it edits (FFb8 / hFSq), its attributed text and its click, interaction and
    /// text-changed events. It is hosted like any R2e.t2r control.
    /// </summary>
    public interface k2S : R2e.t2r
    {
        string Text { get; set; }

        /// <summary>The whole text with its formatting.</summary>
        P5x.t5b AttributedString { get; set; }

        /// <summary>The selected text with its formatting.</summary>
        P5x.t5b HFSW();

        /// <summary>Replaces the selected text with formatted text.</summary>
        void AFSH(P5x.t5b value);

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

        /// <summary>Adds a text-changed handler.</summary>
        void LFSR(EventHandler<f5i.F5X> a);

        /// <summary>Removes a text-changed handler.</summary>
        void eFS7(EventHandler<f5i.F5X> a);
    }
}
