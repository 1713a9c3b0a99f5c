/*
 * Shows AIS targets on the map as one graphics layer. The constructor merges the plugin's shared
 * resource dictionary into a private one and then builds the layer. A PointDataSource over the
 * model's HandledTarget collection places each item at its Position.X and Position.Y in spatial
 * reference 4326. A SimpleRenderer draws each point with the TargetSymbol template. The finished
 * layer is registered with the map plugin and exposed through TargetGraphicsLayer.
 */
using ESRI.ArcGIS.Client;
using ESRI.ArcGIS.Client.Geometry;
using ESRI.ArcGIS.Client.Symbols;
using GisCore.PluginInterfaces;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using AisPlugin.Model;

namespace AisPlugin {
    internal class MapVisualizer {
        #region Fields
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Well-known ID for WGS 84 geographic coordinates, so Position.X and Position.Y are read
        /// as longitude and latitude.
        /// </summary>
        private const int DefaultSpatialReference = 4326;
        private readonly IMapPlugin _mapPlugin;
        private readonly AisModel _aisModel;
        private readonly ResourceDictionary _visualizerResourceDictionary;
        #endregion

        #region Properties
        public GraphicsLayer TargetGraphicsLayer { get; private set; }
        #endregion

        #region Constructors
        public MapVisualizer(IMapPlugin mapPlugin, AisModel aisModel) {
            Logger.Debug("started");
            _mapPlugin = mapPlugin;
            _aisModel = aisModel;
            var sharedResource = new ResourceDictionary { Source = new Uri("/AisPlugin;component/Graphics/ResourceDictionary.xaml", UriKind.Relative) };
            _visualizerResourceDictionary = new ResourceDictionary();
            // Must happen before CreateTargetGraphicsLayer, which looks up TargetSymbol in this
            // dictionary.
            _visualizerResourceDictionary.MergedDictionaries.Add(sharedResource);
            CreateTargetGraphicsLayer();
            Logger.Debug("ended");
        }
        #endregion

        #region MyRegion
        private void CreateTargetGraphicsLayer() {
            Logger.Debug("started");
            // Create target graphics layer
            TargetGraphicsLayer = new GraphicsLayer { ID = "TargetGraphicsLayer" };
            // Create data source
            PointDataSource targetDataSource = new PointDataSource {
                ItemsSource = _aisModel.HandledTarget,
                DataSpatialReference = new SpatialReference(DefaultSpatialReference),
                XCoordinateBinding = new Binding("Position.X"),
                YCoordinateBinding = new Binding("Position.Y"),

            };
            TargetGraphicsLayer.GraphicsSource = targetDataSource;
            // Create renderer.
            SimpleRenderer targetRenderer = new SimpleRenderer();
            // Each marker is drawn 10 units off its point on both axes, using the TargetSymbol
            // template from the merged dictionary.
            MarkerSymbol targetMarkerSymbol = new MarkerSymbol {
                OffsetX = 10,
                OffsetY = 10,
                ControlTemplate = (ControlTemplate) _visualizerResourceDictionary["TargetSymbol"]
            };
            targetRenderer.Symbol = targetMarkerSymbol;
            TargetGraphicsLayer.Renderer = targetRenderer;
            // Registration comes last, after the data source and the renderer are attached to the
            // layer.
            _mapPlugin.RegisterLayer(TargetGraphicsLayer);
            Logger.Debug("ended");
        }
        #endregion
    }
}
