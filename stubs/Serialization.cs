// Stand-in for the UnitySerializer library (namespace Serialization): its JSON calls, handed on to
// System.Text.Json with public fields included (and read-only properties left out, as Unity's
// vectors have properties like normalized that would never end).
using System.Text.Json;

namespace Serialization
{
	public static class UnitySerializer
	{
		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };

		public static string JSONSerializeForDeserializeInto (object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}

		public static T JSONDeserialize<T> (string json)
		{
			return JsonSerializer.Deserialize<T>(json, options);
		}
	}
}
