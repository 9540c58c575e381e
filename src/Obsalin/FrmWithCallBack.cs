/*
 * Holds a tool form's saved state. LoadSession builds a key from the account's Code and Id, then
 * reads that key's JSON session file beside the program or starts a new session. It binds the
 * session's result and log lists to the two grids, and SaveSession hands the grids' lists back and
 * rewrites the file as indented JSON, so LoadSession must run first. ss reads Selectors.json next
 * to the assembly once and answers later lookups from that cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obsalin.Shared.CallBackService;
using WebView2.DevTools.Dom;

namespace Obsalin;

/// <summary>Base of a tool form: its session, browser, log and result views, and the page selectors.</summary>
public class FrmWithCallBack : Form
{
    /// <summary>
    /// Static, so every form shares one cache, filled on the first ss call.
    /// </summary>
    static Dictionary<string, string> Selectors;

    public AppSession Session;
    public string ToolName = "";
    public WebView2Browser WebBrowser2 = new() { Dock = DockStyle.Fill };
    public LogView Log = new() { Dock = DockStyle.Fill };
    public ResultView Result = new() { Dock = DockStyle.Fill };
    public FrmTemplate fParent;
    public int CurrentPage = 1;
    public bool ListenToProses;
    public string ResultName = "";
    public string ParentName = "";

    public WebView2Browser Browser => WebBrowser2;

    /// <summary>
    /// Account Code "Yalwa" and Id "1" give Yalwa1.session.json.
    /// </summary>
    string SessionFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ToolName + ".session.json");

    /// <summary>The session saved for this account's tool, or a new one.</summary>
    protected void LoadSession(Account account)
    {
        ToolName = account.Code + account.Id;
        Session = File.Exists(SessionFile)
            ? JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile))
            : new AppSession(account.Code, ToolName, new AppSettings());
        Result.Datas = Session.Results;
        Log.Datas = Session.Logs;
    }

    public void SaveSession(bool addLog)
    {
        Session.SetData(Result.Datas, Log.Datas);
        File.WriteAllText(SessionFile, JsonConvert.SerializeObject(Session, Formatting.Indented));
        if (addLog) Log.AddData(ToolName, "Session saved", "Info", false);
    }

    /// <summary>The XPath of a named selector from Selectors.json beside the plug-in.</summary>
    public string ss(string key)
    {
        Selectors ??= JsonConvert.DeserializeObject<Dictionary<string, string>>(
            File.ReadAllText(Path.Combine(Path.GetDirectoryName(new Uri(typeof(FrmWithCallBack).Assembly.CodeBase).LocalPath), "Selectors.json")));
        return Selectors[key];
    }
}
