/*
 * Loads the design assembly the way DesignerHost does. It checks that the designer toolbox shows
 * the three spell-check controls and hides the four adorner classes.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Xunit;
using Zallavio.RapidSpell.Wpf;

namespace Tests
{
    public class DesignMetadataTests
    {
        [Fact]
        public void DesignerFindsToolboxVisibility()
        {
            // Single fails the test unless exactly one ProvideMetadata attribute is present.
            ProvideMetadataAttribute provide = (ProvideMetadataAttribute)Assembly.Load("Zallavio4.RapidSpell.WPF.Design")
                .GetCustomAttributes(typeof(ProvideMetadataAttribute), false).Single();
            AttributeTable table = ((IProvideAttributeTable)Activator.CreateInstance(provide.MetadataProviderType, true)).AttributeTable;
            // Single also requires exactly one ToolboxBrowsable attribute per type. Each call
            // reruns that type's callbacks.
            Func<Type, bool> browsable = type => table.GetCustomAttributes(type).OfType<ToolboxBrowsableAttribute>().Single().Browsable;

            Assert.All(new[] { typeof(RapidSpellAsYouType), typeof(RapidSpellAYTDialogCoupler), typeof(RapidSpellDialog) },
                type => Assert.True(browsable(type)));
            Assert.All(new[] { typeof(ErrorAdornerBase), typeof(RichErrorAdorner), typeof(ErrorAdorner), typeof(SelectionAdorner) },
                type => Assert.False(browsable(type)));
        }
    }
}
