// Stand-in for the Java platform classes (java.lang, java.util, org.json of Android's framework) that the chat SDK's
// Java side uses, as classes of the stand-in VM. Called members only.
using System;
using System.Collections.Generic;
using System.Text.Json;
using StandIn.Jvm;

namespace StandIn.Java
{
    /// <summary>java.lang.Throwable. A .NET exception, so that the Java side can throw it.</summary>
    [JavaClass("java/lang/Throwable")]
    public class Throwable : Exception
    {
        [JavaMember("<init>", "(Ljava/lang/String;)V")]
        public Throwable(string? message) : base(message)
        {
        }
    }

    [JavaClass("java/lang/IllegalStateException")]
    public class IllegalStateException : Throwable
    {
        public IllegalStateException(string message) : base(message)
        {
        }
    }

    /// <summary>java.util.LinkedHashMap: a map that keeps its keys in insertion order.</summary>
    [JavaClass("java/util/LinkedHashMap")]
    public sealed class LinkedHashMap : OrderedDictionary<object, object?>
    {
    }

    /// <summary>org.json.JSONObject, parsed from JSON text.</summary>
    [JavaClass("org/json/JSONObject")]
    public sealed class JSONObject
    {
        private readonly JsonElement _json;

        [JavaMember("<init>", "(Ljava/lang/String;)V")]
        public JSONObject(string json)
        {
            using (var document = JsonDocument.Parse(json))
                _json = document.RootElement.Clone();
        }

        /// <summary>The value of <paramref name="name"/> as a string, or <paramref name="fallback"/> when it is
        /// missing or null.</summary>
        public string? optString(string name, string? fallback)
        {
            if (!_json.TryGetProperty(name, out var value) || value.ValueKind == JsonValueKind.Null)
                return fallback;
            return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
        }
    }
}
