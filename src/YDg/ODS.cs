/*
 * Holds eleven text values and two flags for an object derived from pryg, with one getter and one
 * setter method per field. Both constructors fill the text fields through DfF.nf1.i2JE lookups and
 * turn option2 on, leaving option1 false. CommitObjectData writes nine of the strings and both
 * flags into the store returned by Fngw() under fixed keys. LoadObjectData reads them back by the
 * same keys, and reads the flags only when the stored version is new enough.
 */
using System;
using MryA;
using SzW;

namespace YDg
{
    [Serializable]
    public class ODS : pryg
    {
        /// <summary>
        /// Each text field starts with the constructor's value and changes only through its setter
        /// or LoadObjectData. No setter checks for null or empty input.
        /// </summary>
        private string value1;

        private string value2;

        private string value3;

        private string value4;

        private string value5;

        private string value6;

        private string value7;

        private string value8;

        private string value9;

        private string value10;

        private string value11;

        /// <summary>
        /// No constructor sets option1, so it starts false, while option2 starts true; both keep
        /// their current values when an older version is loaded.
        /// </summary>
        private bool option1;

        private bool option2;

        /// <summary>
        /// Both constructors set the same defaults, so a default changed here must also change in
        /// the Guid overload.
        /// </summary>
        public ODS(rz2 owner)
            : base(owner)
        {
            Lraj.eraw.uYtZJ6();
            value1 = DfF.nf1.i2JE(fraD.xraI.qESJ(311014));
            value2 = DfF.nf1.i2JE(fraD.xraI.qESJ(311044));
            value3 = DfF.nf1.i2JE(fraD.xraI.qESJ(311074));
            value4 = DfF.nf1.i2JE(fraD.xraI.qESJ(311104));
            value5 = DfF.nf1.i2JE(fraD.xraI.qESJ(157220));
            value6 = DfF.nf1.i2JE(fraD.xraI.qESJ(157258));
            value7 = DfF.nf1.i2JE(fraD.xraI.qESJ(157292));
            value8 = DfF.nf1.i2JE(fraD.xraI.qESJ(157336));
            value9 = DfF.nf1.i2JE(fraD.xraI.qESJ(137506));
            value10 = DfF.nf1.i2JE(fraD.xraI.qESJ(311134));
            value11 = DfF.nf1.i2JE(fraD.xraI.qESJ(311176));
            option2 = true;
        }

        public ODS(rz2 owner, Guid id)
            : base(owner, id)
        {
            Lraj.eraw.uYtZJ6();
            value1 = DfF.nf1.i2JE(fraD.xraI.qESJ(311014));
            value2 = DfF.nf1.i2JE(fraD.xraI.qESJ(311044));
            value3 = DfF.nf1.i2JE(fraD.xraI.qESJ(311074));
            value4 = DfF.nf1.i2JE(fraD.xraI.qESJ(311104));
            value5 = DfF.nf1.i2JE(fraD.xraI.qESJ(157220));
            value6 = DfF.nf1.i2JE(fraD.xraI.qESJ(157258));
            value7 = DfF.nf1.i2JE(fraD.xraI.qESJ(157292));
            value8 = DfF.nf1.i2JE(fraD.xraI.qESJ(157336));
            value9 = DfF.nf1.i2JE(fraD.xraI.qESJ(137506));
            value10 = DfF.nf1.i2JE(fraD.xraI.qESJ(311134));
            value11 = DfF.nf1.i2JE(fraD.xraI.qESJ(311176));
            option2 = true;
        }

        public string Lgm8()
        {
            return value1;
        }

        public void ygmt(string value)
        {
            value1 = value;
        }

        public string OgUr()
        {
            return value2;
        }

        public void YgUj(string value)
        {
            value2 = value;
        }

        public string qgUG()
        {
            return value3;
        }

        public void dgUO(string value)
        {
            value3 = value;
        }

        public string ggUg()
        {
            return value4;
        }

        public void YgUq(string value)
        {
            value4 = value;
        }

        public string ngUn()
        {
            return value5;
        }

        public void QgUc(string value)
        {
            value5 = value;
        }

        /// <summary>
        /// The accessor pairs do not follow field order: this pair and the next serve value10 and
        /// value11, and the pairs after them serve value6 to value9.
        /// </summary>
        public string bgUE()
        {
            return value10;
        }

