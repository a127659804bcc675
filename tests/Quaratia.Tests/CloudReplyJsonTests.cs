using System.Collections.Generic;
using jO3Q;
using VVJB;
using Xunit;

namespace Quaratia.Tests
{
    // Publish to the cloud: the server's JSON reply is read into a dictionary of numbers, flags, lists and objects;
    // a field the server left out (a failed reply's optional fields) reads as null.
    public class CloudReplyJsonTests
    {
        [Fact]
        public void AReplyIsReadIntoNestedDictionariesAndListsAfterAnyLeadingText()
        {
            var reply = OO3o.sO3f("OK {\"status\": 1, \"files\": [ 2, 30 ], \"account\": {\"id\": 42, \"name\": \"ann\"}, \"paid\": true, \"note\": null}");

            Assert.Equal(5, reply.Count);
            Assert.Equal(1, reply["status"]);
            Assert.Equal(new List<object> { 2, 30 }, (List<object>)reply["files"]);
            var account = (cVJj<string, object>)reply["account"];
            Assert.Equal(42, account["id"]);
            Assert.Equal("ann", account["name"]);
            Assert.Equal(true, reply["paid"]);
            Assert.Null(reply["note"]);
            Assert.Null(reply["message"]);
        }
    }
}
