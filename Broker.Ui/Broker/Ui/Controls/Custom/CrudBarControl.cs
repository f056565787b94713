/*
 * A themed user control that exposes add, edit and delete commands as bindable dependency
 * properties. A host view binds its own command handlers into the bar. The bar's look comes from a
 * default style keyed to this type rather than to UserControl. Each instance also applies the
 * theme to its own resources when it is built.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Broker.Ui.Extensions;

namespace Broker.Ui.Controls.Custom;

internal class CrudBarControl : UserControl
{
    /// <summary>
    /// Each command property is registered with a null default, so it holds no command until a host
    /// binds or sets one.
    /// </summary>
    public static readonly DependencyProperty AddCommandProperty;
    public static readonly DependencyProperty EditCommandProperty;
    public static readonly DependencyProperty DeleteCommandProperty;


    static CrudBarControl()
    {
        AddCommandProperty = DependencyProperty.Register("AddCommand",
                                                         typeof(ICommand),
                                                         typeof(CrudBarControl),
                                                         new PropertyMetadata(null));

        EditCommandProperty = DependencyProperty.Register("EditCommand",
                                                          typeof(ICommand),
                                                          typeof(CrudBarControl),
                                                          new PropertyMetadata(null));

        DeleteCommandProperty = DependencyProperty.Register("DeleteCommand",
                                                            typeof(ICommand),
                                                            typeof(CrudBarControl),
                                                            new PropertyMetadata(null));

        // Keys the default style to CrudBarControl, so the theme's style for this type supplies
        // the template instead of the plain UserControl style.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(CrudBarControl), new FrameworkPropertyMetadata(typeof(CrudBarControl)));
    }

    /// <summary>
    /// Each instance applies the theme to its own resource dictionary, separately from the static
    /// style-key override.
    /// </summary>
    public CrudBarControl() => Resources.SetTheme();

    public ICommand AddCommand
    {
        get => (ICommand)GetValue(AddCommandProperty);
        set => SetValue(AddCommandProperty, value);
    }

    public ICommand EditCommand
    {
        get => (ICommand)GetValue(EditCommandProperty);
        set => SetValue(EditCommandProperty, value);
    }

    public ICommand DeleteCommand
    {
        get => (ICommand)GetValue(DeleteCommandProperty);
        set => SetValue(DeleteCommandProperty, value);
    }
}
