using System;
using System.Collections;
using Quaratia.Parsing.Ast;

namespace JSTranslator.Scopes
{
    /// <summary>
    /// Chains environments so a "variable stack" can be maintained.
    /// When we branch, we create a new child environment that has all the same information as
    /// its parent, plus any new declarations they want to make in the current scope.
    /// </summary>
    public class ProtoTranslationEnvironmentChain
    {
        private readonly ArrayList _environments = new ArrayList();

        /// <summary>
        /// The most recently attached environment is the head. Returns null when the chain is
        /// empty.
        /// </summary>
        public Environments.ProtoTranslationEnvironment head()
        {
            return 0 == _environments.Count ? null : (Environments.ProtoTranslationEnvironment)_environments[_environments.Count - 1];
        }

        /// <summary>
        /// The new environment's parent is the current head, so lookups reach every earlier scope.
        /// The first attach gets a null parent.
        /// </summary>
        public Environments.ProtoTranslationEnvironment Attach(Scripts.ProtoScript script)
        {
            Environments.ProtoTranslationEnvironment env = new Environments.ProtoTranslationEnvironment(head(), script);
            _environments.Add(env);
            return env;
        }

        /// <summary>
        /// Removes the head but refuses to remove the last remaining environment. With none
        /// attached, RemoveAt throws.
        /// </summary>
        public void Detach()
        {
            if (_environments.Count == 1)
            {
                throw new Exception("Cannot detach when there is only 1 item on the stack.");
            }
            _environments.RemoveAt(_environments.Count - 1);
        }
    }
}
