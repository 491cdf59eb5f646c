using System.Windows.Forms;

namespace DALROTRA
{
    // TODO(lead): bootstrap only, so that SimulationDetailComponent and the calculation chain
    // compile; the case-options helper replaces this file with the real control.
    public class SimulationDetailControl : UserControl
    {
        public RadioButton ListOptionRadioButton1, ListOptionRadioButton2, ShortOptionRadioButton1;
        public CheckBox PollutantContributionCheckBox;
        public ComboBox RandomComboBox, SimulationMinCountComboBox, SimulationMaxCountComboBox;
        public TextBox SimulationEndErrorTextBox;
    }
}
