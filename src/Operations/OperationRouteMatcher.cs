/*
 * Resolves an incoming verb and path to a catalog operation. The constructor splits each
 * operation's full path into segments, marks brace-wrapped segments as parameters, and sorts
 * entries so those with more literal segments are tried first. TryMatch returns the first entry
 * with the same verb and segment count whose literals all match, and captures the decoded
 * parameter values by name.
 */
using System;
using System.Collections.Generic;

namespace CyneRex.PublicApi.Contracts.Operations;

/// <summary>
/// Сопоставляет фактический путь HTTP-запроса с операцией каталога: статические сегменты
/// имеют приоритет над параметрами пути.
/// </summary>
public sealed class OperationRouteMatcher
{
    /// <summary>
    /// Sorted once in the constructor by literal count, highest first. List.Sort is not stable, so
    /// the order among entries with equal counts is not guaranteed to follow catalog order.
    /// </summary>
    private readonly List<Entry> _entries = new List<Entry>();

    public OperationRouteMatcher(IEnumerable<OperationDescriptor> operations)
    {
        if (operations == null) throw new ArgumentNullException(nameof(operations));

        foreach (OperationDescriptor op in operations)
        {
            string[] segments = SplitSegments(op.FullPath);
            bool[] isParam = new bool[segments.Length];
            int literalCount = 0;
            for (int i = 0; i < segments.Length; i++)
            {
                string s = segments[i];
                // Only a whole segment wrapped in braces is a parameter, so a segment such as v{n}
                // counts as literal.
                bool param = s.Length >= 2 && s[0] == '{' && s[s.Length - 1] == '}';
                isParam[i] = param;
                if (!param) literalCount++;
            }
            _entries.Add(new Entry
            {
                Operation = op,
                Segments = segments,
                IsParam = isParam,
                LiteralCount = literalCount
            });
        }

        // Статическое совпадение значимее параметра
        _entries.Sort((a, b) => b.LiteralCount.CompareTo(a.LiteralCount));
    }

    /// <summary>
    /// Находит операцию каталога по методу и абсолютному пути вида <c>/api/v1/...</c>.
    /// Query-строка отбрасывается, значения параметров пути декодируются и возвращаются в pathParams.
    /// </summary>
    public bool TryMatch(HttpVerb method, string absolutePath, out OperationDescriptor? operation, out IReadOnlyDictionary<string, string> pathParams)
    {
        operation = null;
        pathParams = EmptyParams;
        // A null or empty path matches nothing and returns the shared empty parameters.
        if (string.IsNullOrEmpty(absolutePath)) return false;

        // Empty segments are dropped, so "/api//v1/x/" splits like "/api/v1/x".
        string[] segments = SplitSegments(StripQuery(absolutePath));

        foreach (Entry entry in _entries)
        {
            if (entry.Operation.Method != method) continue;
            // Segment counts must match exactly, because there are no optional or catch-all
            // segments.
            if (entry.Segments.Length != segments.Length) continue;

            Dictionary<string, string>? captured = null;
            bool ok = true;
            for (int i = 0; i < entry.Segments.Length; i++)
            {
                if (entry.IsParam[i])
                {
                    // Example: the template segment {id} against the request segment a%20b
                    // captures id as "a b".
                    string segmentName = entry.Segments[i].Substring(1, entry.Segments[i].Length - 2);
                    // Parameter names are looked up case-insensitively.
                    if (captured == null) captured = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    // Decoding happens after splitting, so %2F inside a segment ends up as a slash
                    // in the value instead of creating a new segment.
                    captured[segmentName] = Decode(segments[i]);
                }
                else if (!string.Equals(entry.Segments[i], segments[i], StringComparison.OrdinalIgnoreCase))
                {
                    // Literal segments are compared ordinally, ignoring case, so
                    // "/API/V1/Projects" matches "/api/v1/projects".
                    ok = false;
                    break;
                }
            }

            if (!ok) continue;
            operation = entry.Operation;
            // Routes without parameters get the shared empty dictionary.
            pathParams = captured ?? EmptyParams;
            return true;
        }

        return false;
    }

    private static string StripQuery(string path)
    {
        int q = path.IndexOf('?');
        return q < 0 ? path : path.Substring(0, q);
    }

    private static string[] SplitSegments(string path)
    {
        return path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
    }

    private static string Decode(string segment)
    {
        try
        {
            return Uri.UnescapeDataString(segment);
        }
        catch
        {
            // If unescaping throws, the raw segment is returned unchanged.
            return segment;
        }
    }

    private static readonly IReadOnlyDictionary<string, string> EmptyParams =
        new Dictionary<string, string>(0);

    private sealed class Entry
    {
        public OperationDescriptor Operation = null!;
        public string[] Segments = Array.Empty<string>();
        public bool[] IsParam = Array.Empty<bool>();
        /// <summary>
        /// Number of non-parameter segments, used as the sort key.
        /// </summary>
        public int LiteralCount;
    }
}
