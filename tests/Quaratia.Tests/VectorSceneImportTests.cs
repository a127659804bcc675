using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Quaratia.Axvg.Graphics;
using Quaratia.Axvg.Serialization;
using Xunit;

namespace Quaratia.Tests
{
    // Import of intermediate-format (AXVG) scene JSON: type numbers in the file pick the layer, shape, fill and gradient classes.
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
                { 'sceneItemType': 0, 'name': 'Group', 'scene': { 'items': [
                    { 'sceneItemType': 1, 'shapeType': 1, 'name': 'Dot',
                      'backgroundFills': [ { 'type': 0, 'enabled': true, 'color': { 'r': 1, 'g': 0.5, 'b': 0, 'a': 1 } } ] } ] } },
                { 'sceneItemType': 1, 'shapeType': 2, 'backgroundFills': [ { 'type': 1, 'gradientType': 0 } ] },
                { 'sceneItemType': 2 } ] } }");

            var items = root.Scene.Items;
            Assert.Equal(3, items.Length);
            var layer = Assert.IsType<Layer>(items[0]);
            Assert.Equal("Group", layer.Name);
            var path = Assert.IsType<PathShape>(items[1]);
            Assert.IsType<LinearGradientFill>(Assert.Single(path.BackgroundFills));
            Assert.IsType<Artboard>(items[2]);

            var dot = Assert.IsType<EllipseShape>(Assert.Single(layer.Scene.Items));
            Assert.Equal("Dot", dot.Name);
            var fill = Assert.IsType<SolidFill>(Assert.Single(dot.BackgroundFills));
            Assert.True(fill.Enabled);
            Assert.Equal(0.5, fill.Color.G);
        }
    }
}
