using Microsoft.Web.WebView2.Core;
using System;
namespace Obsalin;

public partial class CallbackBridge : FrmWithCallBack
{
    void InitFilterUrls()
    {
        if (!string.IsNullOrEmpty(Session.Config.FilterUrls))
        {
            var urls = Session.Config.FilterUrls.Split(Module1.SERT("T", 1109327912), StringSplitOptions.None);
            Browser.InitFilterUrl(urls, CoreWebView2WebResourceContext.All);
        }
    }

	private void ApplyRunningLayout()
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
        timerSaveSetting.Enabled = false;
        timerSaveToDb.Enabled = false;
        Session.LastUpdate = DateTime.Now;
        SaveSession(false);
    }

    private void StopWaitingIndicator()
    {
        TimerWaiting.Stop();
        Waiting.Visible = false;
    }

    private void AdvanceProgress()
        => Progres.Value += 1;

    private void ApplyIdleLayout()
    {
        BtnContinue.Visible = false;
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
