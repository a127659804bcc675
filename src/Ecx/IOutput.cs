using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Ecx
{
    /// <summary>
    /// The output context that Rcs writes images and widgets through (cBB.QBo implements it).
    /// </summary>
    public interface IOutput
    {
        Jm8.Pma CurrentAdaptiveView { get; }

        /// <summary>Image hashes cached by image key.</summary>
        Dictionary<BB0.pBt, string> ResourceNames { get; }

        /// <summary>Saved file names keyed by image content key.</summary>
        Dictionary<string, string> FileMap { get; }

        MasterOverrides s051(Guid id);

        IxxO.hxx0 h0eV();

        ReferenceDiagramObject k0er();

        string r0en();

        bool P0eI();

        bool IsInRepeater { get; }

        Dictionary<Guid, string> K0eB();

        string a054(YJv.oJ2 obj);

        string CreatePathId(YJv.oJ2 obj);

        OBh.dBc k0eT();

        OBk.HBN k0es();

        string PrefixFileName(string fileName, string prefix);

        string GetImagePath(string fileName, BmV.ImageAsset image = default);

        string GetOutputPath(string relativePath);

        void RecordActionPathString(YJv.oJ2 obj, IxStyleState state, string path);

        /// <summary>The value stored for a key under the current view suffix.</summary>
        string GetViewValue(string key);

        void SetViewValue(string key, string value);

        void F05d(YJv.oJ2 obj, string path, object value, string qualifier = null, string tag = null);
    }
}
