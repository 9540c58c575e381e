/*
 * Drives a WebView2 browser through a category's listing pages, copying each page's result HTML
 * into the parent form's list and following the next-page link until the user stops, the result
 * limit is reached, or no next link remains. Start stores the chosen category and limit in the
 * session, installs URL filters, opens the first listing, then applies the running layout, which
 * calls GetDetail. Between pages, WaitInterval pauses for a random number of seconds, and
 * TimerWaiting counts that pause down. AddResultCount clears ListenToProses once JmlInsert reaches
 * the limit, and ApplyIdleLayout re-enables the controls and saves the session.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using MiniExcelLibs;
namespace Obsalin;

public partial class CallbackBridge : FrmWithCallBack
{
    static readonly Random Random = new();
    /// <summary>
    /// Seconds left in the current pause. WaitInterval sets it, and each timer tick lowers it.
    /// </summary>
    int WaitLeft;
    /// <summary>
    /// Absolute address of the next listing page. An empty value makes HandleCurrentPageAndNext
    /// finish the run.
    /// </summary>
    string NextUrl = "";

    public CallbackBridge(Account account, object frmMenu)
    {
        InitializeComponent();
        LoadSession(account);
        Text = ToolName;
        Category.Items.AddRange(new object[]
        {
            Module1.SERT("ूॵ३६।३८१ठदठृ९८ॳॴॲॵॣॴ३९८", 1172244736),
            Module1.SERT("ޮޙޟޅނމޟޟߌ\u07BFމޞޚޅޏމޟ", 1947011052),
        });
        // FindStringExact returns -1 when the saved category is not in the list, so Math.Max falls
        // back to the first item.
        Category.SelectedIndex = Math.Max(0, Category.FindStringExact(Session.Category));
        LimitResults.Value = Session.TargetLimit;
        BtnExportToExcel.Visible = Result.Datas.Count > 0;
        TranslateForm();
        App.TranslateForms.Add(this);
    }

    /// <summary>Collects the chosen category's listing, page after page, until the limit or the last page.</summary>
    public async void Start()
    {
        Session.Category = Category.Text;
        Session.TargetLimit = (int)LimitResults.Value;
        ListenToProses = true;
        CurrentPage = 1;
        Progres.Value = 0;
        // The bar's maximum equals the limit, so each counted result moves it one step.
        Progres.Maximum = Session.TargetLimit;
        InitFilterUrls();
        await OpenListing(Session.Config.BaseUrl + GetCategoryId(Session.Category));
        ApplyRunningLayout();
    }

    /// <summary>Loads a listing page, keeps its results' HTML and the address of the page after it.</summary>
    async Task OpenListing(string url)
    {
        AddLog($"Page {CurrentPage}: {url}");
        await WebBrowser2.NavigateAndWaitUntilDone(url, async (sender, e) =>
        {
            await WaitInterval(Session.Config.IntervalListMin, Session.Config.IntervalListMax);
            ScrollAndNextPage();
            // Cleared before refilling, so the list holds only the current page's results.
            fParent.ListHtml.Clear();
            foreach (var item in await GetList())
                fParent.ListHtml.Add(await item.OuterHtml());
            var next = await WebBrowser2.GetElementsByXPath(ss("NextPage"));
            // The href is resolved against the current page's address, so a relative link such as
            // "?page=2" becomes a full address. With no match, NextUrl is emptied.
            NextUrl = next.Count > 0 ? new Uri(new Uri(WebBrowser2.URI), await next[0].NodeAttr(".", "href")).ToString() : "";
        });
    }

    async void HandleCurrentPageAndNext()
    {
        // The run continues only while stop has not been requested and a next link exists.
        if (ListenToProses && NextUrl != "")
        {
            await WaitInterval(Session.Config.IntervalNextPageMin, Session.Config.IntervalNextPageMax);
            CurrentPage++;
            await OpenListing(NextUrl);
            GetDetail();
        }
        else
        {
            AddLog($"Finished: {Session.JmlInsert} results");
            ApplyIdleLayout();
        }
    }

    /// <summary>
    /// Only name and groupName are trimmed. parentName always comes from the session category.
    /// </summary>
    void SetResultNames(ref string resultName, ref string parentName, ref string name, ref string groupName)
    {
        resultName = name.Trim();
        parentName = Session.Category;
        groupName = groupName.Trim();
    }

    async Task<string> PageText(string selector)
    {
        var found = await WebBrowser2.GetElementsByXPath(ss(selector));
        // Uses only the first match and returns an empty string when nothing matches.
        return found.Count > 0 ? await found[0].InnerText() : "";
    }

    Task<string> GetAddress() => PageText("Address");

    Task<string> GetTelephone() => PageText("Telephone");

    Task<string> GetEmailAddress() => PageText("Email");

    void AddResultCount()
    {
        Session.JmlInsert++;
        AdvanceProgress();
        // With a limit of 50, the 50th result clears ListenToProses, which ends the current pause
        // and any later pages.
        if (Session.JmlInsert >= Session.TargetLimit)
        {
            ListenToProses = false;
            AddLog($"Limit of {Session.TargetLimit} results reached");
        }
    }

    public void ResetCount()
    {
        Session.JmlInsert = 0;
        Progres.Value = 0;
    }

    /// <summary>Waits a random whole number of seconds in [min, max], counting down on BtnProses.</summary>
    async Task WaitInterval(int min, int max)
    {
        // Random.Next excludes its upper bound, hence max + 1: min 3 and max 5 give 3, 4 or 5. It
        // throws when max is below min - 1.
        WaitLeft = Random.Next(min, max + 1);
        if (WaitLeft <= 0) return;
        Waiting.Visible = true;
        ShowWaiting(WaitLeft);
        TimerWaiting.Start();
        // Polls every 100 ms. The loop ends when the timer hides Waiting or when a stop clears
        // ListenToProses.
        while (Waiting.Visible && ListenToProses)
            await Task.Delay(100);
        StopWaitingIndicator();
        // The countdown used BtnProses, so its text is restored to match IsProcessing.
        BtnProses.Text = Session.IsProcessing ? TranslationStrings.Current.Stop : TranslationStrings.Current.Start;
    }

    void TimerWaiting_Tick(object sender, EventArgs e)
    {
        // Pre-decrement: starting from 3, the ticks show 2, then 1, then stop on the third tick.
        if (--WaitLeft <= 0) StopWaitingIndicator();
        else ShowWaiting(WaitLeft);
    }

    void BtnProses_Click(object sender, EventArgs e)
    {
        // Stopping only clears the flag. Loops and waits notice it at their next check rather than
        // aborting at once.
        if (Session.IsProcessing) ListenToProses = false;
        else Start();
    }

    void BtnOtherOptions_Click(object sender, EventArgs e)
    {
        using var settings = new FrmYalwaComBdSetting(Session);
        // The session is saved only when the dialog is confirmed.
        if (settings.ShowDialog() == DialogResult.OK) SaveSession(true);
    }

    void BtnExportToExcel_Click(object sender, EventArgs e)
    {
        using var dialog = new SaveFileDialog { Filter = "Excel|*.xlsx", FileName = ToolName + ".xlsx" };
        if (dialog.ShowDialog() == DialogResult.OK) ExportToExcel(dialog.FileName);
    }

    internal void ExportToExcel(string path)
    {
        // overwriteFile replaces any existing file at the chosen path.
        MiniExcel.SaveAs(path, Result.Datas, overwriteFile: true);
        AddLog("Exported to " + path);
    }

    void InitFilterUrls()
    {
        if (!string.IsNullOrEmpty(Session.Config.FilterUrls))
        {
            // StringSplitOptions.None keeps empty entries between separators.
            var urls = Session.Config.FilterUrls.Split(Module1.SERT("T", 1109327912), StringSplitOptions.None);
            Browser.InitFilterUrl(urls, CoreWebView2WebResourceContext.All);
        }
    }

	private void ApplyIdleLayout()
    {
        Session.IsProcessing = false;
        Session.IsStopScroll = true;

		Category.Enabled = true;
        LimitResults.Enabled = true;
        SaveToList.Enabled = true;
        BtnAddList.Enabled = true;
        BtnRefreshList.Enabled = true;

        BtnOtherOptions.Enabled = true;
        BtnActions.Enabled = true;
        BtnProses.Text = TranslationStrings.Current.Start;
        BtnProses.Enabled = true;

        Progres.Visible = false;
        BtnExportToExcel.Visible = Result.Datas.Count > 0;
        // Periodic save timers stop here, and the final SaveSession below persists the end state.
        timerSaveSetting.Enabled = false;
        timerSaveToDb.Enabled = false;
        Session.LastUpdate = DateTime.UtcNow;
        SaveSession(false);
    }

    private void StopWaitingIndicator()
    {
        TimerWaiting.Stop();
        Waiting.Visible = false;
    }

    /// <summary>
    /// A ProgressBar rejects values above Maximum, which Start set to the result limit.
    /// </summary>
    private void AdvanceProgress()
        => Progres.Value += 1;

    private void ApplyRunningLayout()
    {
        BtnContinue.Visible = false;
        // The controls are locked and detail collection starts only when LastProcess matches this
        // value. Otherwise only BtnContinue is hidden.
        if (Session.LastProcess == Module1.SERT("", 1683128949))
        {
            Category.Enabled = false;
            LimitResults.Enabled = false;
            SaveToList.Enabled = false;
            BtnOtherOptions.Enabled = false;
            BtnActions.Enabled = false;
            Progres.Visible = true;
            BtnExportToExcel.Visible = false;
            Session.IsProcessing = true;
            Session.IsStopScroll = true;
            BtnProses.Text = TranslationStrings.Current.Stop;
            BtnProses.Enabled = true;
            timerSaveSetting.Enabled = true;
            timerSaveToDb.Enabled = true;
            GetDetail();
        }
    }
}
