// Replacement for the maker's cloud spreadsheet service: books are folders of CSV sheets in a
// local store (LANRIDOR_CLOUD_STORE, default stubs/cloud next to the built assembly).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

public static class LANRIDORCloud
{
    /// <summary>
    /// The last book FetchBook found in the store.
    /// </summary>
    public static string currentBookId;

    static string StorePath
    {
        get
        {
            string store = Environment.GetEnvironmentVariable("LANRIDOR_CLOUD_STORE");
            if (string.IsNullOrEmpty(store))
            {
                store = Path.Combine(AppContext.BaseDirectory, "stubs", "cloud");
            }
            return store;
        }
    }

    static string BookPath(string bookId)
    {
        return Path.Combine(StorePath, bookId ?? string.Empty);
    }

    /// <summary>
    /// Calls back (bookId, true) when the book is in the store, else (bookId, false).
    /// </summary>
    public static void FetchBook(string bookId, Action<string, bool> callback)
    {
        bool found = !string.IsNullOrEmpty(bookId) && Directory.Exists(BookPath(bookId));
        if (found)
        {
            currentBookId = bookId;
        }

        if (callback != null)
        {
            callback(bookId, found);
        }
    }

    /// <summary>
    /// One T per data row of the sheet; the header row names T's public fields. A missing book or
    /// sheet gives an empty array.
    /// </summary>
    public static T[] ReadSheet<T>(string bookId, string sheet) where T : new()
    {
        List<T> rows = new List<T>();
        string file = Path.Combine(BookPath(bookId), sheet + ".csv");
        if (!File.Exists(file))
        {
            return rows.ToArray();
        }

        FieldInfo[] columns = null;
        foreach (string rawLine in File.ReadAllLines(file))
        {
            string line = rawLine.Trim();
            if (line.Length == 0)
            {
                continue;
            }

            string[] cells = line.Split(',');
            if (columns == null)
            {
                columns = new FieldInfo[cells.Length];
                for (int i = 0; i < cells.Length; i++)
                {
                    columns[i] = typeof(T).GetField(cells[i].Trim(), BindingFlags.Public | BindingFlags.Instance);
                }
                continue;
            }

            object row = new T();
            for (int i = 0; i < cells.Length && i < columns.Length; i++)
            {
                string cell = cells[i].Trim();
                if (columns[i] == null || cell.Length == 0)
                {
                    continue;
                }
                columns[i].SetValue(row, Convert.ChangeType(cell, columns[i].FieldType, CultureInfo.InvariantCulture));
            }
            rows.Add((T)row);
        }

        return rows.ToArray();
    }
}
