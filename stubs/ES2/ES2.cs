// Stand-in for Easy Save 2 (ES2): one JSON save file, <persistentDataPath>/es2.json, written on every
// Save. Values are ints, bools, floats, DateTimes and lists of them. Loading a key that was never
// saved throws, as Easy Save does.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES2
{
    static string loadedFrom;
    static JsonObject data;

    static JsonObject Data()
    {
        string file = Path.Combine(Application.persistentDataPath, "es2.json");
        if (data == null || loadedFrom != file)
        {
            loadedFrom = file;
            data = File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)).AsObject() : new JsonObject();
        }
        return data;
    }

    static void Write(string key, JsonNode value)
    {
        Data()[key] = value;
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(loadedFrom, data.ToJsonString());
    }

    static JsonNode Read(string key)
    {
        if (!Data().TryGetPropertyValue(key, out JsonNode node))
            throw new IOException("Easy Save: the key '" + key + "' does not exist in es2.json");
        return node;
    }

    public static void Save<T>(T param, string identifier) { Write(identifier, JsonSerializer.SerializeToNode(param)); }
    public static void Save<T>(List<T> param, string identifier) { Write(identifier, JsonSerializer.SerializeToNode(param)); }
    public static T Load<T>(string identifier) { return Read(identifier).Deserialize<T>(); }
    public static List<T> LoadList<T>(string identifier) { return Read(identifier).Deserialize<List<T>>(); }
    public static bool Exists(string identifier) { return Data().ContainsKey(identifier); }
}
