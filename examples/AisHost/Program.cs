using System;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using GisCore;
using GisCore.PluginInterfaces;
using GisCore.WindowComponents;
using GnssTool.NMEA;
using GnssTool.NMEA.Sentences;

namespace AisHost
{
    /// <summary>
    /// Does the GIS host's part and no more: composes the plug-in with MEF, shows its window and
    /// raises the NMEA events of a text file at it.
    /// Usage: AisHost FILE.nmea
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            var app = new Application();
            var catalog = new AggregateCatalog(
                new AssemblyCatalog(typeof(AisPlugin.AisDecoder).Assembly),
                new AssemblyCatalog(typeof(SinglePlugin).Assembly),
                new AssemblyCatalog(typeof(Program).Assembly));
            using (var container = new CompositionContainer(catalog))
            {
                foreach (var plugin in container.GetExportedValues<SinglePlugin>())
                {
                    plugin.Initialized();
                }

                // The plug-in's window, with what the map was given (the info window) beside it.
                var panel = new DockPanel();
                foreach (var control in ((MapPlugin)container.GetExportedValue<IMapPlugin>()).Controls)
                {
                    DockPanel.SetDock(control, Dock.Right);
                    panel.Children.Add(control);
                }
                foreach (var pluginWindow in container.GetExportedValues<IPluginWindow>())
                {
                    panel.Children.Add((UIElement)pluginWindow);
                }

                var host = container.GetExportedValue<HostPlugin>();
                var window = new Window { Title = "AisHost", Width = 800, Height = 400, Content = panel };
                window.Loaded += (sender, e) => Task.Run(() => host.Feed(args[0]));
                app.Run(window);
            }
        }
    }

    /// <summary>
    /// The host's own side of the event manager: it raises the NMEA events and prints the
    /// notifications that plug-ins raise.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(HostPlugin))]
    public class HostPlugin : SinglePlugin
    {
        public override string Title
        {
            get { return "AisHost"; }
        }

        public override void OnImportsSatisfied()
        {
            _eventManager.RegisterEvent(this, "Notification");
        }

        public override void NotifyEvent(IPluginInfo sender, PluginEvent e)
        {
            Console.WriteLine("Notification {0}: {1}", e.Data["type"], e.Data["text"]);
        }

        public void Feed(string path)
        {
            Raise("IsInfoMsg", "IsInfo", true);
            var parser = new NmeaParser();
            foreach (var line in File.ReadLines(path))
            {
                var parsed = parser.Parse(line);
                var group = parsed as EncapsulationGroup;
                var sentence = parsed as ParametricSentence;
                if (group != null)
                {
                    Raise(group.Children[0].Formatter == "VDO" ? "gps:vdo" : "gps:vdm", "EncapsulationGroup", group);
                }
                else if (sentence != null && sentence.Formatter == "ALR")
                {
                    Raise("gps:alr", "ParametricSentence", sentence);
                }
                else if (sentence != null && sentence.Formatter == "RMC")
                {
                    RaisePosition(sentence.Fields);
                }
                // Paced like a receiver, so targets exist before the next fix measures them.
                Thread.Sleep(200);
            }
        }

        private void Raise(string name, string key, object value)
        {
            var e = new PluginEvent(name);
            e.Data.Add(key, value);
            _eventManager.RaiseEvent(this, e);
        }

        /// <summary>
        /// RMC fields: time, status (A = fix), latitude ddmm.mmmm, N/S, longitude dddmm.mmmm, E/W,
        /// speed in knots, course.
        /// </summary>
        private void RaisePosition(string[] fields)
        {
            var e = new PluginEvent("gps:position");
            e.Data.Add("fix", fields[1] == "A");
            e.Data.Add("latitude", Degrees(fields[2], 2) * (fields[3] == "S" ? -1 : 1));
            e.Data.Add("longitude", Degrees(fields[4], 3) * (fields[5] == "W" ? -1 : 1));
            if (fields[6] != "")
                e.Data.Add("speed", double.Parse(fields[6], CultureInfo.InvariantCulture));
            if (fields[7] != "")
                e.Data.Add("course", double.Parse(fields[7], CultureInfo.InvariantCulture));
            _eventManager.RaiseEvent(this, e);
        }

        private static double Degrees(string value, int degreeDigits)
        {
            return int.Parse(value.Substring(0, degreeDigits))
                   + double.Parse(value.Substring(degreeDigits), CultureInfo.InvariantCulture) / 60;
        }
    }
}
