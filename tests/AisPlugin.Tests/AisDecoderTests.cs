using GnssTool.NMEA;
using GnssTool.NMEA.Sentences;
using Xunit;

namespace AisPlugin.Tests
{
    public class AisDecoderTests
    {
        private static AisObjectData Decode(params string[] lines)
        {
            var parser = new NmeaParser();
            object parsed = null;
            foreach (var line in lines)
            {
                parsed = parser.Parse(line);
            }
            return new AisDecoder().Decode((EncapsulationGroup)parsed, false);
        }

        [Fact]
        public void PositionReportGivesMmsiPositionSpeedAndCourse()
        {
            // Type 1, MMSI 244123456, SOG raw 123, lon raw 9900000, lat raw 29550000, COG raw 875.
            var data = Decode("!AIVDM,1,1,,A,13`l7@0P1sQ;Qw0L;Ud3Jjht0000,0*48");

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
        public void PositionNotAvailableGivesNoLonLat()
        {
            var data = AisPayload.PositionReport(244123456, 181 * 600000, 91 * 600000).Decode();

            Assert.Equal(244123456, data.MmsiNbr);
            Assert.Null(data.Lon);
            Assert.Null(data.Lat);
        }
    }
}
