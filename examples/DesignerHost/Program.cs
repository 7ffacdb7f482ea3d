// Stand-in for Visual Studio's WPF designer loading a design assembly: it creates the type that
// each ProvideMetadata attribute names, reads its AttributeTable and prints each attributed type
// with its ToolboxBrowsable value.
using System;
using System.Reflection;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;

namespace DesignerHost
{
    /// <summary>
    /// Loads Zallavio4.RapidSpell.WPF.Design.dll as the designer does.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Assembly design = Assembly.Load("Zallavio4.RapidSpell.WPF.Design");
            foreach (ProvideMetadataAttribute provide in design.GetCustomAttributes(typeof(ProvideMetadataAttribute), false))
            {
                AttributeTable table = ((IProvideAttributeTable)Activator.CreateInstance(provide.MetadataProviderType, true)).AttributeTable;
                foreach (Type type in table.AttributedTypes)
                {
                    foreach (Attribute attribute in table.GetCustomAttributes(type))
                    {
                        ToolboxBrowsableAttribute browsable = attribute as ToolboxBrowsableAttribute;
                        if (browsable != null)
                        {
                            Console.WriteLine(type.Name + ": ToolboxBrowsable " + (browsable.Browsable ? "Yes" : "No"));
                        }
                    }
                }
            }
        }
    }
}
