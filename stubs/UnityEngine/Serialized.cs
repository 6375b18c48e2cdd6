// Stand-in for the Unity engine: what the editor's serializer sees of a type, for the host that fills a scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class SerializedFields
	{
		/// <summary>Public and [SerializeField] instance fields, base classes last, as the inspector lists them.</summary>
		public static IEnumerable<FieldInfo> Of(Type type) { return Serialization.SerializedFields(type); }
	}
}
