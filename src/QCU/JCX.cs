/*
 * Wraps one interaction case as a list row. It listens to the case's CaseChanged event to notify
 * the controller by row id, and to the controller's Resize event to drop its cached row height.
 * Visibility hinges on IsHidden(). A missing case, a case with no map, or an empty case when
 * ehWJ().ltDO() has at most one child gives empty text, the default color, zero height and an
 * invisible view. Row height comes from the live view when there is one and its Ls7z() is false;
 * otherwise ChRk() computes it and UhRb caches it until the next resize. Dispose detaches both
 * handlers.
 */
namespace QCU;

using System;
using System.Drawing;
using System.Windows.Forms;

using QN3 = Quaratia.DocumentModel.Interaction.IxCase;
using QCu = bC5.vCg;
using QKX = wxDc.FxDB;
using QQY = gT3.VTP<uTC.ETT>;

using QuI = Y2a.I2u;
using QUM = nxAg.NxAU;
using QVx = global::Geometry.Vector2D;
using QWu = global::Quaratia.SizeD;
using QW5 = fQd.wQx;

/// <summary>
/// List entry for one interaction case; the row is hidden when IsHidden() is true, with no case, no
/// map, or an empty case that is the only one left.
/// </summary>
public class JCX : QQY
{
    #region fields
    private QN3 ixCase;
    private QCu caseView;
    
    /// <summary>
    /// Backs IsEditing() and SetEditing(); false until SetEditing(true) is called.
    /// </summary>
    private bool caseAdded = false;
    /// <summary>
    /// Cached fallback row height; null means it must be recomputed by ChRk() on the next
    /// GetRowHeight().
    /// </summary>
    public Nullable<double> UhRb;
    #endregion

    #region get / set
    #region Member [Color]
    public QUM xhR1()
    {
        return !IsHidden()
            ? IxCase.MyColor
            : Quaratia.DocumentModel.Interaction.IxCase.DefaultDisplayColor;
    }

    #endregion
    #region Member [IxCase]
    public QN3 IxCase
    {
        get
        {
            return ixCase;
        }
        set
        {
            // Reassigning the same case returns early, so OnCaseChanged is never subscribed twice
            // to one case.
            if (ixCase == value) return;
            if (ixCase != null)
            {
                // Detaches from the old case so a replaced case no longer notifies this row.
                ixCase.CaseChanged -= OnCaseChanged;
            }
            ixCase = value;
            if (ixCase != null)
            {
                ixCase.CaseChanged += OnCaseChanged;
            }
        }
    }

    #endregion
    #endregion
    #region methods
    #region Member [OnCaseChanged]
    private void OnCaseChanged(Object sender, EventArgs e)
    {
        // Forwards every change of the case to the controller, keyed by this row's id.
        GetController().SHR(GetId());
    }

    #endregion
    #region Member [Dispose]
    public override void Dispose()
    {
        GetController().Resize -= OnLayoutChanged;
        // Goes through the setter, which unsubscribes OnCaseChanged from the current case.
        IxCase = null;
        base.Dispose();
    }

    #endregion
    #region Member [Indent]
    public override int Indent
    {
        get
        {
            return 1;
        }
    }

    #endregion
    #region Member [Constructor]
    public JCX(QN3 ixCase, QW5 parent)
    {
        VxDz.txDm.oWct5B();
        SetDepth(0);
        SetDropTarget(true);
        SetLocked(false);
        SetController(parent);
        // Assigned through the property so the CaseChanged handler is attached; SetController has
        // already run, so a later change finds a controller.
        IxCase = ixCase;

        GetController().Resize += OnLayoutChanged;
    }

    #endregion
    #region Member [Text]
    public override String Text
    {
        get
        {
            if (IsHidden())
            {
                return "";
            }
            
            // Reached only when IsHidden() is false, which guarantees IxCase is non-null here.
            if (IxCase.IsEmpty) 
                return QN3.EMPTY_CASE_TEXT;
            else
                return IxCase.Description ?? "";
        }
    }

    #endregion
    #region Member [ICPp]
    public override string GetName()
    {
        return QKX.bJku(93144);
    }

    #endregion

    #region Member [aCPC]
    public override void SetName(string caseName)
    {
        base.SetName(caseName);
    }

    #endregion


    #region Member [zCPs]
    /// <summary>
    /// Reuses the view unless there is none or Ls7z() is true, then sets visibility from IsHidden()
    /// again on each call.
    /// </summary>
    public override nQS.jQM CreateView()
    {
        if (caseView == null || caseView.Ls7z())
        {
            caseView = new QCu(this);
        }
        else
        {
            caseView.PCRH();
        }

        caseView.Visible = !IsHidden();
        
        return caseView;
    }

