/*
 * Checks that a loaded plug-in is named after its code with a trailing 7, shows the tool form with
 * the translated Start caption, and that Stop disposes that form.
 */
using System.Linq;
using Obsalin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PluginTests
{
    [Fact]
    public void HostLoadsPlugin()
    {
        var plugin = Ui.Load("load");
        Assert.StartsWith("load", plugin.Name());
        Assert.EndsWith("7", plugin.Name());
        Assert.Contains(plugin.FrmPlugin, plugin.PluginForm().Controls.Cast<object>());
        Assert.Equal(TranslationStrings.Current.Start, plugin.FrmPlugin.BtnProses.Text);
        plugin.Stop();
        Assert.True(plugin.FrmPlugin.IsDisposed);
    }
}
