using System;
using System.Collections.Generic;

using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.DocumentModel.Objects;
using SxQx = global::Quaratia.RectD;
using nxqb;
using Wgh;
using exQj;
using gxqi;
using vxqL = global::Geometry.Vector2D;
using Quaratia.TypeDictionaryAutogen.Wrappers;
using KNC;
using nF8;
using Jr9;
using gFu;
using pJE;
using rxAc;
using yFn;
using HxxX;
using cxTT;
using YJv;
using Xxsz;
using Rect = gxqi.Qxqy;

namespace LJz
{
    /// <summary>
    /// The style members of DiagramObjectExtensions that need YJv.oJ2.CombineStyle and
    /// GetStyleForState, which build C's oJ2 does not declare yet (their twins are FRF.Element's;
    /// GetStyleForState reads a hidden string).
    /// </summary>
    public static partial class DiagramObjectExtensions
    {
        public static lxxp CombineStyles(this IEnumerable<oJ2> objects, object name, IEnumerable<PName> properties = null) {
            // The input is materialized so the emptiness check and the loop do not enumerate a
            // lazy source twice.
            objects = zgc.ITqD(objects);
            if (zgc.IsEmpty(objects)) {
                return lxxp.Empty;
            }

            // The first object supplies the instance and the capabilities start empty. Each
            // CombineStyle call then merges one object's style in.
            var style = new lxxp(zgc.First(objects).Vmsi(), (string) name, false) { Capabilities = Quaratia.Platform.Controls.Capabilities.None };
            foreach (var obj in objects) {
                obj.CombineStyle(style, false, properties);
            }

            return style;
        }

        public static lxxp MergedStyle(this IEnumerable<oJ2> objects, object name, Quaratia.Platform.ObjectPersistanceContext.IxStyleState state = Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal) {
            objects = zgc.ITqD(objects);
            // Unlike CombineStyles, there is no empty check here. The First call below throws when
            // the input is empty.
            var style = fxsm.gmWt<lxxp>(zgc.vTqL(zgc.Select(objects, obj => obj.GetStyleForState(state, false))), name);
            style.SetOwner(zgc.First(objects).Vmsi());
            // The capabilities are the union over all objects, with layers flattened.
            style.Capabilities = Capabilities(objects);
            return style;
        }
    }
}
