/*
 * Base wrapper that holds a pryg model, which subclasses read in typed form through sgZ; identity,
 * hashing and equality all delegate to the model.
 */
using System.Dynamic;
using Quaratia.Constants;
using grz;
using MryA;

namespace qrw
{
    public class urW
    {
        private readonly pryg model;

        internal urW(pryg model)
        {
            this.model = model;
        }

        internal pryg ugP()
        {
            return model;
        }

        public Erl rgw()
        {
            return new Erl(ugP().vngU());
        }

        public Srj sgZ<Srj>() where Srj : pryg
        {
            // The as cast returns null instead of throwing when the model is not an Srj.
            return ugP() as Srj;
        }

        public override int GetHashCode()
        {
            return ugP().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var other = obj as urW;
            if (other != null)
            {
                // Equality is decided by the models' ong5, while the hash comes from the model's
                // GetHashCode.
                return ugP().ong5(other.ugP());
            }
            return false;
        }
    }
}
