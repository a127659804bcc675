using System;
using System.Collections.Generic;
using System.Linq;

namespace R6E
{
    /// <summary>
    /// The check-in dialog of the team commands (build C; the readable code names it
    /// CheckInDifferencesMetaData, shown by le7.feQ before a commit): it lists the packages that
    /// go out, those whose local version is kept, those that are purged and those that changed,
    /// says whether the packages stay checked out, and takes the revision comment. eMqj gives the
    /// comment as it stands when the dialog closes.
    /// </summary>
    public class t6h : H4h.k4c
    {
        private readonly W0C.d0T commentBox;
        private readonly string initialComment;

        public t6h(string comment, bool keepCheckedOut, bool editable, IEnumerable<vzf.wzO> packages, IEnumerable<vzf.wzO> localPackages, IEnumerable<vzf.wzO> purgedPackages, IEnumerable<vzf.wzO> changedPackages, OBr.ChangeSet changes)
        {
            initialComment = comment;
            VnM.jni content = new VnM.jni(true, 0d, true, null);
            content.zsCZ(H4h.k4c.thXy);

            // The dialog's titles and notes are hidden strings whose build C ids are not known, so they are left empty.
            AddList(content, string.Empty, packages);
            AddList(content, string.Empty, localPackages);
            AddList(content, string.Empty, purgedPackages);
            AddList(content, string.Empty, changedPackages);
            // When only the changes are sent, the packages stay checked out afterwards.
            if (keepCheckedOut)
            {
                content.AddControl(NewLabel(string.Empty, Quaratia.Platform.ControlSize.Small), true);
            }
            // A read-only dialog (nothing to commit) has no comment field; eMqj then gives back the
            // comment it was given.
            if (editable)
            {
                content.AddControl(NewLabel(string.Empty, Quaratia.Platform.ControlSize.Regular), true);
                commentBox = new W0C.d0T();
                commentBox.SvAJ(false);
                commentBox.MinimumHeight = 80d;
                commentBox.Text = comment ?? "";
                content.AddControl(commentBox, true);
            }
            Content = content;
        }

        /// <summary>The revision comment typed in the dialog.</summary>
        public string eMqj()
        {
            return commentBox == null ? initialComment : commentBox.Text;
        }

        private static V0H.TextLabel NewLabel(string text, Quaratia.Platform.ControlSize size)
        {
            V0H.TextLabel label = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label.Text = text;
            label.JvrU(size);
            return label;
        }

        /// <summary>An empty list adds nothing; missing packages (null entries) are skipped.</summary>
        private static void AddList(VnM.jni content, string title, IEnumerable<vzf.wzO> packages)
        {
            List<string> names = (packages ?? Enumerable.Empty<vzf.wzO>()).Where(p => p != null).Select(p => p.rmhH()).ToList();
            if (names.Count == 0)
            {
                return;
            }
            content.AddControl(NewLabel(hVv.VV2.DT1g(title), Quaratia.Platform.ControlSize.Regular), true);
            content.AddControl(NewLabel(string.Join(Environment.NewLine, names), Quaratia.Platform.ControlSize.Small), true);
        }
    }
}
