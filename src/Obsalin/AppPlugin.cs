/*
 * Wraps an Account as an IPlugin2, building a CallbackBridge and a FrmTemplate that shares it, and
 * forwards start, stop and count resets to that bridge.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder;
using WebView2.DevTools.Dom;
using Obsalin;

namespace Obsalin
{
    public class AppPlugin : IPlugin2
    {
        public readonly Account Account;
        public readonly FrmTemplate FrmTemplate;
        public readonly CallbackBridge FrmPlugin;

        public AppPlugin(Account account, object frmMenu)
        {
            Account = account;
            FrmPlugin = new CallbackBridge(account, frmMenu);
            FrmTemplate = new FrmTemplate(account, frmMenu, FrmPlugin);
        }

        public string Name()
        {
            // The name joins the account code and id around a separator built by Module1.SERT.
            return Account.Code + Module1.SERT("肻", 442859670) + Account.Id;
        }

        public FrmTemplate PluginForm()
        {
            return FrmTemplate;
        }

        /// <summary>
        /// With no await inside, this runs synchronously and returns an already completed task.
        /// </summary>
        public async Task Start()
        {
            FrmPlugin.Start();
        }

        public void Stop()
        {
            FrmPlugin.Close();
        }

        public void ResetCount()
        {
            FrmPlugin.ResetCount();
        }
    }
}
