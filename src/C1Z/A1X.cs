/*
 * Wraps a master blob link and answers two questions about it: whether it spans to non-master
 * off-page widgets, and which master mode it uses, translated from the platform's enum into
 * RPMasterMode.
 */
using H17;
using Quaratia.Document;
using Quaratia.Platform;
using Uy2;

namespace C1Z
{
    public class A1X : iUc.KUN
    {
        internal A1X(kOSb.MasterBlobLink context) : base(context)
		{
		}

		public bool N1u()
		{
			return f1D<kOSb.MasterBlobLink>().SpansToNonMasterOffPageWidgets();
		}

		public RPMasterMode m1l()
		{
			return this.ToMasterMode(f1D<kOSb.MasterBlobLink>().GetMasterMode());
		}

		/// <summary>
		/// Only Background and CustomWidget are mapped by name; any other platform value falls
		/// through to Normal.
		/// </summary>
		private RPMasterMode ToMasterMode(Quaratia.Platform.ObjectPersistanceContext.MasterMode mode)
		{
			if (mode == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background)
			{
				return RPMasterMode.Background;
			}
			if (mode == Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget)
			{
				return RPMasterMode.CustomWidget;
			}
			return RPMasterMode.Normal;
		}
    }
}
