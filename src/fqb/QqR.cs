using V0H;
using Hvl;
using Sq6;
using hVv;
using wxDc;

namespace fqb
{
	/// <summary>
	/// Label shown for a user, holding that user's info and id.
	/// </summary>
	public class QqR : TextLabel, wqZ
	{
		private static readonly string caption;

		private readonly kvr userInfo;

		private readonly global::System.Guid userId;

		private static QqR beo;

		public kvr MCDs()
		{
			return this.userInfo;
		}

		public global::System.Guid UserId
		{
			get
			{
				return this.userId;
			}
		}

		/// <summary>
		/// User info and id are read-only, so they are fixed here from the login (A's twin
		/// ErTo.KrTh(LoginAccount) takes the user id from the account the same way).
		/// </summary>
		public QqR(kvr userInfo)
		{
			VxDz.txDm.oWct5B();
			this.userInfo = userInfo;
			this.userId = userInfo.UserId;
		}

		static QqR()
		{
			// The caption is resolved once for all instances.
			QqR.caption = VV2.DT1g(FxDB.bJku(53474));
		}

		internal static bool TeT()
		{
			return QqR.beo == null;
		}

		internal static QqR eeH()
		{
			return QqR.beo;
		}
	}
}
