using System;
using JSTranslator.Scopes;
using JSTranslator.Scripts;
using Quaratia.Parsing.Ast;
using Xunit;

namespace Quaratia.Tests
{
    // Script translation scopes (JSTranslator): each attached script's scope is linked to the one before, so a
    // lookup walks outward to the nearest scope that holds the name; the first scope can't be detached.
    public class ScriptScopeChainTests
    {
        [Fact]
        public void InnerScopesSeeOuterMembersUntilDetached()
        {
            var chain = new ProtoTranslationEnvironmentChain();
            var outer = chain.Attach(new ProtoScript("page", new ScriptContext()));
            outer.AddMemberVariable("count", 1);
            var inner = chain.Attach(new ProtoScript("handler", new ScriptContext()));
            inner.AddMemberVariable("local", 2);

            Assert.Same(inner, chain.head());
            Assert.Equal(1, inner.GetVariableOrMemberVariable("count"));
            Assert.Equal(1, inner.GetMemberVariable("count", 1));
            Assert.Null(inner.GetMemberVariable("count", 0));
            Assert.Null(outer.GetVariableOrMemberVariable("local"));

            chain.Detach();
            Assert.Same(outer, chain.head());
            Assert.Throws<Exception>(() => chain.Detach());
        }
    }
}
