/*
 * Writes compact JSON through the base writer's GVzV() output: property names followed by ':',
 * scalar values, and the brackets that open and close objects and arrays. Each name, value and
 * opener first runs WriteSeparator. Openers then call JVpf with WritingObject or WritingArray plus
 * IsFirst, and closers write their bracket before calling KVpv and EVpQ.
 */
using System;
using System.IO;
using Quaratia.IO;
using lLQ0;
using PVpj;
using UVpG;

namespace gIcR
{
	public class CompactJsonWriter : nVp3
	{
		public CompactJsonWriter(TextWriter writer)
			: base(writer)
		{
		}

		public override void vLDT(string P_0, bool P_1 = false)
		{
			wVpn();
			WriteSeparator();
			EVp8(P_0, P_1);
			GVzV().zV2F(':');
			FVpd();
		}

		public override void vLDT(Guid P_0)
		{
			vLDT(P_0.ToString(ELQe.ULf1(48948)), P_1: true);
		}

		public override void MLDb()
		{
			WriteSeparator();
			GVzV().FV2H(ELQe.ULf1(30002));
			EVpQ();
		}

		public override void tLDj(string P_0, bool P_1 = false)
		{
			WriteSeparator();
			if (P_0 == null)
			{
				MLDb();
				return;
			}
			// A null string never reaches EVp8; it is written through MLDb instead.
			EVp8(P_0, P_1);
			EVpQ();
		}

		public override void tLDj(long P_0, bool P_1 = false)
		{
			WriteSeparator();
			cVpJ(P_0, P_1);
			EVpQ();
		}

		public override void tLDj(int P_0, bool P_1 = false)
		{
			WriteSeparator();
			RVp2(P_0, P_1);
			EVpQ();
		}

		public override void tLDj(double P_0)
		{
			WriteSeparator();
			YVpz(P_0);
			EVpQ();
		}

		public override void tLDj(bool P_0)
		{
			WriteSeparator();
			gVzx(P_0);
			EVpQ();
		}

		public override void tLDj(DateTime P_0)
		{
			WriteSeparator();
			PVzr(P_0);
			EVpQ();
		}

		public override void tLDj(Guid P_0)
		{
			tLDj(P_0.ToString(ELQe.ULf1(48948)), P_1: true);
		}

		/// <summary>
		/// Chooses what comes before the next token. It writes nothing when the state from wVpn
		/// satisfies both sVpb and oVpY, calls mVpo when the state satisfies kVpB, and writes a
		/// comma in every other case.
		/// </summary>
		private void WriteSeparator()
		{
			StateFlags state = wVpn();
			if (JVpT.sVpb(state) && JVpT.oVpY(state))
			{
				return;
			}
			if (JVpT.kVpB(state))
			{
				mVpo();
			}
			else
			{
				GVzV().zV2F(',');
			}
		}

		public override void cLDi()
		{
			WriteSeparator();
			GVzV().wV2s('{');
			JVpf(StateFlags.WritingObject | StateFlags.IsFirst);
		}

		public override void uLDB()
		{
			GVzV().zV2F('}');
			KVpv();
			EVpQ();
		}

		public override void xLDY()
		{
			WriteSeparator();
			GVzV().zV2F('[');
			JVpf(StateFlags.WritingArray | StateFlags.IsFirst);
		}

		public override void cLD3()
		{
			GVzV().zV2F(']');
			KVpv();
			EVpQ();
		}
	}
}
