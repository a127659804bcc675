/*
 * Reads a master flag and a mode from a DzH entity obtained through q0F, and translates the
 * persistence context's master mode into RPMasterMode.
 */
using Quaratia.Document;
using Quaratia.Platform;
using gdH;
using czA;
using ObjectPersistanceContext = Quaratia.Platform.ObjectPersistanceContext;

namespace lxO
{
	public class Sx0 : ydd
	{
		internal Sx0(DzH entity)
			: base(entity)
		{
		}

		private RPMasterMode ToMasterMode(ObjectPersistanceContext.MasterMode mode)
		{
			if (mode == ObjectPersistanceContext.MasterMode.Background)
			{
				return RPMasterMode.Background;
			}
			if (mode == ObjectPersistanceContext.MasterMode.CustomWidget)
			{
				return RPMasterMode.CustomWidget;
			}
			// Every mode other than Background and CustomWidget becomes Normal.
			return RPMasterMode.Normal;
		}

		public bool MasterFlag => this.q0F<DzH>().BszU();

		public RPMasterMode Mode
		{
			get
			{
				DzH vhEntity = this.q0F<DzH>();
				return ToMasterMode(vhEntity.qszY());
			}
		}
	}
}
