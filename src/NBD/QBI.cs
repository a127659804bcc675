/*
 * Keeps one floating editor frame, holding an SBj panel, in step with the editor's current
 * Repeater. Update finds that repeater, creates the panel and frame on first use and hosts the
 * frame again only when the target changes. Hide closes the frame and unhooks the client-move
 * handler that Update hooked. While the flag set by cOdd is on, Update and Hide return early.
 */
using System;
using Quaratia.DocumentModel.Objects;
using NBl;

#pragma warning disable IDE0060 // Remove unused parameter


// ReSharper disable CheckNamespace
namespace NBD;

public class QBI : E0G.Q0q
{
    SBj panel;
    XBw.FloatingEditorFrame window;
    bool suspended;

    SBj GetPanel()
    {
        return this.panel;
    }

    void SetPanel(SBj value)
    {
        this.panel = value;
    }

    XBw.FloatingEditorFrame GetWindow()
    {
        return this.window;
    }

    void SetWindow(XBw.FloatingEditorFrame value)
    {
        this.window = value;
    }

    /// <summary>
    /// True until the first Update that finds a repeater creates the panel; Hide and ClosePanel
    /// check it so they never touch a null panel or window.
    /// </summary>
    public bool QOdU()
    {
        return this.GetPanel() == null;
    }

    void OnPanelClosed(object e, EventArgs eArgs)
    {
        this.ClosePanel();
    }

    void ClosePanel()
    {
        bool flag = !this.QOdU();
        if (flag)
        {
            this.Hide();
            this.GetPanel().mOAD(null);
        }
    }

    void OnSelectionChanged(object e, EventArgs eArgs)
    {
        bool flag = this.IsSuspended();
        if (!flag)
        {
            this.Update();
        }
    }

    public void Hide()
    {
        if (this.IsSuspended() || this.QOdU())
        {
            return;
        }
        // The move handler is detached before the frame is closed, so client moves no longer reach
        // a closed frame.
        if (this.GetWindow().HasHostWindow)
        {
            this.DetachWindowSync();
            this.GetWindow().Close();
        }
    }

    /// <summary>
    /// Returns the first hit of three sources in order: the selected object when dG0k() is 1 and it
    /// is a Repeater, then rG8v(), then the Repeater of the nG8B() source's item; null makes Update
    /// hide the frame.
    /// </summary>
    Repeater GetSelectedRepeater()
    {
        if (this.Editor.dG0k() == 1 && this.Editor.tG06() is Repeater selected)
        {
            return selected;
        }

        Repeater repeater = this.Editor.rG8v();
        if (repeater != null)
        {
            return repeater;
        }

        FRF.sR1 source = this.Editor.nG8B();
        if (source == null)
        {
            return null;
        }

        XIe.CIr item = source.LgOS();
        return item?.Repeater;
    }

    public void Update()
    {
        if (this.IsSuspended())
        {
            return;
        }

        Repeater rep = this.GetSelectedRepeater();
        if (rep == null)
        {
            this.Hide();
            return;
        }

        if (this.QOdU())
        {
            this.SetPanel(new SBj(this.Editor));
            this.SetWindow(new XBw.FloatingEditorFrame(this.GetPanel()));
        }

        // A different repeater forces Hide first, which detaches the move handler before it is
        // attached again below.
        if (this.GetWindow().HasHostWindow)
        {
            if (this.GetPanel().wOAV() == rep)
            {
                return;
            }
            this.Hide();
        }

        this.GetPanel().cOA7(this.Editor.Client.jF3w().vFYk());
        if (this.GetPanel().wOAV() != rep)
        {
            this.GetPanel().mOAD(rep);
        }
        this.Editor.Client.DFKf(this.GetWindow(), this.GetPanel().POk0());
        this.AttachWindowSync();
        this.GetPanel().QOAT().EjiA();
    }

    void AttachWindowSync()
    {
        this.Editor.Client.MF3x().ogKo(new EventHandler(this.OnClientMoved));
    }

    void DetachWindowSync()
    {
        this.Editor.Client.MF3x().ygKK(new EventHandler(this.OnClientMoved));
    }

    void OnClientMoved(object e, EventArgs eArgs)
    {
        this.GetWindow().aOAl();
    }

    bool IsSuspended()
    {
        return this.suspended;
    }

    void SetSuspended(bool value)
    {
        this.suspended = value;
    }

    /// <summary>
    /// Returns null when already suspended, so only the outermost scope resumes; e.g. an outer
    /// cOdd() suspends, an inner one gets null, and Update stays blocked until the outer object is
    /// disposed.
    /// </summary>
    public IDisposable cOdd()
    {
        bool flag = this.IsSuspended();
        if (flag)
        {
            return null;
        }
        this.SetSuspended(true);
        return new Disposal.DisposableAction(new gHU.FHJ(this.Resume), null);
    }

    void Resume()
    {
        this.SetSuspended(false);
    }
}
