using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace eh0
{
    /// <summary>
    /// 修改图元属性的编辑器，同时保存相关连线的状态。
    /// </summary>
    public class dht : Lhv.Hh2
    {
        /// <param name="objects">要编辑的图元，可为 null 之后再 Add。</param>
        /// <param name="flag">是否只是辅助编辑。</param>
        /// <param name="connectors">面板中的连线，可为 null。</param>
        public dht(IEnumerable<YJv.oJ2> objects, bool flag, Jr9.brh<Connector> connectors) : base(objects, flag)
        {
            Lvy2 = connectors;
        }

        public override OcY.acF GetState(YJv.oJ2 obj)
        {
            return new Phh.shc(obj);
        }

        /// <summary>
        /// 为一个图元建立编辑，再把样式修改写到图元上。
        /// </summary>
        public static dht jvye(YJv.oJ2 obj, List<dxd7.PropertyValue> edits)
        {
            // The edit is built before the style changes, so it captures the old state.
            dht edit = new dht(new[] { obj }, false, null);
            obj.SetStyle(edits, false);
            return edit;
        }
    }
}
