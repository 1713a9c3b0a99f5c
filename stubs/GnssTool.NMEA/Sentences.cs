// Small working replacement for the sentences of the GnssTool.NMEA library.
using System.Collections.Generic;

namespace GnssTool.NMEA.Sentences
{
    public abstract class Sentence
    {
        protected Sentence(string formatter, string[] fields)
        {
            Formatter = formatter;
            Fields = fields;
        }

        /// <summary>
        /// The sentence type after the talker id, such as "VDM", "ALR" or "RMC".
        /// </summary>
        public string Formatter { get; private set; }

        public string[] Fields { get; private set; }
    }

    /// <summary>
    /// A '$' sentence: Fields are the fields after the address.
    /// </summary>
    public class ParametricSentence : Sentence
    {
        public ParametricSentence(string formatter, string[] fields)
            : base(formatter, fields)
        {
        }
    }

    /// <summary>
    /// A '!' sentence, one fragment of a message: Fields are the fields after the fragment count,
    /// fragment number and sequential message id, so Fields[0] is the radio channel.
    /// </summary>
    public class EncapsulationSentence : Sentence
    {
        public EncapsulationSentence(string formatter, string[] fields)
            : base(formatter, fields)
        {
        }

        public string EncapsulatedData
        {
            get { return Fields[1]; }
        }
    }

    /// <summary>
    /// The fragments of one message, in fragment order.
    /// </summary>
    public class EncapsulationGroup
    {
        private readonly List<EncapsulationSentence> _children = new List<EncapsulationSentence>();

        public IList<EncapsulationSentence> Children
        {
            get { return _children; }
        }
    }
}
