/*
 * A popup panel that describes a diagram, with a title area and a row of link buttons chosen by
 * the icon type. Every link button comes from CreateLink, which records its target in _umlMap; a
 * click looks the button up there, calls Tnq and sets that target's Info.Value to true. Some
 * layouts pass OnScreenChanged to T1p7.T1zW, and a later notification for this panel's screen ID
 * replaces the note block. Rebuild runs Clear and then CreateContent again, so one panel can be
 * reused for another diagram. Optional annotations add a link list shown through an extra toggle
 * button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XOFN;
using SnU;
using AIVB;
using lLQ0;
using Quaratia.Platform;
using Menus;
using CU60;
using Y1pD;
using HMfC;
using Size2D = global::Geometry.Size2D;
using JU8a;
using yUET;
using hOM0;
using BAW8;
using vUEa;
using rVaK;
using Nnj;
using NNI1;
using nUd5;
using XMDK;
using gUig;
using EAkj;
using BUaS;

namespace RNVl
{
    public class DiagramInfoPanel : SnU.cn1
    {
        /// <summary>
        /// Margin size used for the left and top offsets of the title and note blocks.
        /// </summary>
        protected override Size2D bLWV() => new(11, 8);

        /// <summary>
        /// Panel width of 196, also the width budget that titles, links and button rows are
        /// measured against.
        /// </summary>
        protected sealed override int GLWy() => 196;

        /// <summary>
        /// Extra horizontal offset added to the margin for titles and labels, e.g. 11 + 2 = 13.
        /// </summary>
        protected override int yLWI() => 2;

        protected sealed override Size2D WLW1() => new(59, 59);

        protected sealed override Size2D SLWU() => new(39, 39);

        #region Static
        #region Fields
        /// <summary>
        /// Localized captions resolved once; each one is the text of the link built by one of the
        /// factory methods below.
        /// </summary>
        private static readonly string UMLCopyToClipboardText = AIVB.sIVi.UIVh(ELQe.ULf1(139306));
        private static readonly string UMLDownloadToBrowserText = AIVB.sIVi.UIVh(ELQe.ULf1(139332));
        private static readonly string UMLCheckoutInBrowserText = AIVB.sIVi.UIVh(ELQe.ULf1(139360));
        private static readonly string NotationGuideScreenText = AIVB.sIVi.UIVh(ELQe.ULf1(139382));
        private static readonly string ChangeTitleScreenText = AIVB.sIVi.UIVh(ELQe.ULf1(139402));
        private static readonly string AnnotationsToggleText = AIVB.sIVi.UIVh(ELQe.ULf1(139434));

        #endregion
        #endregion

        private uMDu UmlData;
        private VNIy _toggle_annotations_btn;
        protected Guid _screenID;
        /// <summary>
        /// Link button to target map, filled by CreateLink, read by BtnClickEventHandler and
        /// emptied by Clear; keys are button instances, not texts.
        /// </summary>
        private readonly Dictionary<yUdP, RMfD> _umlMap;

        #region Ctors
        /// <summary>
        /// wns must be assigned before CreateContent, because every title builder and note block
        /// reads it.
        /// </summary>
        public DiagramInfoPanel(Popup owner, uMDu diagram, Quaratia.Platform.IconModifierType icon, bUEH note, Guid screenID, IEnumerable<global::Menus.MenuItem> annotations = null) : base(owner)
        {
            _umlMap = new();
            _screenID = screenID;

            GnL.AU2B(false);
            GnL.PUJt(true);

            UmlData = diagram;
            wns = gUig.yUir.Current.VUBn(icon);
            CreateContent(icon, note, annotations);

            Width = GLWy();

            DLlo(ELQe.ULf1(30244));
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Clear runs first while _screenID still holds the old ID, so the old screen handler is
        /// passed to p1zX before the new ID is stored.
        /// </summary>
        public void Rebuild(uMDu uml_diagram, Quaratia.Platform.IconModifierType icon,
                                bUEH note,
                                Guid screenID,
                                IEnumerable<global::Menus.MenuItem> annotations = null)
        {
            Clear();

            _screenID = screenID;
            UmlData = uml_diagram;
            wns = gUig.yUir.Current.VUBn(icon);

            CreateContent(icon, note, annotations);
        }

        /// <summary>
        /// Resetting _screenID to Empty makes a repeated Clear skip p1zX; nulling zn9 makes any
        /// late OnScreenChanged return early.
        /// </summary>
        public void Clear()
        {
            if (_toggle_annotations_btn != null)
                _toggle_annotations_btn.BNIM();

            jLpp();
            _umlMap.Clear();

            if (_screenID != Guid.Empty)
            {
                _screenID = Guid.Empty;
                T1p7.p1zX(OnScreenChanged);
            }

            _toggle_annotations_btn = null;
            zn9 = null;
            AnF = "";
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Builds the content stack onH and a button row, fills both according to the icon, then
        /// appends a separator and the buttons. Icon types with no case get no title and no diagram
        /// links, only the annotation toggle if annotations are given.
        /// </summary>
        private void CreateContent(Quaratia.Platform.IconModifierType icon, bUEH note, IEnumerable<global::Menus.MenuItem> annotations = null)
        {
            onH = new wOMe(true, 0d, true, (IEnumerable<YOFg>)null);
            var buttons = NnA(4);
            buttons.GU5W(BtnClickEventHandler);

            switch (icon)
            {
                case Quaratia.Platform.IconModifierType.UC:
                    onH.vOFS(CreateAwfulTitle(wns, AIVB.sIVi.UIVh(ELQe.ULf1(139182))), true);
                    buttons.mU6z(new[] { DownloadImgBtn(), CheckOut() });
                    break;
                case Quaratia.Platform.IconModifierType.Activity:
                    onH.vOFS(CreateAwfulTitle(wns, AIVB.sIVi.UIVh(ELQe.ULf1(138882))), true);
                    buttons.mU6z(new[] { CheckoutDiagramBtn(), SendWithCommentBtn(), OpenExtensionPageBtn() });
                    break;
                case Quaratia.Platform.IconModifierType.Module:
                    onH.vOFS(CreateAwfulTitle(wns, AIVB.sIVi.UIVh(ELQe.ULf1(138822))), true);
                    buttons.mU6z(new[] { OpenExtensionPageBtn() });

                    break;
                // The title is kept in AnF so that OnScreenChanged can rebuild the note block with
                // the same title.
                case Quaratia.Platform.IconModifierType.NotationGuide:
                    {
                        if(_screenID != Guid.Empty)
                        {
                            T1p7.T1zW(OnScreenChanged);
                        }

                        AnF = AIVB.sIVi.UIVh(ELQe.ULf1(138848));
                        zn9 = KnO(AnF, note, GLWy(), wns);
                        onH.vOFS(zn9, true);
                        buttons.mU6z(new[] { DownloadImgBtn(), CheckOut() });
                        break;
                    }
                case Quaratia.Platform.IconModifierType.EmptyTitle:
                    onH.vOFS(CreateAwfulTitle(wns, AIVB.sIVi.UIVh(ELQe.ULf1(139224))), true);
                    buttons.mU6z(new[] { DownloadImgBtn(), CheckOut(), OpenExtensionPageBtn(), SendWithCommentBtn() });

                    break;
                case Quaratia.Platform.IconModifierType.UCWithTitle:
                    // With non-empty note text, the note block and an arrow label are shown;
                    // otherwise a textbox and a title are shown in a horizontal block. Only the
                    // note branch hooks screen changes, so the other branch never gets a note
                    // refresh.
                    if(note != null && EVXj.StringExtensions.IsNotNullOrEmpty(note.OUEv()))
                    {
                        if(_screenID != Guid.Empty)
                        {
                            T1p7.T1zW(OnScreenChanged);
                        }

                        zn9 = KnO("", note, GLWy(), wns);
                        // Margins come from the 11 by 8 margin size, giving (11, 8, 11, 0).
                        zn9.KO99(new BoundingBox(bLWV().Width, bLWV().Height, bLWV().Width, 0d));
                        var arrow_btn = new yUdP(AIVB.sIVi.UIVh(ELQe.ULf1(138936)),
                                                 B12G.C123.v128().TUYB().GAo7(),
                                                 AxStringAlignment.Near,
                                                 AxStringAlignment.Center,
                                                 ControlSize.Regular,
                                                 true);
                        arrow_btn.jLZp(ELQe.ULf1(93398));
                        // The arrow label is indented by margin plus offset, giving (13, 8, 13,
                        // 0).
                        arrow_btn.KO99(new BoundingBox(bLWV().Width + yLWI(), 8d, bLWV().Width + yLWI(), 0d));

                        onH.WOFX(new YOFg[] { zn9, arrow_btn });
                    }
                    else
                    {
                        var textbox = new dnT(null, wns, SLWU());

                        var textblock = new wOMe(false, 14d, true, new YOFg[] { textbox });
                        textblock.KO99(new BoundingBox(bLWV().Width, bLWV().Height, bLWV().Width, 11d));

                        var title = new yUdP(AIVB.sIVi.UIVh(ELQe.ULf1(138988)),
                                             B12G.C123.v128().TUYB().GAo7(),
                                             AxStringAlignment.Near,
                                             AxStringAlignment.Center,
                                             ControlSize.Regular,
                                             true);
                        title.jLZp(ELQe.ULf1(93398));
                        // Fills the width left after the margin, the textbox and a 14 gap; if
                        // textbox.Right were 39, the title gets 196 − 11 − 39 − 14 = 132.
                        title.Width = GLWy() - bLWV().Width - textbox.Right - 14d;
                        var title_panel = new oUEl(LayoutAlignment.Stretch, LayoutAlignment.Fit, default(BoundingBox))
                        {
                            Content = title,
                        };
                        textblock.WOFX(new YOFg[] { textbox, title_panel });
                        onH.vOFS(textblock, true);
                    }

                    // The caption is added in both branches, below whichever block was built.
                    var caption = new yUdP(AIVB.sIVi.UIVh(ELQe.ULf1(139082)),
                                           B12G.C123.v128().TUYB(),
                                           AxStringAlignment.Near,
                                           AxStringAlignment.Center,
                                           ControlSize.Regular,
                                           true);
                    caption.KO99(new BoundingBox(bLWV().Width + yLWI(), 0d, bLWV().Width, 7d));
                    onH.vOFS(caption, true);

                    buttons.mU6z(new[] { DownloadImgBtn(), SendWithCommentBtn(), OpenExtensionPageBtn() });


                    break;
            }

            // Each annotation becomes a link with a fixed substring removed from its text,
            // registered in _umlMap like the other links.
            if(annotations != null && annotations.Any())
            {
                var annotation_control = NnA(4);
                double max_width = 0;
                foreach(var annotation in annotations)
                {
                    var notation_link = CreateLink(annotation.Text.Replace(ELQe.ULf1(31118), ""), annotation.IMQF());
                    max_width = Math.Max(max_width, notation_link.Width);
                    annotation_control.mU6z(new[] { notation_link });
                }

                // Width is the larger of 196 and the widest link plus the row's qUPw width plus 2;
                // with links up to 220 wide and qUPw width 10 that is 232, with 180 it stays 196.
                annotation_control.Size = new Size2D(Math.Max(GLWy(), max_width + annotation_control.qUPw().Width + 2), annotation_control.QU5V() + 2);
                annotation_control.GU5W(BtnClickEventHandler);

                var annotation_stackpanel = new oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit, new BoundingBox(0d, 1d))
                {
                    Content = annotation_control,
                };
                annotation_stackpanel.DLlo(ELQe.ULf1(30244));

                // The toggle button takes the width the button row leaves over and wraps the
                // annotation panel; it is added last, after the diagram links.
                _toggle_annotations_btn = new VNIy(AnnotationsToggleText, GLWy() - buttons.qUPw().Width, annotation_stackpanel, B12G.C123.v128().TUYB(), GnL);

                buttons.mU6z(new yUdP[] { _toggle_annotations_btn });
                // After any change in the button row, the toggle button is re-checked against the
                // button that FUPi returns.
                buttons.PU5m(btn_enable_dependion_on_the_visible_);
            }

            // Height is the row's QU5V value plus 2, the same padding used for the annotation
            // list.
            buttons.Size = new Size2D(GLWy(), buttons.QU5V() + 2);

            onH.WOFX(new YOFg[] { SnU.cn1.qnM(), buttons });
            Width = GLWy();
            Content = onH;
        }
        /// <summary>
        /// Ignores notifications for other screens and panels without a note block. While the panel
        /// is visible, it queues the rebuild through gLpN rather than doing it inside the event;
        /// the old block is removed and the new one, built with e.QM4g, is inserted at index 0 so
        /// it stays first.
        /// </summary>
        protected void OnScreenChanged(object sender, T1p7.RM4x e)
        {
            if(_screenID != e.wM4r)
                return;

            if(zn9 == null)
                return;

            if(Visible)
            {
                B12G.C123.O127().gLpN(new dVau(() =>
                {
                    onH.ALWB(zn9);
                    zn9 = KnO(AnF, e.QM4g, GLWy(), wns);
                    onH.jOFu(0, zn9, true);
                }), true);
            }
        }
        /// <summary>
        /// Matches by text, not by reference, so any button whose text equals the toggle caption
        /// counts as the toggle. The match calls LNIA; any other button calls BNIM, the same call
        /// Clear makes.
        /// </summary>
        private void btn_enable_dependion_on_the_visible_(object sender, EventArgs e)
        {
            if(_toggle_annotations_btn == null)
                return;

            var buttons = (GU6n<yUdP>)sender;
            var current_btn = buttons.FUPi();

            if(current_btn == null)
                return;

            if(current_btn.Text == _toggle_annotations_btn.Text)
                _toggle_annotations_btn.LNIA();
            else
                _toggle_annotations_btn.BNIM();
        }

        /// <summary>
        /// Buttons with no map entry, such as the annotation toggle, are ignored.
        /// </summary>
        private void BtnClickEventHandler(object sender, P14K.o14S<yUdP> e)
        {
            if(_umlMap.TryGetValue(e.o147(), out var map_data))
            {
                Tnq();
                map_data.Info.Value = true;
            }
        }
        /// <summary>
        /// Each factory call creates and registers a new button, so calling one twice yields two
        /// map entries for the same target.
        /// </summary>
        private yUdP SendWithCommentBtn() => CreateLink(ChangeTitleScreenText, UmlData.QMCo());
        private yUdP CheckOut() => CreateLink(UMLCheckoutInBrowserText, UmlData.eMCm());
        private yUdP DownloadImgBtn() => CreateLink(UMLCopyToClipboardText, UmlData.kMCt());
        private yUdP OpenExtensionPageBtn() => CreateLink(NotationGuideScreenText, UmlData.PMCn());
        private yUdP CheckoutDiagramBtn() => CreateLink(UMLDownloadToBrowserText, UmlData.SMCf());

        /// <summary>
        /// Builds a block of an icon and a one-line title. The title width is what remains of 196
        /// after the image, the 13 indent and the block's mOM5 value; e.g. a 16-wide image with
        /// mOM5 of 5 leaves 196 − 16 − 13 − 5 = 162.
        /// </summary>
        private wOMe CreateAwfulTitle(xAkT image, string name)
        {
            var stackpanel = new wOMe(false, 5d, true, (IEnumerable<YOFg>)null);
            stackpanel.KO99(new BoundingBox(bLWV().Width + yLWI(), 12d));

            var image_ = new PUaZ();
            image_.aUk9(VUyP.qUy6.YUyp(image, "", -1d, true));
            image_.MUkO(image.Size);

            var title = new yUdP(name, B12G.C123.v128().TUYB().GAo7(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            title.Width = GLWy() - image_.Width - (bLWV().Width + yLWI()) - stackpanel.mOM5();
            stackpanel.WOFX(new YOFg[] { image_, title });

            return stackpanel;
        }
        /// <summary>
        /// The string becomes the button's text; the map stores the button instance as the key.
        /// </summary>
        private yUdP CreateLink(string url, RMfD link)
        {
            yUdP btn = new(url, B12G.C123.v128().TUYB(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

            _umlMap[btn] = link;
            return btn;
        }
        #endregion
    }
}
