/*
 * Keeps the live state of one AIS target for a map plugin and raises change notifications so bound
 * views can follow it. UpdateAisData routes each decoded message by its id to a SetMsg…Data
 * method, which copies the fields that message carries, moves the map position when both
 * coordinates are known, and restamps the update time. SetCpaTcpa and SetBearing take collision
 * and range figures worked out elsewhere, and SetIsObsolete marks a target that has gone quiet.
 * UpdateMapElement then turns the stored data into display values such as the heading angle, turn
 * flag, vessel label and danger state, and does this only once a position exists. AgeLeft compares
 * the time since the last update with the configured maximum target age from the plugin
 * properties.
 */
using System;
using System.ComponentModel;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using AisPlugin.Convertors;
using AisPlugin.Decoder;
using ESRI.ArcGIS.Client;
using ESRI.ArcGIS.Client.Geometry;
using ESRI.ArcGIS.Client.Symbols;
using GisCore;
using NLog;
namespace AisPlugin
{
    /// <summary>
    /// Many AisObjectData members are redeclared here with new so that their setters raise
    /// PropertyChanged; those setters run only when the property is reached through an
    /// AisTargetInfo reference.
    /// </summary>
    public class AisTargetInfo : AisObjectData, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Plugin settings passed to the constructor; only MaxAisTargetAge is read here, by
        /// UpdateAgeLeft.
        /// </summary>
        private AisPluginProperties _properties;

        private bool _isSpeedVectorVisible = false;

        private bool _isHeadingAvailable;
        private double _headingAngle;

        private bool _isBaseOrAton;
        private bool _isLostSignal;
        private bool _isMoving;

        /// <summary>
        /// Backing fields for the hiding Lon and Lat properties; they are separate from the base
        /// class coordinates.
        /// </summary>
        private double? _lon;
        private double? _lat;
        private MapPoint _position;
        private Coordinate _coordinate;
        /// <summary>
        /// Remaining lifetime as a whole percentage from 0 to 100, worked out by UpdateAgeLeft.
        /// </summary>
        private int _ageLeft;
        private DateTime _latestUpdate;

        private bool _isObsolete;
        private bool _isImmortal;

        /// <summary>
        /// CPA as a truncated integer, and TCPA as whole seconds; SetCpaTcpa sets both to null when
        /// the input is missing, NaN or negative.
        /// </summary>
        private int? _cpa;
        private TimeSpan? _tcpa;
        private bool _isSelected;

        private bool _isHeadingVisible;
        public event PropertyChangedEventHandler PropertyChanged;
        private bool _isDangerous;
        private bool _isLabelVisible;

        private string _label;
        private string _vesselName;
        private int _mmsi;
        private int _blueSign;
        private string _eni;
        private double _shipLength;
        private double _shipBeam;
        private short _eri;
        private string _eriText;
        private short _hazardousCargo;
        private double _maxStaticDraught;
        private short _isLoaded;
        private string _isLoadedText;
        private string _speedQ;
        private string _courseQ;
        private string _headingQ;

        #endregion //Fields

