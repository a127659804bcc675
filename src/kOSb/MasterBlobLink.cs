/*
 * Extends mOlh with a master mode whose changes are broadcast through a weak event, and uses that
 * mode in the oFrZ comparison and in a text form. SetMasterMode raises MasterModeChanged only when
 * the stored value changes. SpansToNonMasterOffPageWidgets walks the ids from eOln(true, true) and
 * reports whether rFrX().zODj accepts any of them for this link's package id.
 */
using System;
using System.Collections.Generic;
using pIyO;
using Quaratia.Platform;
using uODH;
using uOlo;
using cOam;
using lLQ0;
using wORE;

namespace kOSb
{
    public class MasterBlobLink : mOlh
    {
        Quaratia.Platform.ObjectPersistanceContext.MasterMode masterMode;
        readonly SimpleWeakEvent masterModeChangedHandlers;

        public event EventHandler MasterModeChanged
        {
            // Handlers go into a SimpleWeakEvent instead of a delegate field, so both constructors
            // must create it before anyone subscribes.
            add { masterModeChangedHandlers.Add(value, true); }
            remove { masterModeChangedHandlers.Remove(value); }
        }

        protected void OnMasterModeChanged(EventArgs e)
        {
            masterModeChangedHandlers.Raise(this, e);
        }

        public Quaratia.Platform.ObjectPersistanceContext.MasterMode GetMasterMode()
        {
            return masterMode;
        }

        public void SetMasterMode(Quaratia.Platform.ObjectPersistanceContext.MasterMode v)
        {
            // Setting the same mode twice fires the event only once, for example Background
            // followed by Background.
            if (masterMode != v)
            {
                masterMode = v;
                OnMasterModeChanged(EventArgs.Empty);
            }
        }

        public MasterBlobLink(DOD9 o) : base(o)
        {
            masterModeChangedHandlers = new SimpleWeakEvent();
        }
        public MasterBlobLink(GOad v, Guid id) : base(v, id)
        {
            masterModeChangedHandlers = new SimpleWeakEvent();
        }

        public override string TypeName
        { get { return ELQe.ULf1(308006); } }

        public string MasterModeValueToString()
        {
            // CustomWidget and Background each map to their own string, and every other mode falls
            // through to the final one.
            if (GetMasterMode() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget)
            {
                return ELQe.ULf1(400890);
            }
            else if (GetMasterMode() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background)
            {
                return ELQe.ULf1(400854);
            }
            return ELQe.ULf1(66838);
        }

        public bool MasterModeIsBackground()
        {
            return GetMasterMode() == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background;
        }

        public bool SpansToNonMasterOffPageWidgets()
        {
            IEnumerator<System.Guid> enumerator;
            System.Collections.Generic.List<System.Guid> list;
            System.Guid current;
            // Without an rFrX() object, the result is false and nothing is enumerated.
            if (this.rFrX() != null)
            {
                enumerator = eOln(true, true).GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        current = enumerator.Current;
                        // The method returns on the first id that zODj accepts and ignores the out
                        // list. The finally block still disposes the enumerator on that early
                        // return.
                        if (rFrX().zODj(base.PackageId, current, true, out list))
                        {
                            return true;
                        }
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        enumerator.Dispose();
                    }
                }
            }
            return false;
        }

        public override bool oFrZ(mOlh o)
        {
            MasterBlobLink master = o as MasterBlobLink;

            // Any object that is not a MasterBlobLink, including null, gives false.
            if (master == null)
                return false;

            // Links with different master modes never match, and the base class handles all
            // remaining checks.
            if (GetMasterMode() != master.GetMasterMode())
                return false;

            return base.oFrZ(master);
        }

    }
}
