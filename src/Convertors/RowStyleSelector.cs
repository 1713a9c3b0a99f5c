/*
 * Chooses a DataGrid row style from the flags of an AisTargetInfo in a fixed priority: obsolete
 * without a warning first, then own ship, then collision warning, then normal.
 */
using System.Windows;
using System.Windows.Controls;

namespace AisPlugin.Convertors
{
    public class RowStyleSelector : StyleSelector
    {
        public Style NormalStyle { get; set; }
        public Style CollisionWarningStyle { get; set; }
        public Style PreDeleteStyle { get; set; }
        public Style MyShipStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            var ais = item as AisTargetInfo;
            if (ais == null)
                return base.SelectStyle(item, container);

            // This check comes before IsMyShip, so an obsolete own ship without a warning gets
            // PreDeleteStyle, while an obsolete target with a warning falls through.
            if (ais.IsObsolete && !ais.CollisionWarning)
                return PreDeleteStyle;
            if (ais.IsMyShip)
                return MyShipStyle;
            return (ais.CollisionWarning) ? CollisionWarningStyle : NormalStyle;
        }
    }
}
