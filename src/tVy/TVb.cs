/*
 * Writes each scalar value as a short generated variable name and writes the values themselves
 * only at the end. Each scalar passed to a JC5l overload, and each property name passed to oC5t,
 * is looked up by its boxed value in the names dictionary. An equal value of the same type reuses
 * its name, and a new value gets the next radix-encoded counter value that is not in
 * reservedNames. Containers, separators and nulls are written inline as they arrive. Finish
 * appends every collected name with its value between two fixed texts, so a name created after
 * Finish gets no definition.
 */
namespace tVy
{
    using Quaratia.IO.Extensions;
    using Quaratia.Writer;
    using Jr9;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using wxDc;

    public class TVb : PrimitiveWriter
    {
        /// <summary>
        /// Generated names that GetVariableName must skip; the static constructor fills it once.
        /// </summary>
        private static readonly brh<string> reservedNames;
        private bool finished;
        /// <summary>
        /// Last number encoded into a name. It only grows, so a number skipped because its encoding
        /// is reserved is never tried again.
        /// </summary>
        private int nameCounter;
        /// <summary>
        /// Maps each written value, boxed, to its name using default equality, so 5 as int and 5 as
        /// uint are different keys, while two strings with the same content share one key.
        /// WriteDefinitions walks this dictionary.
        /// </summary>
        private readonly Dictionary<object, string> names;
        private readonly Dictionary<Guid, string> guidNames;

        public TVb(Stream stream) : base(stream)
        {
            this.names = new Dictionary<object, string>();
            this.guidNames = new Dictionary<Guid, string>();
            // The header is written during construction, so it comes before anything the caller
            // writes; the dictionaries are created first because later writes need them.
            this.WriteHeader();
        }

        public TVb(System.IO.TextWriter writer) : base(writer)
        {
            this.names = new Dictionary<object, string>();
            this.guidNames = new Dictionary<Guid, string>();
            this.WriteHeader();
        }

        private void WriteHeader()
        {
            this.lTiy().TTx3(wxDc.FxDB.bJku(222186));
        }

        public override void Finish()
        {
            this.finished = true;
            // The steps run in a fixed order: this text, then the definition block, then the
            // closing text.
            this.lTiy().sTxK(wxDc.FxDB.bJku(222516), new object[0]);
            this.WriteDefinitions();
            this.lTiy().TTx3(wxDc.FxDB.bJku(222528));
        }

        private void WriteDefinitions()
        {
            // With no referenced values nothing is written here, not even the opening and closing
            // texts of the definition block.
            if (this.names.Count == 0)
            {
                return;
            }
            bool first = true;
            this.lTiy().TTx3(wxDc.FxDB.bJku(222580));
            foreach (KeyValuePair<object, string> pair in this.names)
            {
                // A separator goes before every entry except the first, so three names give two
                // separators.
                if (first)
                {
                    first = false;
                }
                else
                {
                    this.lTiy().TTx3(wxDc.FxDB.bJku(3172));
                }
                this.lTiy().TTx3(pair.Value);
                this.lTiy().TTx3(wxDc.FxDB.bJku(80042));
                this.WriteDefinitionValue(pair.Key);
            }
            this.lTiy().TTx3(wxDc.FxDB.bJku(210826));
        }

        private void WriteGuidValue(Guid value)
        {
            string str = this.FormatGuid(value);
            this.NTap(str, true);
        }

        private string FormatGuid(Guid value)
        {
            // The hex digits are always lowercase, whatever case the format produces.
            return value.ToString(wxDc.FxDB.bJku(50340)).ToLower();
        }

        private void WriteDefinitionValue(object value)
        {
            // Guids go through NTap. A uint, which is what JC5l(int, true) produces, is written as
            // a fixed prefix plus a formatted number. Everything else goes to jTit, including the
            // ulong from JC5l(long, true), strings, doubles, bools and DateTimes.
            if (value is Guid guid)
            {
                this.WriteGuidValue(guid);
            }
            else if (value is uint number)
            {
                this.lTiy().TTx3(wxDc.FxDB.bJku(222592) + number.ToString(wxDc.FxDB.bJku(31858)));
            }
            else
            {
                this.jTit(value);
            }
        }

