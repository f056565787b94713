/*
 * Base class for Smart Client background plugins that limits TargetEnvironments to the Smart
 * Client and routes the host's synchronous Init and Close into the Task-returning Setup and
 * Teardown. By default those only flip the IsSetup flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.Common.Interfaces;
using VideoOS.Platform;
using VideoOS.Platform.Background;

namespace Broker.Milestone.Plugins.Client
{
	public abstract class SCBackgroundPlugin : BackgroundPlugin, IHasLifecycle
	{
		private bool _isSetup;
		public override List<EnvironmentType> TargetEnvironments { get; } = new List<EnvironmentType>(1) { EnvironmentType.SmartClient };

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

		/// <summary>
		/// Setup is passed to TskExtensions.RunSync because Init returns void, so an override of
		/// Setup can do asynchronous work behind this synchronous entry point.
		/// </summary>
		public override void Init()
		{
			TskExtensions.RunSync(this.Setup);
		}
		public override void Close()
		{
			TskExtensions.RunSync(this.Teardown);
		}
	}
}
