/*
 * Applies a SizeD to each object on commit and restores earlier property values on rollback. The
 * constructor records a snapshot for every key of the given dictionary before any value is
 * applied, so the snapshot holds the state from before Commit. Commit and RollBack both loop over
 * the keys of the dictionary that FvyY returns, and then defer to the base class.
 */
using System.Collections.Generic;
using System.Linq;
using yFn;

namespace KEH
{
    /// <summary>
    /// 可提交与回滚图元属性的编辑动作。
    /// </summary>
    public class eEd : global::MelsaVanLib.Edits.CommandEditBase
    {
        /// <summary>
        /// 提交时应用的图元属性列表。
        /// </summary>
        private IDictionary<SFf, global::Quaratia.SizeD> commitProps;

        /// <summary>
        /// 获取提交时应用的图元属性列表。
        /// </summary>
        /// <returns>提交时应用的图元属性。</returns>
        internal IDictionary<SFf, global::Quaratia.SizeD> FvyY() {return commitProps;}

        /// <summary>
        /// 设置提交时应用的图元属性列表。
        /// </summary>
        /// <param name="value">要设置的属性列表。</param>
        internal void Avy6(IDictionary<SFf, global::Quaratia.SizeD> value) {commitProps = value;}


        /// <summary>
        /// 回滚时恢复的图元属性列表。
        /// </summary>
        private readonly Dictionary<SFf, List<dxd7.PropertyValue>> rollbackProps;

        /// <summary>
        /// 获取回滚时恢复的图元属性列表。
        /// </summary>
        /// <returns>回滚时恢复的图元属性。</returns>
        private Dictionary<SFf, List<dxd7.PropertyValue>> GetRollbackProps() {return rollbackProps;}


        public eEd(IDictionary<SFf, global::Quaratia.SizeD> props) : base(true)
        {
            // This stores a reference to the caller's dictionary, not a copy, so changes the
            // caller makes later are seen by Commit.
            Avy6(props);
            rollbackProps = new Dictionary<SFf, List<dxd7.PropertyValue>>();
            foreach (SFf obj in FvyY().Keys)
            {
                // ToList materialises the style's Props now, which fixes the rollback values at
                // construction time.
                GetRollbackProps()[obj] = (from p
                    in obj.f0aU().CreateStyle(wxDc.FxDB.bJku(359594))
                    .Props
                    select p).ToList();
            }
        }

        public override void Commit()
        {
            foreach (var pair in FvyY())
            {
                // Each object gets its own SizeD through b0aJ before base.Commit runs.
                pair.Key.b0aJ(pair.Value);
            }

            base.Commit();
        }

        public override void RollBack()
        {
            foreach (var obj in FvyY().Keys)
            {
                // Each key is looked up in rollbackProps, so the keys must be the ones captured by
                // the constructor. A key added later through Avy6 would throw
                // KeyNotFoundException.
                obj.p0am(GetRollbackProps()[obj], false);
            }

            base.RollBack();
        }
    }
}