        private string GetVariableName(object value)
        {
            string str;
            // A value seen before returns its name before the counter changes, so repeats use up
            // no numbers.
            if (this.names.TryGetValue(value, out str))
            {
                return str;
            }
            // For the first new value the counter goes from 0 to 1 and 1 is encoded; if that
            // encoding is reserved, the loop moves to 2 and tries again.
            do
            {
                this.nameCounter++;
                str = Shared.Radix.RadixEncoder.Encode(this.nameCounter, 52u, Shared.Radix.RadixEncoder.Ordering.LowerUpperNumbers);
            }
            while (reservedNames.Contains(str));
            this.names.Add(value, str);
            return str;
        }

        private void WriteSeparator()
        {
            Quaratia.IO.StateFlags stateFlags = this.RTao();
            // After a property name nothing is written. The first item in a container only clears
            // IsFirst, and any later item is preceded by a comma.
            if (stateFlags.IsWritingObject() && stateFlags.IsExpectingValue())
            {
                return;
            }
            if (stateFlags.IsFirst())
            {
                this.ClearFirst();
            }
            else
            {
                this.lTiy().CTxg(',');
            }
        }

        private void WriteName(object value)
        {
            this.lTiy().TTx3(this.GetVariableName(value));
        }

        private void WriteReference(object value)
        {
            this.WriteSeparator();
            string name = this.GetVariableName(value);
            this.lTiy().TTx3(name);
            this.uTab();
        }

        public override void oC5t(string name, bool raw = false)
        {
            // The property name is itself named like a JC5l string, so it shares one variable with
            // an equal string value. The ',' after it separates the name from the value, and that
            // value's WriteSeparator call returns early while the state reports an object
            // expecting a value.
            this.WriteSeparator();
            this.WriteName(name);
            this.lTiy().CTxg(',');
            this.RTaI();
        }

        public override void oC5t(Guid name)
        {
            // The Guid becomes a lowercase string first, so its key is a string, separate from the
            // same Guid written with JC5l(Guid), whose key is a boxed Guid.
            string str = this.FormatGuid(name);
            this.oC5t(str, false);
        }

        public override void JC5l(string value, bool raw = false)
        {
            // Null cannot be a dictionary key, so a null string is written inline through BC51.
            if (value == null)
            {
                this.BC51();
            }
            else
            {
                this.WriteReference(value);
            }
        }

        public override void JC5l(long value, bool unsigned = false)
        {
            // The unsigned flag changes the boxed type, so -1 with unsigned set becomes the ulong
            // 18446744073709551615 and gets a name separate from the long -1.
            object boxed = unsigned ? (object)(ulong)value : value;
            this.WriteReference(boxed);
        }

        public override void JC5l(int value, bool unsigned = false)
        {
            // With unsigned set, -1 becomes the uint 4294967295, which WriteDefinitionValue later
            // writes through its uint branch.
            object boxed = unsigned ? (object)(uint)value : value;
            this.WriteReference(boxed);
        }

        public override void JC5l(double value)
        {
            this.WriteReference(value);
        }

        public override void JC5l(bool value)
        {
            this.WriteReference(value);
        }

        public override void JC5l(DateTime value)
        {
            this.WriteReference(value);
        }

        public override void JC5l(Guid value)
        {
            this.WriteReference(value);
        }

        public override void BC51()
        {
            this.WriteSeparator();
            // Null is never named. Its text is also in reservedNames, so no generated name can
            // equal it.
            this.lTiy().TTx3(wxDc.FxDB.bJku(31236));
            this.uTab();
        }

