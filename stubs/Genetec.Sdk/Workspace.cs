// Stand-in for the host SDK (Genetec.Sdk): the client workspace a module is loaded into, and the pages
// a module registers on it.
using System.Collections.Generic;
using Genetec.Sdk;
using Genetec.Sdk.Workspace.Pages;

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

        /// <summary>The page types modules register; the host creates a page from one when the user opens it.</summary>
        public List<PageDescriptor> Pages { get; } = new();
    }
}

namespace Genetec.Sdk.Workspace.Pages
{
    public abstract class PageDescriptor
    {
        public abstract string Name { get; }

        public abstract Page CreatePage();
    }

    public abstract class Page
    {
        /// <summary>What the host shows in the page's tab.</summary>
        public abstract object View { get; }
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