        public void JgUe(string value)
        {
            value10 = value;
        }

        public string fgUu()
        {
            return value11;
        }

        public void bgUl(string value)
        {
            value11 = value;
        }

        public string QgUi()
        {
            return value6;
        }

        public void kgU3(string value)
        {
            value6 = value;
        }

        public string lgUS()
        {
            return value7;
        }

        public void MgU5(string value)
        {
            value7 = value;
        }

        public string SgUJ()
        {
            return value8;
        }

        public void igU4(string value)
        {
            value8 = value;
        }

        public string lgUk()
        {
            return value9;
        }

        public void agUA(string value)
        {
            value9 = value;
        }

        /// <summary>
        /// Both flags are stored as bool.ToString text and come back through bool.Parse.
        /// </summary>
        public bool SgUs()
        {
            return option1;
        }

        public void ngUx(bool value)
        {
            option1 = value;
        }

        public bool lgUm()
        {
            return option2;
        }

        public void IgUU(bool value)
        {
            option2 = value;
        }

        public override string TypeName
        {
            get
            {
                return fraD.xraI.qESJ(300926);
            }
        }

        public override void CommitObjectData()
        {
            // Each value passes through Dry3.BryG.pqr before SetValue. Each key must match the one
            // LoadObjectData reads, as 311220 does for value1 in both methods, or the value will
            // not load back.
            Fngw().SetValue(fraD.xraI.qESJ(311220), Dry3.BryG.pqr((object)value1));
            Fngw().SetValue(fraD.xraI.qESJ(311252), Dry3.BryG.pqr((object)value2));
            Fngw().SetValue(fraD.xraI.qESJ(311284), Dry3.BryG.pqr((object)value3));
            Fngw().SetValue(fraD.xraI.qESJ(311316), Dry3.BryG.pqr((object)value4));
            Fngw().SetValue(fraD.xraI.qESJ(311348), Dry3.BryG.pqr((object)value5));
            Fngw().SetValue(fraD.xraI.qESJ(311390), Dry3.BryG.pqr((object)value6));
            Fngw().SetValue(fraD.xraI.qESJ(311416), Dry3.BryG.pqr((object)value7));
            Fngw().SetValue(fraD.xraI.qESJ(311456), Dry3.BryG.pqr((object)value8));
            Fngw().SetValue(fraD.xraI.qESJ(311496), Dry3.BryG.pqr((object)value9));
            // bool.ToString yields True or False, which bool.Parse accepts on load.
            Fngw().SetValue(fraD.xraI.qESJ(311524), Dry3.BryG.pqr((object)option1.ToString()));
            Fngw().SetValue(fraD.xraI.qESJ(311566), Dry3.BryG.pqr((object)option2.ToString()));
        }

        public override void LoadObjectData()
        {
            // The direct cast means a stored null loads as null, while a stored non-string value
            // throws InvalidCastException.
            value1 = (string)Fngw().GetValue(fraD.xraI.qESJ(311220));
            value2 = (string)Fngw().GetValue(fraD.xraI.qESJ(311252));
            value3 = (string)Fngw().GetValue(fraD.xraI.qESJ(311284));
            value4 = (string)Fngw().GetValue(fraD.xraI.qESJ(311316));
            value5 = (string)Fngw().GetValue(fraD.xraI.qESJ(311348));
            value6 = (string)Fngw().GetValue(fraD.xraI.qESJ(311390));
            value7 = (string)Fngw().GetValue(fraD.xraI.qESJ(311416));
            value8 = (string)Fngw().GetValue(fraD.xraI.qESJ(311456));
            value9 = (string)Fngw().GetValue(fraD.xraI.qESJ(311496));
            // The flags are read only when the version from Fngw().cYtm().Qn7H() is at least
            // xiV.HiK.m2mu. For older data the flag keys are not read at all.
            if (Platform.Versioning.VersionNumber.op_GreaterThanOrEqual((object)Fngw().cYtm().Qn7H(), (object)xiV.HiK.m2mu))
            {
                // bool.Parse throws on null or on any text other than True or False, ignoring
                // case.
                option1 = bool.Parse((string)Fngw().GetValue(fraD.xraI.qESJ(311524)));
                option2 = bool.Parse((string)Fngw().GetValue(fraD.xraI.qESJ(311566)));
            }
        }
    }
}
