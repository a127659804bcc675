using Quaratia.DocumentModel.Settings;

namespace eo6
{
    /// <summary>
    /// Print settings stored with the document (build B's XDE.oDT): margins, paper, page alignment,
    /// scaling and orientation. The document settings doj.UoC create one for each new document.
    /// </summary>
    public class moZ : pxsC.gxsT
    {
        public class PageMargins
        {
            public int Left { get; set; }

            public int Right { get; set; }

            public int Top { get; set; }

            public int Bottom { get; set; }

            public PageMargins()
            {
                VxDz.txDm.oWct5B();
            }
        }

        public class PaperInfo
        {
            public int Height { get; set; }

            public int Width { get; set; }

            public int PrinterName { get; set; }

            public string CustomPaperSize { get; set; }

            public PaperInfo()
            {
                VxDz.txDm.oWct5B();
            }
        }

        public class PageAlignment
        {
            public int HPos { get; set; }

            public string VPos { get; set; }

            public PageAlignment()
            {
                VxDz.txDm.oWct5B();
            }
        }

        public PageAlignment PageAlign { get; set; }

        public PrintScaleType PrintScaleType { get; set; }

        public int CustomScalePercentage { get; set; }

        public bool Landscape { get; set; }

        public PageMargins Margins { get; set; }

        public PaperInfo PaperSize { get; set; }

        /// <summary>
        /// The stored type name (the hidden string build B's twin names at the same place of its
        /// type-name block; the ids of that block lie 350 higher in build C, as its list of stored
        /// type names hmT.NmG against build B's llg.GlS shows).
        /// </summary>
        public override string TypeName => wxDc.FxDB.bJku(297064);

        /// <summary>
        /// New settings start at full size, 100 percent, portrait, with zeroed margins and paper
        /// values.
        /// </summary>
        public moZ(gzw.qzn parent)
            : base(parent)
        {
            VxDz.txDm.oWct5B();
            Margins = new PageMargins();
            PaperSize = new PaperInfo();
            PageAlign = new PageAlignment();
            PrintScaleType = PrintScaleType.FullSize;
            CustomScalePercentage = 100;
            Landscape = false;
        }

        public override void CommitObjectData()
        {
            // Keys written here must match those read in LoadObjectData.
            Lmsk().CszB("margins_left", Scalars.ScalarValue.Create(Margins.Left));
            Lmsk().CszB("margins_top", Scalars.ScalarValue.Create(Margins.Top));
            Lmsk().CszB("margins_right", Scalars.ScalarValue.Create(Margins.Right));
            Lmsk().CszB("margins_bottom", Scalars.ScalarValue.Create(Margins.Bottom));
            Lmsk().CszB("paperSize_width", Scalars.ScalarValue.Create(PaperSize.Width));
            Lmsk().CszB("paperSize_height", Scalars.ScalarValue.Create(PaperSize.Height));
            Lmsk().CszB("paperSize_printerName", Scalars.ScalarValue.Create(PaperSize.PrinterName));
            // Strings go through FromString, which stores a missing text as empty text.
            Lmsk().CszB("paperSize_customPaperSize", Scalars.ScalarValue.FromString(PaperSize.CustomPaperSize));
            Lmsk().CszB("pageAlign_hPos", Scalars.ScalarValue.Create(PageAlign.HPos));
            Lmsk().CszB("pageAlign_vPos", Scalars.ScalarValue.FromString(PageAlign.VPos));
            // The scale type is stored as its integer value.
            Lmsk().CszB("printScaleType", Scalars.ScalarValue.Create((int)PrintScaleType));
            Lmsk().CszB("customScalePercentage", Scalars.ScalarValue.Create(CustomScalePercentage));
            Lmsk().CszB("landscape", Scalars.ScalarValue.Create(Landscape));
        }

        /// <summary>
        /// Each read is a direct cast, so a key that was never committed makes loading fail; fresh
        /// margin, paper and alignment objects replace the existing ones.
        /// </summary>
        public override void LoadObjectData()
        {
            Margins = new PageMargins
            {
                Left = (int)Lmsk().Vszu("margins_left"),
                Right = (int)Lmsk().Vszu("margins_right"),
                Top = (int)Lmsk().Vszu("margins_top"),
                Bottom = (int)Lmsk().Vszu("margins_bottom")
            };
            PaperSize = new PaperInfo
            {
                Height = (int)Lmsk().Vszu("paperSize_height"),
                Width = (int)Lmsk().Vszu("paperSize_width"),
                PrinterName = (int)Lmsk().Vszu("paperSize_printerName"),
                CustomPaperSize = (string)Lmsk().Vszu("paperSize_customPaperSize")
            };
            PageAlign = new PageAlignment
            {
                HPos = (int)Lmsk().Vszu("pageAlign_hPos"),
                VPos = (string)Lmsk().Vszu("pageAlign_vPos")
            };
            PrintScaleType = (PrintScaleType)(int)Lmsk().Vszu("printScaleType");
            CustomScalePercentage = (int)Lmsk().Vszu("customScalePercentage");
            Landscape = (bool)Lmsk().Vszu("landscape");
        }
    }
}
