/*
 * Runs the tool end to end against HTML files written to the temp folder, with the waits set to
 * zero. Load points a plug-in's BaseUrl at the first listing, and Run clicks the process button
 * and waits for a new Finished log line. Each test then checks which results became rows or links,
 * and how limits, stop clicks, an empty next page and the export behave.
 */
using System;
using System.IO;
using System.Linq;
using MiniExcelLibs;
using Obsalin;
using Xunit;

public class RunTests
{
    /// <summary>A two-page listing on this machine: a result with telephone and e-mail, one with neither, one with e-mail only; short.html links to a page that has no results.</summary>
    static string Site()
    {
        // A fixed folder, rewritten on each call, so every test reads the same pages.
        var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "obsalin-site")).FullName;
        string Item(string name, string group, string link) => $"<div><div class='categories'><a>{group}</a></div><h2><a href='{link}'>{name}</a></h2></div>";
        string List(string items, string next) => $"<body><div class='div_results'><ul><ul>{items}</ul></ul></div>{next}<footer></footer></body>";
        void Page(string name, string html) => File.WriteAllText(Path.Combine(dir, name), html);
        // Acme's detail page has telephone and e-mail, Quiet's only an address and Pipe & Co's
        // only an e-mail; &amp; should come back as & in the author.
        Page("list1.html", List(Item("Acme", "Builders", "d1.html") + Item("Quiet", "Builders", "d2.html"), "<a rel='next' href='list2.html'>2</a>"));
        Page("list2.html", List(Item("Pipe &amp; Co", "Plumbers", "d3.html"), ""));
        Page("short.html", List(Item("Acme", "Builders", "d1.html"), "<a rel='next' href='none.html'>2</a>"));
        Page("d1.html", "<body><p itemprop='address'>1 Road</p><p itemprop='telephone'>+880 111</p><a href='mailto:a@acme.bd'>a@acme.bd</a></body>");
        Page("d2.html", "<body><p itemprop='address'>2 Road</p></body>");
        Page("d3.html", "<body><a href='mailto:p@pipe.bd'>p@pipe.bd</a></body>");
        return new Uri(Path.Combine(dir, "list1.html")).AbsoluteUri;
    }

    internal static AppPlugin Load(string code, Action<AppSettings> configure = null)
    {
        var plugin = Ui.Load(code);
        var config = plugin.FrmPlugin.Session.Config;
        config.BaseUrl = Site();
        config.IntervalListMax = config.IntervalListMin = config.IntervalNextPageMax = config.IntervalNextPageMin = 0;
        config.IntervalDetailMax = config.IntervalDetailMin = 0;
        configure?.Invoke(config);
        return plugin;
    }

    internal static void Run(CallbackBridge bridge)
    {
        // Only logs added after this point count, because the session may carry lines from earlier
        // runs under the same code.
        int logs = bridge.Log.Datas.Count;
        bridge.BtnProses.PerformClick();
        Ui.Pump(() => bridge.Log.Datas.Skip(logs).Any(log => log.Message.StartsWith("Finished")));
    }

    static string Links(CallbackBridge bridge) => string.Join(" ", bridge.Result.Hyperlinks.Items.Cast<string>().Select(Path.GetFileName));

    [Fact]
    public void RunCollectsBothPages()
    {
        var bridge = Load("run").FrmPlugin;
        Run(bridge);
        var acme = bridge.Result.Datas[0];
        Assert.Equal(new[] { "Acme", "Pipe & Co" }, bridge.Result.Datas.Select(lead => lead.Author));
        Assert.Equal(("Builders", "1 Road", "+880 111", "a@acme.bd"), (acme.Specialization, acme.Address, acme.Telephone, acme.Email));
        Assert.EndsWith("/d1.html", acme.Website);
        Assert.Equal(bridge.Category.Text, acme.Type);
        // Quiet gave neither telephone nor e-mail, so its link is listed instead of a row, while
        // Pipe & Co, with e-mail only, is kept.
        Assert.Equal("d2.html", Links(bridge));
        Assert.Equal(2, bridge.Progres.Value);
        Assert.Contains(bridge.Log.Datas, log => log.Message.StartsWith("Page 2"));
        Assert.True(bridge.BtnExportToExcel.Visible);
    }

    /// <summary>
    /// Blocking d1 empties Acme's detail page, so Acme joins Quiet among the links; with
    /// only-with-telephone set, d2 and d3 lack a telephone and only Acme stays.
    /// </summary>
    [Theory]
    [InlineData("*/d1.html", false, "Pipe & Co", "d1.html d2.html")]
    [InlineData("", true, "Acme", "d2.html d3.html")]
    public void FiltersSendResultsToHyperlinks(string blocked, bool onlyWithPhone, string rows, string links)
    {
        var bridge = Load("filter", config => (config.FilterUrls, config.IsSaveOnlyHasPhone) = (blocked, onlyWithPhone)).FrmPlugin;
        Run(bridge);
        Assert.Equal(rows, string.Join(" ", bridge.Result.Datas.Select(lead => lead.Author)));
        Assert.Equal(links, Links(bridge));
    }

    [Fact]
    public void LimitEndsRunAndResetCountsFromZero()
    {
        var plugin = Load("limit");
        // A limit of one ends the run after Acme, before Quiet is reached, so no link appears.
        plugin.FrmPlugin.LimitResults.Value = 1;
        Run(plugin.FrmPlugin);
        Assert.Single(plugin.FrmPlugin.Result.Datas);
        Assert.Equal("", Links(plugin.FrmPlugin));
        plugin.ResetCount();
        Run(plugin.FrmPlugin);
        // After ResetCount the count starts at zero, so the second run records 1, not 2.
        Assert.Equal(1, plugin.FrmPlugin.Session.JmlInsert);
    }

    [Fact]
    public void ButtonAndHostStopTheRun()
    {
        // A five-second detail wait holds the run long enough for the second click to land while
        // it is processing.
        var plugin = Load("stop", config => config.IntervalDetailMax = config.IntervalDetailMin = 5);
        var bridge = plugin.FrmPlugin;
        bridge.BtnProses.PerformClick();
        Ui.Pump(() => bridge.Waiting.Visible && bridge.Session.IsProcessing);
        // A click during a run stops it before page 2.
        bridge.BtnProses.PerformClick();
        Ui.Pump(() => !bridge.Session.IsProcessing);
        Assert.DoesNotContain(bridge.Log.Datas, log => log.Message.StartsWith("Page 2"));
        bridge.BtnProses.PerformClick();
        Ui.Pump(() => bridge.Waiting.Visible);
        plugin.Stop();
        Ui.Pump(() => !bridge.Session.IsProcessing);
        Assert.True(bridge.IsDisposed);
    }

    [Fact]
    public void EmptyNextPageWaitsUntilStopped()
    {
        // short.html leads to a page 2 that does not exist.
        var bridge = Load("empty", config => config.BaseUrl = config.BaseUrl.Replace("list1", "short")).FrmPlugin;
        bridge.BtnProses.PerformClick();
        var until = DateTime.Now.AddSeconds(2);
        Ui.Pump(() => DateTime.Now > until);
        Assert.Contains(bridge.Log.Datas, log => log.Message.StartsWith("Page 2"));
        // Page 2 came up empty and the run was still going; this click stops it, leaving only
        // Acme.
        bridge.BtnProses.PerformClick();
        Ui.Pump(() => !bridge.Session.IsProcessing);
        Assert.Single(bridge.Result.Datas);
    }

    [Fact]
    public void ExportAndSessionKeepTheRows()
    {
        var bridge = Load("keep").FrmPlugin;
        Run(bridge);
        var file = Path.Combine(Path.GetTempPath(), "obsalin-export.xlsx");
        bridge.ExportToExcel(file);
        // MiniExcel reads the sheet back into Lead by its headers.
        Assert.Equal(new[] { "Acme", "Pipe & Co" }, MiniExcel.Query<Lead>(file).Select(lead => lead.Author));
        // Loading the same code again must bring back the saved rows and logs.
        var again = Ui.Load("keep", false).FrmPlugin;
        Assert.Equal(2, again.Result.Datas.Count);
        Assert.NotEmpty(again.Log.Datas);
    }
}
