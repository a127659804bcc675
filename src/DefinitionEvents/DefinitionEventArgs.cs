/*
 * Carries a key, a definition and its related definitions as event data; all three are set once in
 * the constructor and exposed read-only through Key, GetDefinition and GetRelatedDefinitions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Definitions;
using Utilities;

namespace DefinitionEvents
{
  public class DefinitionEventArgs : EventArgs
  {
    public Guid Key
    {
      get
      {
        return this.key;
      }
    }

    [SpecialName]
    public Definition GetDefinition()
    {
      return this.definition;
    }

    [SpecialName]
    public IEnumerable<KeyValuePair<Guid, Definition>> GetRelatedDefinitions()
    {
      return this.relatedDefinitions;
    }

    public DefinitionEventArgs(Guid id, Definition definition, IEnumerable<KeyValuePair<Guid, Definition>> relatedDefinitions)
    {
      this.key = id;
      this.definition = definition;
      // The related definitions pass through Sequences.Snapshot before being stored, and
      // GetRelatedDefinitions returns that stored result.
      this.relatedDefinitions = Sequences.Snapshot<KeyValuePair<Guid, Definition>>(relatedDefinitions);
    }

    private readonly Guid key;

    private readonly Definition definition;

    private readonly IEnumerable<KeyValuePair<Guid, Definition>> relatedDefinitions;
  }
}
