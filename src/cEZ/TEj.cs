/*
 * Generic undoable edit that writes one new value to a group of objects through a setter. The
 * constructor reads each object's old value with the getter. Commit writes the new value to every
 * object. RollBack writes the old values back and calls the PCYD hook after each one, so
 * subclasses can restore related state.
 */
using Quaratia;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using System.Collections.Generic;
using System.Linq;
using Wgh;

namespace cEZ
{
    public class TEj<TValue, TObject> : UEC.NET 
		where TObject : YJv.oJ2
	{
		
		readonly List<TObject> objects;
		protected readonly TValue HvT8;

		
		readonly Dictionary<TObject, TValue> oldValues;
		
		readonly Hg3.agl<TObject, TValue> setValue;
        protected List<TObject> Objects => objects;
        public TEj(IEnumerable<TObject> items, TValue newValue, YgM.igb<TObject, TValue> getter, Hg3.agl<TObject, TValue> setter)
		{
			oldValues = new Dictionary<TObject, TValue>();
			objects = items.ITqD<TObject>();
			HvT8 = newValue;
			setValue = setter;
			foreach (TObject item in Objects)
			{
				oldValues[item] = getter(item);
			}
		}

		public override void Commit()
		{
			foreach (TObject item in Objects)
			{
				setValue(item, HvT8);
			}
			base.Commit();
		}

		public override void RollBack()
		{
			foreach (TObject item in Objects)
			{
				// The old values were read at construction time, not at Commit.
				setValue(item, oldValues[item]);
				PCYD(item);
			}
			base.RollBack();
		}

		virtual protected void PCYD(TObject item)
        {

		}

		public override IEnumerable<YJv.oJ2> GetObjectsToSelect(bool option = false)
		{
			if (!qvTZ() && uCYv())
			{
				return null;
			}
			return Objects;
		}

		public override IEnumerable<gzw.qzn> EditedOuterObjects
		{
			get
			{
				// Throws InvalidCastException if the first object is not a pxsC.gxsT.
				yield return ((pxsC.gxsT)Wgh.zgc.First<TObject>(Objects)).Vmsi();
			}
		}
	}
}
