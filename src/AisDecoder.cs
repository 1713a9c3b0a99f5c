/*
 * Turns an AIS payload, made of six-bit characters taken from one or more NMEA encapsulation
 * sentences, into an AisObjectData record. ReadDataFromSentence joins the sentence payloads.
 * DecodeData expands each character into six '0'/'1' characters held in _bits. Decode then cuts
 * fields out of that string with GetBits and converts them with BinToInt, BinToDouble or BinToStr.
 * The message id in the first six bits decides which fields are read and which AisClassType is
 * set, and the enums and InlandSpecificData hold the codes and inland details the record carries.
 */
namespace AisPlugin {
    public class AisDecoder {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Expanded payload with one '0' or '1' per bit and six per payload character. It is null
        /// until DecodeData runs and is rebuilt on every decode.
        /// </summary>
        private string _bits;
        public AisObjectData AisObjectData { get; set; }
        public string AisEncodedData { get; set; }
        /// <summary>
        /// Returns the bit string of the last decode, or null before the first decode.
        /// </summary>
        public string AisBits {
            get { return _bits; }
        }
        /// <summary>
        /// Joins the group's payloads but does not decode them; Decode(bool) must be called
        /// afterwards to fill AisObjectData.
        /// </summary>
        public AisDecoder(GnssTool.NMEA.Sentences.EncapsulationGroup aisCompositSentence) {
            Logger.Debug("started");
            AisEncodedData = ReadDataFromSentence(aisCompositSentence);
            AisObjectData = new AisObjectData();
            Logger.Debug("ended");
        }
        /// <summary>
        /// Takes a payload that is already joined; Decode(bool) must still be called to fill
        /// AisObjectData.
        /// </summary>
        public AisDecoder(string aisData) {
            Logger.Debug("started");
            AisEncodedData = aisData;
            AisObjectData = new AisObjectData();
            Logger.Debug("ended");
        }
        /// <summary>
        /// Leaves AisEncodedData and AisObjectData null, so only the Decode overload that takes a
        /// group works after it; Decode(bool) would fail on the null payload.
        /// </summary>
        public AisDecoder() {
        }
        /// <summary>
        /// Resets the payload and the record from the group, then decodes. Any exception is logged
        /// and the record is returned as far as it got. The inner result is discarded, so an
        /// unsupported message type still returns the record, with MsgId and MmsiNbr set, rather
        /// than null.
        /// </summary>
        public AisObjectData Decode(GnssTool.NMEA.Sentences.EncapsulationGroup aisCompositSentence, bool isMyShip) {
            AisEncodedData = ReadDataFromSentence(aisCompositSentence);
            AisObjectData = new AisObjectData();
            try {
                Decode(isMyShip);
            }
            catch (System.Exception ex) {
                Logger.Error("Error decode", ex);
            }
            return AisObjectData;
        }
        /// <summary>
        /// Expands the payload and fills the existing AisObjectData in place, then returns it. For
        /// a message id with no case below it returns null, but MsgId and MmsiNbr are still
        /// written. A payload too short for a field makes GetBits throw, and this overload does not
        /// catch that.
        /// </summary>
        public AisObjectData Decode(bool isMyShip) {
            Logger.Debug("started");
            // Must come first, because every GetBits call reads _bits and DecodeData is what
            // builds it.
            DecodeData();
            AisObjectData.MsgId = BinToInt(GetBits(1, 6));
            // Bits 7 and 8 are not read. The 30-bit value fits an int without reaching the sign
            // bit.
            AisObjectData.MmsiNbr = BinToInt(GetBits(9, 38));
            switch (AisObjectData.MsgId) {
                case 1:
                case 2:
                case 3:
                    //NavStatus;You must not change the order of calls!
                    AisObjectData.SetNavStatusFromNmea(BinToInt(GetBits(39, 42)));
                    // The rate of turn is signed, so its not-available value 0x80 reads as -128.
                    AisObjectData.SetRotFromNmea((int)BinToDouble(GetBits(43, 50)));
                    AisObjectData.SetSogFromNmea(BinToInt(GetBits(51, 60)));
                    AisObjectData.PosAccuracy = BinToInt(GetBits(61, 61));
                    // Longitude takes 28 bits and latitude 27. Both are read as two's complement,
                    // so a value whose top bit is set comes out negative.
                    AisObjectData.SetLonLatFromNmea(BinToDouble(GetBits(62, 89)), BinToDouble(GetBits(90, 116)));
                    AisObjectData.SetCogFromNmea(BinToInt(GetBits(117, 128)));
                    AisObjectData.SetHeadingFromNmea(BinToInt(GetBits(129, 137)));
                    AisObjectData.Utc = BinToInt(GetBits(138, 143));
                    AisObjectData.SetBlueSign(BinToInt(GetBits(144, 145)));
                    AisObjectData.AisClass = AisClassType.Class_A;
                    break;
                case 4:
                    AisObjectData.SetLonLatFromNmea(BinToDouble(GetBits(80, 107)), BinToDouble(GetBits(108, 134)));
                    AisObjectData.AisClass = AisClassType.Base;
                    break;
                case 5:
                    AisObjectData.AisVersion = BinToInt(GetBits(39, 40));
                    AisObjectData.ImoNbr = BinToInt(GetBits(41, 70));
                    AisObjectData.CallSign = BinToStr(GetBits(71, 112)).Trim();
                    AisObjectData.Name = BinToStr(GetBits(113, 232)).Trim();
                    int value = BinToInt(GetBits(233, 240));
                    // Codes 0 to 19 all become Undefined. Codes of 20 and above are cast without a
                    // range check, so 100 to 255 give unnamed enum values.
                    AisObjectData.ShipAndCargo = value < 20 ? ShipAndCargoClassification.Undefined : (ShipAndCargoClassification)value;
                    AisObjectData.DimA = BinToInt(GetBits(241, 249));
                    AisObjectData.DimB = BinToInt(GetBits(250, 258));
                    AisObjectData.DimC = BinToInt(GetBits(259, 264));
                    AisObjectData.DimD = BinToInt(GetBits(265, 270));
                    // Four bits can give 8 to 15, and those values have no PosFixTypes name.
                    AisObjectData.PosFixType = (PosFixTypes)BinToInt(GetBits(271, 274));
                    AisObjectData.SetDraughtFromNmea(BinToInt(GetBits(295, 302)));
                    AisObjectData.Destination = BinToStr(GetBits(303, 422)).Trim();
                    AisObjectData.Dte = BinToInt(GetBits(423, 423));
                    // The ETA fields sit between the fix type and the draught. Reading them after
                    // Destination works because each read indexes _bits directly.
                    AisObjectData.EtaMonth = BinToInt(GetBits(275, 278));
                    AisObjectData.EtaDay = BinToInt(GetBits(279, 283));
                    AisObjectData.EtaHour = BinToInt(GetBits(284, 288));
                    AisObjectData.EtaMinute = BinToInt(GetBits(289, 294));
                    AisObjectData.AisClass = AisClassType.Class_A;
                    break;
                case 8:
                    AisObjectData.InlandSpecific.ApplicationId = BinToInt(GetBits(41, 56));
                    // Only these two application ids carry the inland block. For any other id only
                    // ApplicationId is set, and AisClass keeps the value the record already had.
                    if (AisObjectData.InlandSpecific.ApplicationId == 10 || AisObjectData.InlandSpecific.ApplicationId == 12810) {
                        AisObjectData.InlandSpecific.Eni = BinToStr(GetBits(57, 104)).Trim();
                        AisObjectData.InlandSpecific.ShipLength = BinToDouble(GetBits(105, 117));
                        AisObjectData.InlandSpecific.ShipBeam = BinToDouble(GetBits(118, 127));
                        AisObjectData.InlandSpecific.Eri = (short)BinToInt(GetBits(128, 141));
                        // Resets the ship type for inland records, overwriting any value set
                        // earlier.
                        AisObjectData.ShipAndCargo = ShipAndCargoClassification.Undefined;
                        AisObjectData.InlandSpecific.HazardousCargo = (short)BinToInt(GetBits(142, 144));
                        AisObjectData.InlandSpecific.MaxStaticDraught = (short)BinToInt(GetBits(145, 155));
                        AisObjectData.InlandSpecific.IsLoaded = (short)BinToInt(GetBits(156, 157));
                        AisObjectData.InlandSpecific.SpeedQ = (short)BinToInt(GetBits(158, 158));
                        AisObjectData.InlandSpecific.CourseQ = (short)BinToInt(GetBits(159, 159));
                        AisObjectData.InlandSpecific.HeadingQ = (short)BinToInt(GetBits(160, 160));
                        AisObjectData.AisClass = AisClassType.Inland;
                    }
                    break;
                case 18:
                    // Bits 39-46 and bit 57 are not read. The position, course and heading layout
                    // is the same as in type 19.
                    AisObjectData.SetSogFromNmea(BinToInt(GetBits(47, 56)));
                    AisObjectData.SetLonLatFromNmea(BinToDouble(GetBits(58, 85)), BinToDouble(GetBits(86, 112)));
                    AisObjectData.SetHeadingFromNmea(BinToInt(GetBits(125, 133)));
                    AisObjectData.SetCogFromNmea(BinToInt(GetBits(113, 124)));
                    AisObjectData.AisClass = AisClassType.Class_B;
                    break;
                case 19:
                    AisObjectData.SetLonLatFromNmea(BinToDouble(GetBits(58, 85)), BinToDouble(GetBits(86, 112)));
                    AisObjectData.SetSogFromNmea(BinToInt(GetBits(47, 56)));
                    AisObjectData.SetHeadingFromNmea(BinToInt(GetBits(125, 133)));
                    AisObjectData.SetCogFromNmea(BinToInt(GetBits(113, 124)));
                    // Type 19 adds name, ship type and dimensions from bit 144 onward, which type
                    // 18 does not read.
                    AisObjectData.Name = BinToStr(GetBits(144, 263)).Trim();
                    value = BinToInt(GetBits(264, 271));
                    AisObjectData.ShipAndCargo = value < 20 ? ShipAndCargoClassification.Undefined : (ShipAndCargoClassification)value;
                    AisObjectData.DimA = BinToInt(GetBits(272, 280));
                    AisObjectData.DimB = BinToInt(GetBits(281, 289));
                    AisObjectData.DimC = BinToInt(GetBits(290, 295));
                    AisObjectData.DimD = BinToInt(GetBits(296, 301));
                    AisObjectData.AisClass = AisClassType.Class_B;
                    break;
                case 21:
                    // The position follows the 120-bit name at 44-163; bit 164 is not read.
                    AisObjectData.SetLonLatFromNmea(BinToDouble(GetBits(165, 192)), BinToDouble(GetBits(193, 219)));
                    // The 5-bit aid type is no ship and cargo type, so ShipAndCargo stays Undefined.
                    AisObjectData.AtonType = BinToInt(GetBits(39, 43));
                    AisObjectData.DimA = BinToInt(GetBits(220, 228));
                    AisObjectData.DimB = BinToInt(GetBits(229, 237));
                    AisObjectData.DimC = BinToInt(GetBits(238, 243));
                    AisObjectData.DimD = BinToInt(GetBits(244, 249));
                    AisObjectData.Name = BinToStr(GetBits(44, 163)).Trim();
                    AisObjectData.AisClass = AisClassType.ATON;
                    break;
                case 24:
                    // Part 0 carries only the name, and part 1 carries only type, call sign and
                    // dimensions, so a single decode never fills both. Part numbers 2 and 3 set
                    // nothing except AisClass.
                    var partNumber = BinToInt(GetBits(39, 40));
                    switch (partNumber) {
                        case 0:
                            AisObjectData.Name = BinToStr(GetBits(41, 160)).Trim();
                            break;
                        case 1:
                            value = BinToInt(GetBits(41, 48));
                            AisObjectData.ShipAndCargo = value < 20 ? ShipAndCargoClassification.Undefined : (ShipAndCargoClassification)value;
                            // Bits 49-90 are skipped before the call sign.
                            AisObjectData.CallSign = BinToStr(GetBits(91, 132)).Trim();
                            AisObjectData.DimA = BinToInt(GetBits(133, 141));
                            AisObjectData.DimB = BinToInt(GetBits(142, 150));
                            AisObjectData.DimC = BinToInt(GetBits(151, 156));
                            AisObjectData.DimD = BinToInt(GetBits(157, 162));
                            break;
                    }
                    AisObjectData.AisClass = AisClassType.Class_B;
                    break;
                default:
                    // Unsupported message ids end here, and the fields read above stay in
                    // AisObjectData.
                    return null;
            }
            return AisObjectData;
        }
        /// <summary>
        /// Concatenates each child sentence's payload in the group's order, so a message split over
        /// several sentences becomes one string. An empty group gives an empty string, and Decode
        /// then fails at its first GetBits.
        /// </summary>
        private string ReadDataFromSentence(GnssTool.NMEA.Sentences.EncapsulationGroup group) {
            Logger.Debug("started");
            var sb = new System.Text.StringBuilder();
            foreach (GnssTool.NMEA.Sentences.EncapsulationSentence sentence in group.Children) {
                sb.Append(sentence.EncapsulatedData);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Reads the bits as two's complement: when the top bit is 1, 2^length is subtracted.
        /// "11111111" gives 255 - 256 = -1 and "10000000" gives 128 - 256 = -128. An empty string
        /// throws at val[0].
        /// </summary>
        private double BinToDouble(string val) {
            Logger.Debug("started");
            double value = BinToInt(val);
            if (val[0].Equals('1'))
                value -= System.Math.Pow(2, val.Length);
            return value;
        }
        /// <summary>
        /// Reads the bits as unsigned, most significant first, walking from the right and doubling
        /// the weight each step, so "1011" gives 1 + 2 + 8 = 11. Any character other than '1'
        /// counts as 0, and an empty string gives 0.
        /// </summary>
        private int BinToInt(string val) {
            Logger.Debug("started");
            int sum = 0, exp = 1;
            for (var i = val.Length - 1; i >= 0; i--) {
                if (val[i].Equals('1')) sum += exp;
                exp *= 2;
            }
            return sum;
        }
        /// <summary>
        /// Decodes six bits per character. Values 0-31 get 64 added, so 1 becomes 'A'. Values 32-63
        /// are kept, so 32 is a space. Value 0 maps to '@' and is dropped. Leftover bits fewer than
        /// six are ignored.
        /// </summary>
        private string BinToStr(string val) {
            Logger.Debug("started");
            var sb = new System.Text.StringBuilder();
            for (var i = 0; i < val.Length / 6; i++) {
                var intCh = BinToInt(val.Substring(i * 6, 6));
                if(intCh < 32 && intCh >= 0)
                    intCh += 64;
                if (intCh != 64)
                    sb.Append((char)intCh);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Positions are 1-based and inclusive, so GetBits(9, 38) returns 30 characters starting at
        /// index 8.
        /// </summary>
        private string GetBits(int startPos, int endPos) {
            Logger.Debug("started");
            return _bits.Substring(startPos - 1, endPos - startPos + 1);
        }
        private void DecodeData() {
            Logger.Debug("started");
            var chBits = new System.Text.StringBuilder();
            for (var i = 0; i < AisEncodedData.Length; i++) {
                // Maps each character to 0-63 by subtracting 48, then 8 more when the result is
                // above 40. '0' gives 0, 'W' (87) gives 39, '`' (96) gives 48 and then 40, and 'w'
                // (119) gives 71 and then 63. Convert.ToByte throws for characters above 255.
                int byteCh = System.Convert.ToByte(AisEncodedData[i]);
                byteCh -= 48;
                if (byteCh > 40)
                    byteCh -= 8;
                // Keeps payload order, so the character at index i fills bit positions 6i+1 to
                // 6i+6.
                chBits.Append(ByteTo6Bin(byteCh));
            }
            _bits = chBits.ToString();
            Logger.Debug("ended");
        }
        /// <summary>
        /// Writes the low six bits, most significant first, filling the array from the right, so 5
        /// gives "000101". Higher bits are dropped, so 64 gives "000000".
        /// </summary>
        private string ByteTo6Bin(int val) {
            Logger.Debug("started");
            var chars = new char[6];
            for (var i = 5; i >= 0; i--) {
                if ((val & 1) == 1)
                    chars[i] = '1';
                else
                    chars[i] = '0';
                val >>= 1;
            }
            return new string(chars);
        }
    }
    /// <summary>
    /// Decode sets one of these for each supported message type; it never assigns Unknown.
    /// </summary>
    public enum AisClassType {
        Class_A,
        Class_B,
        ATON,
        Base,
        Unknown,
        Inland
    }
    /// <summary>
    /// Members take the values 0-7 in order; Decode casts the four-bit fix field to this type.
    /// </summary>
    public enum PosFixTypes {
        Undefined,
        GPS,
        GLONASS,
        Combines_GPS_GLONASS,
        Loran_C,
        Chayka,
        Integrated_navigation_system,
        Surveyed,
    }
    /// <summary>
    /// Sixteen members, 0 to 15, one for each value of a four-bit field.
    /// </summary>
    public enum NavStatus {
        Under_way_using_engine,
        Anchored,
        Not_under_command,
        Restricted_manoeuvrability,
        Constricted_by_draught,
        Moored,
        Aground,
        Engaged_in_fishing_operations,
        Under_way_sailing,
        High_speed_craft,
        Wing_in_ground_effect,
        Reserv1,
        Reserv2,
        Reserv3,
        Reserv4,
        Not_defined,
    }
    // Декодер типов
    public enum ShipAndCargoClassification {
        /// <summary>
        /// Named codes run without gaps from 20 to 99. Decode turns every code below 20 into
        /// Undefined, so 1 to 19 never come from it.
        /// </summary>
        Undefined = 0,
        Wing_in_ground_all_ships_of_this_type = 20,
        Wing_in_ground_Hazardous_category_A = 21,
        Wing_in_ground_Hazardous_category_B = 22,
        Wing_in_ground_Hazardous_category_C = 23,
        Wing_in_ground_Hazardous_category_D = 24,
        Wing_in_ground_Reserved_for_future_use1 = 25,
        Wing_in_ground_Reserved_for_future_use2 = 26,
        Wing_in_ground_Reserved_for_future_use3 = 27,
        Wing_in_ground_Reserved_for_future_use4 = 28,
        Wing_in_ground_Reserved_for_future_use5 = 29,
        Fishing = 30,
        Towing = 31,
        Towing_length_exceeds_200m_or_breadth_exceeds_25m = 32,
        Dredging_or_underwater_ops = 33,
        Diving_ops = 34,
        Military_ops = 35,
        Sailing = 36,
        Pleasure_Craft = 37,
        Reserved1 = 38,
        Reserved2 = 39,
        High_speed_craft_all_ships_of_this_type = 40,
        High_speed_craft_Hazardous_category_A = 41,
        High_speed_craft_Hazardous_category_B = 42,
        High_speed_craft_Hazardous_category_C = 43,
        High_speed_craft_Hazardous_category_D = 44,
        High_speed_craft_Reserved_for_future_use1 = 45,
        High_speed_craft_Reserved_for_future_use2 = 46,
        High_speed_craft_Reserved_for_future_use3 = 47,
        High_speed_craft_Reserved_for_future_use4 = 48,
        High_speed_craft_No_additional_information = 49,
        Pilot_Vessel = 50,
        Search_and_Rescue_vessel = 51,
        Tug = 52,
        Port_Tender = 53,
        Anti_pollution_equipment = 54,
        Law_Enforcement = 55,
        Spare_Local_Vessel = 56,
        Spare_Local_Vessel1 = 57,
        Medical_Transport = 58,
        Ship_according_to_RR_Resolution_No_18 = 59,
        Passenger_all_ships_of_this_type = 60,
        Passenger_Hazardous_category_A = 61,
        Passenger_Hazardous_category_B = 62,
        Passenger_Hazardous_category_C = 63,
        Passenger_Hazardous_category_D = 64,
        Passenger_Reserved_for_future_use1 = 65,
        Passenger_Reserved_for_future_use2 = 66,
        Passenger_Reserved_for_future_use3 = 67,
        Passenger_Reserved_for_future_use4 = 68,
        Passenger_No_additional_information = 69,
        Cargo_all_ships_of_this_type = 70,
        Cargo_Hazardous_category_A = 71,
        Cargo_Hazardous_category_B = 72,
        Cargo_Hazardous_category_C = 73,
        Cargo_Hazardous_category_D = 74,
        Cargo_Reserved_for_future_use1 = 75,
        Cargo_Reserved_for_future_use2 = 76,
        Cargo_Reserved_for_future_use3 = 77,
        Cargo_Reserved_for_future_use4 = 78,
        Cargo_No_additional_information = 79,
        Tanker_all_ships_of_this_type = 80,
        Tanker_Hazardous_category_A = 81,
        Tanker_Hazardous_category_B = 82,
        Tanker_Hazardous_category_C = 83,
        Tanker_Hazardous_category_D = 84,
        Tanker_Reserved_for_future_use1 = 85,
        Tanker_Reserved_for_future_use2 = 86,
        Tanker_Reserved_for_future_use3 = 87,
        Tanker_Reserved_for_future_use4 = 88,
        Tanker_No_additional_information = 89,
        Other_Type_all_ships_of_this_type = 90,
        Other_Type_Hazardous_category_A = 91,
        Other_Type_Hazardous_category_B = 92,
        Other_Type_Hazardous_category_C = 93,
        Other_Type_Hazardous_category_D = 94,
        Other_Type_Reserved_for_future_use1 = 95,
        Other_Type_Reserved_for_future_use2 = 96,
        Other_Type_Reserved_for_future_use3 = 97,
        Other_Type_Reserved_for_future_use4 = 98,
        Other_Type_No_additional_information = 99,
    }



    /// <summary>
    /// Inland vessel details that Decode fills from message type 8 when the application id is 10 or
    /// 12810. The short fields hold the raw field values.
    /// </summary>
    public class InlandSpecificData {
        public int ApplicationId;
        public int BlueSign;
        public string Eni;
        public double ShipLength;
        public double ShipBeam;
        public short Eri;
        public short HazardousCargo;
        public short MaxStaticDraught;
        public short IsLoaded;
        public short SpeedQ;
        public short CourseQ;
        public short HeadingQ;
    }
}
