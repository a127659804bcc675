/*
 * Builds a panel that lists the linkable diagram objects of a repeater's data set as selectable
 * items, with a spin box for a width in points below them. KGRp lays out the top section (QGRX), a
 * separator element and the width row (WGRv). QGRX reads fGRC, so fGRC must hold the repeater
 * before KGRp runs. Callers then read the selected entries through PGRB and the width through
 * zGRN, both of which rely on the fields that KGRp's helpers fill.
 */
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using System.Collections.Generic;

namespace Usg
{
    public partial class ksS : mEc.hEL
    {
        /// <summary>
        /// Repeater whose linkable data fills the list; set to null on disposal.
        /// </summary>
        private Quaratia.DocumentModel.Objects.Repeater fGRC;

        /// <summary>
        /// List control built by QGRX; PGRB reads its selection.
        /// </summary>
        private yw0.gwm<a8b> nGR8;

        private Quaratia.NumericSpinBox FGRt;

        public override void Dispose()
        {
            base.Dispose();
            fGRC = null;
        }

        /// <summary>
        /// Keeps only the items whose Selected flag is set and unwraps each one back to the data
        /// entry it was built from.
        /// </summary>
        public System.Collections.Generic.IEnumerable<a9g.b9S> PGRB() => FHt.jHD.Select<a8b, a9g.b9S>(FHt.jHD.G2Em<a8b>(nGR8, item => item.Selected), item => item.bOaz());

        /// <summary>
        /// The spin box limits the value to 1–999, so the cast yields a width in that range.
        /// </summary>
        public int zGRN() => (int)FGRt.Value;

        private void KGRp()
        {
            var combine = new GridDefinitions.GridDefinition();
            // The first track stretches to take the remaining space, and the next two size to
            // their content.
            combine.qYrN(new GridSizing.GridSize[]{GridSizing.GridSize.Star, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit});
            combine.CYrC(new GridSizing.GridSize[]{GridSizing.GridSize.Star});
            var combine2 = combine;
            // The children fill the three tracks in this order: object list, separator, width row.
            combine2.LYU6(new Qw3.kwG[]{QGRX(), new ow6.mwH(), WGRv()});
            Content = combine2;
            T7NY();
        }

        private Qw3.kwG WGRv()
        {
            var stackPanel = new cwp.AwM(false, 5, true, (IEnumerable<Qw3.kwG>)null);
            var widthBox = new Quaratia.NumericSpinBox(true);
            widthBox.SetMinimum(1);
            widthBox.SetMaximum(999);
            widthBox.Width = 30;
            widthBox.IqCU(false);
            widthBox.FqC6(false);
            // The last value and the current value are both set to 3, so the width starts at 3 pt.
            widthBox.SetLastValue(3);
            widthBox.Value = 3;
            FGRt = widthBox;
            stackPanel.LYU6(new Qw3.kwG[]{new eCr.MCy(DfF.nf1.i2JE("Width:"), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.RegularDoubleTall, true), FGRt, new eCr.MCy(DfF.nf1.i2JE("pt"), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.RegularDoubleTall, true)});
            var tScy = new sO9.UIBase(LayoutAlignment.Center, LayoutAlignment.Center, default(NrVy.prKz));
            tScy.Content = stackPanel;
            tScy.uYL4(45);
            return tScy;
        }

        private Qw3.kwG QGRX()
        {
            var combine = new GridDefinitions.GridDefinition();
            // The header row and the label size to their content, and the linked-object box
            // stretches.
            combine.qYrN(new GridSizing.GridSize[]{GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star});
            combine.CYrC(new GridSizing.GridSize[]{GridSizing.GridSize.Star});
            combine.vYrz(10);
            var combine2 = combine;
            var stackPanel = new cwp.AwM(false, 5, true, (IEnumerable<Qw3.kwG>)null);
            var linkIcon = new pCw.ECW();
            linkIcon.dYYG(U75.t7F.fq96(t7O.c77.link_widgets, "", -1, true));
            stackPanel.LYU6(new Qw3.kwG[]{linkIcon, new eCr.MCy(DfF.nf1.i2JE("Save Locks"), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true)});
            var items = new yw0.gwm<a8b>(true, 0, true, (IEnumerable<a8b>)null);
            items.NYxC(5);
            nGR8 = items;
            IEnumerable<a9g.b9S> data = Quaratia.DocumentModel.Objects.RepeaterFunctions.LinkableDiagramObjectData(fGRC);
            // Each data entry is wrapped in an a8b item, so PGRB can map a selected item back to
            // its entry.
            nGR8.AddControlRange(FHt.jHD.Select<a9g.b9S, a8b>(data, objAndPath => new a8b(objAndPath, (xrnm.wrnp)(15d, 15d), 10, ControlSize.RegularDoubleTall)));
            var linkedBox = new kWb.uWV("Linked Diagram", false, false, (s2d.o23)null);
            linkedBox.Content = nGR8;
            linkedBox.UY3z(true);
            combine2.LYU6(new Qw3.kwG[]{stackPanel, new eCr.MCy(DfF.nf1.i2JE("Objects in data set"), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.RegularDoubleTall, true), linkedBox});
            return combine2;
        }

        private partial class a8b : LOj.XOw
        {
            /// <summary>
            /// Data entry this item shows; DiagramObject reads its object through it.
            /// </summary>
            private readonly a9g.b9S ROH7;

            [System.Runtime.CompilerServices.SpecialName]
            public a9g.b9S bOaz() => ROH7;

            public FRF.sR1 DiagramObject => bOaz().DiagramObject;

            public override void Dispose()
            {
                base.Dispose();
            }

            /// <summary>
            /// An ImageBox counts as having content when its image is not empty, and any other
            /// object when its text is not null or empty.
            /// </summary>
            private bool uOat()
            {
                if (DiagramObject is ImageBox i)
                    return !i.Image.IsEmpty();
                return !string.IsNullOrEmpty(DiagramObject.Text);
            }
        }
    }
}
