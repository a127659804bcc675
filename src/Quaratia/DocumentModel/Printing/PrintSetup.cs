/*
 * Holds a document object's print settings (margins, paper size, paper source, orientation and
 * scale) and moves them to and from the store its base class reaches through Lmsk(). A setup built
 * from an owner alone starts with empty margin, size and source holders, portrait orientation and
 * FullSize scaling at 100. The constructor that takes an id assigns none of these.
 * CommitObjectData flattens every value into one keyed scalar, and LoadObjectData reads the same
 * keys back into fresh holder objects, so the key lists of the two methods must stay in step.
 */
using System;
using VxDz;

namespace Quaratia.DocumentModel.Printing
{
    /// <summary>
    /// The getters hand out the nested holders by reference, so changing GetMargins().Left alters
    /// this setup without any call to SetMargins.
    /// </summary>
    public class PrintSetup : pxsC.gxsT
    {
        private Margins margins;

        private PaperSize paperSize;

        private PaperSource paperSource;

        private bool landscape;

        private Quaratia.DocumentModel.Settings.PrintScaleType scaleType;

        /// <summary>
        /// The scale is a plain int with no range check: the owner constructor sets 100, and
        /// LoadObjectData accepts whatever number was stored.
        /// </summary>
        private int scale;

        public Margins GetMargins()
        {
            return margins;
        }

        public void SetMargins(Margins value)
        {
            margins = value;
        }

        public PaperSize GetPaperSize()
        {
            return paperSize;
        }

        public void SetPaperSize(PaperSize value)
        {
            paperSize = value;
        }

        public PaperSource GetPaperSource()
        {
            return paperSource;
        }

        public void SetPaperSource(PaperSource value)
        {
            paperSource = value;
        }

        public bool Landscape
        {
            get
            {
                return landscape;
            }
            set
            {
                landscape = value;
            }
        }

        public Quaratia.DocumentModel.Settings.PrintScaleType GetScaleType()
        {
            return scaleType;
        }

        public void SetScaleType(Quaratia.DocumentModel.Settings.PrintScaleType value)
        {
            scaleType = value;
        }

        public int GetScale()
        {
            return scale;
        }

        public void SetScale(int value)
        {
            scale = value;
        }

        public PrintSetup(gzw.qzn owner) : base(owner)
        {
            txDm.oWct5B();
            SetMargins(new Margins());
            SetPaperSize(new PaperSize());
            SetPaperSource(new PaperSource());
            // Scale type and scale are stored separately, so calling SetScale alone leaves the
            // type at FullSize.
            Landscape = false;
            SetScaleType(Quaratia.DocumentModel.Settings.PrintScaleType.FullSize);
            SetScale(100);
        }

        /// <summary>
        /// The fields keep their defaults here, so margins, paper size and paper source stay null
        /// until LoadObjectData or the setters assign them. CommitObjectData dereferences all
        /// three, so they must be set before a commit.
        /// </summary>
        public PrintSetup(gzw.qzn owner, System.Guid id) : base(owner, id)
        {
            txDm.oWct5B();
        }

        public override void CommitObjectData()
        {
            // Each value is written under its own key from wxDc.FxDB.bJku. LoadObjectData must use
            // the same number for each value, or it will read that value from a different entry.
            Lmsk().CszB(wxDc.FxDB.bJku(313164), global::Scalars.ScalarValue.Create(GetMargins().Left));
            Lmsk().CszB(wxDc.FxDB.bJku(313190), global::Scalars.ScalarValue.Create(GetMargins().Right));
            Lmsk().CszB(wxDc.FxDB.bJku(313218), global::Scalars.ScalarValue.Create(GetMargins().Top));
            Lmsk().CszB(wxDc.FxDB.bJku(313242), global::Scalars.ScalarValue.Create(GetMargins().Bottom));
            // The paper size is stored as four separate entries (kind, height, width and name)
            // rather than as one object.
            Lmsk().CszB(wxDc.FxDB.bJku(313272), global::Scalars.ScalarValue.Create(GetPaperSize().GetKind()));
            Lmsk().CszB(wxDc.FxDB.bJku(313296), global::Scalars.ScalarValue.Create(GetPaperSize().Height));
            Lmsk().CszB(wxDc.FxDB.bJku(313324), global::Scalars.ScalarValue.Create(GetPaperSize().Width));
            // Names go through ScalarValue.prv with an object cast, while the numeric and bool
            // values use ScalarValue.Create.
            Lmsk().CszB(wxDc.FxDB.bJku(313350), global::Scalars.ScalarValue.prv((object)GetPaperSize().GetName()));
            Lmsk().CszB(wxDc.FxDB.bJku(313374), global::Scalars.ScalarValue.Create(GetPaperSource().GetKind()));
            Lmsk().CszB(wxDc.FxDB.bJku(313402), global::Scalars.ScalarValue.prv((object)GetPaperSource().GetName()));
            Lmsk().CszB(wxDc.FxDB.bJku(270400), global::Scalars.ScalarValue.Create(Landscape));
            Lmsk().CszB(wxDc.FxDB.bJku(313440), global::Scalars.ScalarValue.Create(GetScale()));
            // The scale type is written as its underlying int and cast back to the enum on load,
            // so its numeric values must not change if stored data is to read back as the same
            // type.
            Lmsk().CszB(wxDc.FxDB.bJku(313476), global::Scalars.ScalarValue.Create((int)GetScaleType()));
        }

