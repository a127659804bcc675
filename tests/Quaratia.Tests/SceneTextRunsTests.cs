using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Quaratia.Axvg.Graphics;
using Quaratia.Axvg.Serialization;
using Xunit;

namespace Quaratia.Tests
{
    // Import of intermediate-format (AXVG) scene JSON: a shape's rich text is read as paragraphs of styled runs and nested spans.
    public class SceneTextRunsTests
    {
        [Fact]
        public void InlineTypesPickRunOrSpanAndSpansHoldTheirOwnRuns()
        {
            // The settings the importer (Quaratia.Axvg.IntermediateFormat) reads a scene with.
            var settings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                Converters = new List<JsonConverter>
                {
                    new SceneItemTypeJsonConverter(),
                    new EffectTypeJsonConverter(),
                    new InlineTypeJsonConverter(),
                    new PathDataJsonConverter(),
                    new FillTypeJsonConverter()
                }
            };
            var root = JsonConvert.DeserializeObject<Root>(@"{ 'scene': { 'items': [
                { 'itemType': 1, 'type': 0, 'text': { 'paragraphs': [ { 'lineSpacing': 1.5, 'inlines': [
                    { 'type': 0, 'text': 'Hello ', 'size': 12, 'underline': true },
                    { 'type': 1, 'lineHeight': 18, 'inlines': [ { 'type': 0, 'text': 'world', 'family': 'Arial' } ] },
                    { 'type': 7, 'text': 'lost' } ] } ] } } ] } }", settings);

            var shape = Assert.IsAssignableFrom<Shape>(Assert.Single(root.Scene.Items));
            var paragraph = Assert.Single(shape.Text.Paragraphs);
            Assert.Equal(1.5, paragraph.LineSpacing);
            Assert.Equal(3, paragraph.Inlines.Length);
            var hello = Assert.IsType<Run>(paragraph.Inlines[0]);
            Assert.Equal("Hello ", hello.Text);
            Assert.Equal(12, hello.Size);
            Assert.True(hello.Underline);
            var span = Assert.IsType<Span>(paragraph.Inlines[1]);
            Assert.Equal(18, span.LineHeight);
            var world = Assert.IsType<Run>(Assert.Single(span.Inlines));
            Assert.Equal("world", world.Text);
            Assert.Equal("Arial", world.Family);
            Assert.Null(paragraph.Inlines[2]);
        }
    }
}
