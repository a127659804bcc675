/*
 * GyEw stores eleven string fields and two flags, each exposed through a getter and setter pair,
 * and writes most of them to and reads them from the store returned by qOR6. Both constructors
 * give every string a starting value from AIVB.sIVi.UIVh over an lLQ0.ELQe.ULf1 key, turn option2
 * on and leave option1 off. TLCO and sLCA use the same ULf1 keys, so a value written under a key
 * is read back into the same field. sLCA reads the two flags only when lOR4().Services is at least
 * xIFu.xIFS.RIsI.
 */
namespace ayEt
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using wORE;
    
    
    [Serializable()]
    public class GyEw : RORG
    {
        private string text1;
        
        private string text2;
        
        private string text3;
        
        private string text4;
        
        private string text5;
        
        private string text6;
        
        private string text7;
        
        private string text8;
        
        private string text9;
        
        private string text10;
        
        private string text11;
        
        /// <summary>
        /// option1 is never assigned in either constructor, so it starts false until Jywg or sLCA
        /// sets it.
        /// </summary>
        private bool option1;
        
        private bool option2;
        
        /// <summary>
        /// Both constructors run the same body and differ only in which base constructor they call,
        /// so a change to one body should be mirrored in the other.
        /// </summary>
        public GyEw(cOam.GOad owner) : 
                base(owner)
        {
            dLvA.DLvO.MTTr();
            this.text1 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(318910));
            this.text2 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(318940));
            this.text3 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(318970));
            this.text4 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(319000));
            this.text5 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155612));
            this.text6 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155650));
            this.text7 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155684));
            this.text8 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155728));
            this.text9 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(136612));
            this.text10 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(319030));
            this.text11 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(319072));
            // This default is the only value option2 keeps when sLCA skips the flags, as shown in
            // sLCA.
            this.option2 = true;
        }
        
        /// <summary>
        /// The Guid goes straight to the base class; nothing in this class keeps it.
        /// </summary>
        public GyEw(cOam.GOad owner, System.Guid id) : 
                base(owner, id)
        {
            dLvA.DLvO.MTTr();
            this.text1 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(318910));
            this.text2 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(318940));
            this.text3 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(318970));
            this.text4 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(319000));
            this.text5 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155612));
            this.text6 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155650));
            this.text7 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155684));
            this.text8 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155728));
            this.text9 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(136612));
            this.text10 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(319030));
            this.text11 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(319072));
            this.option2 = true;
        }
        
        /// <summary>
        /// The accessor pairs do not check their input: a setter takes any string, null included,
        /// and TLCO later passes it through YOPF.mOPL.owy.
        /// </summary>
        public string iyEd()
        {
            return this.text1;
        }
        
        public void xyEm(string value)
        {
            this.text1 = value;
        }
        
        public string AyEo()
        {
            return this.text2;
        }
        
        public void nyEQ(string value)
        {
            this.text2 = value;
        }
        
        public string ryEv()
        {
            return this.text3;
        }
        
        public void XyEn(string value)
        {
            this.text3 = value;
        }
        
        public string NyE0()
        {
            return this.text4;
        }
        
        public void WyEW(string value)
        {
            this.text4 = value;
        }
        
        public string ByEZ()
        {
            return this.text5;
        }
        
        public void FyES(string value)
        {
            this.text5 = value;
        }
        
        /// <summary>
        /// The accessor order does not follow field numbering: HyEK and ryEl use text10, DyEk and
        /// KyE7 use text11, and text6 to text9 follow after them.
        /// </summary>
        public string HyEK()
        {
            return this.text10;
        }
        
        public void ryEl(string value)
        {
            this.text10 = value;
        }
        
        public string DyEk()
        {
            return this.text11;
        }
        
        public void KyE7(string value)
        {
            this.text11 = value;
        }
        
        public string WyEC()
        {
            return this.text6;
        }
        
        public void qyER(string value)
        {
            this.text6 = value;
        }
        
        public string fyEP()
        {
            return this.text7;
        }
        
        public void wyE5(string value)
        {
            this.text7 = value;
        }
        
        public string NyE8()
        {
            return this.text8;
        }
        
        public void pyEJ(string value)
        {
            this.text8 = value;
        }
        
        public string LyEp()
        {
            return this.text9;
        }
        
        public void tyEz(string value)
        {
            this.text9 = value;
        }
        
        public bool Nywr()
        {
            return this.option1;
        }
        
        public void Jywg(bool value)
        {
            this.option1 = value;
        }
        
        public bool Cywc()
        {
            return this.option2;
        }
        
        public void rywV(bool value)
        {
            this.option2 = value;
        }
        
        /// <summary>
        /// The name comes from a ULf1 lookup each time it is read and is not cached.
        /// </summary>
        public override string TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(309008);
            }
        }
        
        /// <summary>
        /// Writes text1 to text9 and both flags, each under its own key; text10 and text11 are not
        /// written, so a later sLCA leaves them at whatever the constructor or setters gave them.
        /// </summary>
        public override void TLCO()
        {
            this.qOR6().COZ3(lLQ0.ELQe.ULf1(319116), YOPF.mOPL.owy(this.text1));
            this.qOR6().COZ3(lLQ0.ELQe.ULf1(319148), YOPF.mOPL.owy(this.text2));
            this.qOR6().COZ3(lLQ0.ELQe.ULf1(319180), YOPF.mOPL.owy(this.text3));
            this.qOR6().COZ3(lLQ0.ELQe.ULf1(319212), YOPF.mOPL.owy(this.text4));
            this.qOR6().COZ3(lLQ0.ELQe.ULf1(319244), YOPF.mOPL.owy(this.text5));
            this.qOR6().COZ3(lLQ0.ELQe.ULf1(319286), YOPF.mOPL.owy(this.text6));
            this.qOR6().COZ3(lLQ0.ELQe.ULf1(319312), YOPF.mOPL.owy(this.text7));
            this.qOR6().COZ3(lLQ0.ELQe.ULf1(319352), YOPF.mOPL.owy(this.text8));
            this.qOR6().COZ3(lLQ0.ELQe.ULf1(319392), YOPF.mOPL.owy(this.text9));
            // bool.ToString yields "True" or "False", which bool.Parse in sLCA accepts.
            this.qOR6().COZ3(lLQ0.ELQe.ULf1(319420), YOPF.mOPL.owy(this.option1.ToString()));
            this.qOR6().COZ3(lLQ0.ELQe.ULf1(319462), YOPF.mOPL.owy(this.option2.ToString()));
        }
        
        /// <summary>
        /// Each key here must match the key TLCO used for the same field; swapping two keys would
        /// load values into the wrong fields.
        /// </summary>
        public override void sLCA()
        {
            // The cast throws InvalidCastException if rOZE returns a non-string object, and a null
            // result passes through as a null field.
            this.text1 = (string)this.qOR6().rOZE(lLQ0.ELQe.ULf1(319116));
            this.text2 = (string)this.qOR6().rOZE(lLQ0.ELQe.ULf1(319148));
            this.text3 = (string)this.qOR6().rOZE(lLQ0.ELQe.ULf1(319180));
            this.text4 = (string)this.qOR6().rOZE(lLQ0.ELQe.ULf1(319212));
            this.text5 = (string)this.qOR6().rOZE(lLQ0.ELQe.ULf1(319244));
            this.text6 = (string)this.qOR6().rOZE(lLQ0.ELQe.ULf1(319286));
            this.text7 = (string)this.qOR6().rOZE(lLQ0.ELQe.ULf1(319312));
            this.text8 = (string)this.qOR6().rOZE(lLQ0.ELQe.ULf1(319352));
            this.text9 = (string)this.qOR6().rOZE(lLQ0.ELQe.ULf1(319392));
            // When this comparison fails, both flags keep their current values, which on a fresh
            // object are option1 false and option2 true.
            if (this.lOR4().Services >= xIFu.xIFS.RIsI)
            {
                // bool.Parse throws on null and on any text other than "True" or "False" (case and
                // surrounding spaces ignored), so a missing or changed value stops the load at
                // this point, after the nine strings are already set.
                this.option1 = bool.Parse((string)this.qOR6().rOZE(lLQ0.ELQe.ULf1(319420)));
                this.option2 = bool.Parse((string)this.qOR6().rOZE(lLQ0.ELQe.ULf1(319462)));
            }
        }
    }
}
