/*
 * Holds one dynamic privacy mask model for editing. Reset, which the constructor also runs, swaps
 * in a fresh instance and notifies bound views.
 */
using Broker.AnalyticsConfig.Models.Unity;
using Prism.Mvvm;

namespace Broker.AnalyticsConfig.Models;

internal class AddEditUnityModel : BindableBase
{
    private DynamicPrivacyMaskModel? _dynamicPrivacyMask;

    public AddEditUnityModel()
    {
        Reset();
    }

    public DynamicPrivacyMaskModel? DynamicPrivacyMask
    {
        get => _dynamicPrivacyMask;
        set => SetProperty(ref _dynamicPrivacyMask, value);
    }

    public void Reset()
    {
        DynamicPrivacyMask = new DynamicPrivacyMaskModel();
    }
}
