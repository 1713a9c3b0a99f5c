// Stand-in for the object extensions of GisCore, the host program.
namespace GisCore.Extensions.System
{
    public static class ObjectExtensions
    {
        public static void ThrowIfNull(this object value, string message)
        {
            if (value == null)
                throw new global::System.ArgumentNullException("value", message);
        }
    }
}
