/*
 * Holds five shared graphics objects in static fields that JIIr creates together. Other code reads
 * them through the static getters, for example tIIO when qrT0 builds its Direct2D objects and JIIc
 * when qrTP loads fonts. Until JIIr runs, every getter returns null.
 */
namespace urTp
{
    public class SrTM
    {
        /// <summary>
        /// 三维图形相关,主要用来处理GPU图像绘制等
        /// </summary>
        private static urTa.nrTZ direct3D;
        /// <summary>
        /// 二维图形相关
        /// </summary>
        private static OrTQ.QrTm direct2D;
        private static Rendering.DxgiFactoryProvider thirdResources;
        private static global::Ortro.Text.FontManager fourthResources;
        private static global::AxEngine.Design.Modules.Views.WpfGraphicsBundle fifthResources;
        [System.Runtime.CompilerServices.SpecialName]
        public static urTa.nrTZ wIIj()
        {
            return direct3D;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static void SetDirect3D(object value)
        {
            direct3D = (urTa.nrTZ)value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static OrTQ.QrTm tIIO()
        {
            return direct2D;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static void SetDirect2D(object value)
        {
            direct2D = (OrTQ.QrTm)value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static Rendering.DxgiFactoryProvider NIIq()
        {
            return thirdResources;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static void SetThirdResources(object value)
        {
            thirdResources = (Rendering.DxgiFactoryProvider)value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static global::Ortro.Text.FontManager JIIc()
        {
            return fourthResources;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static void SetFourthResources(object value)
        {
            fourthResources = (global::Ortro.Text.FontManager)value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static global::AxEngine.Design.Modules.Views.WpfGraphicsBundle lIIe()
        {
            return fifthResources;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static void SetFifthResources(object value)
        {
            fifthResources = (global::AxEngine.Design.Modules.Views.WpfGraphicsBundle)value;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public static void JIIr()
        {
            // Creates the five objects in this fixed order; a second call replaces all five with
            // new instances, and this class no longer holds the earlier ones.
            SetDirect3D(new urTa.nrTZ());
            SetDirect2D(new OrTQ.QrTm());
            SetThirdResources(new Rendering.DxgiFactoryProvider());
            SetFourthResources(new global::Ortro.Text.FontManager());
            SetFifthResources(new global::AxEngine.Design.Modules.Views.WpfGraphicsBundle());
        }
        /// <summary>
        /// Every member is static, so an instance carries no state of its own.
        /// </summary>
        public SrTM()
        {
        }
    }
}
