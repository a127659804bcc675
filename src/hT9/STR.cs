/*
 * Edits a zrrU style tied to the page that l2OV finds for the client. c7Mc wraps a client in a
 * disposable STR and returns U7Me(). The overrides supply the page's stylesheet and current style,
 * run setup and teardown calls on the page, and merge page style properties into Style. Each page
 * access does nothing, or returns null, when l2OV finds no page.
 */
using FTt;
using errH;
using errR;
using qreK;
using trea;
using vrr2;
using fraD;
using Nryr;
using Gryj;
using FHt;
using MryA;

namespace hT9 {
    public partial class STR : fTI<zrrU> {
         public static zrrU c7Mc(object client, zrrU style = null) {
            // The STR is disposed once the using block ends, after U7Me has produced the result.
            using (STR target = new STR((doC.coO)client, style))
                return target.U7Me();
         }
         protected override jreB<zrrU> LFEM() {
                return Client.bF35().PageStyleSheet;
            }
         protected override zrrU pFEF() {
            var page=SoF.ClientModelExtensions.l2OV(this.Client);
            if (page is null)
                return null;
            return page.EgiM();
         }
         protected override void rFEh() {
        }
         protected override void KFEe() {
        }

         /// <summary>
         /// c7aG() is passed to mgRH only when D7aj() holds, and FFEP clears it with null under the
         /// same test.
         /// </summary>
         protected override void rFEO() {
            if (SoF.ClientModelExtensions.l2OV(this.Client) != null) {
                SoF.ClientModelExtensions.l2OV(this.Client).lgRa(true, true, false, true);
                if (D7aj())
                    SoF.ClientModelExtensions.l2OV(this.Client).mgRH(this.c7aG());
            }
        }

         protected override void aFE0() {
            rFEO();
        }
         protected override void FFEP() {
            // Clears what rFEO set, then calls wgRw, before base.FFEP runs.
            if (SoF.ClientModelExtensions.l2OV(this.Client) != null)
            {
                if (D7aj())
                    SoF.ClientModelExtensions.l2OV(this.Client).mgRH(null);
                SoF.ClientModelExtensions.l2OV(this.Client).wgRw();
            }
            base.FFEP();
        }
         private jrri<zrrU> GetPageStyles() {
            if (SoF.ClientModelExtensions.l2OV(this.Client) != null)
                return SoF.ClientModelExtensions.l2OV(this.Client).bgif();
            else
                return null;
        }
         /// <summary>
         /// True only when a page exists and bgif() gives a non-null collection.
         /// </summary>
         protected override bool sFET() {
            return GetPageStyles() is not null;
        }
         protected override void iFEn() {
            // Needs a page, because GetPageStyles() returns null without one and is dereferenced
            // here.
            zrrU pageStyle = GetPageStyles().KnlA(xraI.qESJ(133252));
            pageStyle.Overrides = false;
            foreach (zrrU baseStyle in jHD.b2ev<zrrU>(jHD.T21d<zrrU>(GetPageStyles()), 1))
            {
                zrrU nextStyle = (zrrU)baseStyle.BaseStyle;
                // Flags are only ORed in, so a property marked overridden by any base style or by
                // that style's own base stays marked.
                foreach (PropertyValue osn in sryw.lnYR(pageStyle.Props, kryy.LnGP))
                    osn.Overridden = osn.Overridden | (wrrC.Overridden(baseStyle[osn.Name]) || (nextStyle != null && wrrC.Overridden(nextStyle[osn.Name])));
            }
            // d7a2() picks between YnnL() of the style and its Props.
            this.Style.Onnu((d7a2()) ? pageStyle.YnnL() : pageStyle.Props, true, false);
        }


    }
}
