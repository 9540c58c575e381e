using System.Collections.Generic;

namespace Obsalin.Shared;

/// <summary>One shared instance of a configuration class.</summary>
public class BaseConfig<T> where T : new()
{
    public static T Current { get; set; } = new T();
}

/// <summary>Ordered name/value pairs.</summary>
public class AxParameterList : List<KeyValuePair<string, string>>
{
    public void AddParameter(string name, string value) => Add(new KeyValuePair<string, string>(name, value));
}
