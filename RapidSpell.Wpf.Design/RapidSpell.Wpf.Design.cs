/*
 * Supplies design-time metadata to the WPF designer: the assembly-level attribute names
 * RegisterMetadata, whose table is built by ControlsAttributeTableBuilder, which shows three
 * spell-check controls in the toolbox and hides four adorner types.
 */
using System;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;

[assembly: ProvideMetadata(typeof(Zallavio.RapidSpell.Wpf.Design.RegisterMetadata))]

namespace Zallavio.RapidSpell.Wpf.Design
{
    internal class RegisterMetadata :
        IProvideAttributeTable
    {
        public AttributeTable AttributeTable
        {
            // A new builder and table are created on every read of this property; nothing is
            // cached between reads.
            get 
            {
                var builder = new ControlsAttributeTableBuilder();
                return builder.CreateTable();
            }
        }
    }

    internal class ControlsAttributeTableBuilder :
        AttributeTableBuilder
    {
        public ControlsAttributeTableBuilder()
        {
            AddTypeAttributes(typeof(RapidSpellAsYouType), ToolboxBrowsableAttribute.Yes);
            AddTypeAttributes(typeof(RapidSpellAYTDialogCoupler), ToolboxBrowsableAttribute.Yes);
            AddTypeAttributes(typeof(RapidSpellDialog), ToolboxBrowsableAttribute.Yes);
            
            AddTypeAttributes(typeof(ErrorAdornerBase), ToolboxBrowsableAttribute.No);
            AddTypeAttributes(typeof(RichErrorAdorner), ToolboxBrowsableAttribute.No);
            AddTypeAttributes(typeof(ErrorAdorner), ToolboxBrowsableAttribute.No);
            AddTypeAttributes(typeof(SelectionAdorner), ToolboxBrowsableAttribute.No);
        }

        /// <summary>
        /// The attributes are handed over through a callback registered for the type rather than
        /// being attached immediately.
        /// </summary>
        private void AddTypeAttributes(Type type, params Attribute[] attribs)
        {
            AddCallback(
                type,
                (b) => b.AddCustomAttributes(attribs));
        }
    }
}
