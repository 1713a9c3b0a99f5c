using ESRI.ArcGIS.Client.Geometry;
using GisCore;
using GisCore.WindowComponents;
using NLog;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media.Imaging;


namespace AisPlugin.Windows
{
    /// <summary>
    /// Interaction logic for AisWindow.xaml
    /// </summary>
    [Export(typeof(IPluginWindow)), Export]
    public partial class AisWindow : UserControl, IPluginWindow, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// Plugin window exported through MEF. Its DataContext is the imported plugin instance.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        [Import]
        private AisPlugin _aisPlugin;                   // Imported plugin instance, used as DataContext
        /// <summary>
        /// Serialises GPS writes from the host. The reads through GpsPosition and GpsCoord do not
        /// take this lock.
        /// </summary>
        private volatile object _gpsLocker = new object();

        // GPS related data
        private double _gpsSpeed = double.NaN;
        /// <summary>
        /// NaN and null mean that no GPS data has been received yet.
        /// </summary>
        private double _gpsCourse = double.NaN;
        private MapPoint _gpsPosition = null;
        private Coordinate _gpsCoord = null;
        private bool _hasFix = false;

        // Distance filter related (only temporary)
        private bool _isActiveDistanceFilter = false;
        /// <summary>
        /// With the filter active, this is the maximum distance a target may have and still be
        /// listed.
        /// </summary>
        private int _filterDistanceNumValue = 0;

        // Constructor
        public AisWindow()
        {
            InitializeComponent();
        }

        // IPluginWindow part of interface
        public bool IsMap
        {
            get { return false; }
        }

        public string Title
        {
            get { return "AIS"; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public BitmapSource Icon
        {
            get { return null; }
        }

        public string Id
        {
            get { return GetType().Name; }
        }

        public void OnImportsSatisfied()
        {
            // Runs after MEF sets _aisPlugin. The bindings to Targets resolve only from this point
            // on.
            DataContext = _aisPlugin;
        }

        public MapPoint GpsPosition
        {
            get { return _gpsPosition; }
        }

        public Coordinate GpsCoord
        {
            get { return _gpsCoord; }
        }

        /// <summary>
        /// Own speed in knots, NaN when unknown.
        /// </summary>
        public double GpsSpeed
        {
            get { return _gpsSpeed; }
        }

        /// <summary>
        /// Own course in degrees, NaN when unknown.
        /// </summary>
        public double GpsCourse
        {
            get { return _gpsCourse; }
        }

        /// <summary>
        /// Sets the gps data from MainWindow (host application)
        /// <param name="pos">Actual GPS position</param>
        /// <param name="gpsSpeed">GPS speed</param>
        /// <param name="gpsCourse">GPS course</param>
        /// <param name="hasFix">Fix != 0</param>
        ///</summary>
        public void SetGpsData(MapPoint pos, double gpsSpeed, double gpsCourse, bool hasFix)
        {
            Logger.Debug("started");
            // All fields are set inside one lock so that a reader holding the lock never sees
            // speed, course and position from different updates.
            lock (_gpsLocker)
            {
                _gpsSpeed = gpsSpeed;
                _gpsCourse = gpsCourse;
                _hasFix = hasFix;

                // A null position clears both cached points, while speed, course and fix are still
                // stored.
                if (pos == null)
                {
                    _gpsCoord = null;
                    _gpsPosition = null;
                }
                else
                {
                    // Keeps copies built from X and Y, so later changes to the caller's point do
                    // not reach these fields.
                    _gpsCoord = new Coordinate(pos.X, pos.Y);
                    _gpsPosition = new MapPoint(pos.X, pos.Y);
                }
            }
            Logger.Debug("ended");
        }

        /// <summary>
        /// Calls the CollectionViewSource Refresh method on the AisDataGrid
        /// </summary>
        public void CollectionViewSourceForceSort()
        {
            // Invoke blocks the calling thread until the UI thread has refreshed. Refresh
            // reapplies both the filter and the custom sort.
            Dispatcher.Invoke(new Action(() => CollectionViewSource.GetDefaultView(AisDataGrid.ItemsSource).Refresh()));
        }

        #region GUI
        /// <summary>
        /// Starts the sorting manipulations
        /// </summary>
        /// <param name="sender">Sender object information</param>
        /// <param name="e">DataGridSortingEventArgs</param>
        private void AisDataGrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridColumn column = e.Column;
            // Casting to ListCollectionView requires the source to be a list, which is what allows
            // CustomSort to be set.
            var lcv = (ListCollectionView)CollectionViewSource.GetDefaultView(AisDataGrid.ItemsSource);
            // create the hack object
            var comparer = new AisComparer(column);

            // reverse the sorting direction of the last time; the first sort is ascending
            var direction = column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;

            // tell the comparer what the sort direction is
            comparer.SetDirection(direction);

            // tell the method that we won't handle the sorting if the comparer is not available
            e.Handled = comparer.IsAvailable;

            // Columns without a comparer stay unhandled, so the DataGrid applies its default sort
            // by SortMemberPath.
            if (comparer.IsAvailable)
            {
                // set the sort direction for the column
                column.SortDirection = direction;

                // Setting CustomSort replaces any SortDescriptions on the view.
                lcv.CustomSort = comparer; // this line do the job!!
            }
        }

        /// <summary>
        /// SelectionChanged event handler
        /// </summary>
        /// <param name="sender">Sender object information</param>
        /// <param name="e">SelectionChangedEventArgs</param>
        private void AisDataGrid_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Filter event for CollectionViewSource
        /// </summary>
        /// <param name="sender">Sender object information</param>
        /// <param name="e">FilterEventArgs</param>
        private void CvsTargets_OnFilter(object sender, FilterEventArgs e)
        {
            var ai = e.Item as AisTargetInfo;

            if (ai != null)
            {
                if (_isActiveDistanceFilter)
                {
                    // Targets with no distance always pass the distance filter.
                    e.Accepted = ai.Distance == null || ai.Distance <= _filterDistanceNumValue;
                }
                else
                    e.Accepted = true;

                // hardcoreovat přítomnost souřadnic v AIS targetu, když targety nejsou, nemá cenu je nikde zobrazovat
                  e.Accepted = e.Accepted && ai.Lon != null && ai.Lat != null;
            }
        }
        #endregion GUI

    }
}
