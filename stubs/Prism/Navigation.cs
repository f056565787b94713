// Stand-in for Prism's IDestructible (Prism is not served here).
namespace Prism.Navigation
{
    /// <summary>Called when a view or its view model leaves a region for good.</summary>
    public interface IDestructible
    {
        void Destroy();
    }
}