        public override void OC5G()
        {
            this.WriteSeparator();
            this.lTiy().TTx3(wxDc.FxDB.bJku(222600));
            // The object state is pushed with IsFirst set, so the first member gets no leading
            // comma.
            this.QTaD(Quaratia.IO.StateFlags.WritingObject | Quaratia.IO.StateFlags.IsFirst);
        }

        public override void KC5E()
        {
            // No separator is written before a closing mark, because it follows the container's
            // last item directly.
            this.lTiy().CTxg(')');
            this.nTa7();
            this.uTab();
        }

        public override void UC5y()
        {
            this.WriteSeparator();
            this.lTiy().CTxg('[');
            this.QTaD(Quaratia.IO.StateFlags.WritingArray | Quaratia.IO.StateFlags.IsFirst);
        }

        public override void nC5x()
        {
            this.lTiy().CTxg(']');
            this.nTa7();
            this.uTab();
        }

        static TVb()
        {
            // GetVariableName checks each candidate name against this set before using it.
            brh<string> set = new brh<string>
            {
                wxDc.FxDB.bJku(222608),
                wxDc.FxDB.bJku(222628),
                wxDc.FxDB.bJku(222640),
                wxDc.FxDB.bJku(222664),
                wxDc.FxDB.bJku(222678),
                wxDc.FxDB.bJku(222696),
                wxDc.FxDB.bJku(222708),
                wxDc.FxDB.bJku(222718),
                wxDc.FxDB.bJku(222734),
                wxDc.FxDB.bJku(222748),
                wxDc.FxDB.bJku(222764),
                wxDc.FxDB.bJku(222786),
                wxDc.FxDB.bJku(222814),
                wxDc.FxDB.bJku(222826),
                wxDc.FxDB.bJku(222844),
                wxDc.FxDB.bJku(222854),
                wxDc.FxDB.bJku(222866),
                wxDc.FxDB.bJku(62178),
                wxDc.FxDB.bJku(222878),
                wxDc.FxDB.bJku(222890),
                wxDc.FxDB.bJku(222904),
                wxDc.FxDB.bJku(222918),
                wxDc.FxDB.bJku(222932),
                wxDc.FxDB.bJku(222948),
                wxDc.FxDB.bJku(222964),
                wxDc.FxDB.bJku(222976),
                wxDc.FxDB.bJku(222994),
                wxDc.FxDB.bJku(223004),
                wxDc.FxDB.bJku(223026),
                wxDc.FxDB.bJku(223040),
                wxDc.FxDB.bJku(31236),
                wxDc.FxDB.bJku(1678),
                wxDc.FxDB.bJku(223054),
                wxDc.FxDB.bJku(223068),
                wxDc.FxDB.bJku(215234),
                wxDc.FxDB.bJku(223078),
                wxDc.FxDB.bJku(223088),
                wxDc.FxDB.bJku(223108),
                wxDc.FxDB.bJku(223128),
                wxDc.FxDB.bJku(223146),
                wxDc.FxDB.bJku(223162),
                wxDc.FxDB.bJku(223182),
                wxDc.FxDB.bJku(223194),
                wxDc.FxDB.bJku(223216),
                wxDc.FxDB.bJku(223226),
                wxDc.FxDB.bJku(223244),
                wxDc.FxDB.bJku(223252),
                wxDc.FxDB.bJku(223268),
                wxDc.FxDB.bJku(223280),
                wxDc.FxDB.bJku(223296),
                wxDc.FxDB.bJku(223320),
                wxDc.FxDB.bJku(223336),
                wxDc.FxDB.bJku(223356),
                wxDc.FxDB.bJku(223364),
                wxDc.FxDB.bJku(223380),
                wxDc.FxDB.bJku(223394),
                wxDc.FxDB.bJku(223408),
                wxDc.FxDB.bJku(158918),
                wxDc.FxDB.bJku(223424),
                wxDc.FxDB.bJku(223440)
            };
            reservedNames = set;
        }
    }
}
