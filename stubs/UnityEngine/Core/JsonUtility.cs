// Stand-in for the Unity engine: JsonUtility through Newtonsoft.Json (fields only: public and [SerializeField]).
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class JsonUtility
	{
		// Serializes the fields Unity's serializer would keep, and no properties.
		internal sealed class FieldResolver : DefaultContractResolver
		{
			public static readonly FieldResolver Instance = new FieldResolver();

			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				List<MemberInfo> list = new List<MemberInfo>();
				for (Type t = objectType; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (EngineHost.IsSerialized(f))
						{
							list.Add(f);
						}
					}
				}
				return list;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				p.Readable = p.Writable = true;
				return p;
			}
		}

		// A clip that data names: a blank clip of that name and length, e.g. {"name": "button_click", "length": 0.2}.
		sealed class ClipConverter : JsonConverter
		{
			public override bool CanWrite { get { return false; } }
			public override bool CanConvert(Type objectType) { return objectType == typeof(AudioClip); }

			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				if (reader.TokenType == JsonToken.Null)
				{
					return null;
				}
				Newtonsoft.Json.Linq.JObject o = Newtonsoft.Json.Linq.JObject.Load(reader);
				AudioClip clip = (AudioClip)Activator.CreateInstance(objectType, true);
				clip.name = (string)o["name"] ?? "";
				clip.length = (float?)o["length"] ?? 0f;
				return clip;
			}

			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }
		}

		static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
		{
			Converters = { new ClipConverter() },
			ContractResolver = FieldResolver.Instance,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
		};

		public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, s_Settings); }
		public static void FromJsonOverwrite(string json, object objectToOverwrite) { JsonConvert.PopulateObject(json, objectToOverwrite, s_Settings); }
	}
}
