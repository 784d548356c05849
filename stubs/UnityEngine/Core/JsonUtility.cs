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

		static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
		{
			ContractResolver = FieldResolver.Instance,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
		};

		public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, s_Settings); }
		public static void FromJsonOverwrite(string json, object objectToOverwrite) { JsonConvert.PopulateObject(json, objectToOverwrite, s_Settings); }
	}
}
