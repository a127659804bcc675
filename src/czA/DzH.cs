/*
 * Holds a MasterMode value on a wzO object and raises MasterModeChanged only when the mode really
 * changes. The mode chooses one of three looked-up strings and drives the Background check. The
 * object also looks for references that uCEn reports as instantiated. Equivalence through UCEt
 * requires the same mode before the base comparison runs.
 */
using Quaratia.Platform.ObjectPersistanceContext;
using gzw;
using pxsC;
using rVz;
using System;
using System.Collections.Generic;
using vzf;
using wxsG;

namespace czA
{
    public class DzH : wzO
    {
        /// <summary>
        /// Starts at the enum's default value until dsz6 sets it.
        /// </summary>
        private MasterMode masterMode;
        private readonly qVm masterModeChangedHandlers;

        public DzH(ixs8 syncCallback)
              : base(syncCallback)
        {
            // Both constructors create the handler list, because the event accessors use it
            // immediately.
            masterModeChangedHandlers = new qVm();
        }

        public DzH(qzn packageOwner, Guid id)
              : base(packageOwner, id)
        {
            masterModeChangedHandlers = new qVm();
        }

        public override string TypeName => wxDc.FxDB.bJku(300274);

        public event EventHandler MasterModeChanged
        {
            add
            {
                masterModeChangedHandlers.Add((Delegate)value, true);
            }
            remove
            {
                masterModeChangedHandlers.Remove((Delegate)value);
            }
        }

        protected void zszn(EventArgs a)
        {
            this.masterModeChangedHandlers.Raise((object)this, a);
        }

        public MasterMode qszY()
        {
            return this.masterMode;
        }

        /// <summary>
        /// Setting the current mode again returns early, so subscribers see no event.
        /// </summary>
        public void dsz6(MasterMode a)
        {
            if (this.masterMode == a)
                return;
            // The field is stored before the event is raised, so handlers that call qszY read the
            // new mode.
            this.masterMode = a;
            this.zszn(EventArgs.Empty);
        }

        /// <summary>
        /// Background and CustomWidget each get their own string, and every other mode falls back
        /// to a third.
        /// </summary>
        public String wszp()
        {
            if (this.qszY() == MasterMode.Background)
            {
                return wxDc.FxDB.bJku(392424);
            }
            if (this.qszY() == MasterMode.CustomWidget)
            {
                return wxDc.FxDB.bJku(392460);
            }
            return wxDc.FxDB.bJku(67814);
        }

        public bool MszA()
        {
            return this.qszY() == MasterMode.Background;
        }

        /// <summary>
        /// Returns true at the first reference id for which UmT6 succeeds. It returns false when
        /// uCEn() is null or when no reference matches.
        /// </summary>
        public bool BszU()
        {
            if (this.uCEn() != null)
            {
                foreach (Guid referenceId in this.Bmhu(true, true))
                {
                    List<Guid> instances;
                    if (this.uCEn().UmT6(this.PackageId, referenceId, true, out instances))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null argument, a non-DzH argument or a different mode gives false without consulting
        /// the base comparison.
        /// </summary>
        public override bool UCEt(wzO c)
        {
            DzH c1 = c as DzH;
            if (c1 != (DzH)null && this.qszY() == c1.qszY())
                return base.UCEt((wzO)c1);
            return false;
        }
    }
}
