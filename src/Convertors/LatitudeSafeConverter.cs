namespace AisPlugin.Convertors
{
    /// <summary>
    /// Value converter between latitude degrees and degree, minutes, seconds text (N or S).
    /// </summary>
    public class LatitudeSafeConverter : CoordinateSafeConverter
    {
        public LatitudeSafeConverter()
            : base('N', 'S', 90)
        {
        }
    }
}
