/*
 * Checks AisDecoder message type by message type, and for edge cases: western and southern signs,
 * not-available values, a message split over two fragments, a payload cut short and a type it does
 * not read. Most payloads are built with AisPayload: Message takes the type and MMSI, and each
 * Add(value, width) or Text(text, width) call lays down the next field, so the widths must match
 * the field positions of each report. Decode, Sentences and CutTo then give decoded data, NMEA
 * lines or a shortened payload. The first test instead parses a whole NMEA line with NmeaParser.
 */
using GnssTool.NMEA;
using GnssTool.NMEA.Sentences;
using Xunit;

namespace AisPlugin.Tests
{
    public class AisDecoderTests
    {
        private const int Mmsi = 244123456;

        [Fact]
        public void PositionReportGivesMmsiPositionSpeedAndCourse()
        {
            // Type 1, MMSI 244123456, SOG raw 123, lon raw 9900000, lat raw 29550000, COG raw 875.
            var group = (EncapsulationGroup)new NmeaParser().Parse("!AIVDM,1,1,,A,13`l7@0P1sQ;Qw0L;Ud3Jjht0000,0*48");
            // Positions are in ten-thousandths of a minute, so 9900000 / 600000 = 16.5 and
            // 29550000 / 600000 = 49.25 degrees; speed and course are in tenths, so 123 gives 12.3
            // knots and 875 gives 87.5 degrees.
            var data = new AisDecoder().Decode(group, false);

            Assert.Equal(1, data.MsgId);
            Assert.Equal(244123456, data.MmsiNbr);
            Assert.Equal(16.5, data.Lon.Value, 9);
            Assert.Equal(49.25, data.Lat.Value, 9);
            Assert.Equal(12.3, data.Sog.Value, 9);
            Assert.Equal(87.5, data.Cog.Value, 9);
            Assert.Equal(88, data.Heading);
            Assert.Equal(AisClassType.Class_A, data.AisClass);
        }

        [Fact]
        public void PositionReportKeepsNavStatusAndSignOfWesternSouthernPosition()
        {
            // Negative raw values give western longitude and southern latitude, -9900000 becoming
            // -16.5 degrees; the status, second, blue sign and accuracy asserted below come from
            // what PositionReport puts in the payload.
            var data = AisPayload.PositionReport(Mmsi, -9900000, -29550000).Decode();

            Assert.Equal(-16.5, data.Lon.Value, 9);
            Assert.Equal(-49.25, data.Lat.Value, 9);
            Assert.Equal(NavStatus.Moored, data.NavStatus);
            Assert.Equal(30, data.Utc);
            Assert.Equal(1, data.InlandSpecific.BlueSign);
            // Bit 61 is the position accuracy flag; types 1 to 3 carry no fix type.
            Assert.Equal(1, data.PosAccuracy);
            Assert.Equal(PosFixTypes.Undefined, data.PosFixType);
        }

        [Fact]
        public void PositionAndRateOfTurnNotAvailableGiveNull()
        {
            // 181 and 91 degrees are the AIS not-available values for longitude and latitude, and
            // the decoder gives null for them instead of a number, while the MMSI still decodes.
            var data = AisPayload.PositionReport(Mmsi, 181 * 600000, 91 * 600000).Decode();

            Assert.Equal(Mmsi, data.MmsiNbr);
            Assert.Null(data.Lon);
            Assert.Null(data.Lat);
            // The rate of turn is signed: its not-available value -128 is sent as 0x80.
            Assert.Null(data.Rot);
        }

        [Fact]
        public void BaseStationReportGivesPosition()
        {
            // After type and MMSI come a 14-bit year, month, day, hour, 12 bits of minute and
            // second, the accuracy bit, a 28-bit longitude and a 27-bit latitude; the final 34
            // bits bring the report to 168 bits.
            var data = AisPayload.Message(4, Mmsi).Add(2026, 14).Add(12, 4).Add(14, 5).Add(12, 5).Add(0, 12).Add(1, 1)
                .Add(8650000, 28).Add(30050000, 27).Add(0, 34).Decode();

            // 8650000 / 600000 = 14.41666… and 30050000 / 600000 = 50.08333…; the precision
            // argument rounds both sides to 9 decimals, so the 10-decimal literals match.
            Assert.Equal(14.4166666667, data.Lon.Value, 9);
            Assert.Equal(50.0833333333, data.Lat.Value, 9);
            Assert.Equal(AisClassType.Base, data.AisClass);
        }

