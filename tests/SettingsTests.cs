/*
 * Drives the settings dialog. Values entered and confirmed with OK must survive a reload of the
 * same code. Reset, the phone preview and the number check are tested on an open instance.
 */
using System.IO;
using System.Windows.Forms;
using Obsalin;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void OkStoresTheFieldsAndTheSessionKeepsThem()
    {
        var bridge = Ui.Load("options").FrmPlugin;
        // This handler is in place before the click below opens the dialog.
        Ui.OnDialog<FrmYalwaComBdSetting>(dialog =>
        {
            Ui.Field<TextBox>(dialog, "Username").Text = "lead";
            Ui.Field<TextBox>(dialog, "Password").Text = "secret";
            // Left empty, this interval comes back as 5 after the reload.
            Ui.Field<TextBox>(dialog, "IntervalListMin").Text = "";
            Ui.Field<TextBox>(dialog, "FilterUrls").Text = "*ads*";
            Ui.Field<CheckBox>(dialog, "IsSaveOnlyHasPhone").Checked = true;
            Ui.Field<Button>(dialog, "btnOK").PerformClick();
        });
        bridge.BtnOtherOptions.PerformClick();

        var again = Ui.Load("options", false).FrmPlugin;
        var config = again.Session.Config;
        Assert.Equal(("lead", 5, "*ads*", true), (config.Username, config.IntervalListMin, config.FilterUrls, config.IsSaveOnlyHasPhone));
        // The password is not stored as typed, yet the dialog shows it as typed again.
        Assert.DoesNotContain("secret", config.Password);
        string shown = null;
        Ui.OnDialog<FrmYalwaComBdSetting>(dialog =>
        {
            shown = Ui.Field<TextBox>(dialog, "Password").Text;
            Ui.Field<Button>(dialog, "btnCancel").PerformClick();
        });
        again.BtnOtherOptions.PerformClick();
        Assert.Equal("secret", shown);
    }

    [Fact]
    public void ResetPreviewAndBadInterval()
    {
        var dialog = new FrmYalwaComBdSetting(Ui.Load("rules").FrmPlugin.Session);
        dialog.Show();
        TextBox Box(string name) => Ui.Field<TextBox>(dialog, name);

        Box("Username").Text = "lead";
        Box("IntervalListMax").Text = "40";
        // Reset restores the defaults: Username empties and IntervalListMax returns to 5.
        Ui.Field<Button>(dialog, "BtnReset").PerformClick();
        Assert.Equal(("", "5"), (Box("Username").Text, Box("IntervalListMax").Text));

        Ui.Field<ComboBox>(dialog, "PhoneFormat").Text = "+880";
        Box("FilterPhoneInitial").Text = "17`18";
        // The preview label follows the chosen format and each backtick-separated initial.
        Assert.StartsWith("17(())\r18((", Ui.Field<Label>(dialog, "FilterPhoneInitialInfo").Text);

        // Not a number: OK shows a message box titled like the dialog, leaves the dialog open with
        // DialogResult None, and writes the OnClickOK step to debug.log.
        Box("IntervalDetailMax").Text = "x";
        string warned = null;
        Ui.OnDialog<Form>(box => { warned = box.Text; box.Close(); });
        Ui.Field<Button>(dialog, "btnOK").PerformClick();
        Assert.Equal((dialog.Text, DialogResult.None), (warned, dialog.DialogResult));
        Assert.Contains("OnClickOK step=3", File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "debug.log")));
        dialog.Close();
    }
}
