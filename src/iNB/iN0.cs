/*
 * Defines a toolbox panel for the icon toolbar context. RFvU builds a child control dxP and a
 * five-entry context menu cxW, sets Fit and Star grid sizing, adds dxP and subscribes BzI. RFvU
 * must run before JFvA or CxT, because both use dxP, JFvA also uses cxW, and both fields stay null
 * until RFvU sets them. JFvA opens cxW on right-click at a position mapped through dxP. CxT
 * exposes the YKY.YKi items from dxP.C9i() as one flattened sequence.
 */
using fraD;
using lNa;
using Vrk8;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using urkG;
using workflow;
using Quaratia;
using Quaratia.Platform;
using System.IO;
using System.Security;
using Quaratia.Platform.Documents.Widgets;
using BullseyeCoverage;
using Quaratia.FontDescription;
using Quaratia.SVGRender;
using System.Collections;
using Quaratia.VectorGraphics;
using Microsoft.CSharp.RuntimeBinder;
using Quaratia.PtrEngine;
using Quaratia.Expression;
using Quaratia.Utility;
using Quaratia.Expression.Utility;
using Quaratia.Platform.Activities;
using Quaratia.Platform.Activities.AC;
using Quaratia.Platform.Activities.Descriptors;
using Quaratia.Platform.Activities.AC.Index;
using Quaratia.Platform.Accessibility;
using Quaratia.Platform.Utility;
using Quaratia.Flow.Engine;
using Quaratia.Data;
using Quaratia.Platform.Widgets;
using Quaratia.Platform.Interaction.AdaptiveViews;
using Quaratia.Platform.Interaction.Conditional;
using Quaratia.Rendering;
using Quaratia.Platform.CodeGeneration;
using EF.AM;
using Quaratia.State.EndToEndCommunication;
using System.ServiceModel;

namespace iNB
{
    // Token: 0x0200013E RID: 318
    public class iN0 : yb0.pbQ
    {
        // Token: 0x06000F70 RID: 3952 RVA: 0x0000EBCA File Offset: 0x0000CDCA
        [SpecialName]
        public override Quaratia.Platform.ToolBoxContext GFvb()
        {
            return Quaratia.Platform.ToolBoxContext.IconToolbar;
        }

        // Token: 0x06000F91 RID: 3985 RVA: 0x0000EE40 File Offset: 0x0000D040
        [SpecialName]
        public override string FFvi()
        {
            return fraD.xraI.qESJ(30742);
        }

        // Token: 0x06000F9F RID: 3999 RVA: 0x0000EDA9 File Offset: 0x0000CFA9
        [SpecialName]
        public override int jFvs()
        {
            // This is a fixed value returned on every call. Nothing here scales or clamps it.
            return 400;
        }

        // Token: 0x06000FAA RID: 4010 RVA: 0x0000EFC8 File Offset: 0x0000D1C8
        [SpecialName]
        public IEnumerable<Qw3.kwG> CxT()
        {
            // Merges the lists from dxP.C9i() into one sequence. The delegate returns each list
            // unchanged, so no items are filtered or altered before c2ed builds the result.
            return FHt.jHD.c2ed<YKY.YKi>(FHt.jHD.D2EN<List<YKY.YKi>, YKY.YKi>(this.dxP.C9i(), delegate (List<YKY.YKi> groupa)
            {
                return groupa;
            }, false));
        }

        // Token: 0x06000F92 RID: 3986 RVA: 0x0000EE48 File Offset: 0x0000D048
        public override void iFvk()
        {
        }

        // Token: 0x06000F71 RID: 3953 RVA: 0x0000EBD4 File Offset: 0x0000CDD4
        public override void RFvU()
        {
            // dxP is built against the shared Client, so it stays null until RFvU runs.
            this.dxP = new lNa.sNZ(Client);
            this.dxP.xFEv(fraD.xraI.qESJ(30776));
            this.cxW = new Vrk8.mrka(DfF.nf1.i2JE(fraD.xraI.qESJ(30824)));
            // Three entries come from Client.KF3R() and one from Wrkl.irkj.bcfx(), each paired
            // with text from DfF.nf1.i2JE. The shared static entry urkG.hrkq.ycLs sits fourth.
            this.cxW.dcLr(new urkG.hrkq[]
            {
                new urkG.hrkq(Client.KF3R().Ecf5(), DfF.nf1.i2JE(fraD.xraI.qESJ(30852)), null),
                new urkG.hrkq(Wrkl.irkj.bcfx(), DfF.nf1.i2JE(fraD.xraI.qESJ(30890)), null),
                new urkG.hrkq(Client.KF3R().JcfA(), DfF.nf1.i2JE(fraD.xraI.qESJ(30942)), null),
                urkG.hrkq.ycLs,
                new urkG.hrkq(Client.KF3R().ycf4(), DfF.nf1.i2JE(fraD.xraI.qESJ(30996)), null)
            });
            // A single Fit entry and a single Star entry set the sizing before dxP is added.
            qYrN(new List<GridSizing.GridSize>
            {
                GridSizing.GridSize.Fit
            });
            CYrC(new List<GridSizing.GridSize>
            {
                GridSizing.GridSize.Star
            });
            lYUx(this.dxP, true);
            // BzI is subscribed last, after dxP is created and added.
            tYo2(new EventHandler<K7T.C7v>(this.BzI));
        }

        // Token: 0x06000F72 RID: 3954 RVA: 0x0000ED15 File Offset: 0x0000CF15
        protected override void JFvA(P57.H55 a)
        {
            // Only the right button opens the menu. Other buttons go straight to the base handler.
            if (a.hqFc() == Quaratia.Platform.AxMouseButtons.Right)
            {
                // The point from a.GqFY() is mapped through dxP.HYUR before the menu opens.
                // kqFe(true) then flags the event.
                Client.ShowContextMenu(this.cxW, this.dxP.HYUR(a.GqFY()));
                a.kqFe(true);
            }
            // The base handler runs for every click, including right-clicks that already showed
            // the menu.
            base.JFvA(a);
        }

        // Token: 0x06000FBC RID: 4028 RVA: 0x0000EFA0 File Offset: 0x0000D1A0
        [SpecialName]
        public override iw7.tw5 rFYb()
        {
            return Host;
        }

        // Token: 0x06000F6F RID: 3951 RVA: 0x0000EB98 File Offset: 0x0000CD98
        public iN0()
        {
        }

        /// <summary>
        /// This is created in RFvU and used by CxT and for right-click positioning.
        /// </summary>
        public lNa.sNZ dxP;

        /// <summary>
        /// This menu is filled in RFvU and shown by JFvA on right-click.
        /// </summary>
        public Vrk8.mrka cxW;
    }
}
