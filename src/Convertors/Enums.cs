/*
 * Unit choices for expressing distances and coordinate values.
 */
namespace AisPlugin.Convertors {
    public enum DistanceUnits {
        NauticalMiles,
        Kilometers,
        Meters
    }

    public enum CoordinateUnits {
        Meters,
        Degrees
    }
}
