/*
 * Shows a blocking warning about changing storage resolution, then opens the scale models form for
 * the loaded add-in.
 */
namespace ORD.Utilities
{
    class KeyinCommands
    {
        public static void Start(string unparsed)
        {
            System.Windows.Forms.MessageBox.Show("Warning: Changing the storage resolution of a model will affect the size of existing elements within that model, and could cause compatibility issues when saving to a previous design file format. Please refer to the administration documentation or consult your site administrator before changing advanced unit settings.", "Scale Models", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            // This runs only after the warning is dismissed; Addin is set when the host constructs
            // the add-in, so it is null before that.
            ScaleModelsForm.ShowForm(ScaleModelsAddIn.Addin);
        }
    }
}
