using System;
using System.Collections.Generic;
using System.Linq;
using dryh;
using ElI;
using rlw;
using Yry4;
using Xunit;

namespace Quaratia.Tests
{
    // Stored objects' property maps (build B's PersistMap): entries kept under text keys are found through
    // text scalar keys too, a null value removes its entry, a text equal to its default is not written, and
    // id maps (rlw.UlW) and dictionaries stored as key and value lists read back as they were.
    public class PersistMapValuesTests
    {
        [Fact]
        public void TextAndScalarKeysMeetANullRemovesAndDefaultsAreNotWritten()
        {
            var map = new PersistMap();
            map.SetValue("title", "Home");
            Assert.Equal("Home", (string)map.GetValue((WryE)"title"));
            Assert.Equal(new WryE[] { "title" }, map.GetKeys().ToArray());

            map.SetValue("title", null);
            Assert.False(map.ContainsKey("title"));
            Assert.Equal("none", map.GetString("title", "none"));

            map.SaveString("theme", "dark", "dark");
            Assert.False(map.ContainsKey("theme"));
            map.SaveString("theme", "light", "dark");
            Assert.Equal("light", map.GetString("theme"));
        }

        [Fact]
        public void IdMapsAndDictionariesReadBackAsSaved()
        {
            var ids = new Dictionary<Guid, Guid> { { Guid.NewGuid(), Guid.NewGuid() }, { Guid.NewGuid(), Guid.NewGuid() } };
            PersistMap stored = ids.jYt2();
            Assert.Equal(ids, ((object)stored).vYtY());

            var widths = new Dictionary<string, int> { { "left", 120 }, { "right", 80 } };
            var list = PersistMap.SerializeDictionary(widths, key => (Vryk)key, value => (Vryk)value);
            Assert.Equal(widths, PersistMap.DeserializeDictionary<string, int>(list, item => (string)item, item => (int)item));
        }
    }
}
