// Small working replacement for the parser of the GnssTool.NMEA library.
using System;
using System.Collections.Generic;
using System.Globalization;
using GnssTool.NMEA.Sentences;

namespace GnssTool.NMEA
{
    /// <summary>
    /// Turns NMEA 0183 lines into sentences, and gathers the fragments of a '!' message into one
    /// EncapsulationGroup.
    /// </summary>
    public class NmeaParser
    {
        /// <summary>
        /// Unfinished messages, by formatter and sequential message id.
        /// </summary>
        private readonly Dictionary<string, EncapsulationGroup> _pending = new Dictionary<string, EncapsulationGroup>();

        /// <summary>
        /// Returns a ParametricSentence for a '$' line, and an EncapsulationGroup for a '!' line
        /// that completes its message. Returns null for a fragment that leaves its message
        /// unfinished, a fragment out of order (its message is dropped), a wrong checksum and
        /// anything that is not a sentence.
        /// </summary>
        public object Parse(string line)
        {
            line = line.Trim();
            if (line.Length < 7 || (line[0] != '$' && line[0] != '!'))
                return null;
            var star = line.LastIndexOf('*');
            if (star >= 0)
            {
                int checksum;
                if (!int.TryParse(line.Substring(star + 1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out checksum))
                    return null;
                for (var i = 1; i < star; i++)
                    checksum ^= line[i];
                if (checksum != 0)
                    return null;
                line = line.Substring(0, star);
            }
            var parts = line.Split(',');
            if (parts[0].Length < 4)
                return null;
            // The address is the talker id (2 letters) and the formatter, such as "AIVDM".
            var formatter = parts[0].Substring(3);
            if (line[0] == '$')
                return new ParametricSentence(formatter, Tail(parts, 1));

            int count, number;
            if (parts.Length < 6 || !int.TryParse(parts[1], out count) || !int.TryParse(parts[2], out number))
                return null;
            var key = formatter + "," + parts[3];

            EncapsulationGroup group;
            if (number == 1)
            {
                group = new EncapsulationGroup();
                _pending[key] = group;
            }
            else if (!_pending.TryGetValue(key, out group) || group.Children.Count != number - 1)
            {
                _pending.Remove(key);
                return null;
            }
            group.Children.Add(new EncapsulationSentence(formatter, Tail(parts, 4)));
            if (number < count)
                return null;
            _pending.Remove(key);
            return group;
        }

        private static string[] Tail(string[] parts, int start)
        {
            var tail = new string[parts.Length - start];
            Array.Copy(parts, start, tail, 0, tail.Length);
            return tail;
        }
    }
}
