/*
 * Hosts WPF content in an Administration item-node control through a docked ElementHost and ties
 * the plugin's lifetime to the control, with Init starting the plugin's Setup and Close starting
 * its Teardown, neither awaited.
 */
using System.ComponentModel;
using Broker.Common.Extensions;
using Broker.Milestone.Plugins.Interfaces;

namespace Broker.Milestone.Views;

internal class ItemNodeUserControlView: VideoOS.Platform.Admin.ItemNodeUserControl
{
    private readonly IItemNodeUserControl _plugin;
    private IContainer components;
    private global::System.Windows.Forms.Integration.ElementHost wpfHost;

    public ItemNodeUserControlView(IItemNodeUserControl plugin)
    {
        InitializeComponent();
        _plugin = plugin;
    }

    /// <summary>
    /// Passes straight through to the host's Child, so setting it replaces the shown WPF element.
    /// </summary>
    public global::System.Windows.UIElement WpfContent
    {
        get => wpfHost.Child;
        set => wpfHost.Child = value;
    }

    public override void Init(VideoOS.Platform.Item item)
    {
        base.Init(item);

        // The task is passed to RunAsync rather than awaited, so Init returns before Setup
        // finishes.
        _plugin.Setup()
            .RunAsync();
    }

    public override void Close()
    {
        _plugin.Teardown()
            .RunAsync();
        base.Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Detaches the WPF child from the host before disposing the designer components.
            WpfContent = null;
            components?.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
        this.wpfHost = new global::System.Windows.Forms.Integration.ElementHost();
        this.SuspendLayout();

        this.wpfHost.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.wpfHost.Location = new global::System.Drawing.Point(0, 0);
        this.wpfHost.Name = "wpfHost";
        this.wpfHost.Size = new global::System.Drawing.Size(389, 281);
        this.wpfHost.TabIndex = 0;
        this.wpfHost.Text = "elementHost1";
        this.wpfHost.Child = null;

        this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.wpfHost);
        this.Name = "ItemNodeUserControlView";
        this.Size = new global::System.Drawing.Size(389, 281);

        this.ResumeLayout(false);
    }

    #endregion
}
