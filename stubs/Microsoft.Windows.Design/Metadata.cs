// Stand-in for Visual Studio's WPF designer extensibility assembly (Microsoft.Windows.Design),
// which is not on NuGet: only the members that the design assembly calls and the designer reads.
using System;
using System.Collections.Generic;

namespace Microsoft.Windows.Design
{
    /// <summary>
    /// Says whether the designer lists a type in its toolbox.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ToolboxBrowsableAttribute : Attribute
    {
        public static readonly ToolboxBrowsableAttribute Yes = new ToolboxBrowsableAttribute(true);

        public static readonly ToolboxBrowsableAttribute No = new ToolboxBrowsableAttribute(false);

        public ToolboxBrowsableAttribute(bool browsable)
        {
            Browsable = browsable;
        }

        public bool Browsable { get; private set; }
    }
}

namespace Microsoft.Windows.Design.Metadata
{
    /// <summary>
    /// Implemented by the type that a ProvideMetadata attribute names; the designer reads its table.
    /// </summary>
    public interface IProvideAttributeTable
    {
        AttributeTable AttributeTable { get; }
    }

    /// <summary>
    /// Adds a type's attributes when the designer asks for them.
    /// </summary>
    public delegate void AttributeCallback(AttributeCallbackBuilder builder);

    /// <summary>
    /// Collects the attributes that a type's callbacks add.
    /// </summary>
    public sealed class AttributeCallbackBuilder
    {
        internal readonly List<Attribute> Attributes = new List<Attribute>();

        public void AddCustomAttributes(params Attribute[] attributes)
        {
            Attributes.AddRange(attributes);
        }
    }

    /// <summary>
    /// Keeps each type's callbacks until CreateTable.
    /// </summary>
    public class AttributeTableBuilder
    {
        private readonly Dictionary<Type, List<AttributeCallback>> callbacks = new Dictionary<Type, List<AttributeCallback>>();

        public void AddCallback(Type type, AttributeCallback callback)
        {
            if (!callbacks.ContainsKey(type))
            {
                callbacks[type] = new List<AttributeCallback>();
            }
            callbacks[type].Add(callback);
        }

        public AttributeTable CreateTable()
        {
            return new AttributeTable(callbacks);
        }
    }

    /// <summary>
    /// The designer's metadata: a type's callbacks run only when its attributes are asked for.
    /// </summary>
    public sealed class AttributeTable
    {
        private readonly Dictionary<Type, List<AttributeCallback>> callbacks;

        internal AttributeTable(Dictionary<Type, List<AttributeCallback>> callbacks)
        {
            this.callbacks = callbacks;
        }

        public IEnumerable<Type> AttributedTypes
        {
            get { return callbacks.Keys; }
        }

        public IEnumerable<Attribute> GetCustomAttributes(Type type)
        {
            AttributeCallbackBuilder builder = new AttributeCallbackBuilder();
            List<AttributeCallback> typeCallbacks;
            if (callbacks.TryGetValue(type, out typeCallbacks))
            {
                typeCallbacks.ForEach(callback => callback(builder));
            }
            return builder.Attributes;
        }
    }

    /// <summary>
    /// Names, on a design assembly, the IProvideAttributeTable that the designer creates.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ProvideMetadataAttribute : Attribute
    {
        public ProvideMetadataAttribute(Type metadataProviderType)
        {
            MetadataProviderType = metadataProviderType;
        }

        public Type MetadataProviderType { get; private set; }
    }
}
