using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using YJv;

namespace Phh
{
    /// <summary>
    /// Saved style of an object, its adaptive view styles and the styles of the objects it holds
    /// (build B's twin is bct.FcD).
    /// </summary>
    public class shc : MelsaVanLib.Edits.ObjectState
    {
        private readonly HxxX.lxxp savedStyle;

        private readonly Dictionary<Guid, HxxX.lxxp> savedViewStyles;

        private readonly Dictionary<oJ2, shc> childStates;

        public shc(oJ2 obj) : base(obj)
        {
            childStates = new Dictionary<oJ2, shc>();
            // Styles are snapshotted as copies, so later edits to the live object leave the
            // snapshot untouched.
            Target.InvalidateArea();
            savedStyle = (HxxX.lxxp)Target.MyStyle.XCaG();
            savedViewStyles = new Dictionary<Guid, HxxX.lxxp>();
            foreach (KeyValuePair<Guid, HxxX.lxxp> pair in Target.G0sF)
            {
                savedViewStyles[pair.Key] = (HxxX.lxxp)pair.Value.XCaG();
            }
            // Child snapshots: every cell of a table, every descendant of a tree root only, or
            // every object on a layer; a non-root tree node saves only itself.
            Table table = Target as Table;
            if (table != null)
            {
                foreach (TableCell cell in table.AllTableCells)
                {
                    childStates[cell] = new shc(cell);
                }
            }
            else
            {
                TreeNodeObject node = Target as TreeNodeObject;
                if (node != null)
                {
                    if (node.IsTreeRoot)
                    {
                        foreach (TreeNodeObject descendant in node.Descendants)
                        {
                            childStates[descendant] = new shc(descendant);
                        }
                    }
                }
                else
                {
                    Layer layer = Target as Layer;
                    if (layer != null)
                    {
                        foreach (oJ2 child in layer.DiagramObjects)
                        {
                            childStates[child] = new shc(child);
                        }
                    }
                }
            }
        }

        public override void Apply()
        {
            Target.InvalidateArea();
            Target.MyStyle = (HxxX.lxxp)savedStyle.XCaG();
            // Clear first so view styles added after the snapshot are dropped, not kept.
            Target.G0sF.Clear();
            foreach (KeyValuePair<Guid, HxxX.lxxp> pair in savedViewStyles)
            {
                Target.G0sF[pair.Key] = (HxxX.lxxp)pair.Value.XCaG();
            }
            // Children are restored before the owner's Update, so the refresh sees their restored
            // styles.
            foreach (KeyValuePair<oJ2, shc> pair in childStates)
            {
                pair.Value.Apply();
            }
            Target.Update(Qwt.awv.Csrd(Target.CurrentAdaptiveView));
        }
    }
}
