/*
 * Deep-copies an object by writing it to a memory stream with DataContractSerializer and reading
 * it back.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

public static class ObjectCopier
{
	public static T Clone<T>(T source)
	{
		// This checks the declared type T, while the serializer below is built for the runtime
		// type of source.
		if (!typeof(T).IsSerializable)
		{
			throw new ArgumentException("The type must be serializable.", nameof(source));
		}

		// Don't serialize a null object, simply return the default for that object
		if (ReferenceEquals(source, null))
		{
			return default(T);
		}

		// PreserveObjectReferences keeps shared and circular references as single copies in the
		// clone.
		DataContractSerializer serializer = new DataContractSerializer(source.GetType(), new DataContractSerializerSettings { MaxItemsInObjectGraph = int.MaxValue, PreserveObjectReferences = true });
		Stream stream = new MemoryStream();
		using (stream)
		{
			serializer.WriteObject(stream, source);
			stream.Seek(0, SeekOrigin.Begin);
			return (T)serializer.ReadObject(stream);
		}
	}
}
