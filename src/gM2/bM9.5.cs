/*
 * Two static setters on part of bM9 copy a tooltip or submit-button path onto diagram objects
 * through ApplyValue after a zgc.WTqi check on the current values. Four event handlers forward to
 * Editor with fixed flags.
 */
namespace gM2
{
	using System;
	using System.Collections.Generic;
	using Quaratia.DocumentModel.Objects;
	using Quaratia.Platform;
	using Wgh;

	public abstract partial class bM9
    {
        #region Context

        public static void jyBZ(ICollection<string> ids, object tooltip, IEnumerable<YJv.oJ2> targets = null)
        {
        	// The direct cast throws InvalidCastException for a non-string argument, while null
        	// passes through as a null tooltip.
        	var text = (string)tooltip;
        	// Explicit targets take precedence, and ids are resolved only when targets is null.
        	var objects = targets ?? ResolveObjects(ids);
        	if (!zgc.PTqx(objects))
        	{
        		// If no objects are found, GetContextObjects supplies the fallback set.
        		objects = GetContextObjects();
        	}

        	if (zgc.WTqi(objects, obj => obj.ToolTip != text))
        	{
        		ApplyValue<string, YJv.oJ2>(objects, text, obj => obj.ToolTip, (obj, value) => obj.ToolTip = value);
        	}
        }

        public static void OyBb(ICollection<string> ids, object submitButtonPath)
        {
        	var path = (CF6.oFZ)submitButtonPath;
        	// Unlike jyBZ, there is no context fallback here; objects come only from
        	// GetAllObjects(true) filtered by the names in ids.
        	var objects = LJz.DiagramObjectExtensions.OfTypeName(GetAllObjects(true), ids).ITqD();
        	if (zgc.WTqi(objects, obj => obj.SubmitButton != path))
        	{
        		ApplyValue<CF6.oFZ, YJv.oJ2>(objects, path, obj => obj.SubmitButton, (obj, value) => obj.SubmitButton = value);
        	}
        }

        #endregion

        private static void nyBD(object sender, object args)
        {
            Editor.ConvertToImage(false);
        }

        /// <summary>
        /// Differs from nyBD only in passing true to ConvertToImage.
        /// </summary>
        private static void cyB7(object sender, object args)
        {
            Editor.ConvertToImage(true);
        }

        public static void uyBo(object sender, object args)
        {
            Editor.pMYU(true, false);
        }

        /// <summary>
        /// Mirrors the public uyBo but passes false as the first flag.
        /// </summary>
        private static void YyB8(object sender, object args)
        {
            Editor.pMYU(false, false);
        }
    }
}
