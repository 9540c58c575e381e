// A small host: it does what the lead-collecting program does with a tool, loads the plug-in,
// shows its form and offers its Start, Stop and Reset count.
using System;
using System.Windows.Forms;
using Obsalin;

static class Program
{
    [STAThread]
    static void Main()
    {
        var account = new Account { Code = "Yalwa", Id = "1" };
        var menu = new Form { Width = 480, Height = 90 };
        var plugin = new AppPlugin(account, menu);
        menu.Text = plugin.Name();
        var bar = new FlowLayoutPanel { Dock = DockStyle.Fill };
        foreach (var (text, call) in new (string, Action)[] { ("Start", () => plugin.Start()), ("Stop", plugin.Stop), ("Reset count", plugin.ResetCount) })
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (sender, e) => call();
            bar.Controls.Add(button);
        }
        menu.Controls.Add(bar);
        menu.Shown += (sender, e) => plugin.PluginForm().Show(menu);
        Application.Run(menu);
    }
}
