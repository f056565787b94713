// Stand-in for the host SDK (Genetec.Sdk): the client workspace a module is loaded into.
using Genetec.Sdk;

namespace Genetec.Sdk.Workspace
{
    public class Workspace
    {
        public Workspace(IEngine sdk, ApplicationType applicationType)
        {
            Sdk = sdk;
            ApplicationType = applicationType;
        }

        public IEngine Sdk { get; }
        public ApplicationType ApplicationType { get; }
    }
}

namespace Genetec.Sdk.Workspace.Modules
{
    /// <summary>The host creates the module, calls Initialize with its workspace, then Load; Unload on exit.</summary>
    public abstract class Module
    {
        public Workspace Workspace { get; private set; }

        public void Initialize(Workspace workspace) => Workspace = workspace;

        public abstract void Load();

        public abstract void Unload();
    }
}
