using System.Collections.Generic;

namespace CommonTypes {
    //
    // Summary:
    //     Sorts the elements of a sequence in ascending or descending order according
    //     to a key.
    //
    // Type parameters:
    //   TElement:
    //     The type of the elements of source.
    public interface IOrderedSequence<out TElement> : IEnumerable<TElement>, System.Collections.IEnumerable
    {
        //
        // Summary:
        //     Performs a subsequent ordering of the elements in a sequence in ascending order
        //     according to a key.
        //
        // Parameters:
        //   keySelector:
        //     A function to extract a key from an element.
        //
        // Type parameters:
        //   TKey:
        //     The type of the key produced by keySelector.
        //
        // Returns:
        //     An ordered sequence whose elements are sorted according to a key.
        IOrderedSequence<TElement> ThenBy<TKey>(LVaf.gVah<TElement, TKey> keySelector);

        //
        // Summary:
        //     Performs a subsequent ordering of the elements in a sequence in descending
        //     order, according to a key.
        //
        // Parameters:
        //   keySelector:
        //     A function to extract a key from an element.
        //
        // Type parameters:
        //   TKey:
        //     The type of the key produced by keySelector.
        //
        // Returns:
        //     An ordered sequence whose elements are sorted in descending
        //     order according to a key.
        IOrderedSequence<TElement> ThenByDescending<TKey>(LVaf.gVah<TElement, TKey> keySelector);
    }
}
