/*
 * Holds the text and visibility of a snackbar and hides it five seconds after the last change.
 * Every change to Message pushes a signal into a subject. Throttle lets a signal through only
 * after five quiet seconds, and that signal calls Reset.
 */
using Broker.Common.Extensions;
using Broker.Common.Types;

using Prism.Mvvm;

using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Broker.ElevateAssistant.Types;

public class SnackbarMessage : BindableBase {
	#region Private Fields

	private readonly Subject<Unit> _subject;

	private bool _isActive;
	private string? _message;

	#endregion Private Fields

	#region Public Constructors

	public SnackbarMessage() {
		_subject = new();
		// Each new message restarts the wait: messages at 0 s and 3 s are hidden at 8 s. Throttle
		// fires on the default scheduler rather than the UI thread, and stream errors go to an
		// empty handler.
		_subject.Throttle(TimeSpan.FromSeconds(5)).
			Subscribe(x => Reset(), Const.EmptyAction<Exception>());
	}

	#endregion Public Constructors

	#region Public Properties

	public string? Message {
		get => _message;
		set => SetProperty(ref _message, value,
			OnMessageChanged, nameof(Message));
	}

	public bool IsActive {
		get => _isActive;
		private set => SetProperty(ref _isActive, value);
	}

	#endregion Public Properties

	#region Private Methods

	private void OnMessageChanged() {
		if (!IsActive && Message.IsValid())
			IsActive = true;

		// When Reset clears Message, it signals once more, so a second Reset runs five seconds
		// later and finds nothing to change.
		_subject.OnNext(Unit.Default);
	}

	#endregion Private Methods

	#region Public Methods

	public void Reset() {
		IsActive = false;
		Message = null;
	}

	#endregion Public Methods
}
