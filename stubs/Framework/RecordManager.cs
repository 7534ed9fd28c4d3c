// Replacement for the UI/application framework's save records: one JSON file a record in the save folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization.Metadata;

public static class RecordManager
{
    /// <summary>
    /// Public fields only, as the engine's serializer does: the game's properties would rerun their
    /// setters' logic.
    /// </summary>
    static readonly JsonSerializerOptions s_options = new JsonSerializerOptions
    {
        IncludeFields = true,
        WriteIndented = true,
        TypeInfoResolver = new DefaultJsonTypeInfoResolver
        {
            Modifiers =
            {
                info =>
                {
                    if (info.Kind == JsonTypeInfoKind.Object)
                    {
                        for (int i = info.Properties.Count - 1; i >= 0; i--)
                        {
                            if (info.Properties[i].AttributeProvider is PropertyInfo)
                            {
                                info.Properties.RemoveAt(i);
                            }
                        }
                    }
                }
            }
        }
    };

    /// <summary>
    /// save/ in the current folder, or the folder that GAME_SAVE_DIR names.
    /// </summary>
    static string RecordPath(string record)
    {
        string folder = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
        if (string.IsNullOrEmpty(folder))
        {
            folder = "save";
        }
        return Path.Combine(folder, record + ".json");
    }

    static JsonObject ReadRecord(string record)
    {
        string path = RecordPath(record);
        return File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)) as JsonObject ?? new JsonObject() : new JsonObject();
    }

    public static T GetTRecord<T>(string record, string key, T defaultValue = default)
    {
        var node = ReadRecord(record)[key];
        return node == null ? defaultValue : node.Deserialize<T>(s_options);
    }

    public static void SaveRecord<T>(string record, string key, T value)
    {
        var json = ReadRecord(record);
        json[key] = JsonSerializer.SerializeToNode(value, s_options);
        string path = RecordPath(record);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, json.ToJsonString(s_options));
    }
}
