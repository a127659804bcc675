/*
 * Holds a document's print settings (margins, paper size, paper source, orientation, scale mode
 * and custom scale) and moves them to and from whatever store `qOR6()` returns. `TLCO` flattens
 * every nested value into that store, each under its own key from `ELQe.ULf1`. `sLCA` reads the
 * same keys back and rebuilds fresh nested objects from them. The two methods must stay paired key
 * for key and type for type. The three nested classes are plain holders with no checks of their
 * own.
 */
using System;
using cOam;
using lLQ0;
using YOPF;

using Quaratia.DocumentModel.Settings;

namespace DocumentPrinting
{
    /// <summary>
    /// ドキュメント印刷設定の、ラッパークラスです。
    /// </summary>
    public class PrintSetup : wORE.RORG
    {
        /// <summary>
        /// The setter stores the caller's object itself, not a copy, so later edits made through
        /// the object returned by `Margins` show up in the next `TLCO` call.
        /// </summary>
        private MarginSettings margins_;
        private PaperSizeSettings paperSize_;
        private PaperSourceSettings paperSource_;
        private bool landscape_;
        /// <summary>
        /// Both the scale mode and `customScale_` are saved and restored on their own, and nothing
        /// here links `CustomScale` to `PrintScale` or limits its range.
        /// </summary>
        private PrintScaleType printScale_;
        private int customScale_;

        public MarginSettings Margins
        {
            get
            {
                return margins_;
            }

            set
            {
                margins_ = value;
            }
        }

        public PaperSizeSettings PaperSize
        {
            get
            {
                return paperSize_;
            }

            set
            {
                paperSize_ = value;
            }
        }

        public PaperSourceSettings PaperSource
        {
            get
            {
                return paperSource_;
            }

            set
            {
                paperSource_ = value;
            }
        }

        public bool Landscape
        {
            get
            {
                return landscape_;
            }

            set
            {
                landscape_ = value;
            }
        }

        public PrintScaleType PrintScale
        {
            get
            {
                return printScale_;
            }

            set
            {
                printScale_ = value;
            }
        }

        public int CustomScale
        {
            get
            {
                return customScale_;
            }

            set
            {
                customScale_ = value;
            }
        }

        /// <summary>
        /// For a new setup, every nested object is created empty, so its numbers are 0 and its
        /// names are null. Orientation starts as portrait (`Landscape` false) and scaling starts as
        /// `FullSize` with `CustomScale` at 100.
        /// </summary>
        public PrintSetup(GOad document) : base(document)
        {
            dLvA.DLvO.MTTr();
            this.Margins = new MarginSettings();
            this.PaperSize = new PaperSizeSettings();
            this.PaperSource = new PaperSourceSettings();
            this.Landscape = false;
            this.PrintScale = PrintScaleType.FullSize;
            this.CustomScale = 100;
        }

        /// <summary>
        /// This overload assigns nothing, so `Margins`, `PaperSize` and `PaperSource` stay null and
        /// `CustomScale` stays 0 until `sLCA` fills them. Calling `TLCO` before that would
        /// dereference the null `Margins`.
        /// </summary>
        public PrintSetup(GOad document, Guid id) : base(document, id)
        {
            dLvA.DLvO.MTTr();
        }

        /// <summary>
        /// Writes thirteen entries, each through `COZ3`. String values are wrapped with `mOPL.owy`,
        /// and all other values with `mOPL.Create`. Every key used here must match the key `sLCA`
        /// reads for the same value.
        /// </summary>
        public override void TLCO()
        {
            //margin
            this.qOR6().COZ3(ELQe.ULf1(320936), mOPL.Create(this.Margins.Left));
            this.qOR6().COZ3(ELQe.ULf1(320962), mOPL.Create(this.Margins.Right));
            this.qOR6().COZ3(ELQe.ULf1(320990), mOPL.Create(this.Margins.Top));
            this.qOR6().COZ3(ELQe.ULf1(321014), mOPL.Create(this.Margins.Bottom));

            //paperSize
            this.qOR6().COZ3(ELQe.ULf1(321044), mOPL.Create(this.PaperSize.Size));
            this.qOR6().COZ3(ELQe.ULf1(321068), mOPL.Create(this.PaperSize.Height));
            this.qOR6().COZ3(ELQe.ULf1(321096), mOPL.Create(this.PaperSize.Width));
            this.qOR6().COZ3(ELQe.ULf1(321122), mOPL.owy(this.PaperSize.Name));

            //paperSource
            this.qOR6().COZ3(ELQe.ULf1(321146), mOPL.Create(this.PaperSource.Kind));
            this.qOR6().COZ3(ELQe.ULf1(321174), mOPL.owy(this.PaperSource.Name));

            this.qOR6().COZ3(ELQe.ULf1(276860), mOPL.Create(this.Landscape));
            this.qOR6().COZ3(ELQe.ULf1(321212), mOPL.Create(this.CustomScale));
            // The enum is written as its underlying int, and `sLCA` casts it back through int.
            this.qOR6().COZ3(ELQe.ULf1(321248), mOPL.Create((int)this.PrintScale));
        }

