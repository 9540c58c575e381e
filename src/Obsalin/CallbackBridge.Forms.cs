/*
 * Drives a WebView2 browser through a results list and stores one record per result from its
 * detail page, alongside form helpers for captions, logging, waiting text and disposal. GetDetail
 * reads the list live on page 1 and from HTML strings in fParent.ListHtml on later pages. It then
 * opens each result's link, gathers address, phone and email, and writes a record or a bare
 * hyperlink to Result. The shared ListenToProses flag stops the loop, and HandleCurrentPageAndNext
 * runs after every pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebView2.DevTools.Dom;
using Microsoft.Web.WebView2.Core.DevToolsProtocolExtension;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using AngleSharp.Dom;
using System.Threading;
using Newtonsoft.Json;
using Obsalin.Shared;
using Obsalin.Shared.CallBackService;
using System.Runtime.CompilerServices;
using Serenity;
using Microsoft.Web.WebView2.Core;
using Sunny.UI;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
    public partial class CallbackBridge : FrmWithCallBack
    {
        /// <summary>
        /// Maps a category label to a paired value: each branch compares Category with a
        /// Module1.SERT result and returns the SERT result beside it, and the first match wins.
        /// </summary>
        string GetCategoryId(string Category)
        {
            string Result = "";

            if (Category == Module1.SERT("ूॵ३६।३८१ठदठृ९८ॳॴॲॵॣॴ३९८", 1172244736))
                Result = Module1.SERT("", 243702285);
            else if (Category == Module1.SERT("ޮޙޟޅނމޟޟߌ\u07BFމޞޚޅޏމޟ", 1947011052))
                Result = Module1.SERT("ᓲᓅᓃᓙᓞᓕᓃᓃᒝᓣᓕᓂᓆᓙᓓᓕᓃᒟᓲᒟ", 1722160304);
            else if (Category == Module1.SERT("", 941190788))
                Result = Module1.SERT("", 492127994);
            else if (Category == Module1.SERT("", 420251186))
                Result = Module1.SERT("", 2049856284);
            else if (Category == Module1.SERT("", 1444312436))
                Result = Module1.SERT("", 373986811);
            else if (Category == Module1.SERT("", 389755956))
                Result = Module1.SERT("⩧⩎⩎⩅⨌⩥⩓⩈⩏⩊⨎⩥⨎", 2122983969);
            else if (Category == Module1.SERT("", 1997438026))
                Result = Module1.SERT("↦↋\u218Fↂ↚ↆ⇃↬↋\u218F↛↚↗⇁↦⇁", 1265443310);
            else if (Category == Module1.SERT("", 1522509419))
                Result = Module1.SERT("", 796484309);
            else if (Category == Module1.SERT("", 1746966481))
                Result = Module1.SERT("", 873088179);
            else if (Category == Module1.SERT("", 1497061342))
                Result = Module1.SERT("", 329777067);
            else if (Category == Module1.SERT("", 186480230))
                Result = Module1.SERT("", 1090620015);
            else if (Category == Module1.SERT("", 1514988140))
                Result = Module1.SERT("", 844662374);
            else if (Category == Module1.SERT("", 1212525770))
                Result = Module1.SERT("", 82600345);

            // A category that matches no branch returns an empty string.
            return Result;
        }


        public void ShowWaiting(int inSecond)
        {
            // Invoke runs the update on the form's UI thread, so a background countdown can call
            // this; for inSecond 5 the button reads the Waiting text followed by "(5)".
            Invoke(
                     new Action(() =>
                     {
                         BtnProses.Text = BaseConfig<TranslationStrings>.Current.Waiting + "(" + inSecond + ")";
                     })
                 );
        }

        public void AddLog(string Message, string Category = "Info", bool AddToDebug = true)
        {
            // When Log is null the message is dropped without error.
            Log?.AddData(ToolName, Message, Category, AddToDebug);
        }
        public void TranslateForm()
        {
            // Takes every caption from the current TranslationStrings, so calling this again after
            // the language changes relabels the form.
            TranslationStrings ws = BaseConfig<TranslationStrings>.Current;
            LblCategory.Text = ws.Category;
            LblLimitResults.Text = ws.LimitResults;
            LblData.Text = ws.Data;
            LblSaveToList.Text = ws.SaveToList;
            LblOptions.Text = ws.Options;
            IsDebug.Text = ws.IsDebug;
            IsLoadImages.Text = ws.IsLoadImages;
            BtnProses.Text = ws.Start;
            BtnContinue.Text = ws.Continue;
            BtnExportToExcel.Text = ws.ExportToExcel;
            BtnOtherOptions.Text = ws.OtherOptions;
            BtnActions.Text = ws.Actions;
            MnClearCache.Text = ws.ClearCache;
            MnTest.Text = ws.Test; TabProcess.Text = ws.Process;
            TabResult.Text = ws.Results;
            TabLogs.Text = ws.Logs;
            // Log and Result relabel themselves and are skipped when null.
            Log?.Translate();
            Result?.Translate();
        }

        public async void ScrollAndNextPage()
        {
            // Negating position in the script gives a positive vertical offset, so each call
            // scrolls down.
            int position = -1081616319;

            // The bounds 0 through 5 run the scroll six times, with a 200 ms pause after each.
            for (int i = 0 ; i <= 5 ; i +=1)
            {
                await WebBrowser2.CoreWebView2DOMExtension.ScriptEvaluateAsync("window.scrollBy(0," + -position + ")");
                Thread.Sleep(200);
            }
        }

        public async Task<List<HtmlElement>> GetList()
        {
            return await WebBrowser2.GetElementsByXPath("footer/../div[contains(@class,'div_results')]/ul/ul/div");
        }


        public async void GetDetail()
        {
            List<HtmlElement> ListResult = null;

            // Page 1 reads the loaded page directly; later pages use HTML strings that fParent has
            // collected.
            if (CurrentPage == 1)
            {
                ListResult = await GetList();
            }
            else
            {
                // Waits until fParent supplies at least one string; if ListenToProses turns false
                // first, the list stays empty, no results are read, and the next-page step still
                // runs.
                while (fParent.ListHtml.Count == 0 && ListenToProses)
                    await Task.Delay(200);

                ListResult = fParent.ListHtml
                                .Select(s => new HtmlElement(WebBrowser2.WebView) { InnerHtml = s })
                                .ToList();

            }

            foreach (HtmlElement item in ListResult)
            {
                // Clearing ListenToProses stops the loop between results, not partway through one.
                if (!ListenToProses) { break; }

                string GroupName = "";
                foreach (HtmlElement group in await item.GetElementsByXPath(ss("Groupname")))
                {
                    // Every group name ends in CRLF, so two groups give "A\r\nB\r\n".
                    GroupName += await group.InnerText() + "\r\n";
                }


                string resultname = await item.NodeText(ss("resultname"));

                // Passed by ref, so SetResultNames can change ResultName and ParentName, which the
                // record below reads.
                SetResultNames(ref ResultName , ref ParentName , ref resultname , ref GroupName);

                AxParameterList Para = new AxParameterList();

                string HRef = await item.NodeAttr( ss("resultname"), "href");
                
                await WaitInterval(Session.Config.IntervalDetailMin, Session.Config.IntervalDetailMax);

                // The record is built in the callback after navigation, so Website is the address
                // the browser ends on after opening HRef.
                await WebBrowser2.NavigateAndWaitUntilDone(HRef , async (sender, e) =>
                {
                    string Address = await GetAddress();

                    string Telephone = await GetTelephone();

                    string EmailAddress = await GetEmailAddress();

                    string Website = WebBrowser2.URI;

                    Para.AddParameter("Type", ParentName);
                    Para.AddParameter("Specialization", GroupName);
                    Para.AddParameter("Author", ResultName);
                    Para.AddParameter("Address", Address);
                    Para.AddParameter("Telephone", Telephone);
                    Para.AddParameter("Email", EmailAddress);
                    Para.AddParameter("Website", Website);
                    // A result without a phone is kept only as a hyperlink when its email is also
                    // empty or the config saves only entries with phones; for example, no phone,
                    // an email and IsSaveOnlyHasPhone false still saves full data and adds one to
                    // the count.
                    if (Telephone.CHS().Trim() == "" && (EmailAddress.CHS().Trim() == "" || Session.Config.IsSaveOnlyHasPhone))
                    { Result.AddHyperlink(HRef); }
                    else
                    { Result.AddData(Para); AddResultCount(); }
                });
            }

            HandleCurrentPageAndNext();
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
