/*
 * Edits the path of an IxAction picked by an info id, through an EMj helper that owns the editor
 * control. OnTargetChanged records the id and loads the matching path into the helper. A change
 * reported by the helper comes back through OpenActionChanged to YFjo, which swaps the path inside
 * a TrapActionChanged scope. GetPath asks mAction again on each call instead of caching, so it
 * always follows the current ClickMoveInfoId. Subclasses extend ReplacePath and UpdateEditors.
 */
#region Packages
using System;
using aMA;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using cMl;
using FRF;
using GridSizing;
using iej;
using J9E;
using mRL;
using OZk;
using FormatPanels;
using GridDefinitions;
#endregion

namespace QuaratiaRPTools.Extend.Window
{
    public class ActionPathEditor : FormatPanel, wMS<k9T>
    {
        /// <summary>
        /// Created in InitializeComponents. Editor and EditorText read through it, so both need the
        /// constructor to have run.
        /// </summary>
        public EMj mEditorHelper;
        protected GridDefinitions.GridDefinition mContent;
        public readonly IxAction mAction;
        private Guid nClickMoveInfoId;
        protected bool pIsAction;

        public tZA Editor
        {
            get { return mEditorHelper.nGAY(); }
        }

        protected string EditorText
        {
            get { return mEditorHelper.KG9F(); }
            set { mEditorHelper.FG9S(value); }
        }

        private Guid ClickMoveInfoId
        {
            get { return nClickMoveInfoId; }
            set { nClickMoveInfoId = value; }
        }

        /// <summary>
        /// When the id has no path, nothing is loaded and UpdateEditors is skipped, but the new id
        /// is still kept. UpdateEditors runs under TrapActionChanged(false), unlike YFjo's plain
        /// TrapActionChanged().
        /// </summary>
        public override void OnTargetChanged(Guid infoId)
        {
            ClickMoveInfoId = infoId;
            if (GetPath() != null)
            {
                mEditorHelper.BG9E(GetPath());
                using (mAction.TrapActionChanged(false))
                {
                    UpdateEditors();
                }
            }
        }

        protected k9T GetPath()
        {
            return mAction.GetPathFromInfoId(ClickMoveInfoId);
        }

        protected ActionPathEditor(eew context, NRt client, IxAction act, EMj.L8A type = null, bool isAction = false)
        {
            // Must come first: it creates mEditorHelper, which MG9r and the Editor property use
            // next.
            InitializeComponents();
            mAction = act;
            mEditorHelper.MG9r(act, mAction.IxMap.Ig1J() as sR1, type, isAction, client);
            mEditorHelper.nGAY().MZB(true);
            Editor.Client = context;
        }

        private void InitializeComponents()
        {
            this.HorizontalAlignment = LayoutAlignment.Fill;
            this.VerticalAlignment = LayoutAlignment.Fit;
            mContent = new GridDefinitions.GridDefinition();
            mContent.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            mContent.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            mContent.eYjO(14d);
            mEditorHelper = new EMj(DfF.nf1.i2JE(fraD.xraI.qESJ(17460)));
            mEditorHelper.yG9w(new EventHandler(OpenActionChanged));
            mContent.lYUx(CreateTitledSection(DfF.nf1.i2JE(fraD.xraI.qESJ(80424)), mEditorHelper.pGAI(), true), true);
            this.Content = mContent;
        }

        protected void OpenActionChanged(object sender, EventArgs e)
        {
            YFjo(mEditorHelper.GG9h());
        }

        public void YFjo(k9T OQs)
        {
            // isOpen is the current path's jgcz() result, or true when ClickMoveInfoId maps to no
            // path.
            bool value = false;
            if(GetPath() != null)
            {
                value = GetPath().jgcz();
            }
            else
            {
                value = true;
            }
            IDisposable actionChange = mAction.TrapActionChanged();
            using (actionChange)
            {
                ReplacePath(OQs, value);
                UpdateEditors();
            }
        }

        /// <summary>
        /// The base version ignores isOpen and does nothing for a null OQs.
        /// </summary>
        protected virtual void ReplacePath(k9T OQs, bool isOpen)
        {
            if (OQs != null)
            {
                mAction.ReplacePath(GetPath(), OQs);
            }
        }

        protected virtual void UpdateEditors() {  }

        public override void Refresh()
        {
            mEditorHelper.IFEc();
        }

        public delegate bool TypeMatcher(string type);
    }
}
