using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obsalin.Shared.CallBackService;

/// <summary>A grid over the rows that the session keeps.</summary>
public class DataView<T> : Panel
{
    protected readonly DataGridView Grid = new() { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
    BindingList<T> rows;
    List<T> datas;

    public DataView()
    {
        Controls.Add(Grid);
        Grid.ColumnAdded += (sender, e) => Translate(e.Column);
        Datas = new List<T>();
    }

    public List<T> Datas
    {
        get => datas;
        set => Grid.DataSource = rows = new BindingList<T>(datas = value ?? new List<T>());
    }

    protected void Add(T row) => rows.Add(row);

    /// <summary>Column headers from the translation of the same name, where there is one.</summary>
    public void Translate()
    {
        foreach (DataGridViewColumn column in Grid.Columns) Translate(column);
    }

    static void Translate(DataGridViewColumn column)
        => column.HeaderText = typeof(TranslationStrings).GetProperty(column.Name)?.GetValue(TranslationStrings.Current) as string ?? column.Name;
}

public class LogView : DataView<Log>
{
    public void AddData(string tool, string message, string category, bool addToDebug)
    {
        Add(new Log { Time = DateTime.Now, Tool = tool, Category = category, Message = message });
        if (addToDebug) App.Debug(message, category);
    }
}

/// <summary>The collected rows, and below them the links of results that gave neither telephone nor e-mail.</summary>
public class ResultView : DataView<Lead>
{
    public readonly ListBox Hyperlinks = new() { Dock = DockStyle.Bottom, Height = 120 };

    public ResultView() => Controls.Add(Hyperlinks);

    public void AddHyperlink(string url) => Hyperlinks.Items.Add(url);

    public void AddData(AxParameterList para)
    {
        var lead = new Lead();
        foreach (var parameter in para) typeof(Lead).GetProperty(parameter.Key).SetValue(lead, parameter.Value);
        Add(lead);
    }
}
