namespace UnityEngine.Extension
{
	/// <summary>
	/// Member paths ("a/b/c") as text.
	/// </summary>
	public static class stringExtension
	{
		public static bool isNotEmpty(this string text)
		{
			return !string.IsNullOrEmpty(text);
		}

		public static string[] GetComponents(this string path, char separator)
		{
			return path.Split(separator);
		}
	}
}
