/*
 * Holds the list of AIS targets currently handled, as a collection that raises change
 * notifications. Replacing the whole list is reported through PropertyChanged.
 */
using GisCore.Collections;
using System.ComponentModel;
using GisCore;

namespace AisPlugin.Model
{
    public class AisModel : INotifyPropertyChanged
    {
        private DispatchingObservableCollection<AisTargetInfo> _handledTarget;


        public DispatchingObservableCollection<AisTargetInfo> HandledTarget
        {
            get { return _handledTarget; }
            set { _handledTarget = value; PropertyChanged.Raise(() => this.HandledTarget); }
        }

        public AisModel()
        {
            // Starts with an empty collection so bindings see a list before any target is added.
            _handledTarget = new DispatchingObservableCollection<AisTargetInfo>();            
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
