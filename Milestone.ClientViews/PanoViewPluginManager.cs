/*
 * Holds the two camera selections for one view item, a panoramic camera and a PTZ camera. Each
 * selection is persisted as the XML of its FQID under a fixed property key. The setters save
 * immediately and raise CamerasChanged, and PropertiesLoaded restores both items from those keys.
 * The manager also creates the display and properties controls, passing itself as the constructor
 * argument so both views share this state.
 */
using System;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Milestone.ClientViews.Features.PanoView.Views;
using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace Milestone.ClientViews.Features.PanoView;

public class PanoViewPluginManager : ViewItemManager
{
    private Item _panoCamera;
    private Item _ptzCamera;

    public event EventHandler CamerasChanged;

    public PanoViewPluginManager()
        : base("PanoViewPluginManager")
    {
    }

    public Item PanoCamera
    {
        get => this._panoCamera;
        set
        {
            this._panoCamera = value;
            // A null camera stores a null value; the ?. operator keeps the FQID lookup from
            // throwing.
            this.SetProperty("SelectedPanoFqid", this._panoCamera?.FQID.ToXmlNode().OuterXml);
            this.SaveProperties();

            this.CamerasChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public Item PtzCamera
    {
        get => this._ptzCamera;
        set
        {
            this._ptzCamera = value;
            this.SetProperty("SelectedPtzFqid", this._ptzCamera?.FQID.ToXmlNode().OuterXml);
            this.SaveProperties();

            this.CamerasChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public override void PropertiesLoaded()
    {
        // Each key is handled on its own, and a stored string that is not valid leaves that field
        // untouched. The fields are assigned directly rather than through the setters, so nothing
        // is saved back. CamerasChanged can fire twice, once per restored camera.
        var panoStr = this.GetProperty("SelectedPanoFqid");
        if (panoStr.IsValid())
        {
            var fqid = new FQID(panoStr);
            this._panoCamera = Configuration.Instance.GetItem(fqid);

            this.CamerasChanged?.Invoke(this, EventArgs.Empty);
        }

        var ptzStr = this.GetProperty("SelectedPtzFqid");
        if (ptzStr.IsValid())
        {
            var fqid = new FQID(ptzStr);
            this._ptzCamera = Configuration.Instance.GetItem(fqid);

            this.CamerasChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
    {
        return Utilities.ResolveWithParams<PanoControlView>(
            (typeof(PanoViewPluginManager), this));
    }

    public override PropertiesWpfUserControl GeneratePropertiesWpfUserControl()
    {
        return Utilities.ResolveWithParams<PanoPropertiesView>(
            (typeof(PanoViewPluginManager), this));
    }
}
