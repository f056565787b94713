using Broker.Common.Types;
using Broker.Milestone.Services.Mip.Types;
using Milestone.Accelerator.Properties;

namespace Milestone.Accelerator.Features.Halo.Types;

public record HaloItem(string Name, string Address, MipCamera Camera) : BindableBaseRecord
{
    private bool _isSelected;

    /// <summary>Name of the HALO device.</summary>
    public string Name { get; set; } = Name;

    /// <summary>Network Address of the HALO device.</summary>
    public string Address { get; set; } = Address;

    /// <summary>Camera of the HALO device.</summary>
    public MipCamera Camera { get; set; } = Camera;

    /// <summary>Indicates if the HALO item is selected.</summary>
    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }
}
