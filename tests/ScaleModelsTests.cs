/*
 * Runs xUnit tests on the add-in's key-ins, its window and the accuracy lookups. Test
 * parallelization is disabled because the tests share the static Session.Instance and
 * ScaleModelsAddIn.ActiveForm. Before each test, the constructor builds a fresh file of three
 * models and makes the first one active. Dispose closes any open form so that the next ShowForm
 * builds a new one. Blocking dialogs are closed from a timer so that button clicks can return.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;
using MicroStation;
using ORD.Utilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScaleModelsTests : IDisposable
{
    private DgnFile _file = new DgnFile();

    public ScaleModelsTests()
    {
        _file.Models.Add(new DgnModel("Default", 10000, "Meter") { LinearAccuracy = PrecisionFormat.Decimal2Places });
        _file.Models.Add(new DgnModel("Design", 1000, "Meter"));
        _file.Models.Add(new DgnModel("Plan", 1000, "Meter"));
        Session.Instance.ActiveDgnFile = _file;
        Session.Instance.ActiveDgnModel = _file.Models[0];
    }

    public void Dispose()
    {
        ScaleModelsAddIn.ActiveForm?.Close();
    }

    /// <summary>
    /// Searching child controls as well is needed because the text box, combo box and button sit
    /// inside the panel; Single throws where the name matches no control or more than one.
    /// </summary>
    private static T Find<T>(string name) where T : Control
    {
        return (T)ScaleModelsAddIn.ActiveForm.Controls.Find(name, true).Single();
    }

    private static string[][] Rows()
    {
        // Each row becomes the texts of all of its subitems, the first column included.
        return Find<ListView>("ConfigurationList").Items.Cast<ListViewItem>()
            .Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
    }

    // From a Windows Forms timer, closes each message box that shows until the returned function is called; that returns how many it closed.
    private static Func<int> CloseMessageBoxes()
    {
        int closed = 0;
        // A Windows Forms timer ticks on this thread only while messages are pumped; without
        // Application.Run, that happens only inside a modal loop such as the one a blocking Show
        // call runs.
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += (sender, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !(f is ScaleModelsForm)).ToList())
            {
                form.Close();
                closed++;
            }
        };
        timer.Start();
        // Disposing stops the timer before the count is read, so no form closes after the call.
        return () => { timer.Dispose(); return closed; };
    }

    [Fact]
    public void KeyinThroughCommandTableOpensOneWindow()
    {
        // Loading goes through the add-in's commands.xml, so this also checks that the key-in
        // table names real handler methods.
        Host.LoadAddIn(typeof(ScaleModelsAddIn).Assembly.Location);
        Assert.NotNull(ScaleModelsAddIn.Addin);
        Func<int> closed = CloseMessageBoxes();
        Assert.True(Host.Keyin("scalemodels start"));
        ScaleModelsForm first = ScaleModelsAddIn.ActiveForm;
        Assert.True(first.Visible);
        // Key-ins match without regard to case, and the second one reaches the open form instead
        // of building another.
        Assert.True(Host.Keyin("SCALEMODELS START"));
        Assert.Equal(2, closed());
        Assert.Same(first, ScaleModelsAddIn.ActiveForm);
        Assert.Single(Application.OpenForms.Cast<Form>());
        // A key-in missing from the table returns false and runs no handler.
        Assert.False(Host.Keyin("scalemodels stop"));
        first.Close();
        Assert.Null(ScaleModelsAddIn.ActiveForm);
    }

    [Fact]
    public void ListsOneRowForEachConfiguration()
    {
        // A null add-in is accepted because the stub's AttachAsTopLevelForm ignores it.
        ScaleModelsForm.ShowForm(null);
        Assert.Equal(new[] { new[] { "10000", "Meter", "1" }, new[] { "1000", "Meter", "2" } }, Rows());
        Assert.Equal("10000", Find<TextBox>("ResolutionTextBox").Text);
        Assert.Equal("0.12", Find<ComboBox>("AccuracyComboBox").SelectedItem);
        Assert.Equal("ScaleModels", ScaleModelsAddIn.ActiveForm.Text);
    }

    [Fact]
    public void ApplySetsResolutionAndAccuracyOnEveryModel()
    {
        // Changing Plan to Foot before the form opens gives two units, so the test shows that
        // Apply keeps storage units while it merges resolutions.
        _file.Models[2].StorageUnitName = "Foot";
        ScaleModelsForm.ShowForm(null);
        Find<TextBox>("ResolutionTextBox").Text = "500";
        Find<ComboBox>("AccuracyComboBox").SelectedItem = "1/8";
        Find<Button>("ApplyButton").PerformClick();
        Assert.All(_file.Models, m => Assert.Equal(500, m.StorageResolution));
        Assert.All(_file.Models, m => Assert.Equal(PrecisionFormat.FractionalEighth, m.LinearAccuracy));
        Assert.Equal(new[] { "Meter", "Meter", "Foot" }, _file.Models.Select(m => m.StorageUnitName));
        Assert.Equal(new[] { new[] { "500", "Meter", "2" }, new[] { "500", "Foot", "1" } }, Rows());
    }

    [Theory]
    [InlineData("abc")]
    [InlineData("0")]
    public void RefusedResolutionChangesNoModel(string resolution)
    {
        // "abc" fails the parse and "0" fails the above-zero test; either case shows one error and
        // must leave every model as it was.
        ScaleModelsForm.ShowForm(null);
        Find<TextBox>("ResolutionTextBox").Text = resolution;
        Find<ComboBox>("AccuracyComboBox").SelectedItem = "1/8";
        Func<int> closed = CloseMessageBoxes();
        Find<Button>("ApplyButton").PerformClick();
        Assert.Equal(1, closed());
        Assert.Equal(new double[] { 10000, 1000, 1000 }, _file.Models.Select(m => m.StorageResolution));
        // Models whose accuracy was never set keep the enum default, DecimalWhole.
        Assert.Equal(new[] { PrecisionFormat.Decimal2Places, PrecisionFormat.DecimalWhole, PrecisionFormat.DecimalWhole }, _file.Models.Select(m => m.LinearAccuracy).ToArray());
    }

    [Fact]
    public void AccuracyLookupsGoBothWays()
    {
        AccuracyDataList accuracies = new AccuracyDataList();
        Assert.Equal(PrecisionFormat.Fractional1_Over_64, accuracies.FindByDisplayValue("1/64").StdPrecision);
        Assert.Equal("1.123E+01", accuracies.FindByPrecisionFormat(PrecisionFormat.Scientific3Places).DisplayValue);
        // An unknown display string or format gives an entry with DecimalWhole and an empty string
        // rather than null.
        AccuracyData unknown = accuracies.FindByDisplayValue("0.5");
        Assert.Equal(PrecisionFormat.DecimalWhole, unknown.StdPrecision);
        Assert.Equal("", unknown.DisplayValue);
        Assert.Equal("", accuracies.FindByPrecisionFormat((PrecisionFormat)99).DisplayValue);
    }
}
