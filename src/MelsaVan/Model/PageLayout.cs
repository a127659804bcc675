/*
 * Holds a page's size, four margins, header, footer and spacing as integers, plus a landscape
 * flag. Each value sits behind a plain get/set property with no checks, so any number, including a
 * negative one, is stored as given.
 */
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;

namespace MelsaVan.Model {
    public class PageLayout {
        private int height;
        /// <summary>
        /// Height and Width are stored separately from Landscape, and setting Landscape never swaps
        /// or changes them.
        /// </summary>
        public int Height { get => this.height; set => this.height = value; }
        private int width;
        public int Width { get => this.width; set => this.width = value; }
        private int marginTop;
        public int MarginTop { get => this.marginTop; set => this.marginTop = value; }
        private int marginRight;
        public int MarginRight { get => this.marginRight; set => this.marginRight = value; }
        private int marginBottom;
        public int MarginBottom { get => this.marginBottom; set => this.marginBottom = value; }
        private int marginLeft;
        public int MarginLeft { get => this.marginLeft; set => this.marginLeft = value; }
        private int header;
        public int Header { get => this.header; set => this.header = value; }
        private int footer;
        public int Footer { get => this.footer; set => this.footer = value; }
        private int spacing;
        public int Spacing { get => this.spacing; set => this.spacing = value; }
        /// <summary>
        /// The constructor does not set this field, so a new instance starts with it false.
        /// </summary>
        private bool landscape;
        public bool Landscape { get => this.landscape; set => this.landscape = value; }
        /// <summary>
        /// Starts all nine integer fields at -1 instead of the default 0, so a fresh instance
        /// reports -1 for each until its setter runs.
        /// </summary>
        public PageLayout() {
            this.height = -1;
            this.width = -1;
            this.marginTop = -1;
            this.marginRight = -1;
            this.marginBottom = -1;
            this.marginLeft = -1;
            this.header = -1;
            this.footer = -1;
            this.spacing = -1;
        }
    }

}
