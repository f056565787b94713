/*
 * Two flags in a mutable record struct; Reset clears both on that copy only.
 */
namespace Broker.Common.Controls.Drawing.Types;

public record struct ContextState(bool IgnoreNextClick, bool MenuItemClicked)
{
    public void Reset()
    {
        IgnoreNextClick = false;
        MenuItemClicked = false;
    }
}
