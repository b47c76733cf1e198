// Stand-in for the SimpleJSON library: ordered nodes whose values are strings, parsed through
// System.Text.Json. SaveToBase64/LoadFromBase64 carry the JSON text in Base64 and round-trip.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual JSONNode this[int index] { get { return null; } set { } }
		public virtual JSONNode this[string key] { get { return null; } set { } }
		public virtual string Value { get { return string.Empty; } set { } }
		public virtual int Count { get { return 0; } }
		public virtual void Add(JSONNode item) { }

		public int AsInt
		{
			get { int v; return int.TryParse(Value, out v) ? v : 0; }
			set { Value = value.ToString(); }
		}

		public static implicit operator string(JSONNode node) { return node == null ? null : node.Value; }
		public static implicit operator JSONNode(string value) { return new JSONData(value); }

		/// <summary>
		/// SimpleJSON's own SaveToBase64 encodes its binary format, not this JSON text.
		/// </summary>
		public string SaveToBase64() { return Convert.ToBase64String(Encoding.UTF8.GetBytes(ToString())); }
		public static JSONNode LoadFromBase64(string base64) { return JSON.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(base64))); }
	}

	public class JSONData : JSONNode
	{
		string m_Value;
		public JSONData(string value) { m_Value = value; }
		public override string Value { get { return m_Value; } set { m_Value = value; } }
		public override string ToString() { return JsonSerializer.Serialize(m_Value, JSON.options); }
	}

	public class JSONArray : JSONNode
	{
		List<JSONNode> m_List = new List<JSONNode>();
		public override JSONNode this[int index]
		{
			get { return index >= 0 && index < m_List.Count ? m_List[index] : null; }
			set { m_List[index] = value; }
		}
		public override int Count { get { return m_List.Count; } }
		public override void Add(JSONNode item) { m_List.Add(item); }
		public override string ToString() { return "[" + string.Join(",", m_List.Select(n => n.ToString())) + "]"; }
	}

	public class JSONClass : JSONNode
	{
		List<KeyValuePair<string, JSONNode>> m_Dict = new List<KeyValuePair<string, JSONNode>>();
		public override JSONNode this[string key]
		{
			// A missing key gives null here, so AsInt on the result throws; SimpleJSON returns a
			// placeholder that equals null and reads as 0.
			get { return m_Dict.Where(p => p.Key == key).Select(p => p.Value).FirstOrDefault(); }
			set
			{
				int i = m_Dict.FindIndex(p => p.Key == key);
				if (i < 0) m_Dict.Add(new KeyValuePair<string, JSONNode>(key, value));
				else m_Dict[i] = new KeyValuePair<string, JSONNode>(key, value);
			}
		}
		public override JSONNode this[int index]
		{
			get { return index >= 0 && index < m_Dict.Count ? m_Dict[index].Value : null; }
			set { m_Dict[index] = new KeyValuePair<string, JSONNode>(m_Dict[index].Key, value); }
		}
		public override int Count { get { return m_Dict.Count; } }
		/// <summary>
		/// Keyless items get an empty key here, shared by all of them; SimpleJSON gives each one a
		/// new Guid string as its key.
		/// </summary>
		public override void Add(JSONNode item) { m_Dict.Add(new KeyValuePair<string, JSONNode>(string.Empty, item)); }
		public override string ToString()
		{
			return "{" + string.Join(",", m_Dict.Select(p => JsonSerializer.Serialize(p.Key, JSON.options) + ":" + p.Value.ToString())) + "}";
		}
	}

	public static class JSON
	{
		internal static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public static JSONNode Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text)) return Convert(doc.RootElement);
		}

		static JSONNode Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					JSONClass obj = new JSONClass();
					foreach (JsonProperty p in e.EnumerateObject()) obj[p.Name] = Convert(p.Value);
					return obj;
				case JsonValueKind.Array:
					JSONArray array = new JSONArray();
					foreach (JsonElement item in e.EnumerateArray()) array.Add(Convert(item));
					return array;
				case JsonValueKind.String:
					return new JSONData(e.GetString());
				default:
					return new JSONData(e.GetRawText());
			}
		}
	}
}
