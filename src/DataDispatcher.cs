using System.Collections.Generic;

/// <summary>
/// Counts the quest events of a run (collect counts) and keeps the data handed to it.
/// </summary>
public class DataDispatcher
{
    public enum DispatchType
    {
        Collect10,
        Collect100,
    }

    public static DataDispatcher Dispatcher { get; } = new DataDispatcher();

    private readonly Dictionary<DispatchType, int> _counts = new Dictionary<DispatchType, int>();
    private readonly List<object> _data = new List<object>();

    public int GetCount(DispatchType type) => _counts.TryGetValue(type, out var count) ? count : 0;

    public void UpDateData(DispatchType type)
    {
        _counts[type] = GetCount(type) + 1;
    }

    public void AddData(object data)
    {
        _data.Add(data);
    }
}