        #region Public properties

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                PropertyChanged.Raise(() => IsSelected);
            }
        }
        public bool IsSpeedVectorVisible
        {
            get { return _isSpeedVectorVisible; }
            set
            {
                _isSpeedVectorVisible = value;
                PropertyChanged.Raise(() => IsSpeedVectorVisible);
            }
        }
        public bool IsHeadingVisible
        {
            get { return _isHeadingVisible; }
            set
            {
                _isHeadingVisible = value;
                PropertyChanged.Raise(() => IsHeadingVisible);
            }
        }


        public bool IsDangerous
        {
            get { return _isDangerous; }
            set
            {
                _isDangerous = value;
                PropertyChanged.Raise(() => IsDangerous);
            }
        }


        public bool IsLabelVisible
        {
            get { return _isLabelVisible; }
            set
            {
                _isLabelVisible = value;
                PropertyChanged.Raise(() => IsLabelVisible);
            }
        }

        private string _dimension;

        /// <summary>
        /// Filled by UpdateMapElement as "Length x Beam", for example "70 x 10", and only when DimA
        /// is positive.
        /// </summary>
        public string Dimension
        {
            get { return _dimension; }
            set
            {
                _dimension = value;
                PropertyChanged.Raise(() => Dimension);
            }
        }

        //needed because of Message123 type messages.
        //they cause LatestUpdate to get updated immediately
        public DateTime LatestMsgTime { get; set; }

        #region Linear properties binding (converters=0)
        public bool IsBaseOrAton
        {
            get { return _isBaseOrAton; }
            set
            {
                _isBaseOrAton = value;
                PropertyChanged.Raise(() => IsBaseOrAton);
            }
        }
        public string TextBlock
        {
            get { return _label; }
            set
            {
                _label = value;
                PropertyChanged.Raise(() => TextBlock);
            }
        }
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                PropertyChanged.Raise(() => VesselName);
            }
        }
        public object IsLargeSize { get; set; }
        /// <summary>
        /// Holds a boxed HeadingFlagDirection set by UpdateMapElement; it raises no change
        /// notification.
        /// </summary>
        public object HeadingFlag { get; set; }
        public double HeadingAngle
        {
            get { return _headingAngle; }
            set
            {
                _headingAngle = value;
                PropertyChanged.Raise(() => HeadingAngle);
            }
        }

        public bool IsHeadingAvailable
        {
            get { return _isHeadingAvailable; }
            set
            {
                _isHeadingAvailable = value;
                PropertyChanged.Raise(() => IsHeadingAvailable);
            }
        }

        public bool IsMoving
        {
            get { return _isMoving; }
            set
            {
                _isMoving = value;
                PropertyChanged.Raise(() => IsMoving);
            }
        }
        public MapPoint SpeedVectorEndPoint { get; set; }

        public bool IsLostSignal
        {
            get
            {
                return _isLostSignal;
            }
            set
            {
                _isLostSignal = value;
                PropertyChanged.Raise(() => IsLostSignal);
            }
        }


        public bool IsPassTrackVisible { get; set; }
        #endregion
        #region Translated toObjectData (converters>0)

        /// <summary>
        /// Display copy of MmsiNbr, refreshed on each UpdateMapElement call.
        /// </summary>
        public int Mmsi
        {
            get { return _mmsi; }
            set
            {
                _mmsi = value;
                PropertyChanged.Raise(() => Mmsi); 
            }
        }

        public int BlueSign
        {
            get { return _blueSign; }
            set
            {
                _blueSign = value;
                PropertyChanged.Raise(() => BlueSign);
            }
        }

        public string Eni
        {
            get { return _eni; }
            set
            {
                _eni = value;
                PropertyChanged.Raise(() => Eni);
            }
        }

        public double ShipLength
        {
            get { return _shipLength; }
            set
            {
                _shipLength = value;
                PropertyChanged.Raise(() => ShipLength);
            }
        }

        public double ShipBeam
        {
            get { return _shipBeam; }
            set
            {
                _shipBeam = value;
                PropertyChanged.Raise(() => ShipBeam);
            }
        }

        public short Eri
        {
            get { return _eri; }
            set
            {
                _eri = value;
                PropertyChanged.Raise(() => Eri);
            }
        }

        public string EriText
        {
            get { return _eriText; }
            set
            {
                _eriText = value;
                PropertyChanged.Raise(() => EriText);
            }
        }

        public short HazardousCargo
        {
            get { return _hazardousCargo; }
            set
            {
                _hazardousCargo = value;
                PropertyChanged.Raise(() => HazardousCargo);
            }
        }

        public double MaxStaticDraught
        {
            get { return _maxStaticDraught; }
            set
            {
                _maxStaticDraught = value;
                PropertyChanged.Raise(() => MaxStaticDraught);
            }
        }

        public short IsLoaded
        {
            get { return _isLoaded; }
            set
            {
                _isLoaded = value;
                PropertyChanged.Raise(() => IsLoaded);
            }
        }

        public string IsLoadedText
        {
            get { return _isLoadedText; }
            set
            {
                _isLoadedText = value;
                PropertyChanged.Raise(() => IsLoadedText);
            }
        }

        public string SpeedQ
        {
            get { return _speedQ; }
            set
            {
                _speedQ = value;
                PropertyChanged.Raise(() => SpeedQ);
            }
        }

        public string CourseQ
        {
            get { return _courseQ; }
            set
            {
                _courseQ = value;
                PropertyChanged.Raise(() => CourseQ);
            }
        }

        public string HeadingQ
        {
            get { return _headingQ; }
            set
            {
                _headingQ = value;
                PropertyChanged.Raise(() => HeadingQ);
            }
        }

        #endregion
        #endregion //Public properties

        #region More properties
        /// <summary>
        /// Set only by SetLastUpdateTime to the local clock time, and by the constructor to
        /// DateTime.MinValue.
        /// </summary>
        public DateTime LatestUpdate
        {
            get { return _latestUpdate; }
            private set
            {
                _latestUpdate = value;
                PropertyChanged.Raise(()=>LatestUpdate);
            }
        }

        /// <summary>
        /// Worked out again on every read from the local clock, so it raises no notification of its
        /// own; UpdateAgeLeft announces it when the percentage changes.
        /// </summary>
        public TimeSpan CurrentAge
        {
            get { return DateTime.Now.Subtract(LatestUpdate); }
        }

        /// <summary>
        /// Example: with MaxAisTargetAge 600 and a last update 150 seconds ago, UpdateAgeLeft
        /// stores 75.
        /// </summary>
        public int AgeLeft
        {
            get { return _ageLeft; }
            private set
            {
                _ageLeft = value;
                PropertyChanged.Raise(() => AgeLeft);
            } 
        }

        /// <summary>
        /// Coordinate and Position are both built from the same lon/lat by SetPosition and stay
        /// null until a message carries both values.
        /// </summary>
        public Coordinate Coordinate
        {
            get { return _coordinate; }
            private set
            {
                _coordinate = value;
                PropertyChanged.Raise(() => Coordinate);
            }
        }
        public MapPoint Position
        {
            get { return _position; }
            private set
            {
                _position = value;
                PropertyChanged.Raise(() => Position);
            }
        }

        /// <summary>
        /// Set to true by SetIsObsolete and cleared by each SetLastUpdateTime call.
        /// </summary>
        public bool IsObsolete
        {
            get { return _isObsolete; }
            set
            {
                _isObsolete = value;
                PropertyChanged.Raise(() => IsObsolete);
            }
        }
        public bool IsImmortal
        {
            get { return _isImmortal; }
            set
            {
                _isImmortal = value;
                PropertyChanged.Raise(() => IsImmortal);
            }
        }
        #endregion

        #region AisObjectData overrides (all props should be in PropertyChanged as well)
        /// <summary>
        /// Also announces NameOrMmsi, because that label falls back to the MMSI number.
        /// </summary>
        public new int MmsiNbr
        {
            get
            {
                return base.MmsiNbr;
            }
            set
            {
                if (base.MmsiNbr != value)
                {
                    base.MmsiNbr = value;
                    NotifyPropertyChanged("MmsiNbr");
                    NotifyPropertyChanged("NameOrMmsi");
                }
            }
        }
        public new bool IsMyShip
        {
            get
            {
                return base.IsMyShip;
            }
            set
            {
                base.IsMyShip = value;
                PropertyChanged.Raise(() => IsMyShip);
                NotifyPropertyChanged("IsMyShip");
            }
        }
        public new char Channel
        {
            get
            {
                return base.Channel;
            }
            set
            {
                if (base.Channel != value)
                {
                    base.Channel = value;
                    NotifyPropertyChanged("Channel");
                }
            }
        }
        public new AisClassType AisClass
        {
            get
            {
                return base.AisClass;
            }
            set
            {
                if (base.AisClass != value)
                {
                    base.AisClass = value;
                    NotifyPropertyChanged("AisClass");
                }
            }
        }
        /// <summary>
        /// Hides the base Lon with its own field, so code that reads Lon through an AisObjectData
        /// reference sees the base value and not this one; the setter has no equality check, so
        /// callers compare before they assign.
        /// </summary>
        public new double? Lon
        {
            get { return _lon; }
            set
            {
                _lon = value;
                PropertyChanged.Raise(()=>Lon);
            }
        }
        public new double? Lat
        {
            get { return _lat; }
            set
            {
                _lat = value;
                PropertyChanged.Raise(() => Lat);
            }
        }
        /// <summary>
        /// The setter changes the base value and notifies only when the new value differs; nullable
        /// comparison treats null and a value as different.
        /// </summary>
        public new double? Sog
        {
            get
            {
                return base.Sog;
            }
            set
            {
                if (base.Sog != value)
                {
                    base.Sog = value;
                    NotifyPropertyChanged("Sog");
                }
            }
        }
        public new double? Cog
        {
            get
            {
                return base.Cog;
            }
            set
            {
                if (base.Cog != value)
                {
                    base.Cog = value;
                    NotifyPropertyChanged("Cog");
                }
            }
        }
        public new int? Heading
        {
            get
            {
                return base.Heading;
            }
            set
            {
                if (base.Heading != value)
                {
                    base.Heading = value;
                    NotifyPropertyChanged("Heading");
                }
            }
        }
        public new NavStatus NavStatus
        {
            get
            {
                return base.NavStatus;
            }
            set
            {
                if (base.NavStatus != value)
                {
                    base.NavStatus = value;
                    NotifyPropertyChanged("NavStatus");
                }
            }
        }
        public new ShipAndCargoClassification ShipAndCargo
        {
            get
            {
                return base.ShipAndCargo;
            }
            set
            {
                if (base.ShipAndCargo != value)
                {
                    base.ShipAndCargo = value;
                    NotifyPropertyChanged("ShipAndCargo");
                }
            }
        }
        /// <summary>
        /// Announces NameOrMmsi as well, since that text depends on Name.
        /// </summary>
        public new string Name
        {
            get { return base.Name; }
            set
            {
                if (base.Name != value)
                {
                    base.Name = value;
                    NotifyPropertyChanged("Name");
                    NotifyPropertyChanged("NameOrMmsi");
                    PropertyChanged.Raise(() => Name);
                }
            }
        }
        /// <summary>
        /// Picks the first non-blank of Name, CallSign and the MMSI number; for example, a blank
        /// name with call sign "ABC" gives "ABC", and with both blank it gives the MMSI digits.
        /// </summary>
        public string NameOrMmsi
        {
            get { return string.IsNullOrWhiteSpace(Name) ? (string.IsNullOrWhiteSpace(CallSign) ? MmsiNbr.ToString() : CallSign) : Name; }
        }

        /// <summary>
        /// Empty unless both CPA and TCPA are known; TCPA uses the TimeSpan "c" format, so 600
        /// seconds shows as 00:10:00.
        /// </summary>
        public string CpaTcpaFormated
        {
            get
            {
                return Cpa.HasValue && Tcpa.HasValue
                    ? string.Format("CPA={0} TCPA={1:c}",
                        new DistanceConverter().Convert(Cpa.Value, null, null, null), Tcpa)
                    : string.Empty;
            }
        }

        /// <summary>
        /// Announces NameOrMmsi too, because the call sign is the label's second choice.
        /// </summary>
        public new string CallSign
        {
            get
            {
                return base.CallSign;
            }
            set
            {
                if (base.CallSign != value)
                {
                    base.CallSign = value;
                    NotifyPropertyChanged("CallSign");
                    NotifyPropertyChanged("NameOrMmsi");
                    PropertyChanged.Raise(() => CallSign);
                }
            }
        }
        public new string Destination
        {
            get
            {
                return base.Destination;
            }
            set
            {
                if (base.Destination != value)
                {
                    base.Destination = value;
                    NotifyPropertyChanged("Destination");
                }
            }
        }
        public new double? Draught
        {
            get
            {
                return base.Draught;
            }
            set
            {
                if (base.Draught != value)
                {
                    base.Draught = value;
                    NotifyPropertyChanged("Draught");
                }
            }
        }
        public new int? Rot
        {
            get
            {
                return base.Rot;
            }
            set
            {
                if (base.Rot != value)
                {
                    base.Rot = value;
                    NotifyPropertyChanged("Rot");
                }
            }
        }
        public new int ImoNbr
        {
            get
            {
                return base.ImoNbr;
            }
            set
            {
                if (base.ImoNbr != value)
                {
                    base.ImoNbr = value;
                    NotifyPropertyChanged("ImoNbr");
                }
            }
        }

        #endregion

        #region TCPA/CPA

        /// <summary>
        /// True only when SetCpaTcpa got a usable value for both CPA and TCPA.
        /// </summary>
        public bool TcpaCpaAvailable { get; set; }

        public TimeSpan? Tcpa
        {
            get { return _tcpa; }
            set
            {
                _tcpa = value;
                PropertyChanged.Raise(() => Tcpa);
            }
        }

        /// <summary>
        /// Holds the truncated CPA passed to SetCpaTcpa; UpdateMapElement sets it again to raise a
        /// fresh notification.
        /// </summary>
        public int? Cpa
        {
            get { return _cpa; }
            set
            {
                _cpa = value;
                PropertyChanged.Raise(() => Cpa);
            }
        }

        /// <summary>
        /// Distance and Bearing are written by SetBearing, which announces them by name because
        /// these auto-properties do not notify.
        /// </summary>
        public int? Distance { get; set; }

        public double? Bearing { get; set; }

        /// <summary>
        /// Worked out by SetCpaTcpa and copied into IsDangerous by UpdateMapElement.
        /// </summary>
        public bool CollisionWarning { get; set; }


        #endregion //TCPA/CPA
        /// <summary>
        /// Built by SetMsg5Data from the month, day, hour and minute fields; it is null when those
        /// do not form a valid date.
        /// </summary>
        public DateTime? Eta { get; private set; }
        #region Static Msg5 data
        /// <summary>
        /// Length and Beam are the sums of the dimension pairs from messages 5, 19, 21 and 24, and
        /// stay null until a message brings a positive pair.
        /// </summary>
        public int? Length { get; private set; }
        public int? Beam { get; private set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Starts with no CPA, TCPA, distance, bearing or dimensions, and neither obsolete nor
        /// immortal.
        /// </summary>
        public AisTargetInfo(AisPluginProperties properties)
        {
            _properties = properties;
            Tcpa = null;
            Cpa = null;
            TcpaCpaAvailable = false;
            Distance = null;
            Bearing = null;
            IsObsolete = false;
            IsImmortal = false;
            Length = null;
            Beam = null;
            
            // The minimum date makes the target read as never updated until its first message sets
            // the real time.
            LatestUpdate = DateTime.MinValue;
        }

        #endregion //Constructor

        ~AisTargetInfo()
        {
        }

        #region PublicMethods

        /// <summary>
        /// Called by the control
        /// Updates some information according to the data and the user's settings
        /// </summary>
        /// <param name="labelsVisible"></param>
        /// <param name="speedVectorsVisible"></param>
        /// <param name="headingVisible"></param>
        /// <param name="passTrackVisible"></param>
        public void UpdateMapElement( bool labelsVisible, bool speedVectorsVisible, bool headingVisible, bool passTrackVisible)
        {
            // The whole refresh is skipped until a position message has set Position, so a target
            // known only from static data never receives display values.
            Logger.Debug("started");

            if (Position != null) // check for "odd" AisTargetInfo
            {
                // The self-assignments below go through notifying setters and re-announce the
                // current values to bound views.
                Mmsi = MmsiNbr;
                Position = Position;

                // Mirrors the obsolete flag, which SetIsObsolete and SetLastUpdateTime keep
                // current, into the lost-signal display.
                IsLostSignal = IsObsolete;
                // Moving needs both speed and course plus a speed above zero; for example, Sog 0.0
                // with Cog 90 counts as stopped.
                if (Sog.HasValue && Cog.HasValue && Sog > 0.0)
                {
                    IsMoving = true;
                }
                else
                {
                    IsMoving = false;
                }

                // Re-announces CPA and TCPA only when both are present.
                if (Cpa.HasValue && Tcpa.HasValue)
                {
                    Cpa = Cpa.Value;
                    Tcpa = Tcpa.Value;
                }

                // Heading availability is worked out again on each call; when neither heading nor
                // course can be used, HeadingFlag keeps its previous value.
                IsHeadingAvailable = false;

                // The reported heading wins; without it a course above zero stands in, so Heading
                // null with Cog 45 gives HeadingAngle 45, and Cog 0 leaves no heading.
                if (!Heading.HasValue)
                {
                    if (Cog.HasValue && Cog > 0.0)
                    {
                        HeadingAngle = Cog.Value;
                        IsHeadingAvailable = true;
                    }
                }
                else
                {
                    HeadingAngle = Heading.Value;
                    IsHeadingAvailable = true;
                }
                if (IsHeadingAvailable)
                {
                    if (Rot.HasValue && Rot.Value != 0)
                    {
                        // A negative rate of turn is shown as a turn to the left, and any other
                        // non-zero value as a turn to the right. Zero or a missing value shows
                        // straight ahead.
                        HeadingFlag = Rot.Value < 0
                            ? HeadingFlagDirection.Left
                            : HeadingFlagDirection.Right;
                    }
                    else
                    {
                        HeadingFlag = HeadingFlagDirection.Ahead;
                    }
                }

                // Builds the label from NameOrMmsi and the class name, for example "ALPHA
                // (AIS_Inland)".
                VesselName = String.Format("{0} ({1})", NameOrMmsi, ("AIS_" + Enum.GetName(typeof (AisClassType), AisClass)));
                // Base stations and ATON targets are flagged so the view can draw them differently
                // from vessels.
                IsBaseOrAton = AisClass == AisClassType.Base || AisClass == AisClassType.ATON;
                NavStatus = NavStatus;
                ShipAndCargo = ShipAndCargo;
                if (Sog != null) Sog = Sog.Value;
                if (Cog != null) Cog = Cog.Value;

                // Captures the update time as of this refresh, as the comment on LatestMsgTime
                // explains.
                LatestMsgTime = LatestUpdate;
                // Uses the Length and Beam worked out by the last static message; the text changes
                // only when DimA is positive.
                if (DimA > 0)
                    Dimension = string.Format("{0} x {1}", Length, Beam);

                IsDangerous = CollisionWarning;

                // The "MapElement" name tells listeners that a full refresh finished.
                NotifyPropertyChanged("MapElement");
                Logger.Debug("ended");

            }
        }

        /// <summary>
        /// Method for updating all of the relevant information attached to AIS target from the AIS message type 1, 2 or 3
        /// </summary>
        /// <param name="aisData">Struct which contains all of the information from the AIS message which is attached to AIS target</param>
        public void SetMsg123Data(AisObjectData aisData)
        {
            Logger.Debug("started");
            // The outer comparisons keep the unguarded Lat and Lon setters from raising
            // notifications when a repeat report carries the same values.
            if (Lat != aisData.Lat)
            {
                Lat = aisData.Lat;
            }
            if (Lon != aisData.Lon)
            {
                Lon = aisData.Lon;
            }
            if (Sog != aisData.Sog)
            {
                Sog = aisData.Sog;
            }
            if (Heading != aisData.Heading)
            {
                Heading = aisData.Heading;
            }
            if (Cog != aisData.Cog)
            {
                Cog = aisData.Cog;
            }
            if (Rot != aisData.Rot)
            {
                Rot = aisData.Rot;
            }
            if (NavStatus != aisData.NavStatus)
            {
                NavStatus = aisData.NavStatus;
            }

            // A message without a position keeps the last map position.
            if (Lon.HasValue && Lat.HasValue) SetPosition(Lon.Value, Lat.Value);
            // Restamps the time and clears the obsolete flag for every position report, even one
            // without coordinates.
            SetLastUpdateTime();
            Logger.Debug("ended");
        }

        /// <summary>
        /// Method for updating all of the relevant information attached to AIS target from the AIS message type 5
        /// </summary>
        /// <param name="aisData">Struct which contains all of the information from the AIS message which is attached to AIS target</param>
        public void SetMsg5Data( AisObjectData aisData)
        {
            Logger.Debug("started");
            // Static and voyage data: name, type, call sign, destination, IMO number, dimensions,
            // draught and ETA.
            if (Name != aisData.Name)
            {
                Name = aisData.Name;
            }

            if (ShipAndCargo != aisData.ShipAndCargo)
            {
                ShipAndCargo = aisData.ShipAndCargo;
            }

            if (CallSign != aisData.CallSign)
            {
                CallSign = aisData.CallSign;
            }

            if (Destination != aisData.Destination)
            {
                Destination = aisData.Destination;
            }
            if (ImoNbr != aisData.ImoNbr)
            {
                ImoNbr = aisData.ImoNbr;
            }

            // The four dimensions are copied every time, but Length and Beam are recomputed only
            // for a positive pair; for example, DimA 50 and DimB 20 give Length 70, while all
            // zeros keep the earlier Length.
            DimA = aisData.DimA;
            DimB = aisData.DimB;
            DimC = aisData.DimC;
            DimD = aisData.DimD;
            if (DimA > 0 || DimB > 0)
            {
                Length = DimA + DimB;
                NotifyPropertyChanged("Length");
            }
            if (DimC > 0 || DimD > 0)
            {
                Beam = DimC + DimD;
                NotifyPropertyChanged("Beam");
            }

            // The Draught setter already notifies on change, so this adds a second notification
            // for the same name.
            if (Draught != aisData.Draught)
            {
                Draught = aisData.Draught;
                NotifyPropertyChanged("Draught");
            }
            
            // The raw ETA parts are kept even when they do not make a valid date.
            EtaMonth = aisData.EtaMonth;
            EtaDay = aisData.EtaDay;
            EtaHour = aisData.EtaHour;
            EtaMinute = aisData.EtaMinute;
            // Cleared first so that an invalid ETA in a later message removes the earlier one
            // rather than keeping it.
            Eta = null;
            // The month must be 1 to 12 and the day at least 1 before a date is tried.
            if (aisData.EtaMonth >= 1 && aisData.EtaMonth <= 12 && aisData.EtaDay >= 1)
            {
                // The message has no year, so a month before the current one is placed in the next
                // year; for example, in November an ETA month of 2 gives February of next year.
                var year = EtaMonth < DateTime.Now.Month ? DateTime.Now.Year + 1 : DateTime.Now.Year;
                // Rules out days past the end of the month, such as 30 February, which would make
                // the DateTime constructor throw; in that case Eta stays null.
                if (EtaDay <= DateTime.DaysInMonth(year, EtaMonth))
                {
                    // An hour outside 0 to 23 or a minute outside 0 to 59 becomes 0, so hour 24
                    // and minute 60 give midnight exactly.
                    var etaHour = EtaHour >= 0 && EtaHour < 24 ? EtaHour : 0;
                    var etaMinute = EtaMinute >= 0 && EtaMinute < 60 ? EtaMinute : 0;
                    Eta = new DateTime(year, EtaMonth, EtaDay, etaHour, etaMinute, 0);
                }
            }
            // Eta is announced even when it did not change or is null.
            NotifyPropertyChanged("Eta");
            SetLastUpdateTime();
            Logger.Debug("ended");
        }

        /// <summary>
        /// Fills the inland fields from the InlandSpecific part of the data; it leaves position and
        /// update time alone, so it neither restamps the target nor clears the obsolete flag.
        /// </summary>
        public void SetMsg8Data(AisObjectData aisData)
        {
            Logger.Debug("started - Inland AIS data" );
            // Copies blue sign, ENI, size, ERI type, hazard code, draught, load state and quality
            // flags into notifying properties.
            BlueSign = aisData.InlandSpecific.BlueSign;
            Eni = aisData.InlandSpecific.Eni;
            // Length and beam arrive as integers and are divided by 10, so 1105 becomes 110.5.
            ShipLength = aisData.InlandSpecific.ShipLength / 10.0;
            ShipBeam = aisData.InlandSpecific.ShipBeam / 10.0;
            Eri = aisData.InlandSpecific.Eri;
            EriText = EriDecoder.GetShipName(aisData.InlandSpecific.Eri);
            // The ERI code also replaces ShipAndCargo with the matching AIS type from EriDecoder,
            // overriding a type set by message 5.
            ShipAndCargo = (ShipAndCargoClassification)EriDecoder.GetAisCode(aisData.InlandSpecific.Eri);
            HazardousCargo = aisData.InlandSpecific.HazardousCargo;
            // The draught arrives as an integer and is divided by 100, so 250 becomes 2.5.
            MaxStaticDraught = aisData.InlandSpecific.MaxStaticDraught / 100.0;
            IsLoaded = aisData.InlandSpecific.IsLoaded;
            // A value of 1 means "loaded", 2 means "unloaded", and any other value shows "-".
            IsLoadedText = aisData.InlandSpecific.IsLoaded == 1 ? "loaded" : (aisData.InlandSpecific.IsLoaded == 2 ? "unloaded" : "-");
            // Each quality flag reads "high" only for 1 and "low" for every other value, 0
            // included.
            CourseQ = aisData.InlandSpecific.CourseQ == 1 ? "high" : "low";
            HeadingQ = aisData.InlandSpecific.HeadingQ == 1 ? "high" : "low";
            SpeedQ = aisData.InlandSpecific.SpeedQ == 1 ? "high" : "low";

            Logger.Debug("ended");
        }

        /// <summary>
        /// Method for updating all of the relevant information attached to AIS target from the AIS message type 18
        /// </summary>
        /// <param name="aisData">Struct which contains all of the information from the AIS message which is attached to AIS target</param>
        public void SetMsg18Data(AisObjectData aisData)
        {
            Logger.Debug("started");

            // Takes position, speed, heading and course like messages 1 to 3, but not rate of turn
            // or navigation status.
            if (Lat != aisData.Lat)
            {
                Lat = aisData.Lat;
            }
            if (Lon != aisData.Lon)
            {
                Lon = aisData.Lon;
            }
            if (Sog != aisData.Sog)
            {
                Sog = aisData.Sog;
            }
            if (Heading != aisData.Heading)
            {
                Heading = aisData.Heading;
            }
            if (Cog != aisData.Cog)
            {
                Cog = aisData.Cog;
            }

            // Both coordinates are needed before the map position moves.
            if (Lon.HasValue && Lat.HasValue) SetPosition(Lon.Value, Lat.Value);
            SetLastUpdateTime();
        }

        /// <summary>
        /// Method for updating all of the relevant information attached to AIS target from the AIS message type 19
        /// </summary>
        /// <param name="aisData">Struct which contains all of the information from the AIS message which is attached to AIS target</param>
        public void SetMsg19Data(AisObjectData aisData)
        {
            // Takes the position block of message 18 together with the name, type and dimensions.
            if (Lat != aisData.Lat)
            {
                Lat = aisData.Lat;
            }
            if (Lon != aisData.Lon)
            {
                Lon = aisData.Lon;
            }
            if (Sog != aisData.Sog)
            {
                Sog = aisData.Sog;
            }
            if (Heading != aisData.Heading)
            {
                Heading = aisData.Heading;
            }
            if (Cog != aisData.Cog)
            {
                Cog = aisData.Cog;
            }

            if (Name != aisData.Name)
            {
                Name = aisData.Name;
            }

            if (ShipAndCargo != aisData.ShipAndCargo)
            {
                ShipAndCargo = aisData.ShipAndCargo;
            }

            // Same dimension rule as SetMsg5Data: the raw values are always copied, and Length and
            // Beam change only for positive pairs.
            DimA = aisData.DimA;
            DimB = aisData.DimB;
            DimC = aisData.DimC;
            DimD = aisData.DimD;
            // Example: DimA 0 and DimB 12 still gives Length 12, because one positive value is
            // enough.
            if (DimA > 0 || DimB > 0)
            {
                Length = DimA + DimB;
                NotifyPropertyChanged("Length");
            }
            if (DimC > 0 || DimD > 0)
            {
                Beam = DimC + DimD;
                NotifyPropertyChanged("Beam");
            }
            if (Lon.HasValue && Lat.HasValue) SetPosition(Lon.Value, Lat.Value);
            SetLastUpdateTime();
            Logger.Debug("ended");
        }

        /// <summary>
        /// Method for updating all of the relevant information attached to AIS target from the AIS message type 4
        /// </summary>
        /// <param name="aisData">Struct which contains all of the information from the AIS message which is attached to AIS target</param>
        public void SetMsg4Data(AisObjectData aisData)
        {
            Logger.Debug("started");

            // Only the position is taken; no speed, course or static data is copied.
            if (Lat != aisData.Lat)
            {
                Lat = aisData.Lat;
            }
            if (Lon != aisData.Lon)
            {
                Lon = aisData.Lon;
            }

            if (Lon.HasValue && Lat.HasValue) SetPosition(Lon.Value, Lat.Value);
            SetLastUpdateTime();
            Logger.Debug("ended");
        }


        /// <summary>
        /// Method for updating all of the relevant information attached to AIS target from the AIS message type 21
        /// </summary>
        /// <param name="aisData">Struct which contains all of the information from the AIS message which is attached to AIS target</param>
        public void SetMsg21Data(AisObjectData aisData)
        {
            Logger.Debug("started");

            if (Lat != aisData.Lat)
            {
                Lat = aisData.Lat;
            }
            if (Lon != aisData.Lon)
            {
                Lon = aisData.Lon;
            }

            // Takes position, name, type and dimensions, without speed or course.
            if (Name != aisData.Name)
            {
                Name = aisData.Name;
            }

            if (ShipAndCargo != aisData.ShipAndCargo)
            {
                ShipAndCargo = aisData.ShipAndCargo;
            }

            DimA = aisData.DimA;
            DimB = aisData.DimB;
            DimC = aisData.DimC;
            DimD = aisData.DimD;
            if (DimA > 0 || DimB > 0)
            {
                Length = DimA + DimB;
                NotifyPropertyChanged("Length");
            }
            if (DimC > 0 || DimD > 0)
            {
                Beam = DimC + DimD;
                NotifyPropertyChanged("Beam");
            }

            if (Lon.HasValue && Lat.HasValue) SetPosition(Lon.Value, Lat.Value);
            SetLastUpdateTime();

            Logger.Debug("ended");
        }

        /// <summary>
        /// Takes static data only, so no position moves, but the update time is still restamped.
        /// </summary>
        public void SetMsg24Data(AisObjectData aisData)
        {
            Logger.Debug("started");

            if (ShipAndCargo != aisData.ShipAndCargo)
            {
                ShipAndCargo = aisData.ShipAndCargo;
            }

            // A null or empty name is ignored so that it does not wipe a known name.
            if (!string.IsNullOrEmpty(aisData.Name) && Name != aisData.Name)
            {
                Name = aisData.Name;
            }

            // Unlike the name, an empty call sign replaces the stored one.
            if (CallSign != aisData.CallSign)
            {
                CallSign = aisData.CallSign;
            }
            // Dimensions follow the same rule as the other static messages.
            DimA = aisData.DimA;
            DimB = aisData.DimB;
            DimC = aisData.DimC;
            DimD = aisData.DimD;
            if (DimA > 0 || DimB > 0)
            {
                Length = DimA + DimB;
                NotifyPropertyChanged("Length");
            }
            if (DimC > 0 || DimD > 0)
            {
                Beam = DimC + DimD;
                NotifyPropertyChanged("Beam");
            }

            SetLastUpdateTime();

            Logger.Debug("ended");
        }
        /// <summary>
        /// Method for updating CPA and TCPA values
        /// </summary>
        /// <param name="cpa">new for CPA value</param>
        /// <param name="tcpa">new value for TCPA value</param>
        public void SetCpaTcpa(double? cpa, double? tcpa)
        {
            Logger.Debug("started");
            // Starts as available and is cleared by either check below that fails.
            TcpaCpaAvailable = true;
            // A missing, NaN or negative CPA gives null and marks the pair as unavailable.
            if (cpa.HasValue == false || Double.IsNaN(cpa.Value) || cpa.Value < 0)
            {
                Cpa = null;
                TcpaCpaAvailable = false;
            }
            else
            {

                // The cast truncates, so 1000.7 is stored as 1000.
                Cpa = (int) cpa.Value;
            }
            if (tcpa.HasValue == false || Double.IsNaN(tcpa.Value) || tcpa.Value < 0)
            {
                Tcpa = null;
                TcpaCpaAvailable = false;
            }
            else
            {
                // The value is taken as seconds and truncated, so 600.9 becomes 10 minutes.
                Tcpa = new TimeSpan(0, 0, (int) tcpa.Value);
            }

            // A warning needs both values, a TCPA under 30 minutes and a CPA below 1852; for
            // example, CPA 1000 with TCPA 600 s warns, while TCPA 1800 s, exactly 30 minutes, does
            // not.
            if (TcpaCpaAvailable == true
                && Tcpa != null
                && Tcpa.Value.TotalSeconds >= 0
                && Cpa >= 0 && Tcpa.Value.TotalMinutes < 30
                && Cpa < 1852)
            {
                CollisionWarning = true;
            }
            else
                CollisionWarning = false;

            // Cpa and Tcpa already raised through their setters; these string notifications also
            // cover the derived text, the availability flag and the warning, which have no
            // notifying setters.
            NotifyPropertyChanged("Cpa");
            NotifyPropertyChanged("Tcpa");
            NotifyPropertyChanged("CpaTcpaFormated");
            NotifyPropertyChanged("TcpaCpaAvailable");
            NotifyPropertyChanged("CollisionWarning");
            Logger.Debug("ended");
        }



        /// <summary>
        /// Method for updating distance and bearing to AIS target
        /// </summary>
        /// <param name="dist">Distance to AIS target</param>
        /// <param name="bearing">Bearing to AIS target</param>
        public void SetBearing(double dist, double bearing)
        {
            Logger.Debug("started");
            // Compares the double with the stored truncated int, so 123.9 is stored as 123 and
            // still differs from it on the next call.
            if (dist != Distance)
            {
                // NaN distance clears Distance to null; other values are truncated toward zero.
                if (double.IsNaN(dist))
                {
                    Distance = null;
                }
                else
                {
                    Distance = (int) dist;
                }
                NotifyPropertyChanged("Distance");
            }

            // A NaN bearing clears Bearing to null and raises the notification again on every call
            // that passes NaN.
            if (double.IsNaN(bearing) || bearing != Bearing)
            {
                if (double.IsNaN(bearing))
                {
                    Bearing = null;
                }
                else
                {
                    Bearing = bearing;
                }
                NotifyPropertyChanged("Bearing");
            }
            Logger.Debug("ended");

        }

        /// <summary>
        /// Sets Corrected meridian longitude and latitude values with use of MapPoint type
        /// </summary>
        /// <param name="lon">Longitude value</param>
        /// <param name="lat">Latitude value</param>
        private void SetPosition(double lon, double lat)
        {
            Logger.Debug("started");
            // MapPoint is built with x as longitude and y as latitude, with no projection applied.
            Coordinate = new Coordinate(lon, lat);
            Position = new MapPoint(lon, lat);
            Logger.Debug("ended");
        }

        /// <summary>
        /// Method for updating LatestUpdate time with the time when method is called, shows the last time that this AisTagetInfo was updated
        /// </summary>
        public void SetLastUpdateTime()
        {
            Logger.Debug("started");
            // A fresh message clears the obsolete mark; IsLostSignal follows on the next
            // UpdateMapElement call.
            IsObsolete = false;
            NotifyPropertyChanged("IsObsolete");
            // Must be set before UpdateAgeLeft, which measures the age from this time; straight
            // after, the age is about zero and AgeLeft becomes 100.
            LatestUpdate = DateTime.Now;
            NotifyPropertyChanged("LatestUpdate");
            UpdateAgeLeft();
            Logger.Debug("ended");

        }

        /// <summary>
        /// Method for updating AIS channel data to AIS target
        /// </summary>
        /// <param name="aisChannel">AIS channel character ('A','B','1','2')</param>
        public void SetChannel(char aisChannel)
        {
            Logger.Debug("started");
            // The Channel setter also checks for change, so an unchanged channel raises nothing.
            if (aisChannel != Channel)
            {
                Channel = aisChannel;
            }
            Logger.Debug("ended");

        }

        /// <summary>
        /// Method for updating AIS class data {A,B,BaseStation,SAR}
        /// </summary>
        /// <param name="aisClass">AIS Class {A,B,BaseStation,SAR}</param>
        public void SetClass(AisClassType aisClass)
        {
            // Called after every accepted message; once a target is Inland it keeps that class.
            Logger.Debug("started");
            if (AisClass != AisClassType.Inland && aisClass != AisClass)
            {
                //Set class only if it is not inland. If aisClass was set to 
                //Inland somewhere else, we should not change that.
                AisClass = aisClass;
            }
            Logger.Debug("ended");

        }

        /// <summary>
        /// Recomputes the remaining-age percentage from the clock and notifies only when its
        /// whole-number value changes.
        /// </summary>
        public void UpdateAgeLeft()
        {
            Logger.Debug("started");

            // Subtracts the whole seconds since the last update from the configured maximum age.
            int ageLeft = _properties.MaxAisTargetAge - (int) CurrentAge.TotalSeconds;
            // Clamps at zero so that an expired target shows 0 rather than a negative value; an
            // age of 700 with a maximum of 600 gives 0.
            var actualAgeLeft = Math.Max(0, ageLeft);
            // Turns the remainder into a percentage: 450 left out of 600 gives 75.0.
            double ageLeftPercent = (double)actualAgeLeft / _properties.MaxAisTargetAge * 100.0;
            // The truncated percentage is compared so that notifications come at most once per
            // percent step.
            if (AgeLeft != (int) ageLeftPercent)
            {
                AgeLeft = (int) ageLeftPercent;
                NotifyPropertyChanged("CurrentAge");
                NotifyPropertyChanged("AgeLeft");
                NotifyPropertyChanged("LatestUpdate");
            }
            Logger.Debug("ended");
        }

        #endregion //PublicMethods

        #region Data update

        /// <summary>
        /// Method with which we update all of the information attached to AIS target which is decoded from ais Message
        /// </summary>
        /// <param name="aisData">Struct which contains AIS message information</param>
        /// <param name="aisChannel">AIS channel character ('A','B','1','2')</param>
        /// <returns></returns>
        public bool UpdateAisData(AisObjectData aisData, char aisChannel)
        {
            Logger.Debug("started");
            // Message ids 1, 2, 3, 4, 5, 8, 18, 19, 21 and 24 are handled; any other id returns
            // false at once without touching channel, own-ship or class data.
            switch (aisData.MsgId)
            {
                case 1:
                case 2:
                case 3:
                    SetMsg123Data(aisData);
                    break;
                case 4:
                    SetMsg4Data(aisData);
                    break;
                case 5:
                    SetMsg5Data(aisData);
                    break;
                case 8:
                    SetMsg8Data(aisData);
                    break;
                case 18:
                    SetMsg18Data(aisData);
                    break;
                case 19:
                    SetMsg19Data(aisData);
                    break;
                case 21:
                    SetMsg21Data(aisData);
                    break;
                case 24:
                    SetMsg24Data(aisData);
                    break;
                // A false result tells the caller that nothing was updated.
                default: // wrong msg
                    return false;
            }
            // Channel, own-ship flag and class are applied after the message-specific update, for
            // every accepted message.
            SetChannel(aisChannel);
            IsMyShip = aisData.IsMyShip;
            // The own ship is placed at distance 0 and bearing 0 from itself.
            if (IsMyShip)
            {
                SetBearing(0, 0);
            }
            // Runs last; SetClass leaves a target alone once it is Inland.
            SetClass(aisData.AisClass);
            Logger.Debug("ended");
            return true;
        }

        /// <summary>
        /// Marks the target as stale; only SetLastUpdateTime clears the mark again.
        /// </summary>
        public void SetIsObsolete()
        {
            Logger.Debug("started");
            // Raises the extra notification only on the change from fresh to obsolete.
            if (!IsObsolete)
            {
                IsObsolete = true;
                NotifyPropertyChanged("IsObsolete");
            }
            // Set on every call so that the lost-signal display follows the obsolete state without
            // waiting for UpdateMapElement.
            IsLostSignal = IsObsolete;
            Logger.Debug("ended");
        }
        #endregion //Data update
        /// <summary>
        /// Raises PropertyChanged by string name; the name must match a property exactly for a
        /// binding to react.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            // The null check skips raising when no one has subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Turn direction shown on the heading line: Left for a negative rate of turn, Right for a
        /// positive one, and Ahead otherwise.
        /// </summary>
        public enum HeadingFlagDirection
        {
            Ahead = 0,
            Left = 1,
            Right = 2
        }
        
        /// <summary>
        /// One NLog logger for the class; each public step writes "started" and "ended" debug
        /// entries through it.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    }
}
