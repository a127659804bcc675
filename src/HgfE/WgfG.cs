/*
 * Builds a plain-text import report and shows it in a read-only text box. BuildReport creates the
 * box, passes it to vOFS, and then fills one StringBuilder by calling the append methods in a
 * fixed order; the finished text is assigned to the box once, at the end. Every append method
 * reads a collection or flag from the import context through wLKK. When the collection has
 * entries, the method writes a header line, one formatted line per entry and a blank line; when it
 * is empty, it writes nothing. Some sections add an extra note line when a context flag is set.
 */
#pragma warning disable CA1822
#pragma warning disable 1591
#pragma warning disable 108 // Possible unsafe shadowing by new
#pragma warning disable 666
using System;
namespace HgfE {
    
    /// <summary>
    /// Serves as a grid definition and as an Igmq.WgmM implementation whose report content comes
    /// entirely from importContext.
    /// </summary>
    public class WgfG : WUWq.GridDefinition, Igmq.WgmM {
        
        /// <summary>
        /// Holds the import context that supplies every collection and flag the report reads. It is
        /// readonly, so it can only be set during construction.
        /// </summary>
        private readonly TgmW.ygm0 importContext;
        
        /// <summary>
        /// Returns the stored context. Each append method calls this again for every member it
        /// reads, so every call queries the context's current state.
        /// </summary>
        public TgmW.ygm0 wLKK() {
            return this.importContext;
        }
        
        public string Title {
            get {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(96650));
            }
        }
        
