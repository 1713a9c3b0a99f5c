using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Controls;

namespace AisPlugin
{
    /// <summary>
    /// Hack for DataGridColumn sorting
    /// </summary>
    public class AisComparer : IComparer
    {
        /// <summary>
        /// Signature of a column comparison. A positive result places arg1 after arg2.
        /// </summary>
        public delegate int TwoArgDelegate(AisTargetInfo arg1, AisTargetInfo arg2);

        /// <summary>
        /// Holds 1 or -1 and is set by SetDirection. It stays 0 until that call, and while it is 0
        /// every comparison returns 0.
        /// </summary>
        private int _dir;
        private TwoArgDelegate myCompare;

        /// <summary>
        /// False when the column has no custom comparison. The caller then leaves the sort to the
        /// DataGrid.
        /// </summary>
        public bool IsAvailable { get; private set; }

        /// <summary>
        /// Creates a Comparer instance for the specified column
        /// </summary>
        /// <param name="column">Column that's being sorted</param>
        public AisComparer(DataGridColumn column)
        {
            IsAvailable = true;

            // The header text must match the Header in AisWindow.xaml exactly. Any other header,
            // or a header that is not a string, gets the no-op comparison.
            switch ((string)column.Header)
            {
                case "Vzdálenost":      // DataGridColumn uses a different sorting method if we use TemplateColumn
                    // A missing distance counts as 0, so targets without a distance sort together
                    // with targets at zero distance.
                    myCompare = (a, b) => CompareNullableInt(a.Distance, b.Distance, 0) * _dir;
                    break;
                case "Náměr":       // DataGridColumn uses a different sorting method if we use TemplateColumn
                    // A missing bearing counts as 0.0, so it sorts together with a bearing of due
                    // north.
                    myCompare = (a, b) => CompareNullableDbl(a.Bearing, b.Bearing, 0.0) * _dir;
                    break;
                default:
                    // Treats every pair as equal, so this comparer never reorders rows for this
                    // column.
                    myCompare = (a, b) => 0;
                    IsAvailable = false;
                    break;
            }
        }


        /// <summary>
        /// Sets the direction of sorting
        /// </summary>
        /// <param name="direction">Specifies ascending or descending</param>
        public void SetDirection(ListSortDirection direction)
        {
            // Any value other than Ascending, including Descending, gives -1.
            _dir = direction == ListSortDirection.Ascending ? 1 : -1;
        }

        /// <summary>
        /// Compares two nullable integers
        /// </summary>
        /// <param name="i1">Integer #1</param>
        /// <param name="i2">Integer #2</param>
        /// <param name="nullValue">Value to use if an integer is null</param>
        /// <returns>-1 if i1(nullValue) &lt; i2(nullValue), 0 if equal, 1 if i1(nullValue) &gt; i2(nullValue)</returns>
        private int CompareNullableInt(int? i1, int? i2, int nullValue)
        {
            var t1 = i1 ?? nullValue;
            var t2 = i2 ?? nullValue;

            // Compares the first value to the second. With _dir = 1, the values 5 and 3 give 1, so
            // 5 sorts after 3.
            return t1.CompareTo(t2);
        }

        /// <summary>
        /// Compares two nullable Double
        /// </summary>
        /// <param name="d1">Double #1</param>
        /// <param name="d2">Double #2</param>
        /// <param name="nullValue">Value to use if a Double is null</param>
        /// <returns>-1 if d1(nullValue) &lt; d2(nullValue), 0 if equal, 1 if d1(nullValue) &gt; d2(nullValue)</returns>
        private int CompareNullableDbl(double? d1, double? d2, double nullValue)
        {
            var t1 = d1 ?? nullValue;
            var t2 = d2 ?? nullValue;

            // The same argument order as the integer version, so both columns sort the same way.
            return t1.CompareTo(t2);
        }

        /// <summary>
        /// Compares two nullable Strings
        /// </summary>
        /// <param name="s1">String #1</param>
        /// <param name="s2">String #2</param>
        /// <returns>-1 if s1 &lt; s2, 0 if equal, 1 if s1 &gt; s2</returns>
        private int CompareNullableString(string s1, string s2)
        {
            // Null and empty are both treated as an empty string, so they sort as equal.
            var t1 = string.IsNullOrEmpty(s1) ? string.Empty : s1;
            var t2 = string.IsNullOrEmpty(s2) ? string.Empty : s2;

            return t2.CompareTo(t1);
        }

        /// <summary>
        /// Compares two nullable TimeSpans
        /// </summary>
        /// <param name="t1">TimeSpan #1</param>
        /// <param name="t2">TimeSpan #2</param>
        /// <returns>-1 if t1&lt;t2, 0 if equal, 1 if t1&gt;t2</returns>
        private int CompareNullableTimeSpan(TimeSpan? t1, TimeSpan? t2)
        {
            // A missing value becomes TimeSpan.MinValue, which places it at the extreme end of the
            // order.
            var ts1 = t1 ?? TimeSpan.MinValue;
            var ts2 = t2 ?? TimeSpan.MinValue;

            return ts2.CompareTo(ts1);
        }

        #region IComparer Members

        /// <summary>
        /// Compares two instances for sorting
        /// </summary>
        /// <param name="X">Target #1</param>
        /// <param name="Y">Target #2</param>
        /// <returns>-1 if x &lt; y, 0 if equal, 1 if x &gt; y</returns>
        int IComparer.Compare(object X, object Y)
        {
            // Casting throws if the view holds anything other than AisTargetInfo.
            return myCompare((AisTargetInfo)X, (AisTargetInfo)Y);
        }

        #endregion
    }
}
