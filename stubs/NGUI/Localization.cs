// Stand-in for NGUI's Localization: reads Resources/Localization (CSV, "KEY,English,..."), one column per language.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    static List<string[]> _rows;
    static Dictionary<string, string[]> _table;
    static int _column = 1;

    // Picks the language's column; an unknown language keeps the current one.
    public static string language
    {
        get { Load(); return _rows[0][_column]; }
        set
        {
            Load();
            int i = System.Array.IndexOf(_rows[0], value);
            if (i > 0) _column = i;
        }
    }

    // The text for the key in the current language, or the key itself when it is missing.
    public static string Get(string key)
    {
        Load();
        string[] row;
        if (_table.TryGetValue(key, out row) && _column < row.Length) return row[_column];
        return key;
    }

    static void Load()
    {
        if (_rows != null) return;
        _rows = ReadCsv((Resources.Load("Localization", typeof(TextAsset)) as TextAsset).text);
        _table = new Dictionary<string, string[]>();
        for (int i = 1; i < _rows.Count; i++) _table[_rows[i][0]] = _rows[i];
    }

    // Quoted fields may hold commas, line breaks and "" for a quote.
    static List<string[]> ReadCsv(string s)
    {
        var rows = new List<string[]>();
        var row = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < s.Length && s[i + 1] == '"') { field.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',' || c == '\n')
            {
                row.Add(field.ToString());
                field.Clear();
                if (c == '\n') { rows.Add(row.ToArray()); row.Clear(); }
            }
            else if (c != '\r') field.Append(c);
        }
        row.Add(field.ToString());
        rows.Add(row.ToArray());
        return rows;
    }
}
