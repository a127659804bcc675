// Stand-in for the outside library Reinforced.Typings (no package registry here serves it),
// written from its callers in this project (Quaratia/Axvg/TypescriptGenerationConfiguration.cs):
// the fluent configuration of a TypeScript export. The builder records what is exported and how;
// it holds the settings, it does not write TypeScript itself.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace Reinforced.Typings.Fluent
{
    /// <summary>Collects the global settings and the per-type export settings.</summary>
    public class ConfigurationBuilder
    {
        internal readonly GlobalConfigurationBuilder GlobalSettings = new GlobalConfigurationBuilder();
        internal readonly Dictionary<Type, EnumExportBuilder> Enums = new Dictionary<Type, EnumExportBuilder>();
        internal readonly Dictionary<Type, InterfaceExportBuilder> Interfaces = new Dictionary<Type, InterfaceExportBuilder>();

        public void Global(Action<GlobalConfigurationBuilder> configure)
        {
            configure(GlobalSettings);
        }

        /// <summary>Exports each type as an enum; configure runs once for each.</summary>
        public void ExportAsEnums(IEnumerable<Type> types, Action<EnumExportBuilder> configure = null)
        {
            foreach (Type type in types)
            {
                if (!type.IsEnum)
                    throw new ArgumentException(type.FullName + " is not an enum.", nameof(types));
                if (!Enums.TryGetValue(type, out EnumExportBuilder builder))
                {
                    builder = new EnumExportBuilder(type);
                    Enums.Add(type, builder);
                }
                configure?.Invoke(builder);
            }
        }

        /// <summary>Exports each type as an interface; configure runs once for each.</summary>
        public void ExportAsInterfaces(IEnumerable<Type> types, Action<InterfaceExportBuilder> configure = null)
        {
            foreach (Type type in types)
                configure?.Invoke(InterfaceFor(type));
        }

        /// <summary>The interface export of T, the same one each time it is asked for.</summary>
        public InterfaceExportBuilder<T> ExportAsInterface<T>()
        {
            InterfaceExportBuilder builder = InterfaceFor(typeof(T));
            if (!(builder is InterfaceExportBuilder<T> typed))
            {
                typed = new InterfaceExportBuilder<T>(builder);
                Interfaces[typeof(T)] = typed;
            }
            return typed;
        }

        private InterfaceExportBuilder InterfaceFor(Type type)
        {
            if (!Interfaces.TryGetValue(type, out InterfaceExportBuilder builder))
            {
                builder = new InterfaceExportBuilder(type);
                Interfaces.Add(type, builder);
            }
            return builder;
        }
    }

    /// <summary>Settings for the whole export.</summary>
    public class GlobalConfigurationBuilder
    {
        internal string Tab = "\t";
        internal bool CamelCaseMethods;
        internal bool CamelCaseProperties;
        internal bool OptionalPropertiesFromNullable;
        internal bool Modules;
        internal bool DiscardNamespacesInModules;

        public GlobalConfigurationBuilder TabSymbol(string symbol)
        {
            Tab = symbol;
            return this;
        }

        public GlobalConfigurationBuilder CamelCaseForMethods(bool camelCase = true)
        {
            CamelCaseMethods = camelCase;
            return this;
        }

        public GlobalConfigurationBuilder CamelCaseForProperties(bool camelCase = true)
        {
            CamelCaseProperties = camelCase;
            return this;
        }

        /// <summary>Nullable properties become optional (name?) members.</summary>
        public GlobalConfigurationBuilder AutoOptionalProperties(bool optional = true)
        {
            OptionalPropertiesFromNullable = optional;
            return this;
        }

        /// <summary>Writes ES modules; the second flag drops the namespaces inside them.</summary>
        public GlobalConfigurationBuilder UseModules(bool useModules = true, bool discardNamespaces = true)
        {
            Modules = useModules;
            DiscardNamespacesInModules = discardNamespaces;
            return this;
        }
    }

    /// <summary>Settings for one exported enum.</summary>
    public class EnumExportBuilder
    {
        internal readonly Type Type;
        internal bool OutsideNamespace;
        internal bool IsConst;

        internal EnumExportBuilder(Type type)
        {
            Type = type;
        }

        public EnumExportBuilder DontIncludeToNamespace(bool dontInclude = true)
        {
            OutsideNamespace = dontInclude;
            return this;
        }

        /// <summary>Exports a const enum, whose values are inlined where they are used.</summary>
        public EnumExportBuilder Const(bool isConst = true)
        {
            IsConst = isConst;
            return this;
        }
    }

    /// <summary>Settings for one type exported as an interface.</summary>
    public class InterfaceExportBuilder
    {
        internal readonly Type Type;
        internal readonly HashSet<MemberInfo> Members = new HashSet<MemberInfo>();
        internal readonly Dictionary<MemberInfo, PropertyExportBuilder> MemberSettings = new Dictionary<MemberInfo, PropertyExportBuilder>();
        internal bool PrefixI = true;
        internal bool OutsideNamespace;

        internal InterfaceExportBuilder(Type type)
        {
            Type = type;
        }

        /// <summary>Takes over the settings made so far on another builder of the same type.</summary>
        internal InterfaceExportBuilder(InterfaceExportBuilder settings)
        {
            Type = settings.Type;
            Members = settings.Members;
            MemberSettings = settings.MemberSettings;
            PrefixI = settings.PrefixI;
            OutsideNamespace = settings.OutsideNamespace;
        }

        public InterfaceExportBuilder WithPublicFields()
        {
            Members.UnionWith(Type.GetFields(BindingFlags.Public | BindingFlags.Instance));
            return this;
        }

        public InterfaceExportBuilder WithPublicMethods()
        {
            foreach (MethodInfo method in Type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                // Property accessors and event handlers are exported with their members.
                if (!method.IsSpecialName)
                    Members.Add(method);
            }
            return this;
        }

        public InterfaceExportBuilder WithPublicProperties()
        {
            Members.UnionWith(Type.GetProperties(BindingFlags.Public | BindingFlags.Instance));
            return this;
        }

        /// <summary>Whether the interface name gets an I in front when the type's name lacks one.</summary>
        public InterfaceExportBuilder AutoI(bool auto = true)
        {
            PrefixI = auto;
            return this;
        }

        public InterfaceExportBuilder DontIncludeToNamespace(bool dontInclude = true)
        {
            OutsideNamespace = dontInclude;
            return this;
        }

        internal PropertyExportBuilder SettingsFor(MemberInfo member)
        {
            Members.Add(member);
            if (!MemberSettings.TryGetValue(member, out PropertyExportBuilder settings))
            {
                settings = new PropertyExportBuilder(member);
                MemberSettings.Add(member, settings);
            }
            return settings;
        }
    }

    /// <summary>Settings for a type exported as an interface, with its members named by lambdas.</summary>
    public class InterfaceExportBuilder<T> : InterfaceExportBuilder
    {
        internal InterfaceExportBuilder(InterfaceExportBuilder settings) : base(settings)
        {
        }

        /// <summary>The settings of the property or field that the lambda reads, e.g. c => c.Clip.</summary>
        public PropertyExportBuilder WithProperty<TProperty>(Expression<Func<T, TProperty>> property)
        {
            Expression body = property.Body;
            // A value-type member read as object arrives wrapped in a conversion.
            if (body is UnaryExpression unary && body.NodeType == ExpressionType.Convert)
                body = unary.Operand;
            if (!(body is MemberExpression member) || !(member.Member is PropertyInfo || member.Member is FieldInfo))
                throw new ArgumentException("The expression must read a property or field.", nameof(property));
            return SettingsFor(member.Member);
        }
    }

    /// <summary>Settings for one exported member.</summary>
    public class PropertyExportBuilder
    {
        internal readonly MemberInfo Member;
        internal bool Nullable;

        internal PropertyExportBuilder(MemberInfo member)
        {
            Member = member;
        }

        /// <summary>Exports the member as optional, whatever its type.</summary>
        public PropertyExportBuilder ForceNullable(bool force = true)
        {
            Nullable = force;
            return this;
        }
    }
}
