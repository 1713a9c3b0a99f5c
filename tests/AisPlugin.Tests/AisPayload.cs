using System.Collections.Generic;
using System.Text;
using GnssTool.NMEA;
using GnssTool.NMEA.Sentences;

namespace AisPlugin.Tests
{
    /// <summary>
    /// Builds an AIS payload field by field, armours it into NMEA sentences and decodes it the way
    /// the plug-in does: through the NMEA parser and AisDecoder.Decode(group, isMyShip).
    /// </summary>
    internal class AisPayload
    {
        private readonly StringBuilder _bits = new StringBuilder();

        /// <summary>
        /// Appends value as a two's-complement field of the given width.
        /// </summary>
        public AisPayload Add(long value, int width)
        {
            for (var i = width - 1; i >= 0; i--)
                _bits.Append((value >> i & 1) == 1 ? '1' : '0');
            return this;
        }

        /// <summary>
        /// Appends text as 6-bit characters, padded with '@' to width bits.
        /// </summary>
        public AisPayload Text(string text, int width)
        {
            foreach (var c in text.PadRight(width / 6, '@'))
                Add(c >= 64 ? c - 64 : c, 6);
            return this;
        }

        public AisPayload CutTo(int length)
        {
            _bits.Length = length;
            return this;
        }

        public string[] Sentences(string formatter, int fragmentLength)
        {
            var bits = _bits.ToString();
            var fill = (6 - bits.Length % 6) % 6;
            bits += new string('0', fill);
            var payload = new StringBuilder();
            for (var i = 0; i < bits.Length; i += 6)
            {
                var value = System.Convert.ToInt32(bits.Substring(i, 6), 2) + 48;
                payload.Append((char)(value > 87 ? value + 8 : value));
            }

            var lines = new List<string>();
            var count = (payload.Length + fragmentLength - 1) / fragmentLength;
            for (var n = 0; n < count; n++)
            {
                var part = payload.ToString(n * fragmentLength, System.Math.Min(fragmentLength, payload.Length - n * fragmentLength));
                var body = string.Format("{0},{1},{2},{3},A,{4},{5}", formatter, count, n + 1, count > 1 ? "3" : "", part, n == count - 1 ? fill : 0);
                var checksum = 0;
                foreach (var c in body)
                    checksum ^= c;
                lines.Add(string.Format("!{0}*{1:X2}", body, checksum));
            }
            return lines.ToArray();
        }

        public AisObjectData Decode()
        {
            var parser = new NmeaParser();
            object parsed = null;
            foreach (var line in Sentences("AIVDM", 60))
                parsed = parser.Parse(line);
            return new AisDecoder().Decode((EncapsulationGroup)parsed, false);
        }

        /// <summary>
        /// The first 38 bits of every message: type, repeat indicator and MMSI.
        /// </summary>
        public static AisPayload Message(int type, int mmsi)
        {
            return new AisPayload().Add(type, 6).Add(0, 2).Add(mmsi, 30);
        }

        /// <summary>
        /// A type 1 position report with the given raw longitude and latitude.
        /// </summary>
        public static AisPayload PositionReport(int mmsi, long lon, long lat)
        {
            return Message(1, mmsi).Add(5, 4).Add(-128, 8).Add(123, 10).Add(1, 1)
                .Add(lon, 28).Add(lat, 27).Add(875, 12).Add(88, 9).Add(30, 6).Add(1, 2).Add(0, 23);
        }
    }
}
