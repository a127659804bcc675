/*
 * A grid row for a shortcut entry that holds its path, caption, location, file type, owner and
 * flags. It shows one label built from the caption. The constructor lays out one Fit row and a
 * Star column followed by a Fit column, then adds that label. Setting Disabled replaces the
 * label's text, and Text reads from the label. AddLink enlarges the row and appends a link cell.
 */
#pragma warning disable 1591

namespace Kxm
{
    using System;
    using Quaratia.Platform;

    public class ShortcutItem : GridDefinitions.GridDefinition, PxP.Px4
    {

        public string FilePath;

        public string Caption;

        public string Location;

        public ShortcutFileType FileType;

        private Quaratia.User user;

        private bool isActive;

        public bool IsShared;

        private readonly eCr.MCy label;

        private bool disabled;

        public string Url;

        public bool IsFavorite;

        /// <summary>
        /// Set only while the item is being selected from code; that selection then skips the
        /// library update check.
        /// </summary>
        public bool hj1K;

        /// <summary>
        /// Returns Guid.Empty when no user has been set, so an unset owner looks the same as an
        /// empty id.
        /// </summary>
        public Guid UserId
        {
            get
            {
                Quaratia.User owner = GetUser();
                if (owner != null)
                {
                    return owner.UserId;
                }
                return System.Guid.Empty;
            }
        }

        public Quaratia.User GetUser()
        {
            return this.user;
        }

        public void SetUser(Quaratia.User value)
        {
            this.user = value;
        }

        public bool GetIsActive()
        {
            return this.isActive;
        }

        public void SetIsActive(bool value)
        {
            this.isActive = value;
        }

        public bool Disabled
        {
            get
            {
                return this.disabled;
            }
            // Each assignment, including false, overwrites the label with one of two fixed strings
            // chosen by the new value, so the caption is no longer shown after the first
            // assignment.
            set
            {
                this.disabled = value;
                string text;
                if (!this.disabled)
                {
                    text = fraD.xraI.qESJ(53154);
                }
                else
                {
                    text = fraD.xraI.qESJ(53190);
                }
                this.label.FF7y(text);
            }
        }

        /// <summary>
        /// Read from the label rather than Caption, so it follows the latest Disabled change.
        /// </summary>
        public override string Text
        {
            get
            {
                return this.label.Text;
            }
        }

        public ShortcutItem(string text)
        {
            Lraj.eraw.uYtZJ6();
            this.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            this.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
            this.Caption = text;
            this.label = new eCr.MCy(this.Caption, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            this.LYL7(this.label.KqBK() + new xrnm.wrnp(20, 0));
            // Read after LYL7 so the height uses the label-based value set just above.
            this.Height = this.fYLJ();
            this.LYU6(new Qw3.kwG[] { this.label });
        }

        public void AddLink(BrbP.Jrb4 content)
        {
            uBJ.YBo href = uBJ.YBo.qO4k(content, "", 0, true);
            pCw.ECW link = new pCw.ECW();
            link.dYYG(href);
            link.EYqm(false);
            link.HYqw(false);
            // Adds 25 on every call, so adding several links keeps growing this value.
            this.eYL5((this.OYLS() + 25));
            sO9.UIBase cell = new sO9.UIBase(LayoutAlignment.Fill, LayoutAlignment.Center, default(NrVy.prKz));
            cell.Content = link;
            this.lYUx(cell, true);
        }
    }
}
