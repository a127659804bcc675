namespace zkk
{
    using System;

    /// <summary>
    /// Relationship ids for the parts a generated Word document adds: the images and RTF chunks
    /// that Nk3.WkV writes (r:embed, altChunk r:id) and the numbering part of Dko.NumberingPart.
    /// The ids are appended to the template's existing .rels part, whose own ids are never read
    /// (RelationCollection, RelationshipsEditor), so they are made so as not to meet any id a
    /// template can hold: each is a fresh Guid written as 32 letters a to p, one per half byte.
    /// Word's own ids (rId1, rId2, ...) hold digits, so they never match; the id starts with a
    /// letter, as an XML id must. Readable callers knew it as IdGenerator (NewRelationshipId,
    /// NewId, NextId).
    /// </summary>
    public static class GkN
    {
        public static string NTcH()
        {
            byte[] bytes = Guid.NewGuid().ToByteArray();
            char[] id = new char[bytes.Length * 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                id[2 * i] = (char)('a' + (bytes[i] >> 4));
                id[2 * i + 1] = (char)('a' + (bytes[i] & 0x0F));
            }
            return new string(id);
        }
    }
}