        public string Description {
            get {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(96682));
            }
        }
        
        public void ELKk() {
        }
        
        /// <summary>
        /// The order of the append calls sets the order of the sections in the report. Text is
        /// assigned only after all sections are built, so if any append throws, the box keeps its
        /// default text.
        /// </summary>
        private void BuildReport() {
            jUo0.bUoe reportBox = new jUo0.bUoe();
            reportBox.ReadOnly = true;
            reportBox.dUoa(false);
            this.vOFS(reportBox, true);
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            this.AppendPackageReports(stringBuilder);
            this.AppendPageNames(stringBuilder);
            this.AppendVariableNames(stringBuilder);
            this.AppendOtherNames(stringBuilder);
            this.AppendObjectNames(stringBuilder);
            this.AppendWidgetStyleNames(stringBuilder);
            this.AppendCustomStyleNames(stringBuilder);
            this.AppendItemNames(stringBuilder);
            this.AppendSettingsNotes(stringBuilder);
            reportBox.Text = stringBuilder.ToString();
        }
        
        /// <summary>
        /// Each section follows the same pattern. For example, three strings from egoT give a
        /// header, three lines in the shared 96836 format (name, then newline) and one blank line.
        /// </summary>
        private void AppendItemNames(System.Text.StringBuilder report) {
            System.Collections.Generic.IEnumerable<string> enumerable = this.wLKK().egoT();
            // An empty sequence skips the header too, so an empty category leaves no trace in the
            // report.
            if (!eVaz.mVap.IsEmpty(enumerable)) {
                report.Append(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(96806), new object[]
                {
                    Environment.NewLine
                }));
                foreach (string value in enumerable) {
                    report.AppendFormat(lLQ0.ELQe.ULf1(96836), new object[]
                    {
                        value,
                        Environment.NewLine
                    });
                }
                report.Append(Environment.NewLine);
            }
        }
        
        /// <summary>
        /// Writes no list, only notes. The second note depends on Tghl but is checked only inside
        /// the eghS branch, so it never appears unless eghS is also true.
        /// </summary>
        private void AppendSettingsNotes(System.Text.StringBuilder report) {
            if (this.wLKK().eghS()) {
                report.Append(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(96852), new object[]
                {
                    Environment.NewLine
                }));
                if (this.wLKK().Tghl()) {
                    report.Append(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(96910), new object[]
                    {
                        Environment.NewLine
                    }));
                }
            }
        }
        
        private void AppendCustomStyleNames(System.Text.StringBuilder report) {
            // Names come from the IV74 result over bgod() and the context's CustomStyles,
            // projected to each style's Name. Duplicates are printed once per occurrence.
            System.Collections.Generic.IEnumerable<string> enumerable = eVaz.mVap.Select<UO8i.zO8b, string>(eVaz.mVap.IV74<UO8i.zO8b>(this.wLKK().bgod(), this.wLKK().CustomStyles), style => style.Name);
            if (!eVaz.mVap.IsEmpty(enumerable)) {
                report.Append(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(96986), new object[]
                {
                    Environment.NewLine
                }));
                foreach (string value in enumerable) {
                    report.AppendFormat(lLQ0.ELQe.ULf1(96836), new object[]
                    {
                        value,
                        Environment.NewLine
                    });
                }
                report.Append(Environment.NewLine);
            }
        }
        
        private void AppendWidgetStyleNames(System.Text.StringBuilder report) {
            // Built the same way as the custom-style section, from fgoo() and egof() over
            // OOzw.gOzE items.
            System.Collections.Generic.IEnumerable<string> enumerable = eVaz.mVap.Select<OOzw.gOzE, string>(eVaz.mVap.IV74<OOzw.gOzE>(this.wLKK().fgoo(), this.wLKK().egof()), style => style.Name);
            if (!eVaz.mVap.IsEmpty(enumerable)) {
                report.Append(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(97024), new object[]
                {
                    Environment.NewLine
                }));
                foreach (string value in enumerable) {
                    report.AppendFormat(lLQ0.ELQe.ULf1(96836), new object[]
                    {
                        value,
                        Environment.NewLine
                    });
                }
                report.Append(Environment.NewLine);
            }
        }
        
        private void AppendObjectNames(System.Text.StringBuilder report) {
            // The entries are Guids, not strings. Each one is resolved to text through the
            // mghC().gyor().FODE(id) chain, which runs again for every entry.
            System.Collections.Generic.IEnumerable<System.Guid> enumerable = this.wLKK().fghW();
            if (!eVaz.mVap.IsEmpty(enumerable)) {
                report.Append(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(97058), new object[]
                {
                    Environment.NewLine
                }));
                foreach (System.Guid id in enumerable) {
                    report.AppendFormat(lLQ0.ELQe.ULf1(96836), new object[]
                    {
                        this.wLKK().mghC().gyor().FODE(id).GetViewNames(),
                        Environment.NewLine
                    });
                }
                report.Append(Environment.NewLine);
            }
        }
        
        /// <summary>
        /// Lists the strings from LgoB() in the standard section layout.
        /// </summary>
        private void AppendVariableNames(System.Text.StringBuilder report) {
            System.Collections.Generic.IEnumerable<string> enumerable = this.wLKK().LgoB();
            if (!eVaz.mVap.IsEmpty(enumerable)) {
                report.Append(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(97108), new object[]
                {
                    Environment.NewLine
                }));
                foreach (string value in enumerable) {
                    report.AppendFormat(lLQ0.ELQe.ULf1(96836), new object[]
                    {
                        value,
                        Environment.NewLine
                    });
                }
                report.Append(Environment.NewLine);
                // The MghT note is written after the blank line and only when the list was
                // non-empty. An empty list suppresses the note even if MghT is true.
                if (this.wLKK().MghT()) {
                    report.Append(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(97154), new object[]
                    {
                        Environment.NewLine
                    }));
                }
            }
        }
        
        /// <summary>
        /// Same layout as the other sections, but uses an early return. As a result, TgoE is never
        /// checked when Hgob() is empty.
        /// </summary>
        private void AppendOtherNames(System.Text.StringBuilder report) {
            System.Collections.Generic.IEnumerable<string> enumerable = this.wLKK().Hgob();
            if (eVaz.mVap.IsEmpty(enumerable)) {
                return;
            }
            report.Append(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(97238), new object[]
            {
                Environment.NewLine
            }));
            foreach (string value in enumerable) {
                report.AppendFormat(lLQ0.ELQe.ULf1(96836), new object[]
                {
                    value,
                    Environment.NewLine
                });
            }
            report.Append(Environment.NewLine);
            if (this.wLKK().TgoE()) {
                report.Append(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(97288), new object[]
                {
                    Environment.NewLine
                }));
            }
        }
        
        /// <summary>
        /// Like the section built from fghW(), this one resolves Guids, here through
        /// gODS(guid).SOlJ(), once per entry.
        /// </summary>
        private void AppendPageNames(System.Text.StringBuilder report) {
            System.Collections.Generic.IEnumerable<System.Guid> enumerable = this.wLKK().pgos();
            if (!eVaz.mVap.IsEmpty(enumerable)) {
                report.Append(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(97376), new object[]
                {
                    Environment.NewLine
                }));
                foreach (System.Guid guid in enumerable) {
                    report.AppendFormat(lLQ0.ELQe.ULf1(96836), new object[]
                    {
                        this.wLKK().mghC().gyor().gODS(guid).SOlJ(),
                        Environment.NewLine
                    });
                }
                report.Append(Environment.NewLine);
            }
        }
        
        /// <summary>
        /// Entries appear in the dictionary's enumeration order. Only the values are used, and the
        /// Guid keys are ignored.
        /// </summary>
        private void AppendPackageReports(System.Text.StringBuilder report) {
            System.Collections.Generic.IDictionary<System.Guid, LgQs.ygQF> reports = this.wLKK().Bgmk();
            if (!eVaz.mVap.IsEmpty(reports)) {
                report.Append(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(97436), new object[]
                {
                    Environment.NewLine
                }));
                foreach (System.Collections.Generic.KeyValuePair<System.Guid, LgQs.ygQF> keyValuePair in reports) {
                    LgQs.ygQF packageReport = keyValuePair.Value;
                    string arg;
                    // Chooses between two labels based on whether cgQ9().fOl5() equals a fixed
                    // looked-up string. Any other value, including a differently cased one if fOl5
                    // returns a string, gets the second label.
                    if (packageReport.cgQ9().fOl5().Equals(lLQ0.ELQe.ULf1(2338))) {
                        arg = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35544));
                    }
                    else {
                        arg = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35566));
                    }
                    // Each line fills the 97488 format with four arguments in order: the action
                    // text, the chosen label, cgQ9().SOlJ() and a newline.
                    report.AppendFormat(lLQ0.ELQe.ULf1(97488), new object[]
                    {
                        DescribeAction(packageReport),
                        arg,
                        packageReport.cgQ9().SOlJ(),
                        Environment.NewLine
                    });
                }
                report.Append(Environment.NewLine);
            }
        }
        
        /// <summary>
        /// Takes object and casts it, so a non-ygQF argument throws InvalidCastException, and null
        /// throws when Action is read. Any Action value not listed returns an empty string, which
        /// leaves the first field of that report line blank.
        /// </summary>
        private static string DescribeAction(object packageReport) {
            switch (((LgQs.ygQF)packageReport).Action) {
            case Quaratia.Client.Import.ImportPackageAction.Add:
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738));
            case Quaratia.Client.Import.ImportPackageAction.Overwrite:
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26998));
            case Quaratia.Client.Import.ImportPackageAction.Ignore:
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(95968));
            default:
                return "";
            }
        }
    }
}
