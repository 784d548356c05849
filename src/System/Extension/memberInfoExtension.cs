namespace System.Reflection.Extension
{
	/// <summary>
	/// What a field or property holds (its type, its value on an object) and its attributes, for the object walkers of objectExtension.
	/// </summary>
	public static class memberInfoExtension
	{
		public static Type GetMemberType(this MemberInfo member)
		{
			if (member is FieldInfo)
				return (member as FieldInfo).FieldType;
			if (member is PropertyInfo)
				return (member as PropertyInfo).PropertyType;
			if (member is MethodInfo)
				return (member as MethodInfo).ReturnType;
			return null;
		}

		public static bool IsSameOrSubclass(this MemberInfo member, Type type)
		{
			Type memberType = member.GetMemberType();
			return memberType != null && (memberType == type || memberType.IsSubclassOf(type));
		}

		/// <summary>
		/// Holds an object with members of its own (a class other than string).
		/// </summary>
		public static bool isClass(this MemberInfo member)
		{
			Type memberType = member.GetMemberType();
			return memberType != null && memberType.IsClass && memberType != typeof(string);
		}

		public static bool isGeneric(this MemberInfo member)
		{
			Type memberType = member.GetMemberType();
			return memberType != null && memberType.IsGenericType;
		}

		public static bool isInclusive(this MemberInfo member, Type[] types)
		{
			foreach (Type type in types)
			{
				if (member.IsSameOrSubclass(type))
					return true;
			}
			return false;
		}

		public static void ForEachAttribute(this MemberInfo member, Action<Attribute> callBack)
		{
			foreach (Attribute attribute in member.GetCustomAttributes(true))
			{
				callBack(attribute);
			}
		}

		public static object GetValue(this MemberInfo member, object target)
		{
			if (member is FieldInfo)
				return (member as FieldInfo).GetValue(target);
			if (member is PropertyInfo && (member as PropertyInfo).GetIndexParameters().Length == 0)
				return (member as PropertyInfo).GetValue(target, null);
			return null;
		}

		public static void SetValue(this MemberInfo member, object target, object value)
		{
			if (member is FieldInfo)
				(member as FieldInfo).SetValue(target, value);
			else if (member is PropertyInfo && (member as PropertyInfo).CanWrite)
				(member as PropertyInfo).SetValue(target, value, null);
		}
	}
}