        /// <summary>
        /// A type 5 report: version, IMO, call sign, name padded with spaces, type 79, dimensions,
        /// fix type, ETA 12-24 18:30, draught 2.5 m, destination, DTE.
        /// </summary>
        private static AisPayload StaticReport()
        {
            // The widths sum to 424 bits; draught 25 is in tenths of a metre, giving 2.5, and the
            // name padded with spaces must come back trimmed.
            return AisPayload.Message(5, Mmsi).Add(1, 2).Add(9074729, 30).Text("OK1234", 42).Text("VLTAVA  ", 120).Add(79, 8)
                .Add(90, 9).Add(20, 9).Add(6, 6).Add(5, 6).Add(1, 4).Add(12, 4).Add(24, 5).Add(18, 5).Add(30, 6)
                .Add(25, 8).Text("PRAHA", 120).Add(1, 1).Add(0, 1);
        }

        [Fact]
        public void StaticReportOverTwoFragmentsGivesTrimmedTextAndVoyageData()
        {
            // 424 bits are 71 six-bit characters, more than one sentence holds at the 60 given
            // here, so two fragments come out; the first Parse must return null while the message
            // is unfinished.
            var sentences = StaticReport().Sentences("AIVDM", 60);
            var parser = new NmeaParser();
            Assert.Null(parser.Parse(sentences[0]));
            var data = new AisDecoder().Decode((EncapsulationGroup)parser.Parse(sentences[1]), false);

            Assert.Equal(2, sentences.Length);
            Assert.Equal(5, data.MsgId);
            Assert.Equal(1, data.AisVersion);
            Assert.Equal(9074729, data.ImoNbr);
            Assert.Equal("OK1234", data.CallSign);
            Assert.Equal("VLTAVA", data.Name);
            Assert.Equal("PRAHA", data.Destination);
            Assert.Equal(ShipAndCargoClassification.Cargo_No_additional_information, data.ShipAndCargo);
            Assert.Equal(new[] { 90, 20, 6, 5 }, new[] { data.DimA, data.DimB, data.DimC, data.DimD });
            Assert.Equal(PosFixTypes.GPS, data.PosFixType);
            Assert.Equal(new[] { 12, 24, 18, 30 }, new[] { data.EtaMonth, data.EtaDay, data.EtaHour, data.EtaMinute });
            Assert.Equal(2.5, data.Draught.Value, 9);
            Assert.Equal(1, data.Dte);
            Assert.Equal(AisClassType.Class_A, data.AisClass);
        }

        [Fact]
        public void PayloadCutShortKeepsTheFieldsReadBeforeIt()
        {
            // 300 bits: the name is whole, the draught (bits 295 to 302) is cut.
            var data = StaticReport().CutTo(300).Decode();

            // Everything before the cut, such as the name ending at bit 232, is kept, while the
            // destination after the draught lies wholly past it.
            Assert.Equal(5, data.MsgId);
            Assert.Equal("VLTAVA", data.Name);
            Assert.Null(data.Draught);
            Assert.Null(data.Destination);
        }

        [Fact]
        public void InlandStaticReportGivesInlandData()
        {
            // The application id joins DAC and FI as DAC * 64 + FI: 200 * 64 + 10 = 12810, the
            // pair read as inland static data, which also sets the class to Inland.
            var data = AisPayload.Message(8, Mmsi).Add(0, 2).Add(200, 10).Add(10, 6).Text("04567890", 48).Add(1105, 13)
                .Add(114, 10).Add(8010, 14).Add(2, 3).Add(250, 11).Add(1, 2).Add(1, 1).Add(0, 1).Add(1, 1).Add(0, 8).Decode();

            Assert.Equal(12810, data.InlandSpecific.ApplicationId);
            Assert.Equal("04567890", data.InlandSpecific.Eni);
            Assert.Equal(1105, data.InlandSpecific.ShipLength);
            Assert.Equal(114, data.InlandSpecific.ShipBeam);
            Assert.Equal(8010, data.InlandSpecific.Eri);
            Assert.Equal(2, data.InlandSpecific.HazardousCargo);
            Assert.Equal(250, data.InlandSpecific.MaxStaticDraught);
            Assert.Equal(1, data.InlandSpecific.IsLoaded);
            Assert.Equal(new short[] { 1, 0, 1 }, new[] { data.InlandSpecific.SpeedQ, data.InlandSpecific.CourseQ, data.InlandSpecific.HeadingQ });
            Assert.Equal(AisClassType.Inland, data.AisClass);
        }

        [Fact]
        public void OtherBinaryMessageLeavesInlandDataEmpty()
        {
            // DAC 1 and FI 31 give 1 * 64 + 31 = 95; for this pair the inland fields stay unread,
            // so Eni is null and the class is Unknown.
            var data = AisPayload.Message(8, Mmsi).Add(0, 2).Add(1, 10).Add(31, 6).Text("04567890", 48).Add(0, 64).Decode();

            Assert.Equal(95, data.InlandSpecific.ApplicationId);
            Assert.Null(data.InlandSpecific.Eni);
            Assert.Equal(AisClassType.Unknown, data.AisClass);
        }

