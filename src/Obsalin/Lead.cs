/*
 * Row types for the result and log grids; the three empty classes have no members.
 */
using System;

namespace Obsalin;

/// <summary>One collected result row.</summary>
public class Lead
{
    /// <summary>
    /// ResultView.AddData finds these properties by parameter name, so a rename breaks callers
    /// using the old name.
    /// </summary>
    public string Type { get; set; }
    public string Specialization { get; set; }
    public string Author { get; set; }
    public string Address { get; set; }
    public string Telephone { get; set; }
    public string Email { get; set; }
    public string Website { get; set; }
}

/// <summary>One line of a run's log.</summary>
public class Log
{
    public DateTime Time { get; set; }
    public string Tool { get; set; }
    public string Category { get; set; }
    public string Message { get; set; }
}

public class LeadTarget { }

public class OlxUserImages { }

public class OlxShowroomAddress { }