        /// <summary>
        /// Replaces the three nested objects with new ones rather than changing the existing ones,
        /// so any reference a caller got earlier from `Margins`, `PaperSize` or `PaperSource` keeps
        /// its old values.
        /// </summary>
        public override void sLCA()
        {
            //margin
            MarginSettings margins = new MarginSettings();
            // Each cast unboxes whatever `rOZE` returns, so the stored value must come back as the
            // exact type `TLCO` wrote, for example a boxed int here.
            margins.Left = (int)this.qOR6().rOZE(ELQe.ULf1(320936));
            margins.Right = (int)this.qOR6().rOZE(ELQe.ULf1(320962));
            margins.Top = (int)this.qOR6().rOZE(ELQe.ULf1(320990));
            margins.Bottom = (int)this.qOR6().rOZE(ELQe.ULf1(321014));
            this.Margins = margins;

            //paperSize
            PaperSizeSettings paperSize = new PaperSizeSettings();
            // The read order differs from the write order in `TLCO` (there `Size` comes first).
            // Each value is paired with its field only by the key it uses.
            paperSize.Height = (int)this.qOR6().rOZE(ELQe.ULf1(321068));
            paperSize.Width = (int)this.qOR6().rOZE(ELQe.ULf1(321096));
            paperSize.Size = (int)this.qOR6().rOZE(ELQe.ULf1(321044));
            // A reference cast accepts null, so a missing or null name simply leaves `Name` null
            // instead of failing.
            paperSize.Name = (string)this.qOR6().rOZE(ELQe.ULf1(321122));
            this.PaperSize = paperSize;

            //paperSource
            PaperSourceSettings paperSource = new PaperSourceSettings();
            paperSource.Kind = (int)this.qOR6().rOZE(ELQe.ULf1(321146));
            paperSource.Name = (string)this.qOR6().rOZE(ELQe.ULf1(321174));
            this.PaperSource = paperSource;

            this.Landscape = (bool)this.qOR6().rOZE(ELQe.ULf1(276860));
            this.CustomScale = (int)this.qOR6().rOZE(ELQe.ULf1(321212));
            // Any int converts to the enum, so a stored value outside `PrintScaleType`'s named
            // members passes through unchecked.
            this.PrintScale = (PrintScaleType)(int)this.qOR6().rOZE(ELQe.ULf1(321248));
        }

        /// <summary>
        /// Taken from `ELQe.ULf1` in the same way as the storage keys.
        /// </summary>
        public override string TypeName
        {
            get
            {
                return ELQe.ULf1(304796);
            }
        }

        /// <summary>
        /// Four int margins kept exactly as set, with no checks for sign or range.
        /// </summary>
        public class MarginSettings
        {
            private int left_;
            private int right_;
            private int top_;
            private int bottom_;

            public int Left
            {
                get
                {
                    return left_;
                }

                set
                {
                    left_ = value;
                }
            }

            public int Right
            {
                get
                {
                    return right_;
                }

                set
                {
                    right_ = value;
                }
            }

            public int Top
            {
                get
                {
                    return top_;
                }

                set
                {
                    top_ = value;
                }
            }

            public int Bottom
            {
                get
                {
                    return bottom_;
                }

                set
                {
                    bottom_ = value;
                }
            }

            /// <summary>
            /// Sets no fields, so every margin starts at 0. The other two nested classes'
            /// constructors behave the same way.
            /// </summary>
            public MarginSettings()
            {
                dLvA.DLvO.MTTr();
            }
        }

        /// <summary>
        /// `Height`, `Width` and `Size` are separate ints with no link between them. `TLCO` saves
        /// all three and `sLCA` restores each one on its own.
        /// </summary>
        public class PaperSizeSettings
        {
            private int height_;
            private int width_;
            private int size_;
            private string name_;

            public int Height
            {
                get
                {
                    return height_;
                }

                set
                {
                    height_ = value;
                }
            }

            public int Width
            {
                get
                {
                    return width_;
                }

                set
                {
                    width_ = value;
                }
            }

            public int Size
            {
                get
                {
                    return size_;
                }

                set
                {
                    size_ = value;
                }
            }

            public string Name
            {
                get
                {
                    return name_;
                }

                set
                {
                    name_ = value;
                }
            }

            public PaperSizeSettings()
            {
                dLvA.DLvO.MTTr();
            }
        }

        /// <summary>
        /// Holds a numeric `Kind` and a `Name`, which are saved and restored as an independent
        /// pair.
        /// </summary>
        public class PaperSourceSettings
        {
            private int kind_;
            private string name_;

            public int Kind
            {
                get
                {
                    return kind_;
                }

                set
                {
                    kind_ = value;
                }
            }

            public string Name
            {
                get
                {
                    return name_;
                }

                set
                {
                    name_ = value;
                }
            }

            public PaperSourceSettings()
            {
                dLvA.DLvO.MTTr();
            }
        }
    }
}
