/*
 * Receives AIS, GPS position, alert and info-mode events from the plugin event manager and
 * maintains a live collection of AIS targets shown on the map and in AisWindow. Work runs as a
 * two-stage pipeline: NotifyEvent only queues events, WorkerDoWork dispatches them, and VDM/VDO
 * groups go on to a second queue. On that second queue, WorkerAddTarget decodes them and adds or
 * updates targets by MMSI. WorkerAddTarget also ages out stale targets every 10 seconds. Position
 * fixes refresh distance, bearing and CPA/TCPA for each target, while map taps and clicks select
 * targets and show an info window. The workers start in OnImportsSatisfied, but the model, decoder
 * and map visualizer only exist after Initialized runs.
 */
using GisCore;
using GnssTool.NMEA.Sentences;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GisCore.WPF;
using ESRI.ArcGIS.Client;
using System.Windows.Input;
using GnssTool.NMEA;
using HydroSurvey.Geometries;
using GisCore.PluginInterfaces;
using ESRI.ArcGIS.Client.Geometry;
using NLog;
using AisPlugin.Model;
using AisPlugin.Convertors;

namespace AisPlugin
{
    [Export]
    class AisPlugin : SinglePlugin, INotifyPropertyChanged
    {
        #region Private Constants

        private const string GPS_NMEA_VDM_MSG = "gps:vdm"; //AIS VHF Data-link received message (static data).
        private const string GPS_NMEA_VDO_MSG = "gps:vdo"; //AIS VHF Data-link received message own-ship (static data).
        private const string GPS_NMEA_ALR_MSG = "gps:alr"; //Alert status message.
        private const string GPS_POSITION_MSG = "gps:position";
        /// <summary>
        /// Event name that switches whether selecting a target on the map also opens the info
        /// window.
        /// </summary>
        private const string IsInfoMsg = "IsInfoMsg";
        #endregion

        #region Logger

        /// <summary>
        /// NLog.Logger reference.
        /// </summary>
        private static readonly Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        #endregion

        #region Private Fields

        /// <summary>
        /// Runs WorkerDoWork, which dispatches queued plugin events.
        /// </summary>
        private BackgroundWorker _bgWorker;

        /// <summary>
        /// Runs WorkerAddTarget, which decodes AIS groups and maintains the target collection.
        /// </summary>
        private BackgroundWorker _bgWorkerTarget;

        private bool _isInfo = false;

        private MapVisualizer _mapVisualizer;

        /// <summary>
        /// Filled by NotifyEvent and drained by WorkerDoWork in arrival order. Add never blocks
        /// because no capacity bound is set.
        /// </summary>
        private readonly BlockingCollection<PluginEvent> _queue =
                new BlockingCollection<PluginEvent>(
                    new ConcurrentQueue<PluginEvent>());

        /// <summary>
        /// Second pipeline stage, so AIS decoding does not hold up dispatch of other events. The
        /// default BlockingCollection backing store is also a FIFO queue.
        /// </summary>
        private readonly BlockingCollection<EncapsulationGroupDecorator> _queueTarget =
                new BlockingCollection<EncapsulationGroupDecorator>();
        private Model.AisModel _aisModel;
        private AisDecoder _aisDecoder;
        private AisTargetInfo _aisTargetInfo;
        private RelayCommand _zoomToTargetCommand;
        private RelayCommand _centerToTargetCommand;
        private AisTargetInfo _selectedAisTarget;
        /// <summary>
        /// Measures the time since the last aging sweep. It is created lazily by the target worker
        /// and restarted after each sweep.
        /// </summary>
        private Stopwatch _watch;
        private RelayCommand _closeInfoMapWindowCommand;
        private ESRI.ArcGIS.Client.Toolkit.InfoWindow _infoMapWindow;
        private ResourceDictionary _visualizerResourceDictionary;
        private MapPoint _currentMapPointMouseClick;
        #endregion

        #region Imports

