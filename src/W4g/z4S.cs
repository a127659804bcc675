using System;
using System.Drawing;
using B7o;
using P57;
using GridDefinitions;
using eCr;
using cwp;
using k4L;
using I45;
using orKY;
using Rf4;

namespace W4g;

/// <summary>
/// Panel showing a publish link whose target is held in linkTarget.
/// </summary>
public class z4S : AwM, U4t
{
    private MCy linkLabel;
    private String linkTarget;

    public void h78T(String text, String extra)
    {
        // Text is passed through kGOz with a width of 200 and the label's font, so long text is
        // fitted to that width.
        linkLabel.Text = V4F.kGOz(text, extra, 200.0, linkLabel.Font);
    }

    public String g78W()
    {
        return linkTarget;
    }

    public void X78w(String value)
    {
        linkTarget = value;
    }

    private void OnLinkStateChanged(Object sender, EventArgs e)
    {
        MCy label = (MCy)sender;
        Boolean active = label.FYQh();

        // Swaps the font between UnWP and NnWM forms depending on whether the label reports
        // active.
        label.Font = !active ? label.Font.UnWP() : label.Font.NnWM();
    }

    private void OnLinkClicked(Object sender, H55 e)
    {
        // Opens whatever target is currently stored; it may still be null if X78w was never
        // called.
        O78.jq5V().HF7B(g78W());
    }

    public Quaratia.Platform.WindowlessControls.PublishType PublishType
    {
        get { return Quaratia.Platform.WindowlessControls.PublishType.Team; }
    }
}
