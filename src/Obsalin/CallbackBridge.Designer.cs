using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin;

partial class CallbackBridge
{
    private IContainer components = new Container();
    internal UILabel LblCategory = new(), LblLimitResults = new(), LblData = new(), LblSaveToList = new(), LblOptions = new();
    internal UIComboBox Category = new() { DropDownStyle = ComboBoxStyle.DropDownList }, SaveToList = new();
    internal NumericUpDown LimitResults = new() { Minimum = 1, Maximum = 100000 };
    internal UICheckBox IsDebug = new(), IsLoadImages = new();
    internal UISymbolButton BtnAddList = new() { Text = "+" }, BtnRefreshList = new() { Text = "Refresh" }, BtnOtherOptions = new(),
        BtnActions = new(), BtnProses = new(), BtnContinue = new() { Visible = false }, BtnExportToExcel = new() { Visible = false };
    internal ProgressBar Progres = new() { Visible = false }, Waiting = new() { Style = ProgressBarStyle.Marquee, Visible = false };
    internal ContextMenuStrip MenuActions = new();
    internal ToolStripMenuItem MnClearCache = new(), MnTest = new();
    internal TabPage TabProcess = new(), TabResult = new(), TabLogs = new();
    internal Timer timerSaveSetting, timerSaveToDb, TimerWaiting;

    private void InitializeComponent()
    {
        timerSaveSetting = new Timer(components) { Interval = 60000 };
        timerSaveToDb = new Timer(components) { Interval = 60000 };
        TimerWaiting = new Timer(components) { Interval = 1000 };
        MenuActions.Items.AddRange(new ToolStripItem[] { MnClearCache, MnTest });

        var side = FormLayout.Grid(LblCategory, Category, LblLimitResults, LimitResults, LblData, LblSaveToList, SaveToList,
            BtnAddList, BtnRefreshList, LblOptions, IsDebug, IsLoadImages, BtnOtherOptions, BtnActions,
            BtnProses, BtnContinue, BtnExportToExcel, Progres, Waiting);
        side.Dock = DockStyle.Left;
        side.Width = 300;
        side.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
        TabProcess.Controls.Add(WebBrowser2);
        TabProcess.Controls.Add(side);
        TabResult.Controls.Add(Result);
        TabLogs.Controls.Add(Log);
        var tabs = new UITabControl { Dock = DockStyle.Fill };
        tabs.TabPages.AddRange(new[] { TabProcess, TabResult, TabLogs });
        Controls.Add(tabs);
        ClientSize = new Size(960, 640);

        BtnProses.Click += BtnProses_Click;
        BtnOtherOptions.Click += BtnOtherOptions_Click;
        BtnExportToExcel.Click += BtnExportToExcel_Click;
        BtnActions.Click += (sender, e) => MenuActions.Show(BtnActions, 0, BtnActions.Height);
        TimerWaiting.Tick += TimerWaiting_Tick;
        timerSaveSetting.Tick += (sender, e) => SaveSession(false);
        FormClosing += (sender, e) => ListenToProses = false;
    }
}
