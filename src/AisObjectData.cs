/*
 * Holds the fields decoded from one AIS message. The Set*FromNmea methods turn raw message
 * integers into usable units and store a "not available" sentinel as null. Readers can therefore
 * test HasValue and never see a sentinel. For example, a raw speed of 1023 becomes null, and 125
 * becomes 12.5.
 */
using System;

namespace AisPlugin
{
    public class AisObjectData
    {
        public int MsgId;
        public int MmsiNbr;
        public char Channel;
        public AisClassType AisClass;
        public double? Lat;
        public double? Lon;
        public double? Sog;
        public int? Heading;
        public double? Cog;
        public NavStatus NavStatus;
        public ShipAndCargoClassification ShipAndCargo;
        public string CallSign;
        public string Name;
        public string Destination;
        public int EtaMonth;
        public int EtaDay;
        public int EtaHour;
        public int EtaMinute;
        public int DimA;
        public int DimB;
        public int DimC;
        public int DimD;
        public double? Draught;
        public int? Rot;
        public PosFixTypes PosFixType;
        public int PosAccuracy;
        public int AtonType;
        public int Utc;
        public int Dte;
        public int ImoNbr;
        public int AisVersion;
        public InlandSpecificData InlandSpecific;
        public bool IsMyShip;
       
        /// <summary>
        /// The nullable fields would start as null anyway. Creating InlandSpecific here lets
        /// SetBlueSign, and readers of InlandSpecific.Eni, use it without a null check.
        /// </summary>
        public AisObjectData()
        {
            this.Lat = null;
            this.Lon = null;
            this.Cog = null;
            this.Sog = null;
            this.NavStatus = NavStatus.Not_defined;
            this.AisClass = AisClassType.Unknown;
            this.InlandSpecific = new InlandSpecificData();
        }

        /// <summary>
        /// A raw 0 means not available. Any other value is in tenths, so 57 is stored as 5.7.
        /// </summary>
        public void SetDraughtFromNmea(int val)
        {
            this.Draught = CheckDblValueNotAvailable(val, 0);
            this.Draught = this.Draught == null ? null : (double?)(this.Draught / 10.0);
        }
        /// <summary>
        /// 1023 is the sentinel. Other values are tenths, so 125 becomes 12.5.
        /// </summary>
        public void SetSogFromNmea(int val)
        {
            this.Sog = CheckDblValueNotAvailable(val, 1023);
            this.Sog = this.Sog == null ? null : (double?)(this.Sog / 10.0);
        }
        /// <summary>
        /// 3600 is the sentinel. 2705 becomes 270.5.
        /// </summary>
        public void SetCogFromNmea(int val)
        {
            this.Cog = CheckDblValueNotAvailable(val, 3600);
            this.Cog = this.Cog == null ? null : (double?)(this.Cog / 10.0);
        }
        /// <summary>
        /// Only -128 becomes null. Every other raw value is stored as it is, with no scaling.
        /// </summary>
        public void SetRotFromNmea(int val)
        {
            this.Rot = CheckIntValueNotAvailable(val, -128);
        }
        /// <summary>
        /// 511 becomes null. Other values are stored unscaled.
        /// </summary>
        public void SetHeadingFromNmea(int val)
        {
            this.Heading = CheckIntValueNotAvailable(val, 511);
        }
        /// <summary>
        /// Stores the raw number as the enum value.
        /// </summary>
        public void SetNavStatusFromNmea(int val)
        {
            try
            {
                this.NavStatus = (NavStatus)val;
            }
            catch (Exception)
            {
                this.NavStatus = NavStatus.Not_defined;
            }
        }

        public void SetLonLatFromNmea(double lon, double lat)
        {
            // The raw values are in 1/10000 minute, so 181 and 91 degrees (not available) are
            // 181 x 600000 and 91 x 600000. Valid raw values are divided by 600000: 10,800,000
            // becomes 18.0.
            this.Lon = CheckDblValueNotAvailable(lon, 181 * 600000);
            this.Lon = this.Lon == null ? null : (double?)(this.Lon / 600000.0);

            this.Lat = CheckDblValueNotAvailable(lat, 91 * 600000);
            this.Lat = this.Lat == null ? null : (double?)(this.Lat / 600000.0);
        }
        /// <summary>
        /// The value is stored unchanged in InlandSpecific, which the constructor always creates.
        /// </summary>
        public void SetBlueSign(int val)
        {
            this.InlandSpecific.BlueSign = val;
        }
        #region Private methods
        /// <summary>
        /// This uses exact equality. The integer sentinels passed in, such as 181 x 600000, are
        /// exactly representable as doubles, so a raw value equal to them matches.
        /// </summary>
        private double? CheckDblValueNotAvailable(double val, double valueNotAvailable)
        {
            return val != valueNotAvailable ? val : (double?)null;
        }
        /// <summary>
        /// Returns the raw int widened to double so the caller can then divide it into a fractional
        /// value.
        /// </summary>
        private double? CheckDblValueNotAvailable(int val, int valueNotAvailable)
        {
            return val != valueNotAvailable ? val : (double?)null;
        }

        private int? CheckIntValueNotAvailable(int val, int valueNotAvailable)
        {
            return val != valueNotAvailable ? val : (int?)null;
        }
        #endregion
    }
}
