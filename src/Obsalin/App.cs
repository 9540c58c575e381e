using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Obsalin;

public static class App
{
    /// <summary>Forms to translate again when the language changes.</summary>
    public static readonly List<Form> TranslateForms = new();

    /// <summary>Appends a line to debug.log beside the program.</summary>
    public static void Debug(string message, string category)
        => File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "debug.log"), $"{DateTime.Now:s} [{category}] {message}{Environment.NewLine}");
}
