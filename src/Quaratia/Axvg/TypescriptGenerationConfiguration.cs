/*
 * Configures Reinforced.Typings TypeScript generation for every exported type in the namespace of
 * Point: enums become const enums and the remaining types become interfaces with public fields,
 * methods and properties. Global settings come first, then the bulk exports, then per-property
 * overrides that force selected members of Artboard, Layer, Shape and Paragraph to be nullable.
 */
using System.Linq;
using Quaratia.Axvg.Graphics;
using Reinforced.Typings.Fluent;

namespace Quaratia.Axvg
{
    public class TypescriptGenerationConfiguration
    {
        /// <summary>
        /// builder is cast to ConfigurationBuilder at each use, so any other object causes an
        /// InvalidCastException.
        /// </summary>
        public static void Configure(object builder)
        {
            var markerTypeNamespace = typeof(Point).Namespace;
            // Point serves only as a marker: its assembly and namespace define which types are
            // exported.
            var types = typeof(Point).Assembly.GetExportedTypes()
                                     .Where(type => type.Namespace == markerTypeNamespace)
                                     .ToList();
            var types1 = types.Where(c => !c.IsEnum).ToList();
            var types2 = types.Where(c => c.IsEnum);
            ((ConfigurationBuilder) builder).Global(@global =>
            {
                @global.TabSymbol("    ");
                @global.CamelCaseForMethods(true);
                @global.CamelCaseForProperties(true);
                @global.AutoOptionalProperties(true);
                @global.UseModules(true, true);
            });
            ((ConfigurationBuilder) builder).ExportAsEnums(types2, config =>
            {
                config.DontIncludeToNamespace(false).Const(true);
            });
            ((ConfigurationBuilder) builder).ExportAsInterfaces(types1, config =>
            {
                config
                    .WithPublicFields()
                    .WithPublicMethods()
                    .WithPublicProperties()
                    .AutoI(false)
                    .DontIncludeToNamespace(false);
            });
            ((ConfigurationBuilder) builder).ExportAsInterface<Artboard>().WithProperty(c => c.BackgroundShape).ForceNullable(true);
            ((ConfigurationBuilder) builder).ExportAsInterface<Layer>().WithProperty(c => c.Clip).ForceNullable(true);
            ((ConfigurationBuilder) builder).ExportAsInterface<Layer>().WithProperty(c => c.MaskedScene).ForceNullable(true);
            ((ConfigurationBuilder) builder).ExportAsInterface<Layer>().WithProperty(c => c.IsMask).ForceNullable(true);
            ((ConfigurationBuilder) builder).ExportAsInterface<Shape>().WithProperty(c => c.Meta).ForceNullable(true);
            ((ConfigurationBuilder) builder).ExportAsInterface<Shape>().WithProperty(c => c.Text).ForceNullable(true);
            ((ConfigurationBuilder) builder).ExportAsInterface<Shape>().WithProperty(c => c.MaskedScene).ForceNullable(true);
            ((ConfigurationBuilder) builder).ExportAsInterface<Shape>().WithProperty(c => c.IsMask).ForceNullable(true);
            ((ConfigurationBuilder) builder).ExportAsInterface<Paragraph>().WithProperty(c => c.TextListInfo).ForceNullable(true);
        }
    }
}
