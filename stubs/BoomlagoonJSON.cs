// Stand-in for Boomlagoon JSON, handing the parsing and writing to System.Text.Json.
using System.Text.Json.Nodes;

namespace Boomlagoon.JSON
{
	public class JSONValue
	{
		public string Str;
	}

	public class JSONObject
	{
		JsonObject values = new JsonObject();

		public void Add(string key, string value) { values[key] = value; }
		public void Add(string key, double value) { values[key] = value; }
		public void Add(string key, bool value) { values[key] = value; }
		public string GetString(string key) { return (string)values[key]; }
		public double GetNumber(string key) { return (double)values[key]; }
		public bool GetBoolean(string key) { return (bool)values[key]; }
		public JSONValue this[string key] { get { return new JSONValue { Str = (string)values[key] }; } }
		/// <summary>
		/// Malformed text throws JsonException here, whereas Boomlagoon's Parse returns null.
		/// </summary>
		public static JSONObject Parse(string text) { return new JSONObject { values = JsonNode.Parse(text).AsObject() }; }
		public override string ToString() { return values.ToJsonString(); }
	}
}
