/*
 * Base class for Smart Client options-dialog pages, built as a WPF UserControl, that adds a Setup
 * and Teardown lifecycle flag. By default SaveChanges reports success without storing anything.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows.Controls;
using Broker.Common.Interfaces;
using Broker.Milestone.Plugins.Interfaces;

namespace Broker.Milestone.Plugins.Client
{
	public abstract class SCSettingsPlugin : UserControl, IOptionsDialogUserControl, IHasLifecycle
	{
		private bool _isSetup;

		public abstract Guid MipId { get; }

		public abstract string MipName { get; }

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
		/// Override to persist the page's values, returning false to report that saving failed.
		/// </summary>
		public virtual bool SaveChanges() => true;
	}
}
