/*
 * Pairs a name with an image asset: a name alone gets ImageAsset.Empty, while an asset supplies
 * its own hash as the name.
 */
using BmV;

namespace ShapeAdapters
{
    public class NamedState
    {
        public readonly string Name;

        public readonly ImageAsset State;

        public NamedState(string name)
        {
            Name = name;
            State = ImageAsset.Empty;
        }

        public NamedState(ImageAsset state)
        {
            Name = state.GetHash();
            State = state;
        }
    }
}
