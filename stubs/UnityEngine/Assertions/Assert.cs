// Stand-in for the Unity engine: assertion types (UnityEngine.Assertions, UnityEngine.Assertions.Must).
using System;

namespace UnityEngine.Assertions
{
	public class AssertionException : Exception
	{
		public AssertionException(string message, string userMessage) : base(message + (userMessage == null ? "" : "\n" + userMessage)) { }
	}
}

namespace UnityEngine.Assertions.Must
{
	// Named by `using UnityEngine.Assertions.Must;` in src; no extension of it is called.
	public static class MustExtensions { }
}