        [Fact]
        public void ClassBPositionReportGivesSpeedPositionCourseAndHeading()
        {
            // Speed and course are in tenths as in type 1: 80 gives 8.0 knots and 900 gives 90.0
            // degrees; the leading 8 bits are skipped and the widths sum to 168 bits.
            var data = AisPayload.Message(18, Mmsi).Add(0, 8).Add(80, 10).Add(1, 1).Add(8650000, 28).Add(30050000, 27)
                .Add(900, 12).Add(91, 9).Add(0, 35).Decode();

            Assert.Equal(8.0, data.Sog.Value, 9);
            Assert.Equal(14.4166666667, data.Lon.Value, 9);
            Assert.Equal(50.0833333333, data.Lat.Value, 9);
            Assert.Equal(90.0, data.Cog.Value, 9);
            Assert.Equal(91, data.Heading);
            Assert.Equal(AisClassType.Class_B, data.AisClass);
        }

        [Fact]
        public void ClassBExtendedReportGivesPositionAndStaticData()
        {
            // The same position fields as type 18, then 10 skipped bits, a 120-bit name, ship type
            // 37 and dimensions, 312 bits in all.
            var data = AisPayload.Message(19, Mmsi).Add(0, 8).Add(80, 10).Add(1, 1).Add(8650000, 28).Add(30050000, 27)
                .Add(900, 12).Add(91, 9).Add(0, 10).Text("BARGE", 120).Add(37, 8).Add(10, 9).Add(5, 9).Add(2, 6).Add(3, 6)
                .Add(0, 11).Decode();

            Assert.Equal(8.0, data.Sog.Value, 9);
            Assert.Equal(50.0833333333, data.Lat.Value, 9);
            Assert.Equal(90.0, data.Cog.Value, 9);
            Assert.Equal(91, data.Heading);
            Assert.Equal("BARGE", data.Name);
            Assert.Equal(ShipAndCargoClassification.Pleasure_Craft, data.ShipAndCargo);
            Assert.Equal(new[] { 10, 5, 2, 3 }, new[] { data.DimA, data.DimB, data.DimC, data.DimD });
            Assert.Equal(AisClassType.Class_B, data.AisClass);
        }

        [Fact]
        public void AidToNavigationReportGivesNamePositionAndDimensions()
        {
            // Aid type 30 is a special mark, not the fishing vessel that ship type 30 stands for.
            var data = AisPayload.Message(21, Mmsi).Add(30, 5).Text("BUOY 7", 120).Add(1, 1).Add(8650000, 28).Add(30050000, 27)
                .Add(1, 9).Add(2, 9).Add(3, 6).Add(4, 6).Add(0, 23).Decode();

            Assert.Equal("BUOY 7", data.Name);
            Assert.Equal(14.4166666667, data.Lon.Value, 9);
            Assert.Equal(50.0833333333, data.Lat.Value, 9);
            Assert.Equal(30, data.AtonType);
            Assert.Equal(ShipAndCargoClassification.Undefined, data.ShipAndCargo);
            Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { data.DimA, data.DimB, data.DimC, data.DimD });
            Assert.Equal(AisClassType.ATON, data.AisClass);
        }

        [Fact]
        public void StaticDataReportPartAGivesOnlyTheName()
        {
            // The 2-bit part number 0 selects part A, which carries only the name, so CallSign
            // stays null; part 1 in the next test gives the reverse.
            var data = AisPayload.Message(24, Mmsi).Add(0, 2).Text("SAILOR", 120).Add(0, 8).Decode();

            Assert.Equal("SAILOR", data.Name);
            Assert.Null(data.CallSign);
            Assert.Equal(AisClassType.Class_B, data.AisClass);
        }

        [Fact]
        public void StaticDataReportPartBGivesTypeCallSignAndDimensions()
        {
            // Type code 15 is below 20, the lowest code with a name, so it becomes Undefined.
            var data = AisPayload.Message(24, Mmsi).Add(1, 2).Add(15, 8).Text("VENDOR1", 42).Text("OK9876", 42)
                .Add(7, 9).Add(3, 9).Add(1, 6).Add(2, 6).Add(0, 6).Decode();

            Assert.Null(data.Name);
            Assert.Equal(ShipAndCargoClassification.Undefined, data.ShipAndCargo);
            Assert.Equal("OK9876", data.CallSign);
            Assert.Equal(new[] { 7, 3, 1, 2 }, new[] { data.DimA, data.DimB, data.DimC, data.DimD });
            Assert.Equal(AisClassType.Class_B, data.AisClass);
        }

        [Fact]
        public void UnhandledTypeGivesOnlyTypeAndMmsi()
        {
            // From a type 9 message only the type and MMSI are read: Lon stays null and the class
            // is Unknown.
            var data = AisPayload.Message(9, Mmsi).Add(0, 130).Decode();

            Assert.Equal(9, data.MsgId);
            Assert.Equal(Mmsi, data.MmsiNbr);
            Assert.Null(data.Lon);
            Assert.Equal(AisClassType.Unknown, data.AisClass);
        }
    }
}