        /// <summary>
        /// Reference to map plugin.
        /// </summary>
        [Import]
        private IMapPlugin _mapPlugin;
        [Import]
        private global::AisPlugin.Windows.AisWindow _aisWindow;
        [Import]
        private AisPluginProperties _properties;
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Exposes the model's collection directly, so AddTarget and UpdateAllAgeLeft changes show
        /// up here.
        /// </summary>
        public GisCore.Collections.DispatchingObservableCollection<AisTargetInfo> Targets 
        { 
            get
            {
                return _aisModel.HandledTarget;
            }
        }
        /// <summary>
        /// Select point in Map For show 
        /// </summary>
        public AisTargetInfo SelectedAisTarget
        {
            // Only one target carries IsSelected at a time: the previous one is cleared before the
            // new one is marked. A null value just clears the selection.
            set
            {
                if (_selectedAisTarget != null)
                {
                    _selectedAisTarget.IsSelected = false;
                }
                _selectedAisTarget = value;
                if (_selectedAisTarget != null)
                {
                    _selectedAisTarget.IsSelected = true;
                }
                PropertyChanged.Raise(() => SelectedAisTarget);
            }
            get
            {
                return _selectedAisTarget;
            }
        }

        public MapPoint CurrentMapPointMouseClick
        {
            set
            {
                _currentMapPointMouseClick = value;
                PropertyChanged.Raise(() => CurrentMapPointMouseClick);
            }
            get
            {
                return _currentMapPointMouseClick;
            }
        }

        public bool IsInfo 
        {
            set
            {
                _isInfo = value;
                PropertyChanged.Raise(() => IsInfo);
            }
            get 
            {
                return _isInfo;
            }
        }

        /// <summary>
        /// Invoked when plugin is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Both workers poll CancellationPending, so they stop within their queue timeout.
            _bgWorker.CancelAsync();
            _bgWorkerTarget.CancelAsync();
        }

        /// <summary>
        /// Invoked after all imports are successfully imported and statisfied.
        /// </summary>
        public override void OnImportsSatisfied()
        {
            Logger.Debug("started");
            // The event worker is started before the events are registered, so any event arriving
            // right after registration finds a consumer.
            _bgWorker = new BackgroundWorker();
            _bgWorker.WorkerSupportsCancellation = true;
            _bgWorker.DoWork += new DoWorkEventHandler(WorkerDoWork);

            _bgWorker.RunWorkerAsync();

            _eventManager.RegisterEvent(this, GPS_NMEA_VDM_MSG);
            _eventManager.RegisterEvent(this, GPS_NMEA_VDO_MSG);
            _eventManager.RegisterEvent(this, GPS_POSITION_MSG);
            _eventManager.RegisterEvent(this, GPS_NMEA_ALR_MSG);
            _eventManager.RegisterEvent(this, IsInfoMsg);

            // The target worker may run before Initialized creates _aisModel and _aisDecoder.
            // UpdateAllAgeLeft guards against the null model, and other failures in the loop are
            // logged.
            _bgWorkerTarget = new BackgroundWorker();
            _bgWorkerTarget.WorkerSupportsCancellation = true;
            _bgWorkerTarget.DoWork += new DoWorkEventHandler(WorkerAddTarget);
            _bgWorkerTarget.RunWorkerAsync();
            Logger.Debug("ended");
        }
        
        /// <summary>
        /// Invoked after all imports are successfully imported and statisfied and mefComponents = containerService.Container.
        /// </summary>
        public override void Initialized()
        {
            Logger.Debug("started");
            // Publishes this instance through a static field of AisProxy.
            Graphics.AisProxy.AisStaticIntance = this;
            _aisModel = new AisModel();
            // AisWindow binds to Targets as soon as MEF composes it, before the model exists.
            PropertyChanged.Raise(() => Targets);
            // The visualizer is given the same model whose HandledTarget collection the workers
            // edit.
            _mapVisualizer = new MapVisualizer(_mapPlugin, _aisModel);
            _aisDecoder = new AisDecoder();
            CreateInfoMapWindow();
            // The info window must exist before these handlers can open or close it, which is why
            // CreateInfoMapWindow runs first.
            _mapVisualizer.TargetGraphicsLayer.MouseLeftButtonDown += TargetGraphicsLayer_MouseLeftButtonDown;
            _mapPlugin.MapGesture += new MapGestureHandler(_mapPlugin_MapGesture);
            _mapPlugin.MapMouseClick += _mapPlugin_MapMouseClick;
            Logger.Debug("ended");
        }

        /// <summary>
        /// Allows plugin to respond to selected events.
        /// </summary>
        public override void NotifyEvent(IPluginInfo sender, PluginEvent e)
        {
            // A null event is rejected here rather than failing later on the worker thread.
            if (e == null)
                throw new ArgumentException("PluginEvent can't be null");

            //No need to call InvokeIfNeeded. All plugin events are processed in worker thread.
            _queue.Add(e);
        }

