using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    partial class FrmYalwaComBdSetting
    {
        private void InitializeComponent()
        {
            components = new Container();
            Tab1 = new UITabControl { Dock = DockStyle.Fill };
            TabOptions = new TabPage();
            TabFilters = new TabPage();
            LblLogin = new UILabel();
            LblUsername = new UILabel();
            Username = new UITextBox();
            LblPassword = new UILabel();
            Password = new UITextBox { UseSystemPasswordChar = true };
            LblOptions = new UILabel();
            IsSaveOnlyHasPhone = new UICheckBox();
            LblInterval = new UILabel();
            LblIntervalList = new UILabel();
            IntervalListMin = new UITextBox();
            uiLabel11 = new UILabel { Text = "-" };
            IntervalListMax = new UITextBox();
            LblSecond1 = new UILabel();
            LblIntervalNextPage = new UILabel();
            IntervalNextPageMin = new UITextBox();
            uiLabel7 = new UILabel { Text = "-" };
            IntervalNextPageMax = new UITextBox();
            LblSecond2 = new UILabel();
            LblIntervalDetail = new UILabel();
            IntervalDetailMin = new UITextBox();
            uiLabel1 = new UILabel { Text = "-" };
            IntervalDetailMax = new UITextBox();
            LblSecond3 = new UILabel();
            BtnReset = new UISymbolButton();
            LblFilterUrls = new UILabel();
            FilterUrls = new UITextBox { Multiline = true, Height = 120, ScrollBars = ScrollBars.Vertical };
            LblPhoneFormat = new UILabel { Text = "Phone format" };
            PhoneFormat = new UIComboBox();
            LblFilterPhoneInitial = new UILabel { Text = "Phone initials" };
            FilterPhoneInitial = new UITextBox();
            FilterPhoneInitialInfo = new UILabel();

            var options = FormLayout.Grid(
                LblLogin,
                new Control[] { LblUsername, Username },
                new Control[] { LblPassword, Password },
                LblOptions,
                new Control[] { null, IsSaveOnlyHasPhone },
                LblInterval,
                new Control[] { LblIntervalList, IntervalListMin, uiLabel11, IntervalListMax, LblSecond1 },
                new Control[] { LblIntervalNextPage, IntervalNextPageMin, uiLabel7, IntervalNextPageMax, LblSecond2 },
                new Control[] { LblIntervalDetail, IntervalDetailMin, uiLabel1, IntervalDetailMax, LblSecond3 },
                new Control[] { null, BtnReset });
            options.SetColumnSpan(IsSaveOnlyHasPhone, 4);
            TabOptions.Controls.Add(options);
            var filters = FormLayout.Grid(
                new Control[] { LblFilterUrls, FilterUrls },
                new Control[] { LblPhoneFormat, PhoneFormat },
                new Control[] { LblFilterPhoneInitial, FilterPhoneInitial },
                new Control[] { null, FilterPhoneInitialInfo });
            foreach (Control wide in new Control[] { FilterUrls, PhoneFormat, FilterPhoneInitial, FilterPhoneInitialInfo })
                filters.SetColumnSpan(wide, 4);
            TabFilters.Controls.Add(filters);
            Tab1.TabPages.AddRange(new[] { TabOptions, TabFilters });
            Controls.Add(Tab1);
            Tab1.BringToFront();
            ClientSize = new Size(560, 440);

            Load += FrmYalwaComBdSetting_Load;
            PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
            BtnReset.Click += BtnReset_Click;
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
            btnOK.Click += btnOK_Click;
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
        }
    }
}
