/*
 * Base class for Smart Client view-item cells, built as a WPF UserControl, that carries the MIP
 * identity members and a lifecycle flag that Setup sets and Teardown clears. By default the
 * toolbar is hidden, the cell can be maximized and selected, and no ViewItemManager is produced.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows.Controls;
using Broker.Common.Interfaces;
using Broker.Milestone.Plugins.Interfaces;
using Broker.Milestone.Types;
using VideoOS.Platform.Client;

namespace Broker.Milestone.Plugins.Client
{
	public abstract class SCCellPlugin : UserControl, IViewItemWpfUserControl, IHasLifecycle
	{
		bool _isSetup;

		public abstract Guid MipId { get; }
		public abstract MipImage MipIcon { get; }
		public abstract string MipName { get; }

		public virtual bool MipShowToolbar => false;

		public virtual bool MipMaximizable => true;

		public virtual bool MipSelectable  => true;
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
		/// Returns null unless a derived cell overrides it to supply its own ViewItemManager.
		/// </summary>
		public virtual ViewItemManager GenerateViewItemManager() => null;
	}
}