    #endregion
    #region Member [yCPB]
    public override void OnToggle()
    {
        // When EhWq() is true, phWW().Th0b receives the case with true and the base toggle is
        // skipped.
        if (EhWq())
        {
            phWW().Th0b(IxCase, true);
            return;
        }

        base.OnToggle();
    }
    #endregion
    #region Member [kCPr]
    public override void CommitEdit(String item)
    {
        // Editing is cleared before the controller receives the text, so IsEditing() is already
        // false during uCRT.
        SetEditing(false);
        GetController().uCRT(this, item);
    }
    #endregion

    #region Property [CaseAdded]
    public override bool IsEditing()
    {
        return caseAdded;
    }

    public override void SetEditing(bool value)
    {
        if (caseAdded == value) return;

        caseAdded = value;
        // Only entering editing touches the view; leaving it does not restore MhRY visibility.
        if (caseAdded)
        {
            if (!IsHidden())
            {
                if (caseView != null && !caseView.Ls7z())
                {
                    caseView.MhRY.Visible = false;
                }
            }
        }
    }
    #endregion

    #region Member [sCPS]
    public override bool IsHidden()
    {
        if (IxCase != null && IxCase.IxMap != null)
        {
            if (IxCase.IsEmpty)
            {
                // With ltDO() holding one child, the empty case is hidden; with two or more it is
                // shown.
                return ehWJ().ltDO().GetChildrenCount() <= 1;
            }
            return false;
        }
        // No case, or a case outside any map, is always hidden, so the members below that read
        // IxCase assume IsHidden() is false.
        return true;
    }

    #endregion
    #region Member [cC4u]
    public override bool cC4u()
    {
        if (IsExpanded())
        {
            // True only when expanded, not hidden, without visible children, and EhWq() is false.
            if (IsHidden() || HasVisibleChildren())
            {
                return false;
            }
            return !EhWq();
        }
        return false;
    }

    #endregion
    #region Member [zC4I]
    public override int zC4I()
    {
        if (cC4u())
        {
            return OGC.HGT.Vt62(this);
        }
        // Even when cC4u() is false, an entry where EhWq() is true and HasVisibleChildren() is
        // false still reports 1.
        if (EhWq() && !HasVisibleChildren())
        {
            return 1;
        }
        return 0;
    }

    #endregion











    #region Member [QC4w] 
    public override bool QC4w()
    {
        if (base.QC4w())
        {
            return true;
        }
        return ehWJ().QC4w();
    }

    #endregion
    #region Member [Width]
    public int fhRE()
    {
        // Example: controller Width 300 and dhWl() 20 give 300 - 20 - 13 = 267.
        return (int)GetController().Width - dhWl() - 13;
    }

    #endregion
    #region Member [Height]
    public override double GetRowHeight()
    {
        if (IsHidden())
        {
            return 0;
        }
        if (caseView != null)
        {
            if (!caseView.Ls7z())
            {
                // A live view's height takes priority over the cached UhRb.
                return caseView.jhR9();
            }
        }
        if (UhRb == null)
        {
            UhRb = ChRk();
        }
        return UhRb.Value;
    }
    #endregion
    #region Member [OnLayoutChanged]
    private void OnLayoutChanged(object sender, EventArgs e)
    {
        // Cleared so the next GetRowHeight() recomputes the height against the new list width.
        UhRb = null;
    }

    #endregion
    #region Member [ChRk]
    public double ChRk()
    {
        int height = 23 + mhWE();
        // GetRowHeight reaches this only when IsHidden() is false, so IxCase is non-null there.
        QuI condition = IxCase.GetConditionAttributedString(true);

        if (condition != null)
        {
            QWu size = condition.Uv4d(fhRE(), Quaratia.Platform.RichTextServices.LineHeightOptions.Default);
            // Example: a measured height of 31.5 rounds to 32, then adds 2, giving 23 + mhWE() +
            // 34.
            height += (int)Math.Round(size.Height, 0, MidpointRounding.AwayFromZero) + 2;
        }
        return height;
    }
    #endregion

    #region Member [IhR3]
    public QVx IhR3()
    {
        double offset = 0;

        QCu view = (QCu)phWW().q9i(this);
        if (view != null)
        {
            // Example: a view Bottom of 120 with zC4I() returning 1 gives an offset of 119.
            offset += view.Bottom - zC4I();
        }
        else
        {
            // Without a view the vector is (0, 0).
            offset = 0;
        }
        return new QVx(0, offset);
    }
    #endregion
    #endregion
}
