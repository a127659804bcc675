/*
 * Wraps a fAA5.KAAP item as a Jc8D.kc87 and answers its overrides from that item: its Name, a Guid
 * got through cyM2.syMJ, and the TypeName of its Diagram when that is a SyMy.ByMI.
 */
using System;

namespace CcJh
{
	public class ocJm : Jc8D.kc87
	{
		static internal bool HasNoInstance()
		{
			return GetInstance() == null;
		}


		private readonly fAA5.KAAP item;
		static private ocJm instance;
		public override System.Guid LL71() => ((cyM2.syMJ)item).bORZ();

		public override string UL7I()
		{
			return item.Name;
		}

		public SyMy.ByMI pcJo()
		{
			return (item?.Diagram) as SyMy.ByMI;
		}

		/// <summary>
		/// Gets the component type
		/// </summary>
		public override string dLZ3()
		{
            // A null item or a Diagram of another type both give null here rather than an
            // exception.
            var diagram = (item?.Diagram) as SyMy.ByMI;
            if (diagram == null) return null;
            return diagram.TypeName;
        }
        static internal ocJm GetInstance()
        {
            return instance;
        }
        public override void WLZG(string a)
        {
        }

        public ocJm(fAA5.KAAP a)
        {
            dLvA.DLvO.MTTr();
            item = a;
        }
    }


}
