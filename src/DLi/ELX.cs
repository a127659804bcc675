/*
 * An undoable edit that swaps a target between an old and a new preview map and moves ids in a
 * registry by an id map. Commit and RollBack mirror each other: each walks the map, acts only on
 * ids the registry holds, sets the matching preview map by target kind, then calls the base edit.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using CL3;
using E92;
using BDA = Quaratia.Core.Document;
using FHt;
using FRF;
using gR7;
using Lraj;
using SzW;
using y90;

namespace DLi
{
    public class ELX : EditBase
    {
        private readonly h9Q newPreviewMap;
        private readonly h9Q oldPreviewMap;
        private readonly BDA idRegistry;
        private readonly bool isScreenshot;
        private readonly TR5 target;
        /// <summary>
        /// Keys are ids before the edit and values are ids after it; the caller's dictionary is
        /// kept by reference, not copied.
        /// </summary>
        private readonly Dictionary<Guid, Guid> idMap;
        private readonly Dictionary<Guid, Guid> reverseIdMap;
        private readonly Guid ownerId;
        /// <summary>
        /// Passed as the third argument of Ug7H when the target is an sR1.
        /// </summary>
        private bool mapFlag;
        public bool Ggz8() => isScreenshot;
        public TR5 wgzz() => target;
        public Dictionary<Guid, Guid> Vqrj() => idMap;
        public Dictionary<Guid, Guid> UqrG() => reverseIdMap;
        public Guid Bqr2() => ownerId;
        public bool rqrq() => mapFlag;
        public void YqrY(bool a) => mapFlag = a;

        public ELX(TR5 a, h9Q b, h9Q c, Dictionary<Guid, Guid> d, BDA e, bool f, Guid g = default, bool i = false) : base(true)
        {
            eraw.uYtZJ6();
            isScreenshot = f;
            target = a;
            oldPreviewMap = b;
            newPreviewMap = c;
            idMap = d ?? new Dictionary<Guid, Guid>();
            reverseIdMap = new Dictionary<Guid, Guid>();
            // Inverts idMap; if two keys share a value, the key enumerated last wins.
            foreach (var k in Vqrj()) UqrG()[k.Value] = k.Key;
            idRegistry = e;
            ownerId = g;
            YqrY(i);
        }

        public override void Commit()
        {
            foreach (var k in Vqrj().Keys)
            {
                // For an entry A→B, when A is registered this calls BgQq(A) then bgQY(B); ids the
                // registry lacks are skipped.
                if (idRegistry.rgQ0().c2ed().Contains(k))
                {
                    idRegistry.BgQq(k);
                    idRegistry.bgQY(Vqrj()[k]);
                }
            }
            // isScreenshot is checked before the type tests, so it must only be true for a
            // Screenshot target, or the cast throws.
            if (Ggz8()) ((Screenshot)(object)wgzz()).PreviewMap = newPreviewMap;
            else if ((object)wgzz() is sR1 sr1) sr1.Ug7H(newPreviewMap, true, rqrq());
            else if ((object)wgzz() is f9C f9c) f9c.Sg32(newPreviewMap);
            base.Commit();
        }

        public override void RollBack()
        {
            foreach (var k in Vqrj().Keys)
            {
                var n = Vqrj()[k];
                // Checks the mapped id instead, so the same A→B entry runs bgQY(A) then BgQq(B),
                // the reverse of Commit.
                if (idRegistry.rgQ0().c2ed().Contains(n))
                {
                    idRegistry.bgQY(k);
                    idRegistry.BgQq(n);
                }
            }
            if (Ggz8()) ((Screenshot)(object)wgzz()).PreviewMap = oldPreviewMap;
            else if ((object)wgzz() is sR1 sr1) sr1.Ug7H(oldPreviewMap, true, rqrq());
            else if ((object)wgzz() is f9C f9c) f9c.Sg32(oldPreviewMap);
            base.RollBack();
        }

        public override IEnumerable<sR1> GetObjectsToSelect(bool a = false)
        {
            // Yields nothing when the target is not an sR1.
            if ((object)wgzz() is sR1 sr1) yield return sr1;
        }

        public override IEnumerable<rz2> EditedOuterObjects
        {
            get
            {
                yield return wgzz().FFb8();
            }
        }
    }
}
