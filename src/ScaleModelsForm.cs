/*
 * Builds a tool window that groups the active design file's models by storage resolution and
 * storage unit, and sets one new resolution and linear accuracy on all of them. ShowForm keeps a
 * single instance in ScaleModelsAddIn.ActiveForm, and the FormClosed handler clears it. The
 * constructor lays out the controls, seeds the inputs from the active model and fills the list
 * through ShowConfigurations. The Apply handler checks the resolution, writes both values to every
 * model and calls ShowConfigurations again, so the rows show the models after the change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.DgnPlatformNET;

namespace ORD.Utilities
{
    /// <summary>
    /// Shows the unit configurations of the active design file's models and sets a new storage resolution and accuracy on them.
    /// </summary>
    public class ScaleModelsForm : Bentley.MstnPlatformNET.WinForms.Adapter
    {
        /// <summary>
        /// Converts between the accuracy strings in the combo box and PrecisionFormat values, once
        /// when the form opens and again on each Apply.
        /// </summary>
        private AccuracyDataList _accuracyDataList = new AccuracyDataList();
        private ListView _configurationList = new ListView();
        private TextBox _resolutionTextBox = new TextBox();
        private ComboBox _accuracyComboBox = new ComboBox();
        private Button _applyButton = new Button();

        public static void ShowForm(Bentley.MstnPlatformNET.AddIn addIn)
        {
            // Only a call made while no form is open creates and shows one; otherwise the existing
            // form is just brought forward.
            if (ScaleModelsAddIn.ActiveForm == null)
            {
                ScaleModelsAddIn.ActiveForm = new ScaleModelsForm();
                ScaleModelsAddIn.ActiveForm.AttachAsTopLevelForm(addIn, false);
                ScaleModelsAddIn.ActiveForm.Show();
            }
            ScaleModelsAddIn.ActiveForm.Activate();
        }

        //Constructor
        public ScaleModelsForm()
        {
            Text = Properties.Resources.AppName;
            Width = 470;

            // The names let Controls.Find locate these controls by key.
            _configurationList.Name = "ConfigurationList";
            _configurationList.View = View.Details;
            _configurationList.Dock = DockStyle.Fill;
            _configurationList.Columns.Add("Resolution", 120);
            _configurationList.Columns.Add("Storage unit", 120);
            _configurationList.Columns.Add("Models", 80);
            _resolutionTextBox.Name = "ResolutionTextBox";
            _accuracyComboBox.Name = "AccuracyComboBox";
            // DropDownList stops free typing, so any selection is one of the display strings added
            // next, which the Apply handler maps back to a PrecisionFormat.
            _accuracyComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _accuracyComboBox.Items.AddRange(_accuracyDataList.DisplayValues());
            _applyButton.Name = "ApplyButton";
            _applyButton.Text = "Apply";
            _applyButton.Click += ApplyButton_Click;

            FlowLayoutPanel settingsPanel = new FlowLayoutPanel();
            settingsPanel.Dock = DockStyle.Bottom;
            settingsPanel.AutoSize = true;
            settingsPanel.Controls.Add(new Label { Text = "Resolution", AutoSize = true, Anchor = AnchorStyles.Left });
            settingsPanel.Controls.Add(_resolutionTextBox);
            settingsPanel.Controls.Add(new Label { Text = "Accuracy", AutoSize = true, Anchor = AnchorStyles.Left });
            settingsPanel.Controls.Add(_accuracyComboBox);
            settingsPanel.Controls.Add(_applyButton);
            // The Fill list is added before the Bottom panel because Windows Forms docks controls
            // in reverse order of the collection, so the panel takes its strip first and the list
            // fills the rest.
            Controls.Add(_configurationList);
            Controls.Add(settingsPanel);
            FormClosed += ScaleModelsForm_FormClosed;

            // The inputs come from the active model only, though Apply changes every model; for
            // example, a model with Decimal2Places preselects "0.12".
            DgnModel activeModel = ScaleModelsAddIn.GetActiveDgnModel();
            _resolutionTextBox.Text = activeModel.StorageResolution.ToString();
            _accuracyComboBox.SelectedItem = _accuracyDataList.FindByPrecisionFormat(activeModel.LinearAccuracy).DisplayValue;
            ShowConfigurations();
        }

        /// <summary>
        /// List one configuration for each distinct storage resolution and storage unit of the active file's models.
        /// </summary>
        private void ShowConfigurations()
        {
            List<ModelUnitsConfiguration> configurations = new List<ModelUnitsConfiguration>();
            foreach (DgnModel model in ScaleModelsAddIn.GetActiveDgnFile().Models)
            {
                // Groups by exact resolution and unit, in order of first appearance; models at
                // 10000 Meter, 1000 Meter and 1000 Meter give rows (10000, Meter, 1) and (1000,
                // Meter, 2).
                ModelUnitsConfiguration configuration = configurations.Find(c => c.Resolution == model.StorageResolution && c.StorageUnitDescription == model.StorageUnitName);
                if (configuration == null)
                    configurations.Add(new ModelUnitsConfiguration(model.StorageResolution, model.StorageUnitName));
                else
                    configuration.IncrementModelCount();
            }

            // Clearing is needed because this also runs after each Apply, which would otherwise
            // add the rows a second time.
            _configurationList.Items.Clear();
            foreach (ModelUnitsConfiguration configuration in configurations)
            {
                _configurationList.Items.Add(new ListViewItem(new string[] { configuration.Resolution.ToString(), configuration.StorageUnitDescription, configuration.ModelCount.ToString() }));
            }
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            double resolution;
            // Written as !(resolution > 0) so that NaN, which TryParse can return, is refused
            // along with zero and negatives.
            if (!double.TryParse(_resolutionTextBox.Text, out resolution) || !(resolution > 0))
            {
                MessageBox.Show("The storage resolution must be a number above zero.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            PrecisionFormat accuracy = _accuracyDataList.FindByDisplayValue((string)_accuracyComboBox.SelectedItem).StdPrecision;
            // Only resolution and accuracy change; storage units stay, so models at 10000 Meter,
            // 1000 Meter and 1000 Foot set to 500 list as (500, Meter, 2) and (500, Foot, 1).
            foreach (DgnModel model in ScaleModelsAddIn.GetActiveDgnFile().Models)
            {
                model.StorageResolution = resolution;
                model.LinearAccuracy = accuracy;
            }
            ShowConfigurations();
        }

        /// <summary>
        /// Clearing the shared reference makes the next ShowForm build a new form instead of
        /// activating a closed one.
        /// </summary>
        private void ScaleModelsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ScaleModelsAddIn.ActiveForm = null;
        }
    }
}
