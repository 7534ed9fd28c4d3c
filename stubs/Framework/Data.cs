// Replacement for the UI/application framework's data tables: tab-separated text files in Data/ beside the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public class SingleData : Dictionary<string, string>
{
    public string GetString(string key) => TryGetValue(key, out var value) ? value : "";

    public int GetInt(string key) => int.Parse(GetString(key), CultureInfo.InvariantCulture);

    public float GetFloat(string key) => float.Parse(GetString(key), CultureInfo.InvariantCulture);

    public T GetEnum<T>(string key) where T : struct => Enum.Parse<T>(GetString(key));
}

public class DataTable : Dictionary<string, SingleData>
{
    /// <summary>
    /// The keys in file order.
    /// </summary>
    public List<string> TableIDs = new List<string>();
}

public static class DataManager
{
    static readonly Dictionary<string, DataTable> s_tables = new Dictionary<string, DataTable>();

    /// <summary>
    /// The first line names the columns, the first column is the key.
    /// </summary>
    public static DataTable GetData(string name)
    {
        if (!s_tables.TryGetValue(name, out var table))
        {
            table = new DataTable();
            var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Data", name + ".txt"));
            var columns = lines[0].Split('\t');
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                {
                    continue;
                }
                var cells = lines[i].Split('\t');
                var row = new SingleData();
                for (int j = 0; j < columns.Length && j < cells.Length; j++)
                {
                    row[columns[j]] = cells[j];
                }
                table[cells[0]] = row;
                table.TableIDs.Add(cells[0]);
            }
            s_tables[name] = table;
        }
        return table;
    }
}

public abstract class DataGenerateBase
{
    public abstract void LoadData(string key);
}

/// <summary>
/// The rows of the table named after T, less "Generate": BuildDataGenerate reads BuildData.
/// </summary>
public static class DataGenerateManager<T> where T : DataGenerateBase, new()
{
    static readonly Dictionary<string, T> s_cache = new Dictionary<string, T>();

    static string TableName => typeof(T).Name.Replace("Generate", "");

    public static T GetData(string key)
    {
        if (!s_cache.TryGetValue(key, out var data))
        {
            data = new T();
            data.LoadData(key);
            s_cache[key] = data;
        }
        return data;
    }

    public static Dictionary<string, T> GetAllData()
    {
        var all = new Dictionary<string, T>();
        foreach (var key in DataManager.GetData(TableName).TableIDs)
        {
            all[key] = GetData(key);
        }
        return all;
    }

    /// <summary>
    /// A new list in table order on each call: its callers edit it.
    /// </summary>
    public static List<T> GetAllDataList() => new List<T>(GetAllData().Values);
}
