/*
 * The class keeps an annotation field panel inside an owned tree item and binds it to the
 * annotation of the vxn.oxx node it is built for. When the node's TjUB() holds, the constructor
 * attaches extra focus and mouse handlers and turns on immediate mode. OnTxtEditor_MouseDown later
 * undoes all of that. qje7 recomputes the footnote after most changes. A footnote edit is parsed
 * as a target position and sent to the view as a MoveNode edit event.
 */
namespace Qxg
{
    using eVe;
    using fraD;

    using FHt;
    using System;
    using kHp;
    using Mnk;
    using DocumentDataNames;
    using Vrk8;
    using iej;
    using DrxM;
    using rR8;
    using snF;

    public class WxS : bV0.OwnedItem
    {
        private AnnotationModel.Annotation annotation;
        private Exb.AnnotationFieldPanel editor;
        /// <summary>
        /// Set on focus to the first item of FFNs() and cleared on focus loss or mouse down; null
        /// means no focus session is open.
        /// </summary>
        private jVJ.OVo focusedItem;

        #region Private Methods

        private vxn.oxx GetNode()
        {
            return (vxn.oxx)JM0();
        }

        private hxk.bxA GetView()
        {
            return (hxk.bxA)JM0().GetTree();
        }

        private eew Client => JM0().GetTree().Client;

        private URa GetDocument()
        {
            return GetView().njeL();
        }

        #endregion Private Methods

        public WxS(jVJ.OVo item) : base(item)
        {
            vxn.oxx treeNode = (vxn.oxx)item;
            annotation = treeNode.Annotation;
            editor = new Exb.AnnotationFieldPanel(Client, fraD.xraI.qESJ(52584),
                Client.SFY9()?.BaseDiagram);
            editor.LayoutInfo = treeNode;
            editor.iYhF(txtEditor_TextChanged);
            editor.FootnoteChanged += txtEditor_TextHyperlinked;
            // Frozen stays true while handlers, target and footnote are set, and is cleared only
            // before ResetView.
            editor.Frozen = true;
            // These handlers exist only for nodes where TjUB() is true; OnTxtEditor_MouseDown
            // removes them again.
            if (treeNode.TjUB())
            {
                editor.ContentChanged += txtEditor_ReceivedFocus;
                editor.ValueUnchanged += txtEditor_LostFocus;
                editor.LayoutChanging += OnTxtEditor_MouseUp;
                editor.ObjectInserted += OnTxtEditor_MouseDown;
                editor.SetImmediateMode(true);
            }

            lYUx(editor, true);
            editor.Target = annotation;
            qje7();
            editor.Frozen = false;
            editor.ResetView(Client.UF3X());
        }

        /// <summary>
        /// The footnote text is read as "index" or as "id", the separator string, then "index",
        /// split at the last separator; an unknown id or a missing or non-numeric index restores
        /// the footnote through qje7 and makes no edit.
        /// </summary>
        private void txtEditor_TextHyperlinked(object sender, c7p.z7M e)
        {
            string query = e.Text;
            s9X.g9f parentNode = null;
            int index = 0;
            int num = query.LastIndexOf(fraD.xraI.qESJ(1512));
            if (num > -1)
            {
                string id = query.Substring(0, num);
                parentNode = GetView().njeL().T2NW(id);
                if (parentNode == null)
                {
                    qje7();
                    return;
                }

                if (num == query.Length - 1 || !int.TryParse(query.Substring(num + 1), out index))
                {
                    qje7();
                    return;
                }
            }
            else if (!int.TryParse(query, out index))
            {
                qje7();
                return;
            }

            s9X.g9f node = GetNode().pjU0();
            if (parentNode == null)
            {
                // Without an id, the target parent is the document's root tree.
                parentNode = GetView().njeL().Tree;
            }

            // The text index is one-based and is clamped into range; if tguf() gives 5 and the
            // node is already under that parent, text "9" gives min(8, 4) = 4, and text "0" gives
            // 0.
            index = Math.Max(0, Math.Min(index - 1, parentNode.tguf() - (node.ParentNode == parentNode ? 1 : 0)));
            // Under the same parent, an unchanged index ends with no edit; a later target is
            // shifted up by one, so a node at 1 with text "3" gets index 3.
            if (node.ParentNode == parentNode)
            {
                if (node.IndexInParent == index)
                {
                    qje7();
                    return;
                }

                if (index > node.IndexInParent)
                {
                    index++;
                }
            }

            h1u.C16 editEvent = GetView().ejQ4(Quaratia.DocumentModel.Edit.TreeEditType.MoveNode,
                GetNode().pjU0());
            editEvent.Nq27(parentNode);
            editEvent.Sq2Y(index);
            GetView().iFd6(editEvent);
        }

        private void OnTxtEditor_MouseDown(object sender, EventArgs e)
        {
            // The id is read before WjUC and the other node updates, so OTG gets the value from
            // before them.
            Guid tijHG = GetNode().GetId();
            GetNode().WjUC(GetDocument().SgJm(annotation));
            GetNode().wjUb(false);
            GetView().njeT(false);
            editor.SetImmediateMode(false);
            WYUT(false, false);
            qje7();

            // Detaching the handlers here means this handler runs at most once per attachment.
            editor.ContentChanged -= txtEditor_ReceivedFocus;
            editor.ValueUnchanged -= txtEditor_LostFocus;
            editor.LayoutChanging -= OnTxtEditor_MouseUp;
            editor.ObjectInserted -= OnTxtEditor_MouseDown;
            GetView().OTG(tijHG);
            focusedItem = null;
        }

