/*
 * Editor code-behind for object line-counter rules. A command, enabled while IsReady holds, pushes
 * the model's direction type to the overlay control as a beam direction.
 */
using System.Diagnostics.CodeAnalysis;
using Broker.Common.Extensions;
using Broker.Ui.Extensions;
using Prism.Commands;

namespace Broker.Ui.Controls.Rules.Welneria
{
    public partial class ObjectLineCounterControl
    {
        public ObjectLineCounterControl()
        {
            InitializeComponent();

            DirectionTypeChangedCmd = new DelegateCommand(OnDirectionTypeChanged, CanDirectionTypeChanged);
        }

        public DelegateCommand DirectionTypeChangedCmd { get; }

        protected override bool IsSelectedRule => SelectedRule.IsValid();
        private Broker.Ui.Rules.Welneria.Types.ObjectLineCounter SelectedRule => ViewModel?.SelectedRuleItem as Broker.Ui.Rules.Welneria.Types.ObjectLineCounter;

        protected override void RaiseCanExecuteChanged()
        {
            base.RaiseCanExecuteChanged();
            // Re-queries IsReady for the direction command along with the base class's commands.
            DirectionTypeChangedCmd.RaiseCanExecuteChanged();
        }

        private bool CanDirectionTypeChanged()
        {
            return IsReady;
        }

        private void OnDirectionTypeChanged()
        {
            // Maps the line-counter type through GetBeamDirection and starts the update via
            // RunAsync, without awaiting it in this handler.
            ViewModel.IxsarioControlModel.UpdateBeamDirectionType(WelneriaViewModel.Model.LineCounterModel.Type.GetBeamDirection()).RunAsync();
        }
    }
}
