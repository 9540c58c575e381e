using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Obsalin;
using Xunit;

/// <summary>Loads the plug-in as the host does and pumps its messages on the test's thread.</summary>
static class Ui
{
    static Exception failure;

    public static AppPlugin Load(string code)
    {
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        Application.ThreadException += (sender, e) => failure = e.Exception;
        File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, code + "7.session.json"));
        var menu = new Form();
        var plugin = new AppPlugin(new Account { Code = code, Id = "7" }, menu);
        plugin.PluginForm().Show(menu);
        return plugin;
    }

    public static void Pump(Func<bool> done)
    {
        var until = DateTime.Now.AddSeconds(30);
        while (!done())
        {
            Assert.True(DateTime.Now < until, "timed out");
            Application.DoEvents();
            Thread.Sleep(5);
            if (failure != null) throw new Exception("UI failure", failure);
        }
    }
}
