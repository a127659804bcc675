using System;

namespace JOT
{
    /// <summary>
    /// The native text editor placed over the diagram (build C), as the platform services create it
    /// (tClf&lt;cOG&gt;). Its implementation is <c>hx4L.Dx4j</c>.
    /// </summary>
    public interface cOG : VOA.JOH
    {
        string Text { get; set; }

        Y2a.I2u AttributedString { get; set; }

        pxAF.gxAJ Font { set; }

        bool ReadOnly { get; set; }

        Quaratia.Platform.Controls.Capabilities Capabilities { get; set; }

        bool AcceptsReturn { get; set; }

        /// <summary>A formatted-text value of the editor (set through <see cref="XC1e"/>).</summary>
        Y2a.I2u SC1i();

        /// <summary>Sets the formatted-text value read by <see cref="SC1i"/>.</summary>
        void XC1e(Y2a.I2u text);

        /// <summary>Makes the text a hyperlink to the target, first setting the text when given.</summary>
        void TC1d(object target, string text = null);

        /// <summary>Pastes the clipboard as plain text.</summary>
        void FC1c();

        void AC1F(bool value);

        void VC5r(bool value);

        void cC13(bool value);

        void iC1G(bool value);

        /// <summary>Sets three editor options at once.</summary>
        void kC1x(bool a, bool b = true, bool c = false, bool d = true);

        /// <summary>Start of the selection.</summary>
        long tC1a();

        /// <summary>Length of the selection.</summary>
        long wC1Y();

        void Select(long start, long length = 0L);

        void SelectAll();

        string iC1n();

        void nC1t(string value);

        /// <summary>The bounds of the text.</summary>
        gxqi.Qxqy KC1l();

        /// <summary>Sets the text colour.</summary>
        void wC1b(nxAg.NxAU color);

        /// <summary>Sets the zoom.</summary>
        void eC18(double zoom);

        void gC1k();

        /// <summary>The height of the text.</summary>
        double NC1z();

        /// <summary>Adds or removes a selection-changed handler.</summary>
        void YC14(EventHandler handler);

        void JC1s(EventHandler handler);

        /// <summary>Adds or removes a state-changed handler.</summary>
        void XCQ4(EventHandler handler);

        void YCQs(EventHandler handler);

        /// <summary>Adds or removes a variable handler.</summary>
        void MC1U(EventHandler<h2J.VariableEventArgs> handler);

        void XC1S(EventHandler<h2J.VariableEventArgs> handler);

        /// <summary>The editor's owner object.</summary>
        object KCcA();

        void oC1h(object owner);
    }
}
