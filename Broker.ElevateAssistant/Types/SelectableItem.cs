/*
 * Wraps a bindable object with a selection flag and remembers the last saved value of that flag,
 * so a list can find its changed entries. Changing IsSelected raises notices for both IsSelected
 * and IsDirty. Save makes the current choice the new baseline.
 */
using Broker.Common.Extensions;

using Prism.Mvvm;

namespace Broker.ElevateAssistant.Types;

public class SelectableItem<T> : BindableBase where T : class {
	#region Private Fields

	private bool _isSelected;
	private T? _item;

	#endregion Private Fields

	#region Public Constructors

	public SelectableItem(T item, bool isSelected) {
		_item = item;
		_isSelected = isSelected;
		InitiallySelected = isSelected;
	}

	#endregion Public Constructors

	#region Public Properties

	public bool InitiallySelected { get; private set; } = false;
	/// <summary>
	/// For example, if the saved value is false and the item is ticked, IsDirty is true; unticking
	/// it returns IsDirty to false without a Save.
	/// </summary>
	public bool IsDirty => !IsSelected.Equals(InitiallySelected);

	public T? Item {
		get => _item;
		set => SetProperty(ref _item, value);
	}

	public bool IsSelected {
		get => _isSelected;
		// Prism runs the callback only when the value actually changes.
		set => SetProperty(ref _isSelected, value,
			IsSelectedChanged, nameof(IsSelected));
	}

	#endregion Public Properties

	#region Private Methods

	private void IsSelectedChanged() => RaisePropertiesChanged();

	#endregion Private Methods

	#region Public Methods

	public void Save() {
		InitiallySelected = IsSelected;

		// IsSelected is not set here, so without this call no IsDirty notice would fire after
		// Save.
		RaisePropertiesChanged();
	}

	#endregion Public Methods

	#region Protected Methods

	protected void RaisePropertiesChanged() => RaisePropertyChanged(nameof(IsDirty));

	#endregion Protected Methods

	#region Public Methods

	/// <summary>
	/// Falls back to the base ToString when Item does not pass IsValid.
	/// </summary>
	public override string ToString() =>
		Item.IsValid() ? Item!.ToString()! : base.ToString()!;

	#endregion Public Methods
}
