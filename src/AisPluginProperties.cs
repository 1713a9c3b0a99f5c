using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using GisCore;
using GisCore.PluginProperties;
using NLog;

namespace AisPlugin
{
	/// <summary>
	/// Properties of AIS plugin
	/// </summary>
	[Export]
	public class AisPluginProperties : APluginProperties<AisPluginProperties>
	{
		/// <summary>
		/// Filled by MEF composition, so GetPluginInfo returns null until the part has been
		/// composed.
		/// </summary>
		[Import(typeof (AisPlugin))]
		private IPluginInfo _iPluginInfo;
		private int _maxAisTargetAge;

		public AisPluginProperties()
		{
		    // Default age limit is 600 seconds, that is ten minutes without a report before a
		    // vessel counts as stale.
		    MaxAisTargetAge = 600;
		}

		#region APluginProperties implementation

		/// <summary>
		/// Gets user control for settings AIS plugin properties
		/// </summary>
		/// <returns>User control for settings </returns>
		public override UserControl GetControl()
		{
		    // No settings control is supplied, so callers must handle a null control.
		    return null;
		}

		/// <summary>
		/// Gets AIS plugin info
		/// </summary>
		/// <returns>AIS plugin info</returns>
		public override IPluginInfo GetPluginInfo()
		{
			return _iPluginInfo;
		}

		#endregion

		#region Properties

	    [Category("AIS")]
	    [DisplayName("Max. trvání AIS cíle [s]")]
	    [Description("Max. trvání AIS cíle předtím než je smazán jako zastaralý")]
	    public int MaxAisTargetAge { get { return _maxAisTargetAge; } set { _maxAisTargetAge = value; } }

		#endregion
	}
}
