// Stand-in for the JsonFx reader, which no package registry here serves: hands on to System.Text.Json,
// public fields included.
using System.Text.Json;

namespace Pathfinding.Serialization.JsonFx
{
	public static class JsonReader
	{
		public static T Deserialize<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
	}
}
