/*
 * Picks the detail template for an item: an AisTargetInfo with CollisionWarning set gets the
 * collision template, any other AisTargetInfo gets the normal one, and other items go to the base
 * selector.
 */
using System.Windows;
using System.Windows.Controls;

namespace AisPlugin.Convertors
{
    public class DetailTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NormalDetailTemplate { get; set; }
        public DataTemplate CollisionWarningDetailTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var ais = item as AisTargetInfo;
            if (ais == null)
                return base.SelectTemplate(item, container);

            return (ais.CollisionWarning) ? CollisionWarningDetailTemplate : NormalDetailTemplate;
        }
    }
}