        private void OnTxtEditor_MouseUp(object sender, EventArgs e)
        {
            GetView().njeT(true);
        }

        public bool qjei()
        {
            return editor.HasFocusedField();
        }

        public void yjEt(FRF.sR1 serverContext)
        {
            if (GetNode().TjUB())
            {
                editor.SetOwner(serverContext);
            }

            editor.RefreshOwnerSelector();
        }

        private void txtEditor_LostFocus(object sender, EventArgs e)
        {
            if (focusedItem == null)
                return;
            GetView().Ijex();
            focusedItem = null;
            GetView().kfT(false);
        }

        private void txtEditor_ReceivedFocus(object sender, EventArgs e)
        {
            // A second focus event while a session is open is ignored, which pairs with the null
            // check in txtEditor_LostFocus.
            if (focusedItem != null)
                return;
            focusedItem = GetView().FFNs()[0];
            GetView().kfT(false);
            // The region uses the wider of host and item, e.g. 600 when the host is 600 and the
            // item 400, plus 150 of extra height.
            double width = Host.RFxg().Width > Width ? Host.RFxg().Width : Width;
            irxv.srxh position = yYQp();
            double y = position.Y;
            double height = Height + 150.0;
            Host.QYTI(new prxs(0.0, y, width, height), GetView());
        }

        public void qje7()
        {
            // TjUB nodes get a formatted footnote; other nodes get the e2NH text of their
            // annotation.
            editor.Footnote = GetNode().TjUB() ? FormatFootnote() : GetDocument().e2NH(annotation);
        }

        private string FormatFootnote()
        {
            // num1 is one more than O21y's result for this item within the GTK() items filtered by
            // TjUB().
            int num1 = FHt.jHD.O21y<jVJ.OVo>(
                FHt.jHD.G2Em<jVJ.OVo>(GetView().GTK(), node => ((snF.Un1)node).TjUB()),
                JM0()) + 1;
            // With no parent, the number is the root's child count plus num1, e.g. 3 children and
            // num1 1 give 4.
            if (GetNode().GetParent() == null)
                return string.Format(fraD.xraI.qESJ(52726),
                    GetDocument().Tree.Children.Count + num1);
            // With a parent, the footnote combines the parent annotation's e2NH text with its
            // model child count plus num1.
            AnnotationModel.Annotation parentAnnotation = ((vxn.oxx)GetNode().GetParent()).Annotation;
            string str = GetDocument().e2NH(parentAnnotation);
            return string.Format(fraD.xraI.qESJ(52736),
                str, GetDocument().SgJm(parentAnnotation).Children.Count + num1);
        }

        private void txtEditor_TextChanged(object sender, EventArgs e)
        {
            GetView().kfT(false);
        }

        public double uje2()
        {
            // A fixed 17 is added to the panel's fYLJ() value.
            return editor.fYLJ() + 17d;
        }

        internal override void kFm1()
        {
            editor?.EndEditing();
        }

        public override void Dispose()
        {
            // Every handler is removed, including ones never attached; for field-like C# events,
            // removing an absent handler has no effect.
            if (editor != null)
            {
                editor.ValueUnchanged -= txtEditor_LostFocus;
                editor.ContentChanged -= txtEditor_ReceivedFocus;
                editor.GYhS(txtEditor_TextChanged);
                editor.FootnoteChanged -= txtEditor_TextHyperlinked;
                editor.LayoutChanging -= OnTxtEditor_MouseUp;
                editor.ObjectInserted -= OnTxtEditor_MouseDown;
            }

            base.Dispose();
        }

        internal override void PFdq(irxv.srxh point)
        {
            eVe.AVr.hfH();
            GetView().jZY(JM0());
        }

        internal void Rjeg()
        {
            editor.FocusFootnote();
        }

        internal void Sjeq()
        {
            editor.FocusFirstField();
        }

        internal bool ojeY()
        {
            return editor.IsFieldFocused;
        }

        public override void oFml()
        {
            // A negative view width is clamped to 0, and the panel width follows the item's width
            // before base layout runs.
            Width = Math.Max(0, (int)GetView().Width);
            editor.Width = Width;
            Height = JM0().GetRowHeight();
            base.oFml();
        }

        public void hjen()
        {
            if (editor is null)
                return;
            editor.EndEditing();
        }

        public Mnk.SnA Ejec(DocumentDataNames.PropertyNameData node)
        {
            if (editor != null)
            {
                return editor.FindField(node);
            }

            return null;
        }

        public override void jFdG(irxv.srxh point)
        {
            GetView().jZY(JM0());
            // Nothing further happens unless XTH() holds and JjeF yields a value.
            if (!GetView().XTH())
                return;
            Vrk8.mrka ygf = JjeF();
            if (ygf == null)
                return;
            GetView().fT1(JM0(), point, ygf);
        }

        protected Vrk8.mrka JjeF()
        {
            // TjUB nodes return null, so jFdG stops for them.
            if (GetNode().TjUB())
                return null;
            return GetView().HFdh(JM0());
        }
    }
}
