namespace AisPlugin.Convertors
{
    /// <summary>
    /// Value converter between longitude degrees and degree, minutes, seconds text (E or W).
    /// </summary>
    public class LongitudeSafeConverter : CoordinateSafeConverter
    {
        public LongitudeSafeConverter()
            : base('E', 'W', 180)
        {
        }
    }
}
