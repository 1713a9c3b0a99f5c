namespace AisPlugin.Graphics
{
    /// <summary>
    /// Static reference to the plug-in, set in AisPlugin.Initialized(). The map info window is
    /// given no Content, so its template (AisTargetControl.xaml) binds through this reference.
    /// </summary>
    public static class AisProxy
    {
        public static object AisStaticIntance { get; set; }
    }
}
