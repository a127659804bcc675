/*
 * Two edits that set a Guid property on a group of objects through TEj. Each one also saves other
 * per-object state in Commit, before base.Commit writes the new value. TEj.RollBack restores each
 * old Guid and then calls PCYD, which puts that saved state back.
 */
using Quaratia;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using RES;
using System;
using System.Collections.Generic;
using global::MelsaVanLib.Edits;
using cEZ;
using pxsC;


namespace RES
{
    public class yEM : TEj<Guid, VectorShape>
    {
        
		readonly Dictionary<VectorShape, Y2a.I2u> attributedStrings;


		public yEM(IEnumerable<VectorShape> items, Guid newValue, YgM.igb<VectorShape, Guid> getter, Hg3.agl<VectorShape, Guid> setter) : base(items, newValue, getter, setter)
		{
			attributedStrings = new Dictionary<VectorShape, Y2a.I2u>();
		}

		public override void Commit()
		{
			foreach (VectorShape shape in Objects)
			{
				// This is null when the shape has no attributed string, and rollback then restores
				// it as null.
				attributedStrings[shape] = shape.AttributedString?.Ov43();
			}
			base.Commit();
		}

		protected override void PCYD(VectorShape shape)
        {
			// Shapes with a reference page or folder keep their current string.
			if (!shape.HasReferencePageOrFolder)
            {
				shape.AttributedString = attributedStrings[shape];
            }
			
			base.PCYD(shape);

		}

		
	}
}

namespace oEe
{
    public class GEK : cEZ.TEj<Guid, Screenshot>
	{
		
		readonly Dictionary<Screenshot, IFe.lFK> previewMaps;

		public GEK(IEnumerable<Screenshot> items, Guid newValue, YgM.igb<Screenshot, Guid> getter, Hg3.agl<Screenshot, Guid> setter)
			: base(items, newValue, getter, setter)
		{
			previewMaps = new Dictionary<Screenshot, IFe.lFK>();
		}

		public override void Commit()
		{
			foreach (Screenshot screenshot in Objects)
			{
				previewMaps[screenshot] = screenshot.PreviewMap;
				// The preview map is rebuilt unless the new Guid is non-empty and equals the
				// screenshot's existing package id.
				if (HvT8 == Guid.Empty || screenshot.ReferredPackageInfo == null || HvT8 != screenshot.ReferredPackageId)
				{
					screenshot.CreatePreviewMap();
				}
			}
			base.Commit();
		}

		protected override void PCYD(Screenshot screenshot)
		{
			screenshot.PreviewMap = previewMaps[screenshot];
			base.PCYD(screenshot);
		}
	}
}
