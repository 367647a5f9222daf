/*
 * A key/value table read from properties text: one "key = value" per line, split at the first '=',
 * both sides trimmed. Lines starting with '#' and lines without '=' are skipped, a line ending in
 * '\' continues on the next one, "\n" and "\t" in a value become a newline and a tab, and ${key}
 * is replaced by that key's value (already substituted when the key comes earlier in the text).
 * A ${key} with no such key, and reading a missing key, throw KeyNotFoundException.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Entitas.Serialization.Configuration
{
    public class Properties
    {
        private static readonly Regex _placeholder = new Regex(@"\$\{(.+?)\}");

        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        private readonly List<string> _keys = new List<string>();

        public Properties(string text)
        {
            var line = "";
            foreach (var rawLine in text.Split('\n'))
            {
                line += line.Length > 0 ? rawLine.Trim() : rawLine.TrimEnd();
                if (line.EndsWith("\\"))
                {
                    line = line.Substring(0, line.Length - 1);
                    continue;
                }
                Add(line);
                line = "";
            }
            Add(line);

            foreach (var key in _keys)
            {
                _values[key] = _placeholder.Replace(_values[key], match => _values[match.Groups[1].Value]);
            }
        }

        public string this[string key]
        {
            get { return _values[key]; }
        }

        public string[] keys
        {
            get { return _keys.ToArray(); }
        }

        public bool HasKey(string key)
        {
            return _values.ContainsKey(key);
        }

        private void Add(string line)
        {
            var trimmed = line.Trim();
            var separator = trimmed.IndexOf('=');
            if (trimmed.StartsWith("#") || separator < 0)
            {
                return;
            }
            var key = trimmed.Substring(0, separator).Trim();
            if (!_values.ContainsKey(key))
            {
                _keys.Add(key);
            }
            _values[key] = trimmed.Substring(separator + 1).Trim().Replace("\\n", "\n").Replace("\\t", "\t");
        }
    }
}
