/*
 * Shows the adaptive view sets from fFwi().W7FR().agK7() as rows of a two-column list, each
 * holding a mark string and the text from zYbl(). A row starts marked Kf5.w2Jm when its Id is in
 * fFwi().y7Fg(), and Kf5.x2JU otherwise. ToggleItem and four buttons change these marks. Each row
 * is linked to its Id through viewSetIds. CFwU then passes the Ids of the rows marked w2Jm to T7Fq
 * on the same generator.
 */
using Ahc;
using AWp;
using cwp;
using fraD;
using NrVy;
using Qw3;
using Sf7;
using System;
using System.Collections.Generic;
using System.Linq;
using GridDefinitions;

namespace Mhf
{
  /// <summary>
  /// Lists the adaptive view sets with check marks and passes the checked ones on
  /// </summary>
  public class Ihd : GridDefinitions.GridDefinition, IhL
  {
    private rCi.QCX viewSetList;

    private readonly ihC.rhO generator;

    /// <summary>
    /// Maps each row object added in BuildList to the Id of the view set it shows. Rows are only
    /// registered in that loop, so every key CFwU looks up must come from it.
    /// </summary>
    private readonly Dictionary<AwM, Guid> viewSetIds;

    public Ihd(ihC.rhO generator)
    {
      // Created before BuildList runs, because BuildList fills it.
      viewSetIds = new Dictionary<AwM, Guid>();

      qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
      CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
      eYjO(15.0);
      // Assigned before BuildList is called, because BuildList reads it through fFwi(). Running
      // BuildList earlier would make fFwi() return null.
      this.generator = generator;
      BuildList();
    }

    public ihC.rhO fFwi()
    {
      return generator;
    }

    public string Title
    {
      get
      {
        return DfF.nf1.i2JE(fraD.xraI.qESJ(93232));
      }
    }

    public string Description
    {
      get
      {
        return DfF.nf1.i2JE(fraD.xraI.qESJ(93286));
      }
    }

    public void CFwU()
    {
      // The query is deferred, so T7Fq receives a LINQ sequence that reads the marks only when it
      // is enumerated. Rows whose first child text is not exactly w2Jm are left out.
      fFwi().T7Fq(from set in viewSetList.Items
                  where ((eCr.MCy)(object)set.YYUQ(0)).Text == Kf5.w2Jm
                  select GetViewSetId(set));
    }

    private void BuildList()
    {
      viewSetList = new rCi.QCX();
      viewSetList.Header = new string[]
      {
         DfF.nf1.i2JE(xraI.qESJ(93396)),
         DfF.nf1.i2JE(xraI.qESJ(74088))
      };
      viewSetList.PYL2(new NrVy.prKz(1.0, 0.0, 0.0, 0.0));
      viewSetList.zY2u(ToggleItem);
      AWp.WWM checkSelectedButton = new AWp.WWM(DfF.nf1.i2JE(xraI.qESJ(93396)));
      checkSelectedButton.eYmH(CheckSelected);
      AWp.WWM checkAllButton = new AWp.WWM(DfF.nf1.i2JE(xraI.qESJ(93412)));
      checkAllButton.eYmH(CheckAll);
      AWp.WWM uncheckAllButton = new AWp.WWM(DfF.nf1.i2JE(xraI.qESJ(93436)));
      uncheckAllButton.eYmH(UncheckAll);
      AWp.WWM uncheckSelectedButton = new AWp.WWM(DfF.nf1.i2JE(xraI.qESJ(93474)));
      uncheckSelectedButton.eYmH(UncheckSelected);
      cwp.AwM buttonPanel = new cwp.AwM(true, 0.0, true, (IEnumerable<Qw3.kwG>)null);
      buttonPanel.eYL5(140.0);
      buttonPanel.NYxC(15.0);
      buttonPanel.LYU6(new Qw3.kwG[]
      {
        checkSelectedButton,
        checkAllButton,
        uncheckSelectedButton,
        uncheckAllButton
      });
      lYUx(viewSetList, true);
      lYUx(buttonPanel, true);
      IEnumerable<Guid> checkedIds = fFwi().y7Fg();
      foreach (olb.ElV current in fFwi().W7FR().agK7().AdaptiveViewSets)
      {
        Guid id = current.Id;
        // Contains is evaluated once per view set against y7Fg(). For example, a set whose Id is
        // in that sequence starts as w2Jm, and any other set starts as x2JU.
        string mark = checkedIds.Contains(id) ? Kf5.w2Jm : Kf5.x2JU;
        viewSetList.mYj0(new string[]
        {
                  mark,
                  current.zYbl()
        });
        // Keys the object returned by wY7M for FY7w() - 1 to this set's Id. The items CFwU reads
        // from viewSetList.Items are passed to GetViewSetId, which looks them up among these keys.
        viewSetIds[viewSetList.wY7M(viewSetList.FY7w() - 1)] = id;
      }
      fFwi().V7FA(Quaratia.Client.Import.ImportSteps.ImportGeneratorConfig);
    }

    private void ToggleItem(object sender, M52.L5O<kwG> e)
    {
      eCr.MCy mCy = (eCr.MCy)e.GqF3().YYUQ(0);
      // Text equal to x2JU becomes w2Jm, and any other text becomes x2JU. So w2Jm flips to x2JU,
      // and an unexpected string also ends as x2JU.
      mCy.Text = ((mCy.Text == Kf5.x2JU) ? Kf5.w2Jm : Kf5.x2JU);
    }

    private void CheckSelected(object sender, EventArgs e)
    {
      // The Selected variants walk vYOQ(), while CheckAll and UncheckAll walk every row in Items.
      // Each row must cast to cwp.AwM and have an eCr.MCy as child 0.
      foreach (cwp.AwM viewSet in viewSetList.vYOQ())
      {
        ((eCr.MCy)(object)viewSet.YYUQ(0)).Text = Kf5.w2Jm;
      }
    }

    private void CheckAll(object sender, EventArgs e)
    {
      foreach (cwp.AwM viewSet in viewSetList.Items)
      {
        ((eCr.MCy)(object)viewSet.YYUQ(0)).Text = Kf5.w2Jm;
      }
    }

    private void UncheckSelected(object sender, EventArgs e)
    {
      foreach (cwp.AwM viewSet in viewSetList.vYOQ())
      {
        ((eCr.MCy)(object)viewSet.YYUQ(0)).Text = Kf5.x2JU;
      }
    }

    private void UncheckAll(object sender, EventArgs e)
    {
      foreach (cwp.AwM viewSet in viewSetList.Items)
      {
        ((eCr.MCy)(object)viewSet.YYUQ(0)).Text = Kf5.x2JU;
      }
    }

    private System.Guid GetViewSetId(cwp.AwM viewSet)
    {
      // The dictionary indexer throws KeyNotFoundException for any row that was not registered in
      // BuildList.
      return viewSetIds[viewSet];
    }
  }
}
