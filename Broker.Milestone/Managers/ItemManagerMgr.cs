/*
 * Adapts the VideoOS admin ItemManager so a plugin receives lifecycle events. Init, Close and
 * FillUserControl raise OnLoaded, OnUnloaded and OnActivated, and a shared state field suppresses
 * a repeated Loaded or Unloaded. The detail view is built lazily around the plugin, cached in one
 * field, and disposed on Close or ReleaseUserControl. The remaining overrides pass straight to the
 * base class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Broker.Common.Extensions;
using Broker.Milestone.Plugins.Interfaces;
using Broker.Milestone.Views;
using VideoOS.Platform.Admin;
using FQID = VideoOS.Platform.FQID;
using Item = VideoOS.Platform.Item;

namespace Broker.Milestone.Managers
{
  public class ItemManagerMgr : ItemManager
  {
    private readonly IItemNodeUserControl _plugin;
    private ItemNodeUserControlView? _control;
    /// <summary>
    /// Starts as Unknown, the enum's default, so the first Init always raises OnLoaded.
    /// </summary>
    private State _state;

    public ItemManagerMgr(IItemNodeUserControl plugin)
    {
      _plugin = plugin;
    }

    public event EventHandler? OnLoaded;
    public event EventHandler? OnUnloaded;
    public event EventHandler? OnActivated;

    public override void Init()
    {
      base.Init();
      TryEmitEvent(State.Loaded);
    }

    public override void Close()
    {
      // Raised before the control is disposed, so handlers run while the detail view still exists.
      TryEmitEvent(State.Unloaded);
      _control?.Dispose();
      _control = null;
      base.Close();
    }

    public override void FillUserControl(Item item)
    {
      base.FillUserControl(item);

      // Activated is never suppressed, so each FillUserControl call raises OnActivated.
      TryEmitEvent(State.Activated);
    }

    public override UserControl GenerateDetailUserControl()
    {
      // Reuses the cached control when the IsValid extension accepts it, so repeated calls share
      // one view.
      if (_control.IsValid())
      {
        return _control;
      }

      // WpfContent is null when the plugin is not a WPF UIElement.
      _control = new ItemNodeUserControlView(_plugin)
      {
        Tag = nameof(ItemManagerMgr),
        WpfContent = _plugin as System.Windows.UIElement
      };
      return _control;
    }

    public override void ReleaseUserControl()
    {
      _control?.Dispose();
      // Drops the reference so the disposed view is not kept for reuse.
      _control = null;
      base.ReleaseUserControl();
    }

    public override ItemNodeUserControl GenerateOverviewUserControl() =>
      base.GenerateOverviewUserControl();

    public override void ClearUserControl() =>
      base.ClearUserControl();

    public override string GetItemName() =>
      base.GetItemName();

    public override void SetItemName(string name) =>
      base.SetItemName(name);

    public override bool ValidateAndSaveUserControl() =>
      base.ValidateAndSaveUserControl();

    public override Item CreateItem(Item parentItem, FQID suggestedFQID)
    {
      return base.CreateItem(parentItem, suggestedFQID);
    }

    public override void DeleteItem(Item item)
    {
      base.DeleteItem(item);
    }

    public override List<Item> GetItems() =>
      base.GetItems();

    public override List<Item> GetItems(Item parentItem) =>
      base.GetItems(parentItem);

    public override Item GetItem(FQID fqid) =>
      base.GetItem(fqid);

    private void TryEmitEvent(State newState)
    {
      // Only a repeat of the stored Loaded or Unloaded state is skipped. For example, Init then
      // Init raises OnLoaded once, but Init, FillUserControl, Init raises it twice, because
      // Activated replaced the stored state.
      var skipEmit = newState switch
      {
        State.Unknown => true,
        State.Loaded => _state == State.Loaded,
        State.Unloaded => _state == State.Unloaded,
        _ => false
      };

      if (skipEmit)
      {
        return;
      }

      _state = newState;
      switch (_state)
      {
        case State.Loaded:
          OnLoaded?.Invoke(this, EventArgs.Empty);
          break;
        case State.Unloaded:
          OnUnloaded?.Invoke(this, EventArgs.Empty);
          break;
        case State.Activated:
          OnActivated?.Invoke(this, EventArgs.Empty);
          break;
      }
    }

    private enum State
    {
      Unknown,
      Loaded,
      Unloaded,
      Activated,
    }
  }
}
