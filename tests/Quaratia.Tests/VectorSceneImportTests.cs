using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Quaratia.Axvg.Graphics;
using Quaratia.Axvg.Serialization;
using Xunit;

namespace Quaratia.Tests
{
    // Import of intermediate-format (AXVG) scene JSON: type numbers in the file pick the layer, shape, fill, gradient,
    // text inline and path segment classes (an unknown inline type gives null); each is read from the item's own type
    // property (itemType, type), the names the model's TypeScript interfaces give them.
    public class VectorSceneImportTests
    {
        // The settings the importer (Quaratia.Axvg.IntermediateFormat) reads a scene with.
        private static Root Read(string json)
        {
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
            return JsonConvert.DeserializeObject<Root>(json, settings);
        }

        [Fact]
        public void ItemAndShapeTypesPickTheirClassesAndNestedScenesAreRead()
        {
            var root = Read(@"{ 'scene': { 'items': [
                { 'itemType': 0, 'name': 'Group', 'scene': { 'items': [
                    { 'itemType': 1, 'type': 1, 'name': 'Dot',
                      'backgroundFills': [ { 'type': 0, 'enabled': true, 'color': { 'r': 1, 'g': 0.5, 'b': 0, 'a': 1 } } ] } ] } },
                { 'itemType': 1, 'type': 2, 'backgroundFills': [ { 'type': 1, 'gradientType': 0 } ],
                  'paths': [ { 'data': [ { 'type': 0 }, { 'type': 2 } ] } ],
                  'text': { 'paragraphs': [ { 'inlines': [ { 'type': 1, 'inlines': [ { 'type': 0, 'text': 'Hi' } ] }, { 'type': 7, 'text': 'lost' } ] } ] } },
                { 'itemType': 2 } ] } }");

            var items = root.Scene.Items;
            Assert.Equal(3, items.Length);
            var layer = Assert.IsType<Layer>(items[0]);
            Assert.Equal("Group", layer.Name);
            var path = Assert.IsType<PathShape>(items[1]);
            Assert.IsType<LinearGradientFill>(Assert.Single(path.BackgroundFills));
            Assert.Equal(SceneItemType.Shape, path.ItemType);
            Assert.Equal(ShapeType.Path, path.Type);
            var segments = Assert.Single(path.Paths).Data;
            Assert.IsType<LineData>(segments[0]);
            Assert.IsType<BezierData>(segments[1]);
            var inlines = Assert.Single(path.Text.Paragraphs).Inlines;
            Assert.Equal(2, inlines.Length);
            var span = Assert.IsType<Span>(inlines[0]);
            Assert.Equal("Hi", Assert.IsType<Run>(Assert.Single(span.Inlines)).Text);
            // An inline type the reader does not know comes in as null.
            Assert.Null(inlines[1]);
            Assert.IsType<Artboard>(items[2]);

            var dot = Assert.IsType<EllipseShape>(Assert.Single(layer.Scene.Items));
            Assert.Equal("Dot", dot.Name);
            var fill = Assert.IsType<SolidFill>(Assert.Single(dot.BackgroundFills));
            Assert.True(fill.Enabled);
            Assert.Equal(0.5, fill.Color.G);
        }
    }
}
