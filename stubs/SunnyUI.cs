// Stand-in for the Sunny.UI control library (not served by NuGet): thin subclasses of the
// Windows Forms controls, with only the members that the tool's forms use.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UITabControl : TabControl { }
    public class UITextBox : TextBox { }
    public class UILabel : Label { }
    public class UISymbolButton : Button { }
    public class UICheckBox : CheckBox { }
    public class UIComboBox : ComboBox { }

    /// <summary>A dialog with OK and Cancel at its foot; OK closes it with DialogResult.OK.</summary>
    public class UIEditForm : Form
    {
        protected Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
        protected Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public UIEditForm()
        {
            var foot = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            foot.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.Add(foot);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
