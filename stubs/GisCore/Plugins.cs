// Stand-in for the plug-in base types of GisCore, the host program: the members that AisPlugin
// calls. The host composes its plug-ins with MEF and hands events between them.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace GisCore
{
    public interface IPluginInfo
    {
        string Title { get; }
    }

    /// <summary>
    /// Base of a plug-in. It is exported as SinglePlugin, so the host finds every plug-in.
    /// </summary>
    [InheritedExport(typeof(SinglePlugin))]
    public abstract class SinglePlugin : IPluginInfo, IPartImportsSatisfiedNotification, IDisposable
    {
        [Import]
        protected EventManager _eventManager;

        public abstract string Title { get; }

        /// <summary>
        /// Called by MEF once the imports are set.
        /// </summary>
        public virtual void OnImportsSatisfied()
        {
        }

        /// <summary>
        /// Called by the host once all plug-ins are composed.
        /// </summary>
        public virtual void Initialized()
        {
        }

        /// <summary>
        /// Receives the events that the plug-in registered for.
        /// </summary>
        public virtual void NotifyEvent(IPluginInfo sender, PluginEvent e)
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public class PluginEvent
    {
        public PluginEvent(string name)
        {
            Name = name;
            Data = new Dictionary<string, object>();
        }

        public string Name { get; private set; }
        public Dictionary<string, object> Data { get; private set; }
    }

    public class PluginEventException : Exception
    {
        public PluginEventException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The host's event manager: a raised event goes to every plug-in registered for its name.
    /// </summary>
    [Export]
    public class EventManager
    {
        private readonly Dictionary<string, List<SinglePlugin>> _listeners = new Dictionary<string, List<SinglePlugin>>();

        public void RegisterEvent(SinglePlugin plugin, string eventName)
        {
            lock (_listeners)
            {
                List<SinglePlugin> plugins;
                if (!_listeners.TryGetValue(eventName, out plugins))
                {
                    plugins = new List<SinglePlugin>();
                    _listeners.Add(eventName, plugins);
                }
                plugins.Add(plugin);
            }
        }

        public void RaiseEvent(IPluginInfo sender, PluginEvent e)
        {
            List<SinglePlugin> plugins;
            lock (_listeners)
            {
                if (!_listeners.TryGetValue(e.Name, out plugins))
                    return;
                plugins = new List<SinglePlugin>(plugins);
            }
            foreach (var plugin in plugins)
            {
                plugin.NotifyEvent(sender, e);
            }
        }
    }

    public class Coordinate
    {
        public Coordinate(double longitude, double latitude)
        {
            Longitude = longitude;
            Latitude = latitude;
        }

        public double Longitude { get; private set; }
        public double Latitude { get; private set; }
    }
}
