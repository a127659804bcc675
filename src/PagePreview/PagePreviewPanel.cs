/*
 * A panel that registers each new instance in a static list of active flags and then adds a small,
 * centred thumbnail control with two labels and two pages. It also subscribes to its owner's Shown
 * event with a handler that has an empty body.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PagePreview
{
    public class PagePreviewPanel : H4h.k4c
    {
        /// <summary>
        /// nextId and activeIds grow together by one step for each constructed panel, so a panel's
        /// id is the index of its own flag; for example, the third panel gets id 2 and
        /// activeIds[2].
        /// </summary>
        private static int nextId;
        private static readonly List<bool> activeIds;

        private readonly int id;

        public PagePreviewPanel(h49.O4E owner)
            : base(owner)
        {
            VxDz.txDm.oWct5B();

            id = nextId++;

            activeIds.Add(true);

            // Builds a string of the indices of all true flags, with each index followed by the
            // same separator string.
            var idsText = "";
            for (var i = 0; i < activeIds.Count; i++)
            {
                if (!activeIds[i])
                {
                    continue;
                }
                idsText += i.ToString() + wxDc.FxDB.bJku(13712);
            }

            owner.Shown += new System.EventHandler(OnOwnerEvent);
            var thumbnails = new inW.lnD(double.MinValue, true, Quaratia.Platform.LayoutAlignment.Center);
            thumbnails.AsbW(Quaratia.Platform.ControlSize.Small);
            thumbnails.asbR(new string[] {
                hVv.VV2.DT1g(wxDc.FxDB.bJku(37924)),
                hVv.VV2.DT1g(wxDc.FxDB.bJku(141692))
            });
            thumbnails.Pages = new wfu.Ofq[] {
                new wfu.Ofq(wxDc.FxDB.bJku(141720), true, false, (EO3.kOV)null),
                new wfu.Ofq(wxDc.FxDB.bJku(141720), true, false, (EO3.kOV)null)
            };

            AddControl(thumbnails, true);
        }

        private void OnOwnerEvent(object sender, System.EventArgs e)
        {

        }

        public override void Dispose()
        {
            base.Dispose();
        }

        static PagePreviewPanel()
        {
            VxDz.txDm.oWct5B();

            // The static constructor runs before the first instance is built, so activeIds already
            // exists when a constructor adds to it.
            activeIds = new List<bool>();
        }
    }
}
