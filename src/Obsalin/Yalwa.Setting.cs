/*
 * Settings dialog that loads an AppSettings object from the session into the login, interval,
 * phone and URL filter controls, and writes them back when OK is clicked. The Load handler fills
 * the controls through SetCfg and only then sets Initialized, so the phone preview is built once
 * at the end rather than on every control change during loading. The phone format selection, the
 * save-only-with-phone checkbox and the phone prefix filter write to Session.Config as soon as
 * they change, while the login, interval and URL values are written only in btnOK_Click.
 * TranslateForm sets the caption text from TranslationStrings.Current.
 */
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmYalwaComBdSetting : UIEditForm
    {
        /// <summary>
        /// Shared session whose Config is edited in place, so changes made here are seen by
        /// everything else holding the same session.
        /// </summary>
        AppSession Session;
        /// <summary>
        /// Stays false while the Load handler fills the controls, so TextChanged and
        /// SelectedIndexChanged do not rebuild the phone preview for each value set.
        /// </summary>
        bool Initialized = false;

        private IContainer components = null;
        private UITabControl Tab1;
        private TabPage TabOptions;
        private TabPage TabFilters;
        private UITextBox FilterUrls;
        private UILabel LblFilterUrls;
        private UILabel LblSecond1;
        private UITextBox IntervalListMin;
        private UILabel LblIntervalList;
        private UILabel uiLabel11;
        private UITextBox IntervalListMax;
        private UILabel uiLabel7;
        private UITextBox IntervalNextPageMax;
        private UILabel LblSecond2;
        private UITextBox IntervalNextPageMin;
        private UILabel LblIntervalNextPage;
        private UILabel uiLabel1;
        private UITextBox IntervalDetailMax;
        private UILabel LblSecond3;
        private UITextBox IntervalDetailMin;
        private UILabel LblIntervalDetail;
        private UISymbolButton BtnReset;
        private UITextBox Password;
        private UILabel LblPassword;
        private UITextBox Username;
        private UILabel LblUsername;
        private UILabel LblLogin;
        private UILabel LblInterval;
        private UILabel LblOptions;
        private UICheckBox IsSaveOnlyHasPhone;
        private UILabel FilterPhoneInitialInfo;
        private UITextBox FilterPhoneInitial;
        private UILabel LblPhoneFormat;
        private UILabel LblFilterPhoneInitial;
        private UIComboBox PhoneFormat;


        public FrmYalwaComBdSetting(AppSession session) : base()
        {
            InitializeComponent();

            Session = session;

            // The tab pages get the form's back colour so they do not show a different background
            // inside the tab control.
            TabOptions.BackColor = BackColor;
            TabFilters.BackColor = BackColor;

            // The form is added to App.TranslateForms before TranslateForm applies the current
            // language for the first time.
            App.TranslateForms.Add(this);

            TranslateForm();
        }

        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            Session.Config.PhoneFormat = PhoneFormat.Text;

            // Before Load finishes, only the config value is stored and the preview is left alone.
            if (Initialized) SetFilterPhoneInitial();
        }


        private void FrmYalwaComBdSetting_Load(object sender, EventArgs e)
        {
            SetCfg(Session.Config);

            Initialized = true;
            SetFilterPhoneInitial();
        }

        private void BtnReset_Click(object sender, EventArgs e)
        {
            // A new AppSettings supplies the defaults, but only the controls are refilled.
            // Session.Config changes only through the change handlers that this triggers, or when
            // OK is clicked.
            AppSettings cfg = new AppSettings();
            SetCfg(cfg);
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Config.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The step number is written to the debug log on failure: 0 covers the phone fields, 2
            // the default filling and 3 the parsing and saving.
            int step = 0;

            try
            {
                Session.Config.PhoneFormat = PhoneFormat.Text;
                Session.Config.FilterPhoneInitial = FilterPhoneInitial.Text;

                step = 2;

                // An empty box gets a default before parsing. For example, an empty list minimum
                // becomes "5" and is saved as 5.
                if (IntervalListMin.Text == "")
                    IntervalListMin.Text = "5";

                if (IntervalListMax.Text == "")
                    IntervalListMax.Text = "15";

                if (IntervalNextPageMin.Text == "")
                    IntervalNextPageMin.Text = "15";

                if (IntervalNextPageMax.Text == "")
                    IntervalNextPageMax.Text = "30";

                if (IntervalDetailMin.Text == "")
                    IntervalDetailMin.Text = "5";

                if (IntervalDetailMax.Text == "")
                    IntervalDetailMax.Text = "30";

                // A trailing carriage return left at the end of the URL list is removed before it
                // is stored.
                if (FilterUrls.Text.Right(1) == "\r")
                    FilterUrls.Text = FilterUrls.Text.Left(FilterUrls.Text.Length - 1);

                step = 3;

                Session.Config.Username = Username.Text;
                // The password is stored encrypted with EncryptRSA, and SetCfg reverses this with
                // DecryptRSA.
                Session.Config.Password = Password.Text.EncryptRSA("");
                Session.Config.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;

                // Convert.ToInt32 throws FormatException on text that is not a number. The catch
                // block handles it, and the values assigned before the failing line stay in
                // Session.Config.
                Session.Config.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
                Session.Config.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);

                Session.Config.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
                Session.Config.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);

                Session.Config.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
                Session.Config.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);

                Session.Config.FilterUrls = FilterUrls.Text;

                // The timestamp is set only after every value has been written without an
                // exception.
                Session.LastUpdate = DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                App.Debug($"OnClickOK step={step}: {ex.Message}", "FrmYalwaComBd");
                // Setting DialogResult to None keeps the dialog open, so the user can correct the
                // bad value shown in the warning.
                DialogResult = DialogResult.None;
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (Initialized) SetFilterPhoneInitial();
        }

        public void SetCfg(AppSettings cfg)
        {
            Username.Text = cfg.Username;
            // The password box is cleared first so that a null or empty stored password leaves it
            // blank rather than showing the previous value.
            Password.Text = "";

            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;

            // Changing the selection raises PhoneFormat_SelectedIndexChanged, which writes the
            // format back into Session.Config.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);

            if (!string.IsNullOrEmpty(cfg.Password))
                Password.Text = cfg.Password.DecryptRSA("");

            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();

            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();

            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();

            FilterUrls.Text = cfg.FilterUrls;
        }

        public void TranslateForm()
        {
            var lang = TranslationStrings.Current;

            Text = lang.Options;

            TabOptions.Text = lang.Options;
            TabFilters.Text = lang.Filters;

            LblLogin.Text = lang.Login;
            LblUsername.Text = lang.Username;
            LblPassword.Text = lang.Password;

            LblOptions.Text = lang.Options;
            IsSaveOnlyHasPhone.Text = lang.IsSaveOnlyHasPhone;

            LblInterval.Text = lang.Interval;
            LblIntervalList.Text = lang.GetList;
            LblIntervalNextPage.Text = lang.NextPage;
            LblIntervalDetail.Text = lang.GetDetail;
            LblSecond1.Text = lang.Seconds;
            LblSecond2.Text = lang.Seconds;
            LblSecond3.Text = lang.Seconds;

            LblFilterUrls.Text = lang.FilterBlockedUrls;
            BtnReset.Text = lang.ResetDefault;
        }

        /// <summary>
        /// Builds the preview text. The prefix list is split on backticks, and each prefix is
        /// placed after the part of the format that GetBetween returns. For input "x1`x2" with that
        /// part F, the result is "F"+"x1"+"((", then "))\r", then "F"+"x2"+"((", then "))\r" and
        /// the PhoneInitial hint.
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            var msg = "";

            try
            {
                // Carriage returns are removed and the cleaned text is stored in the config before
                // the preview is built.
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace("\r", "");
                Session.Config.FilterPhoneInitial = FilterPhoneInitial.Text;

                if (!string.IsNullOrEmpty(PhoneFormat.Text) && !string.IsNullOrEmpty(FilterPhoneInitial.Text))
                {
                    var format = PhoneFormat.Text.GetBetween("variantOne", "っ");

                    if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
                    {
                        var vs = FilterPhoneInitial.Text;
                        var filter = vs.Split("`", StringSplitOptions.None);

                        var msgs = new List<string>();

                        foreach (var str in filter)
                        {
                            msgs.Add(format + str + "((");
                        }

                        msg = string.Join("))\r", msgs);
                    }
                }

            }
            catch (Exception err)
            {
                // An error is only logged. The preview then falls back to an empty msg, so just
                // the separator and the hint are shown.
                App.Debug("SetFilterPhoneInitial: " + err.Message, "FrmYalwaComBd");
            }

            FilterPhoneInitialInfo.Text = msg + "))\r" + TranslationStrings.Current.PhoneInitial;
        }

        protected override void Dispose(bool disposing)
        {
            // The designer-created components container is released only on an explicit dispose,
            // not during finalization.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
    }
}
