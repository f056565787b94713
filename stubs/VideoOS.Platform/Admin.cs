// Stand-in for the host SDK (VideoOS.Platform.Admin, .Background): the administration tree, tab and background plug-in bases.
using System.Drawing;
using VideoOS.Platform.Admin;

namespace VideoOS.Platform.Admin
{
    public enum Category { Unknown, Server, Device, MetadataUsedGroup, Rules }

    public enum ItemsAllowed { None, One, Many }

    public enum PlacementHint { First, Last }

    /// <summary>A node kind in the administration tree.</summary>
    public class ItemNode
    {
        public ItemNode(Guid kind, Guid parentKind, string name, Image icon, string namePlural, Image iconPlural,
            Category category, bool selectable, ItemsAllowed itemsAllowed, ItemManager itemManager,
            List<ItemNode> children, List<Guid> sharedKinds, List<Image> overlayIcons, string helpText, PlacementHint placement)
        {
            Kind = kind;
            ParentKind = parentKind;
            Name = name;
            Icon = icon;
            NamePlural = namePlural;
            IconPlural = iconPlural;
            Category = category;
            Selectable = selectable;
            ItemsAllowed = itemsAllowed;
            ItemManager = itemManager;
            Children = children;
            Placement = placement;
        }

        public Guid Kind { get; }
        public Guid ParentKind { get; }
        public string Name { get; }
        public Image Icon { get; }
        public string NamePlural { get; }
        public Image IconPlural { get; }
        public Category Category { get; }
        public bool Selectable { get; }
        public ItemsAllowed ItemsAllowed { get; }
        public ItemManager ItemManager { get; }
        public List<ItemNode> Children { get; }
        public PlacementHint Placement { get; }
    }

    /// <summary>Manages the items of one node kind; the host calls Init, the user-control members and Close.</summary>
    public class ItemManager
    {
        private Item _current;

        /// <summary>
        /// In the SDK's ItemManager most of these members are abstract. This stub gives them
        /// defaults instead: FillUserControl and ClearUserControl only set or clear the current
        /// item, the control factories and GetItem return null, and GetItems returns an empty list.
        /// </summary>
        public virtual void Init() { }
        public virtual void Close() { }
        public virtual void FillUserControl(Item item) => _current = item;
        public virtual System.Windows.Forms.UserControl GenerateDetailUserControl() => null;
        public virtual void ReleaseUserControl() { }
        public virtual ItemNodeUserControl GenerateOverviewUserControl() => null;
        public virtual void ClearUserControl() => _current = null;
        public virtual string GetItemName() => _current?.Name ?? string.Empty;
        public virtual void SetItemName(string name)
        {
            if (_current != null) _current.Name = name;
        }
        public virtual bool ValidateAndSaveUserControl() => true;
        public virtual Item CreateItem(Item parentItem, FQID suggestedFQID) => new(suggestedFQID, string.Empty);
        public virtual void DeleteItem(Item item) { }
        public virtual List<Item> GetItems() => new();
        public virtual List<Item> GetItems(Item parentItem) => new();
        public virtual Item GetItem(FQID fqid) => null;
    }

    public class ItemNodeUserControl : System.Windows.Forms.UserControl
    {
        public virtual void Init(Item item) { }
        public virtual void Close() { }
    }

    public class TabUserControl : System.Windows.Forms.UserControl
    {
        public virtual void Init() { }
        public virtual void Close() { }
    }

    /// <summary>A tab the Management Client adds to the items of <see cref="AssociatedKind"/> it is visible for.</summary>
    public abstract class TabPlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public virtual Image Icon => null;
        public abstract Guid AssociatedKind { get; }
        public abstract bool IsVisible(Guid associatedKind, Item associatedItem);
        public abstract TabUserControl GenerateUserControl();
        public virtual void Init() { }
        public virtual void Close() { }
    }
}

namespace VideoOS.Platform.Background
{
    public abstract class BackgroundPlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public abstract List<EnvironmentType> TargetEnvironments { get; }
        public abstract void Init();
        public abstract void Close();
    }
}