        public override void LoadObjectData()
        {
            // Fresh holders are built and then assigned, so a Margins, PaperSize or PaperSource
            // obtained earlier from a getter keeps its old values after a load.
            Margins loadedMargins = new Margins();
            loadedMargins.Left = (int)Lmsk().Vszu(wxDc.FxDB.bJku(313164));
            loadedMargins.Right = (int)Lmsk().Vszu(wxDc.FxDB.bJku(313190));
            loadedMargins.Top = (int)Lmsk().Vszu(wxDc.FxDB.bJku(313218));
            loadedMargins.Bottom = (int)Lmsk().Vszu(wxDc.FxDB.bJku(313242));
            SetMargins(loadedMargins);

            PaperSize loadedPaperSize = new PaperSize();
            loadedPaperSize.Height = (int)Lmsk().Vszu(wxDc.FxDB.bJku(313296));
            loadedPaperSize.Width = (int)Lmsk().Vszu(wxDc.FxDB.bJku(313324));
            // Kind and name are set through methods, while height and width are properties; all
            // four come from the keys that CommitObjectData writes.
            loadedPaperSize.SetKind((int)Lmsk().Vszu(wxDc.FxDB.bJku(313272)));
            loadedPaperSize.SetName((string)Lmsk().Vszu(wxDc.FxDB.bJku(313350)));
            SetPaperSize(loadedPaperSize);

            PaperSource loadedPaperSource = new PaperSource();
            loadedPaperSource.SetKind((int)Lmsk().Vszu(wxDc.FxDB.bJku(313374)));
            loadedPaperSource.SetName((string)Lmsk().Vszu(wxDc.FxDB.bJku(313402)));
            SetPaperSource(loadedPaperSource);

            Landscape = (bool)Lmsk().Vszu(wxDc.FxDB.bJku(270400));
            SetScale((int)Lmsk().Vszu(wxDc.FxDB.bJku(313440)));
            // The stored int is cast straight to PrintScaleType without a range check, so a number
            // outside the enum's defined members still becomes a value of that type.
            SetScaleType((Quaratia.DocumentModel.Settings.PrintScaleType)(int)Lmsk().Vszu(wxDc.FxDB.bJku(313476)));
        }

        public override string TypeName
        {
            get
            {
                return wxDc.FxDB.bJku(297064);
            }
        }

        /// <summary>
        /// Four int edges with no units or range checks; a new instance starts with all four at
        /// zero.
        /// </summary>
        public class Margins
        {
            private int left;

            private int right;

            private int top;

            private int bottom;

            public int Left
            {
                get
                {
                    return left;
                }
                set
                {
                    left = value;
                }
            }

            public int Right
            {
                get
                {
                    return right;
                }
                set
                {
                    right = value;
                }
            }

            public int Top
            {
                get
                {
                    return top;
                }
                set
                {
                    top = value;
                }
            }

            public int Bottom
            {
                get
                {
                    return bottom;
                }
                set
                {
                    bottom = value;
                }
            }

            public Margins()
            {
                txDm.oWct5B();
            }
        }

        /// <summary>
        /// Height and width start at zero, kind is a plain int rather than an enum, and name stays
        /// null until it is set.
        /// </summary>
        public class PaperSize
        {
            private int height;

            private int width;

            private int kind;

            private string name;

            public int Height
            {
                get
                {
                    return height;
                }
                set
                {
                    height = value;
                }
            }

            public int Width
            {
                get
                {
                    return width;
                }
                set
                {
                    width = value;
                }
            }

            public int GetKind()
            {
                return kind;
            }

            public void SetKind(int value)
            {
                kind = value;
            }

            public string GetName()
            {
                return name;
            }

            public void SetName(string value)
            {
                name = value;
            }

            public PaperSize()
            {
                txDm.oWct5B();
            }
        }

        /// <summary>
        /// Kind is a plain int and name stays null until set; LoadObjectData fills both from stored
        /// entries.
        /// </summary>
        public class PaperSource
        {
            private int kind;

            private string name;

            public int GetKind()
            {
                return kind;
            }

            public void SetKind(int value)
            {
                kind = value;
            }

            public string GetName()
            {
                return name;
            }

            public void SetName(string value)
            {
                name = value;
            }

            public PaperSource()
            {
                txDm.oWct5B();
            }
        }
    }
}
