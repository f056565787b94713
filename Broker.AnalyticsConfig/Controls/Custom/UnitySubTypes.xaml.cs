/*
 * A user control that edits the ClassFilters flags in ClassFilter, bound two-way, against the
 * choices given in ClassFilterOptions. The command toggles one flag, then SetClassFiltersForUi
 * keeps Vehicle and the other sub-types in step: turning Vehicle on adds every offered sub-type,
 * turning it off removes them, and keeping a sub-type clears Vehicle. While each update runs
 * inside an ActionBlock, _ignoreChecked is set, so the command and change callbacks skip the
 * control's own writes. With no options set, the control is collapsed, and so is a StackPanel
 * parent that carries a rule parameter name.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Broker.AnalyticsConfig.Extensions;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Prism.Commands;
using Broker.AnalyticsConfig.Behaviors;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;

namespace Broker.AnalyticsConfig.Controls.Custom
{
    internal partial class UnitySubTypes : System.Windows.Controls.UserControl
    {
        public UnitySubTypes()
        {
            InitializeComponent();

            Resources.SetTheme();

            ClassFilterSelectedCmd = new DelegateCommand<System.Nullable<ClassFilters>>(OnClassFilterSelected);

	        // Both handlers remove themselves, so each runs at most once.
	        Loaded += OnLoaded;
	        Unloaded += OnUnloaded;
		}

        private void HandleVisibility()
        {
            if (Parent is StackPanel stackPanel)
            {
                if (UxProperties.GetRuleParamName(stackPanel).IsValid())
                {
                    // The panel as well as the control is hidden, so nothing of the parameter
                    // shows when there are no options.
                    stackPanel.Visibility = ClassFilterOptions == ClassFilters.Unknown
                        ? Visibility.Collapsed
                        : Visibility.Visible;
                }
            }

            Visibility = ClassFilterOptions == ClassFilters.Unknown
                ? Visibility.Collapsed
                : Visibility.Visible;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
	        Loaded -= OnLoaded;
	        HandleVisibility();
		}
		
		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			Unloaded -= OnUnloaded;
			BindingOperations.ClearAllBindings(this);
		}
		
        public static readonly DependencyProperty ClassFilterOptionsProperty = DependencyProperty.Register(
            nameof(ClassFilterOptions), 
            typeof(ClassFilters), 
            typeof(UnitySubTypes),
            new FrameworkPropertyMetadata(ClassFilters.Unknown, OnClassFilterOptions));

        public static readonly DependencyProperty ClassFilterProperty = DependencyProperty.Register(
            nameof(ClassFilter), 
            typeof(ClassFilters), 
            typeof(UnitySubTypes),
            new FrameworkPropertyMetadata(ClassFilters.Unknown, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnClassFilter));

        public DelegateCommand<System.Nullable<ClassFilters>> ClassFilterSelectedCmd
        {
            get;
        }

        public ClassFilters ClassFilterOptions
        {
            get => (ClassFilters)GetValue(ClassFilterOptionsProperty);
            set => SetValue(ClassFilterOptionsProperty, value);
        }

        public ClassFilters ClassFilter
        {
            get => (ClassFilters)GetValue(ClassFilterProperty);
            set => SetValue(ClassFilterProperty, value);
        }

        /// <summary>
        /// True while the control writes ClassFilter itself, so that reentrant callbacks and
        /// commands return early.
        /// </summary>
        private bool _ignoreChecked;

        /// <summary>
        /// ClassFilter as it was after the last sync, compared with the current value to tell
        /// whether Vehicle or Person just changed.
        /// </summary>
        private ClassFilters _lastClassFilter;

        private void EnableIgnoreChecked() => _ignoreChecked = true;

        private void DisableIgnoreChecked() => _ignoreChecked = false;

        private void OnClassFilterSelected(System.Nullable<ClassFilters> classFilter)
        {
            if (!classFilter.HasValue)
            {
                return;
            }

            // Checkbox changes triggered by this control's own update must not toggle the flag a
            // second time.
            if (_ignoreChecked)
            {
                return;
            }

            using (new ActionBlock(EnableIgnoreChecked, DisableIgnoreChecked))
            {
                // For example, with Person set, selecting Vehicle gives Person|Vehicle, and the
                // sync then adds the sub-types.
                ClassFilter = ClassFilter.ToggleFlag(classFilter.Value);
                SetClassFiltersForUi();
            }
        }

        private static void OnClassFilterOptions(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not UnitySubTypes unitySubTypes)
            {
                return;
            }

            // Both properties must pass IsValid before a sync, since it reads both of them.
            if (!unitySubTypes.ClassFilter.IsValid())
            {
                return;
            }

            if (unitySubTypes._ignoreChecked)
            {
                return;
            }
            
            unitySubTypes.HandleVisibility();
            // Options changed from outside, so this is treated as a fresh start with no previous
            // value to compare.
            unitySubTypes.SetClassFiltersForUi(true);
        }

        private static void OnClassFilter(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not UnitySubTypes unitySubTypes)
            {
                return;
            }

            if (!unitySubTypes.ClassFilterOptions.IsValid())
            {
                return;
            }

            if (unitySubTypes._ignoreChecked)
            {
                return;
            }
            unitySubTypes.SetClassFiltersForUi(true);
        }

        private void SetClassFiltersForUi(bool initial = false)
        {
            using (new ActionBlock(EnableIgnoreChecked, DisableIgnoreChecked))
            {
                // These are the sub-types the control offers, which is every option except Person
                // and Vehicle.
                var filters =
                    ClassFilterOptions.RemoveFlag(ClassFilters.Person | ClassFilters.Vehicle);
                // On a fresh start, sub-types are only ever added, when Vehicle is already set;
                // nothing is removed.
                if (initial)
                {
                    if (ClassFilter.HasFlag(ClassFilters.Vehicle))
                    {
                        ClassFilter = ClassFilter.AddFlag(filters);
                    }
                }
                else
                {
                    // For example, with options Person|Vehicle|A|B and a last value of Person, the
                    // value Person|Vehicle becomes Person|Vehicle|A|B.
                    if (ClassFilter.HasFlag(ClassFilters.Vehicle) &&
                        !_lastClassFilter.HasFlag(ClassFilters.Vehicle))
                    {
                        ClassFilter = ClassFilter.AddFlag(filters);
                    }
                    else if (!ClassFilter.HasFlag(ClassFilters.Vehicle) &&
                             _lastClassFilter.HasFlag(ClassFilters.Vehicle))
                    {
                        // Vehicle was just cleared, so every sub-type goes with it.
                        ClassFilter = ClassFilter.RemoveFlag(filters);
                    }
                    else if (ClassFilter.HasFlag(ClassFilters.Person) ==
                             _lastClassFilter.HasFlag(ClassFilters.Person))
                    {
                        // Neither Vehicle nor Person changed, so a sub-type was toggled. If any
                        // sub-type remains, Vehicle is cleared: from a last value of Vehicle|A|B,
                        // dropping B gives Vehicle|A, which becomes A.
                        if ((ClassFilter & filters) != 0)
                        {
                            ClassFilter = ClassFilter.RemoveFlag(ClassFilters.Vehicle);
                        }
                    }
                }

                // This is stored inside the block, after the writes, so the next call compares
                // against the adjusted value.
                _lastClassFilter = ClassFilter;
            }
        }
    }
}
