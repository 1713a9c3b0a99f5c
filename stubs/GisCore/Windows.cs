// Stand-in for the window and properties contracts of GisCore, the host program.
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace GisCore.WindowComponents
{
    public interface IPluginWindow
    {
        bool IsMap { get; }
        string Title { get; }
        string Description { get; }
        BitmapSource Icon { get; }
        string Id { get; }
    }
}

namespace GisCore.PluginProperties
{
    public abstract class APluginProperties<T> where T : APluginProperties<T>
    {
        public abstract UserControl GetControl();

        public abstract IPluginInfo GetPluginInfo();
    }
}
