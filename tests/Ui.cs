/*
 * Test helper that runs the plug-in on the test's own thread. Load installs a synchronization
 * context that only queues posted continuations, then builds and shows the plug-in form. Pump
 * processes WinForms messages and drains that queue until a condition holds, failing after 30
 * seconds or rethrowing any UI-thread exception. OnDialog uses a timer to act on a modal dialog
 * from inside its loop.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Obsalin;
using Xunit;

/// <summary>Loads the plug-in as the host does and pumps its messages and continuations on the test's thread.</summary>
static class Ui
{
    static Exception failure;
    /// <summary>
    /// Awaited continuations run only when Pump drains this queue.
    /// </summary>
    static readonly ConcurrentQueue<(SendOrPostCallback, object)> posted = new();

    class Context : SynchronizationContext
    {
        public override void Post(SendOrPostCallback callback, object state) => posted.Enqueue((callback, state));
    }

    public static AppPlugin Load(string code, bool fresh = true)
    {
        // Installed before the plug-in is built, so its awaits post here.
        SynchronizationContext.SetSynchronizationContext(new Context());
        Application.ThreadException += (sender, e) => failure = e.Exception;
        // The deleted file name joins code with the account Id "7" used below.
        if (fresh) File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, code + "7.session.json"));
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
            while (posted.TryDequeue(out var item)) item.Item1(item.Item2);
            Thread.Sleep(5);
            if (failure != null) throw new Exception("UI failure", failure);
        }
    }

    /// <summary>Acts on the newest dialog of type T once a modal loop shows it.</summary>
    public static void OnDialog<T>(Action<T> act) where T : Form
    {
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (sender, e) =>
        {
            // Picks the most recently opened visible T and retries on each tick until one appears.
            if (Application.OpenForms.OfType<T>().LastOrDefault(form => form.Visible) is not T dialog) return;
            // Disposed before act so a modal loop opened by act cannot fire it again.
            timer.Dispose();
            act(dialog);
        };
        timer.Start();
    }

    public static T Field<T>(object owner, string name)
        => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
}
