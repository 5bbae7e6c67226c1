// Stand-in for Unity's JsonUtility (UnityEngine), written for this project: serialized fields by name.
using System;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static void FromJsonOverwrite(string json, object objectToOverwrite) { Serial.Overwrite(json, objectToOverwrite); }
        public static object FromJson(string json, Type type)
        {
            object obj = Serial.Create(type);
            Serial.Overwrite(json, obj);
            return obj;
        }
        public static string ToJson(object obj, bool prettyPrint)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint }))
                    Serial.Write(w, obj);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
    }
}
