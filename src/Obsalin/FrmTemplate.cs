using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Obsalin;

/// <summary>The window that the host shows, filled by the tool form.</summary>
public class FrmTemplate : Form
{
    /// <summary>Outer HTML of the results on the current listing page.</summary>
    public readonly List<string> ListHtml = new();

    public FrmTemplate(Account account, object frmMenu, CallbackBridge bridge)
    {
        Text = bridge.Text;
        ClientSize = new Size(960, 640);
        bridge.fParent = this;
        bridge.TopLevel = false;
        bridge.FormBorderStyle = FormBorderStyle.None;
        bridge.Dock = DockStyle.Fill;
        Controls.Add(bridge);
        bridge.Show();
    }
}
