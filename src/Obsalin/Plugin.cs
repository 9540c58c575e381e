using System.Threading.Tasks;

namespace Obsalin;

/// <summary>What the host program calls on a loaded tool.</summary>
public interface IPlugin2
{
    string Name();
    FrmTemplate PluginForm();
    Task Start();
    void Stop();
    void ResetCount();
}

public class Account
{
    public string Code { get; set; } = "";
    public string Id { get; set; } = "";
}
