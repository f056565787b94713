using System;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.Common.Interfaces;
using Broker.Milestone.Managers;
using Broker.Milestone.Plugins.Interfaces;
using Broker.Milestone.Types;
using VideoOS.Platform.Admin;
using Category = VideoOS.Platform.Admin.Category;

namespace Broker.Milestone.Plugins.Admin.TreeTypes
{
  public abstract class TreeItem : System.Windows.Controls.UserControl, IItemNodeUserControl, IHasLifecycle
  {
    private bool _isSetup;

    protected TreeItem()
    {
      MipItemManager.OnLoaded += OnLoadedImpl;
      MipItemManager.OnActivated += OnActivatedImpl;
      MipItemManager.OnUnloaded += OnUnloadedImpl;
    }

    /// <summary>
    /// Gets MIP kind (<code>Guid</code>) for Category, this item is belonging to.
    /// </summary>
    public virtual Guid MipParentKind => Guid.Empty;

    /// <summary>
    /// Gets description for this item.
    /// </summary>
    public abstract string Description { get; }

    /// <summary>
    /// Gets unique identifier for this item.
    /// </summary>
    public abstract Guid MipKind { get; }

    /// <summary>
    /// Gets ItemManager for this item.
    /// </summary>
    private ItemManagerMgr? _mipItemManager;
    public virtual ItemManagerMgr MipItemManager => _mipItemManager ??= new ItemManagerMgr(this);

    /// <summary>
    /// Gets name for this item.
    /// </summary>
    public abstract string MipName { get; }

    /// <summary>
    /// Gets plural name for this item.
    /// </summary>
    public virtual string MipNameMultiple => MipName;

    /// <summary>
    /// Gets image for this item.
    /// </summary>
    public abstract MipImage MipIcon { get; }

    /// <summary>
    /// Gets plural icon for item.
    /// </summary>
    public virtual MipImage MipIconMultiple => MipIcon;

    /// <summary>
    /// Gets category, this item is belonging to.
    /// </summary>
    public virtual Category MipCategory => Category.MetadataUsedGroup;

    /// <summary>
    /// Gets value indicating whether this item can be selected for use in Matrix/SmartMap and so forth.
    /// </summary>
    public virtual bool MipSelectable => false;

    /// <summary>
    /// Gets value indicating how many items of this type can exists in the tree.
    /// </summary>
    public virtual ItemsAllowed MipItemsAllowed => ItemsAllowed.One;

    /// <summary>
    /// Gets a value indicating where to position the item relative to the root node of the Milestone
    /// Admin tree at initialization of plugin item.
    /// </summary>
    public virtual PlacementHint MipPlacement => PlacementHint.Last;

    /// <summary>
    /// Gets a value indicating whether this tree item has been set up.
    /// </summary>
    public virtual bool IsSetup
    {
      get => _isSetup;
      protected set => throw new InvalidOperationException("IsSetup should be overridden and not set");
    }

    public virtual Task Setup()
    {
      _isSetup = true;
      return Task.CompletedTask;
    }

    public virtual Task Teardown()
    {
      _isSetup = false;
      return Task.CompletedTask;
    }

    private void OnLoadedImpl(object sender, EventArgs e) => Setup().RunAsync();

    private void OnUnloadedImpl(object sender, EventArgs e) => Teardown().RunAsync();

    private void OnActivatedImpl(object sender, EventArgs e) => OnActivated().RunAsync();

    public virtual Task OnActivated() => Task.CompletedTask;
  }
}
