/*
 * Holds an amount, a duration, and layer entries keyed by id, and formats the duration.
 */
using System;
using System.Collections.Generic;

public sealed class WorkTimeLog
{
    public double Amount;
    public System.TimeSpan Duration;
    public Dictionary<int, LayerInfo> entries = new Dictionary<int, LayerInfo>();

    public WorkTimeLog()
    {
    }

    public string GetSummary()
    {
        // Hours and Minutes are components, not totals: 25h30m gives 1 and 30, while
        // TotalMinutes/60 gives 25.5.
        string summary = string.Format(StringResources.GetString(1984277114), Duration.Hours, Duration.Minutes);
        summary += string.Format(StringResources.GetString(1984277074), Duration.TotalMinutes / 60);
        return summary;
    }

    public void AddEntry(int id, LayerInfo info)
    {
        var log = this;
        // Only the first entry for an id is kept; duplicates are ignored.
        if (!log.entries.ContainsKey(id))
        {
            log.entries.Add(id, info);
        }
    }
}
