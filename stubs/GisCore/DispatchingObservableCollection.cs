// Stand-in for the DispatchingObservableCollection of GisCore, the host program.
using System.Collections.ObjectModel;
using System.Windows.Threading;

namespace GisCore.Collections
{
    /// <summary>
    /// An ObservableCollection that may be changed from any thread: each change runs on the
    /// dispatcher of the thread that created it, where the bound controls live.
    /// </summary>
    public class DispatchingObservableCollection<T> : ObservableCollection<T>
    {
        private readonly Dispatcher _dispatcher = Dispatcher.CurrentDispatcher;

        protected override void InsertItem(int index, T item)
        {
            _dispatcher.Invoke(() => base.InsertItem(index, item));
        }

        protected override void RemoveItem(int index)
        {
            _dispatcher.Invoke(() => base.RemoveItem(index));
        }

        protected override void SetItem(int index, T item)
        {
            _dispatcher.Invoke(() => base.SetItem(index, item));
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            _dispatcher.Invoke(() => base.MoveItem(oldIndex, newIndex));
        }

        protected override void ClearItems()
        {
            _dispatcher.Invoke(() => base.ClearItems());
        }
    }
}
