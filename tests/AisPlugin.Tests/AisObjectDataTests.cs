/*
 * Checks that AisObjectData turns raw AIS field values into scaled nullable properties, and that
 * each field's not-available value leaves its property null.
 */
using Xunit;

namespace AisPlugin.Tests
{
    public class AisObjectDataTests
    {
        [Fact]
        public void NotAvailableValuesGiveNull()
        {
            var data = new AisObjectData();
            data.SetSogFromNmea(1023);
            data.SetCogFromNmea(3600);
            data.SetHeadingFromNmea(511);
            data.SetDraughtFromNmea(0);

            Assert.Null(data.Sog);
            Assert.Null(data.Cog);
            Assert.Null(data.Heading);
            Assert.Null(data.Draught);
        }

        [Fact]
        public void OtherValuesAreScaled()
        {
            var data = new AisObjectData();
            data.SetSogFromNmea(125);
            data.SetCogFromNmea(2705);
            data.SetHeadingFromNmea(359);
            data.SetDraughtFromNmea(57);
            // Raw positions are in 1/10000 minute, so 10800000 / 600000 gives 18.0 degrees and
            // -5400000 / 600000 gives -9.0.
            data.SetLonLatFromNmea(10800000, -5400000);

            // Speed and course arrive in tenths, so 125 gives 12.5 and 2705 gives 270.5; heading
            // stays whole degrees.
            Assert.Equal(12.5, data.Sog.Value, 9);
            Assert.Equal(270.5, data.Cog.Value, 9);
            Assert.Equal(359, data.Heading);
            Assert.Equal(5.7, data.Draught.Value, 9);
            Assert.Equal(18.0, data.Lon.Value, 9);
            Assert.Equal(-9.0, data.Lat.Value, 9);
        }
    }
}
