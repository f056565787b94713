using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using Broker.Common.Extensions;
using Broker.Common.Interfaces;
using Broker.Milestone.Plugins.Interfaces;
using Broker.Milestone.Types;
using VideoOS.Platform;

namespace Broker.Milestone.Plugins.Admin
{
	public abstract class MCTabItemPlugin : UserControl, ITabUserControl, IHasLifecycle
	{
		#region Private Fields

		private bool _isSetup;

		#endregion Private Fields

		#region Properties
		/// <summary>
		/// Gets or sets (sets by Admin framework) the associated item for the plugin.
		/// </summary>
		public Item AssociatedItem { get; set; }

        public virtual bool IsSetup
        {
            get
            {
                return _isSetup;
            }
            protected set
            {
				throw new InvalidOperationException("IsSetup should be overridden and not set");
            }
        }
        #endregion Properties

        #region MCTabItemPlugin members

        /// <summary>
        /// Return unique Id by which MIP SDK will reference this component.
        /// </summary>
        public abstract Guid MipId { get; }

        /// <summary>
        /// Return the heading to be used when displaying this plugin in tree.
        /// </summary>
        public abstract string MipName { get; }

        /// <summary>
        /// Gets the Kind Id of the items with which this plugin is associated.
        /// Example values: ServerId.ServerKindId,  ServerId.CameraKindId, ServerId.MicrophoneKindId
        /// </summary>
        public abstract Guid MipAssociatedKind { get; }

        /// <summary>
        /// Gets an image to be used on Tab Item itself.
        /// </summary>
        public abstract MipImage MipIcon { get; }
		#endregion
		#region IHasLifecycle members
		/// <summary>
		/// By default sets IsSetup = false.
		/// Override to implement custom teardown logic.
		/// </summary>
		public virtual Task Teardown()
		{
			_isSetup = false;
			return Task.CompletedTask;
		}

		/// <summary>
		/// By default sets IsSetup = true.
		/// Override to implement custom setup logic.
		/// </summary>
		public virtual Task Setup()
		{
			_isSetup = true;
			return Task.CompletedTask;
		}
		#endregion

		#region Internal methods

		/// <summary>
		/// Should return true if the tabs should be shown for a certain item.
		/// According to this evaluation compares the kind of items (cameras, microphones, inputs, ...).
		/// Override to specify a more detailed selection using FQID/ConfigurationItem.
		/// </summary>
		public virtual bool ShowItem(Item item)
		{
			return item.FQID.Kind == MipAssociatedKind;
		}

		#endregion
	}
}
