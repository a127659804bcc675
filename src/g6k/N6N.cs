/*
 * Declares N6N, an empty subclass of H4h.k4c that adds no members.
 */
namespace g6k
{
    public class N6N : H4h.k4c
    {
    }
}
