/*
 * Implements a duG row displaying a YuM. ReadOnly always reports true and ignores sets, and
 * duG.ICDh always shows this row's name label. ctGM replaces the shown text with the Ov43 result
 * of mJD.VTXV, carrying the given text and a fresh style.
 */
using GnV;
using hVv;
using hxuX;
using norratra;
using luT;
using QuS;
using Y2a;
using YJW;

namespace rui
{
    public class Suy : duG
    {
        public static readonly string wtGT;
        public static readonly string utG0;
        private readonly bool flag;
        private YuM display;
        
        public Suy(string name, bool flag) : base(name)
        {
            this.flag = flag;
        }

        public bool mtGt()
        {
            return flag;
        }    
        
        static Suy()
        {
            VxDz.txDm.oWct5B();
            wtGT = VV2.DT1g(wxDc.FxDB.bJku(58162));
            utG0 = VV2.DT1g(wxDc.FxDB.bJku(58188));            
        }
       
        /// <summary>
        /// Runs from duG's constructor, so display is assigned before this class's constructor
        /// body. Because display has no initializer, nothing resets it afterward.
        /// </summary>
        protected override JnP qCDx()
        {
            YuM created = new YuM(flag);
            display = created;            
            return created;
        }
              
        public override bool ReadOnly
        {            
            get
            {
                return true;
            }
            set
            {
                
            }
        }
        
        public void ctGM(string text)
        {
            I2u content = mJD.VTXV.Ov43();
            content.Text = text;
            PxxW.gxxD style = new PxxW.gxxD(wxDc.FxDB.bJku(58124), false);
            style.ForeGroundFill = new Dxup(HtN.avcn().TextBoxTextColor);
            content.fv4M(style);
            // Assigns through ttQF directly rather than through the Value setter, so FtQA is not
            // applied here. ICDh then refreshes the label.
            ttQF().AttributedString = content;
            ICDh();
        }
    }
}
