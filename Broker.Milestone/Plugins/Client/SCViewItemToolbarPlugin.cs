/*
 * Base class for view-item toolbar plugins that hands the host's synchronous Init and Close to the
 * Task-returning Setup and Teardown through TskExtensions.RunSync. By default those only toggle
 * IsSetup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.Common.Interfaces;
using VideoOS.Platform.Client;

namespace Broker.Milestone.Plugins.Client
{
	public abstract class SCViewItemToolbarPlugin : ViewItemToolbarPlugin, IHasLifecycle
	{
		bool _isSetup;
		public virtual bool IsSetup => _isSetup;
		public virtual Task Setup()
		{
			_isSetup = true;
			return Task.CompletedTask;
		}
		public virtual Task Teardown()
		{
			_isSetup = false;
			return Task.CompletedTask;
		}

		public override void Init() => TskExtensions.RunSync(this.Setup);
		public override void Close() => TskExtensions.RunSync(this.Teardown);
	}
}
