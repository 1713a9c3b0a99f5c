/*
 * Searches a WPF visual tree for descendants. FindVisualChild walks the children depth first, and
 * IsVerticalScrollBarVisible uses it to find the first ScrollViewer under a control, then reads
 * whether WPF computed that viewer's vertical bar as shown.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace AisPlugin
{
    public static class ControlExtensions
    {
        /// <summary>
        /// The search is depth first and pre-order: each child is tested before its own subtree, so
        /// the first match in tree order wins. A null start object, or a tree with no match,
        /// returns null.
        /// </summary>
        public static T FindVisualChild<T>(this DependencyObject depObj)
            where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        return (T) child;
                    }

                    T childOfChild = FindVisualChild<T>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }

        /// <summary>
        /// Checks if scrollbar is visible (using visible, not actual size)
        /// </summary>
        /// <param name="dataGrid"></param>
        /// <returns></returns>
        public static bool IsVerticalScrollBarVisible(this DependencyObject dataGrid)
        {
            var scrollViewer = FindVisualChild<ScrollViewer>(dataGrid);
            return scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible;
        }
    }
}
