// Stand-in for Unity's JsonUtility (UnityEngine), written for this project: serialized fields by name.
namespace UnityEngine
{
    public static class JsonUtility
    {
        public static void FromJsonOverwrite(string json, object objectToOverwrite) { Serial.Overwrite(json, objectToOverwrite); }
    }
}