        /// <summary>
        /// Plugin title displayed in menu.
        /// </summary>
        public override string Title
        {
            get { return "AIS"; }
        }

        void _mapPlugin_MapMouseClick(MapPoint position, ref bool handled)
        {
            // Any click on the map closes the info window.
            _infoMapWindow.IsOpen = false;

        }

        void TargetGraphicsLayer_MouseLeftButtonDown(object sender, GraphicMouseButtonEventArgs e)
        {
            // The target comes from the graphic's "DataContext" attribute. If that attribute is
            // not an AisTargetInfo, the selection is cleared.
            AisTargetInfo target = e.Graphic.Attributes["DataContext"] as AisTargetInfo;
            SelectedAisTarget = target;
            // The event is marked handled only when the info window is shown.
            if (IsInfo)
            {
                ShowInfoWindow(e.Graphic);
                e.Handled = true;
            }
        }

        void _mapPlugin_MapGesture(MapPoint position, ref Map.MapGestureEventArgs e)
        {
            if (e.Gesture == GestureType.Tap)
            {
                // Only the target layer is hit-tested, within a tolerance of 10. When several
                // graphics are hit, the first one is used.
                List<Graphic> directlyOver = e.DirectlyOver(10, new List<GraphicsLayer>() { _mapVisualizer.TargetGraphicsLayer }).ToList();
                if (directlyOver.Any())
                {
                    AisTargetInfo target = directlyOver.First().Attributes["DataContext"] as AisTargetInfo;
                    SelectedAisTarget = target;
                    if(IsInfo)ShowInfoWindow(directlyOver.First());
                }
            }
        }
        private void ShowInfoWindow(Graphic graphic)
        {
            // IsOpen is switched off before the anchor moves, so a window already open for another
            // target reopens at the new graphic's centre.
            _infoMapWindow.IsOpen = false;
            _infoMapWindow.Anchor = graphic.Geometry.Extent.GetCenter();
            _infoMapWindow.IsOpen = true;
        }
        private void CreateInfoMapWindow()
        {
            Logger.Debug("Started");

            // Loads the templates from AisTargetControl.xaml in this assembly. The "InfoMapWindow"
            // key must be present there, or the cast at creation fails.
            var rsDict = new ResourceDictionary();
            var uri = new Uri("/AisPlugin;component/Graphics/AisTargetControl.xaml", UriKind.Relative);
            rsDict.Source = uri;

            _visualizerResourceDictionary = new ResourceDictionary();
            _visualizerResourceDictionary.MergedDictionaries.Add(rsDict);

            _infoMapWindow = new ESRI.ArcGIS.Client.Toolkit.InfoWindow() { Padding = new Thickness(2),
                                                               CornerRadius = 5,
                                                               Background = Brushes.White,
                                                               BorderBrush = Brushes.Black,
                                                               ContentTemplate = (DataTemplate)_visualizerResourceDictionary["InfoMapWindow"] };


            // Hosting the window in the main grid lets it be placed over the map by its Anchor.
            _mapPlugin.RegisterControlToMainGrid(_infoMapWindow);
            Logger.Debug("Ended");

        }

