/*
 * Tests lookup of ERI vessel codes and conversion of ship-and-cargo enum names into display text.
 */
using AisPlugin.Decoder;
using Xunit;

namespace AisPlugin.Tests
{
    public class DecoderTests
    {
        [Fact]
        public void EriCodeGivesShipNameAndShipAndCargoCode()
        {
            Assert.Equal("Motor freighter", EriDecoder.GetShipName(8010));
            Assert.Equal(79, EriDecoder.GetAisCode(8010));
            // For an unlisted code both lookups return fallback values instead of throwing.
            Assert.Equal("-", EriDecoder.GetShipName(1234));
            Assert.Equal(0, EriDecoder.GetAisCode(1234));
        }

        [Fact]
        public void ShipAndCargoNameGivesDisplayText()
        {
            var decoder = new EnumDecoder();

            // Underscores in the name become spaces, and a null name gives "Undefined".
            Assert.Equal("Tanker Hazardous category A", decoder.DecodeShipAndCargoClassification("Tanker_Hazardous_category_A"));
            Assert.Equal("Undefined", decoder.DecodeShipAndCargoClassification(null));
        }
    }
}
