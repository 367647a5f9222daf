/*
 * Time extension methods: seconds since the Unix epoch for a date, and a short countdown text for
 * a span ("1d 4h 30m"), showing at most the given number of units from the largest non-zero one.
 */
using System;
using System.Collections.Generic;

public static class TimeExtensions
{
    static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static int ToUnixTimeStamp(this DateTime dateTime)
    {
        return (int)(dateTime.ToUniversalTime() - UnixEpoch).TotalSeconds;
    }

    public static string ToSimpleString(this TimeSpan span, int positions)
    {
        if (span < TimeSpan.Zero)
        {
            span = TimeSpan.Zero;
        }

        var units = new[] { (int)span.TotalDays, span.Hours, span.Minutes, span.Seconds };
        var suffixes = new[] { "d", "h", "m", "s" };

        var first = 0;
        while (first < units.Length - 1 && units[first] == 0)
        {
            first++;
        }

        var parts = new List<string>();
        for (int i = first; i < units.Length && parts.Count < positions; i++)
        {
            parts.Add(units[i] + suffixes[i]);
        }
        return string.Join(" ", parts);
    }
}