        private void UpdateAllAgeLeft()
        {
            // This sweep can run on the target worker before Initialized has created the model.
            if (_aisModel == null) return;
            // The collection is copied again on each pass, so the bounds and the index follow
            // removals made inside the loop.
            for (int i = 0; i < _aisModel.HandledTarget.ToList().Count; i++)
            {
                var target = _aisModel.HandledTarget.ToList()[i];
                target.UpdateAgeLeft();
                // MaxAisTargetAge is compared in seconds against CurrentAge, which UpdateAgeLeft
                // has just refreshed.
                if (target.CurrentAge.TotalSeconds > _properties.MaxAisTargetAge)
                {
                    target.SetIsObsolete();
                }
                // Immortal targets stay in the collection even after being marked obsolete.
                if (target.IsObsolete && !target.IsImmortal)
                {
                    _aisModel.HandledTarget.Remove(target);
                    // This steps back after a removal so the element that moved into slot i is not
                    // skipped. With [A,B,C] and A removed at i=0, i becomes -1, then 0, and B is
                    // checked next.
                    i--;
                }
            }
        }
        /// <summary>
        /// Aply aistarget into colection of targets
        /// </summary>
        private void WorkerAddTarget(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;

            // The watch starts when the worker first runs, so the first sweep can happen about 10
            // seconds later.
            if (_watch == null) _watch = Stopwatch.StartNew();

            if (worker == null)
                Logger.Fatal("Method has been called unexpectally");
            else
            {
                while (!worker.CancellationPending)
                {
                    EncapsulationGroupDecorator encDeco;
                    // The 2-second timeout lets the loop re-check CancellationPending, so a
                    // cancelled worker stops within about 2 seconds.
                    if (!_queueTarget.TryTake(out encDeco, 2000))
                    {
                    }
                    else
                    {
                        try
                        {
                            AisObjectData data = _aisDecoder.Decode(encDeco.EncapsulationGroup, encDeco.IsMyShip);
                            if (data != null)
                            {
                                // The channel is taken from the first field of the group's first
                                // sentence. An empty or null field is recorded as 'x'.
                                EncapsulationSentence es = encDeco.EncapsulationGroup.Children[0];
                                var channelNo = es.Fields[0];
                                char channel = String.IsNullOrEmpty(channelNo) ? 'x' : channelNo[0];

                                // Own-ship status comes from the sentence type (VDO rather than
                                // VDM), not from the decoded data.
                                data.IsMyShip = encDeco.IsMyShip;
                                AddTarget(data, channel);
                            }
                            // The aging sweep and forced re-sort only run after a group has been
                            // taken from the queue. While no AIS traffic arrives, targets are not
                            // aged.
                            if (_watch.ElapsedMilliseconds > 10000)
                            {
                                UpdateAllAgeLeft();
                                _aisWindow.CollectionViewSourceForceSort();
                                _watch = Stopwatch.StartNew();
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Polls for plugin events in queue and dispatchs them to plugin handlers.
        /// </summary>
        private void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;

            if (worker == null)
                Logger.Fatal("Method has been called unexpectally");
            else
            {
                while (!worker.CancellationPending)
                {
                    PluginEvent pluginEvent;
                    // The 1-second timeout bounds how long cancellation waits.
                    if (!_queue.TryTake(out pluginEvent, 1000))
                    {
                    }
                    else
                    {
                        // Events with any other name are silently dropped, so ProcessNotifyEvent's
                        // default case is not reached from this loop.
                        if ((pluginEvent.Name != GPS_NMEA_VDM_MSG)
                        && (pluginEvent.Name != GPS_NMEA_VDO_MSG)
                        && (pluginEvent.Name != GPS_POSITION_MSG)
                        && (pluginEvent.Name != GPS_NMEA_ALR_MSG)
                        && (pluginEvent.Name != IsInfoMsg)
                        ) continue;

                        try
                        {
                            // One failing event is logged with its name, and the loop carries on
                            // with the next event.
                            ProcessNotifyEvent(pluginEvent);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(String.Format("Event processing failed: {0}", pluginEvent.Name), ex);
                        }
                    }
                }
            }
        }

        private void SendNotificationEvent(string type, string text)
        {
            // Raises a "Notification" event carrying a type code and text. It is the same shape
            // that SendNotify produces.
            var pluginEvent = new PluginEvent("Notification");

            pluginEvent.Data.Add("type", type);
            pluginEvent.Data.Add("text", text);

            _eventManager.RaiseEvent(this, pluginEvent);
        }

        private void ProcessNotifyEvent(PluginEvent pluginEvent)
        {
            switch (pluginEvent.Name)
            {
                // Groups are only wrapped and queued here; decoding happens on the target worker.
                case GPS_NMEA_VDM_MSG:
                    object objVDM;
                    if (pluginEvent.Data.TryGetValue("EncapsulationGroup", out objVDM))
                    {
                        if (objVDM is EncapsulationGroup)
                        {
                            // VDM groups are other vessels' reports, so IsMyShip is false.
                            var eg = new EncapsulationGroupDecorator((objVDM as EncapsulationGroup)) { IsMyShip = false };
                            _queueTarget.Add(eg);
                        }
                    }
                    break;

                case GPS_NMEA_VDO_MSG:
                    object objVDO;
                    if (pluginEvent.Data.TryGetValue("EncapsulationGroup", out objVDO))
                    {
                        if (objVDO is EncapsulationGroup)
                        {
                            // VDO groups describe the own ship, so IsMyShip is true.
                            var eg = new EncapsulationGroupDecorator((objVDO as EncapsulationGroup)) { IsMyShip = true };
                            _queueTarget.Add(eg);
                        }

                    }
                    break;
                case GPS_NMEA_ALR_MSG:
                    object objAlr;
                    if (pluginEvent.Data.TryGetValue("ParametricSentence", out objAlr))
                    {
                        if (objAlr is ParametricSentence)
                        {
                            var sent = objAlr as ParametricSentence;
                            // The fifth field of the alert sentence is forwarded as the
                            // notification text with type "W".
                            string text = sent.Fields[4];
                            SendNotificationEvent("W", text);
                        }
                    }
                    break;
                case GPS_POSITION_MSG:
                    // A missing "fix" key counts as no fix, and then nothing is updated. With a
                    // fix, missing longitude or latitude keys throw, and the dispatcher logs the
                    // error.
                    bool fix = pluginEvent.Data.ContainsKey("fix") ? (bool)pluginEvent.Data["fix"] : false;
                    if (fix)
                    {
                        var pos = new MapPoint((double)pluginEvent.Data["longitude"],
                                            (double)pluginEvent.Data["latitude"]);
                        // Missing speed or course values are passed on as NaN.
                        double spd = pluginEvent.Data.ContainsKey("speed") ? (double)pluginEvent.Data["speed"] : double.NaN;
                        double cor = pluginEvent.Data.ContainsKey("course") ? (double)pluginEvent.Data["course"] : double.NaN;

                        _aisWindow.SetGpsData(pos, spd, cor, fix);
                        UpdateDistances(pos);
                    }
                    break;
                case IsInfoMsg:
                    // A missing "IsInfo" key turns info mode off.
                    IsInfo = pluginEvent.Data.ContainsKey("IsInfo") ? (bool)pluginEvent.Data["IsInfo"] : false;
                    break;
                default:
                    throw new PluginEventException("Unhandled event");
            }
        }

        private void UpdateDistances(MapPoint pos)
        {
            // Distances are measured from _aisWindow.GpsCoord rather than from pos.
            foreach (var item in Targets)
            {
                // The own ship gets distance 0 and no bearing.
                if (item.IsMyShip)
                {
                    item.Distance = 0;
                    item.Bearing = null;
                }
                else
                {
                    // Targets without a coordinate keep their previous distance and bearing.
                    if (item.Coordinate != null)
                    {
                        double distance = _aisWindow.GpsCoord.Distance(item.Coordinate);
                        double bearing = _aisWindow.GpsCoord.Bearing(item.Coordinate);
                        item.SetBearing(distance, bearing);
                        // CPA/TCPA needs both the target's speed and course. If either is missing,
                        // the old values are kept.
                        if (item.Sog.HasValue && item.Cog.HasValue)
                        {
                            UpdateCpaTcpa(item, distance, bearing);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Computes the closest point of approach (metres) and the time to it (seconds) on a plane
        /// around the own position, with both vessels keeping their speed and course. A diverging
        /// target gives a negative time and equal velocities give NaN, which SetCpaTcpa clears.
        /// </summary>
        private void UpdateCpaTcpa(AisTargetInfo target, double distance, double bearing)
        {
            const double toRadians = Math.PI / 180.0;
            // Both speeds are converted from knots to m/s, so the results come out in metres and
            // seconds.
            double ownSpeed = SpeedConverter.KnotsToMs(_aisWindow.GpsSpeed);
            double targetSpeed = SpeedConverter.KnotsToMs(target.Sog.Value);
            // East and north components of the target's position and velocity relative to the
            // own ship.
            double x = distance * Math.Sin(bearing * toRadians);
            double y = distance * Math.Cos(bearing * toRadians);
            double vx = targetSpeed * Math.Sin(target.Cog.Value * toRadians) - ownSpeed * Math.Sin(_aisWindow.GpsCourse * toRadians);
            double vy = targetSpeed * Math.Cos(target.Cog.Value * toRadians) - ownSpeed * Math.Cos(_aisWindow.GpsCourse * toRadians);
            // Worked example: a target 1000 m due north (x=0, y=1000) heads south at 5 m/s toward
            // a stationary own ship, so vx=0 and vy=-5. That gives tcpa = 5000/25 = 200 s and cpa
            // = |1000 - 5*200| = 0 m.
            double tcpa = -(x * vx + y * vy) / (vx * vx + vy * vy);
            double cpa = Math.Sqrt(Math.Pow(x + vx * tcpa, 2) + Math.Pow(y + vy * tcpa, 2));
            target.SetCpaTcpa(cpa, tcpa);
        }

        private void AddTarget(AisObjectData data, char channel)
        {
            Logger.Debug("stared - add or update ais target");
            // Targets are matched on MMSI with a linear search. A new MMSI creates a new entry.
            AisTargetInfo target = _aisModel.HandledTarget.FirstOrDefault(t => t.MmsiNbr == data.MmsiNbr);
            if (target == null)
            {
                AisTargetInfo tg = new AisTargetInfo(_properties) { MmsiNbr = data.MmsiNbr };
                // The map element is only refreshed when UpdateAisData reports a change.
                if (tg.UpdateAisData(data, channel))
                {
                    tg.UpdateMapElement(false, false, true, false);
                }
                // Distance and bearing can only be set once an own GPS position and the target's
                // coordinate are both known.
                if (_aisWindow.GpsCoord != null && tg.Coordinate != null)
                {
                    tg.SetBearing(_aisWindow.GpsCoord.Distance(tg.Coordinate), _aisWindow.GpsCoord.Bearing(tg.Coordinate));
                }
                _aisModel.HandledTarget.Add(tg);
                // A notification is raised only for newly seen targets that carry an ENI.
                if (!string.IsNullOrEmpty(data.InlandSpecific.Eni))
                {
                    SendNotify("I", string.Format("Identifikované nové plavidlo {0}.", data.InlandSpecific.Eni));
                }
            }
            else
            {
                // For an existing target, the bearing is set before UpdateAisData applies the new
                // report.
                if (_aisWindow.GpsCoord != null && target.Coordinate != null)
                {
                    target.SetBearing(_aisWindow.GpsCoord.Distance(target.Coordinate), _aisWindow.GpsCoord.Bearing(target.Coordinate));
                }
                if (target.UpdateAisData(data, channel))
                {
                    target.UpdateMapElement(false, false, true, false);
                }
            }
            Logger.Debug("ended");
        }
        #region Command
        private void ZoomToTarget()
        {
            Logger.Debug("started");
            // Both map commands act on the row selected in the data grid, not on
            // SelectedAisTarget.
            AisTargetInfo selTarget = _aisWindow.AisDataGrid.SelectedItem as AisTargetInfo;
            if (selTarget != null)
            {
                if (selTarget.Position != null)
                {
                    _mapPlugin.ZoomTo(selTarget.Position.X, selTarget.Position.Y, 0.01);
                }
            }
            Logger.Debug("ended");
        }
        private void CenterToTarget()
        {
            Logger.Debug("started");
            AisTargetInfo selTarget = _aisWindow.AisDataGrid.SelectedItem as AisTargetInfo;
            if (selTarget != null)
            {
                if (selTarget.Position != null)
                {
                    // This differs from ZoomToTarget only in the third ZoomTo argument, 0 here
                    // instead of 0.01.
                    _mapPlugin.ZoomTo(selTarget.Position.X, selTarget.Position.Y, 0);
                }
            }
            Logger.Debug("ended");
        }

        /// <summary>
        /// Builds the same "Notification" event as SendNotificationEvent, with logging added.
        /// </summary>
        private void SendNotify(string type, string text)
        {
            Logger.Debug("Started");
            PluginEvent pluginEvent = new PluginEvent("Notification");
            pluginEvent.Data.Add("type", type);
            pluginEvent.Data.Add("text", text);
            _eventManager.RaiseEvent(this, pluginEvent);

            Logger.Debug("ended");
        }

        public ICommand ZoomCommand
        {
            // Create a new command and return it
            get
            {
                // The command is created on first access and then reused. It can execute only
                // while a grid row is selected.
                return _zoomToTargetCommand ??
                    (_zoomToTargetCommand = new RelayCommand(param => // invoke
                        ZoomToTarget(),
                    param => // enabled
                    ((_aisWindow.AisDataGrid.SelectedItem == null) ? false : true) //if true enable Command
                    ));
            }
        }

        public ICommand CenterCommand
        {
            // Create a new command and return it
            get
            {
                return _centerToTargetCommand ??
                    (_centerToTargetCommand = new RelayCommand(param => // invoke
                        CenterToTarget(),
                    param => // enabled
                    ((_aisWindow.AisDataGrid.SelectedItem == null) ? false : true) //if true enable Command
                    ));
            }
        }

        public ICommand CloseInfoMapWindowCommand
        {
            // Create a new command and return it
            get
            {
                // Created once on first access. Executing it just closes the info window.
                return _closeInfoMapWindowCommand ??
                       (_closeInfoMapWindowCommand = new RelayCommand(param => _infoMapWindow.IsOpen = false));
            }
        }
        #endregion
    }
}
