/*
 * Keeps the visible sub-type check boxes in step with a two-way bindable IsVehicleSelected flag.
 * Setting the flag checks or unchecks every visible check box in the visual tree, after the
 * control has loaded. Checking a box sets the flag once all boxes are checked, and unchecking any
 * box clears it. The _ignoreChecked field, bracketed by an ActionBlock, lets each side skip the
 * change the other side just made.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Models.Unity;

using Prism.Commands;

namespace Broker.Ui.Controls.Custom;

/// <summary>
/// Interaction logic for UnitySubTypes.xaml
/// </summary>
internal partial class UnitySubTypes : UserControl
{
    #region Public Fields

    public static readonly DependencyProperty UnityRuleModelProperty;
    public static readonly DependencyProperty IsVehicleSelectedProperty;

    #endregion

    /// <summary>
    /// Completed by the first Loaded event. Flag changes wait on it so the check boxes exist in the
    /// visual tree before they are set.
    /// </summary>
    private readonly TaskCompletionSource<bool> _loadedTcs;
    private bool _ignoreChecked;

    static UnitySubTypes()
    {
        UnityRuleModelProperty = DependencyProperty.Register("UnityRuleModel", typeof(UnityRuleBaseModel), typeof(UnitySubTypes), new PropertyMetadata(null));

        // The flag binds two-way by default, so a change made here from the check boxes flows back
        // to the bound source.
        IsVehicleSelectedProperty = DependencyProperty.Register("IsVehicleSelected", typeof(bool), typeof(UnitySubTypes), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, async (d, e) =>
        {
            await OnIsVehicleSelectedChanged(d);
        }));
    }

    public UnitySubTypes()
    {
        InitializeComponent();
        Resources.SetTheme();
        

        SubTypeCmd = new DelegateCommand<object>(OnSubType);

        _loadedTcs = new TaskCompletionSource<bool>();
        Loaded +=  OnLoaded;
    }

    #region Properties

    public DelegateCommand<object> SubTypeCmd { get; }

    public UnityRuleBaseModel UnityRuleModel
    {
        
        get => (UnityRuleBaseModel)GetValue(UnityRuleModelProperty);
        set => SetValue(UnityRuleModelProperty, value);
    }

    public bool IsVehicleSelected
    {
        get => (bool)GetValue(IsVehicleSelectedProperty);
        set => SetValue(IsVehicleSelectedProperty, value);
    }

    #endregion

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        Loaded -= OnLoaded;
        _loadedTcs.SetResult(true);
    }

    private void EnableIgnoreChecked() => _ignoreChecked = true;

    private void DisableIgnoreChecked() => _ignoreChecked = false;

    /// <summary>
    /// The command parameter must be a bool giving the box's new checked state; null or any other
    /// type is ignored.
    /// </summary>
    private void OnSubType(object obj)
    {
        bool isChecked;
        if (obj is bool value)
        {
            isChecked = value;
        }
        else
        {
            return;
        }

        if (_ignoreChecked)
        {
            return;
        }

        IReadOnlyList<CheckBox> subTypes = GetSubTypeCheckBoxes(this);
        using ActionBlock disposeBlock = new ActionBlock(EnableIgnoreChecked, DisableIgnoreChecked);
        if (isChecked)
        {
            // The flag is set only when every visible box is now checked, so three of three sets
            // it while two of three leaves it false.
            if (!IsVehicleSelected && subTypes.All(x => x.IsChecked is true))
            {
                IsVehicleSelected = true;
            }
        }
        else
        {
            // Clearing the flag here must not uncheck the other boxes; the change callback returns
            // early because _ignoreChecked is set.
            if (IsVehicleSelected)
            {
                IsVehicleSelected = false;
            }
        }
    }

    private static async Task OnIsVehicleSelectedChanged(DependencyObject d)
    {
        UnitySubTypes self = d as UnitySubTypes;
        if (self is null)
        {
            return;
        }

        // This check runs synchronously before the first await, so it sees the _ignoreChecked
        // value set by OnSubType.
        if (self._ignoreChecked)
        {
            return;
        }

        // Waits for Loaded so a value bound before the tree exists still reaches the check boxes.
        await self._loadedTcs.Task;
        IReadOnlyList<CheckBox> subTypes = GetSubTypeCheckBoxes(self);
        using ActionBlock disposeBlock = new ActionBlock(self.EnableIgnoreChecked, self.DisableIgnoreChecked);
        foreach (CheckBox checkbox in subTypes)
        {
            checkbox.IsChecked = self.IsVehicleSelected;
        }
    }

    /// <summary>
    /// A depth-first walk of the visual tree that collects visible CheckBox elements in child
    /// order. Hidden check boxes are skipped, but their descendants are still searched. An invalid
    /// parent yields an empty list.
    /// </summary>
    private static IReadOnlyList<CheckBox> GetSubTypeCheckBoxes(DependencyObject parent)
    {
        List<CheckBox> subTypes = new List<CheckBox>();
        if (!parent.IsValid())
        {
            return subTypes;
        }

        int nrChildren = VisualTreeHelper.GetChildrenCount(parent);
        for (int i = 0; i < nrChildren; i++)
        {
            DependencyObject child = VisualTreeHelper.GetChild(parent, i);
            if (child is CheckBox checkBox and { IsVisible: true })
            {
                subTypes.Add(checkBox);
            }

            subTypes.AddRange(GetSubTypeCheckBoxes(child));
        }

        return subTypes;
    }
}
