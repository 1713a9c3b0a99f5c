using GnssTool.NMEA.Sentences;

namespace AisPlugin
{
    /// <summary>
    /// An encapsulation group queued for decoding, with whether it came from the own ship (VDO)
    /// or from another vessel (VDM).
    /// </summary>
    public class EncapsulationGroupDecorator
    {
        public EncapsulationGroupDecorator(EncapsulationGroup encapsulationGroup)
        {
            EncapsulationGroup = encapsulationGroup;
        }

        public EncapsulationGroup EncapsulationGroup { get; private set; }

        public bool IsMyShip { get; set; }
    }
}
