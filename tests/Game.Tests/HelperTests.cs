using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
	// L1: the helpers through the first-commit code.
	public class HelperTests
	{
		[Fact]
		public void L1_StringCompressor_gives_back_the_text()
		{
			string text = "{\"name\":\"Pilote Žofie\",\"intel\":1200,\"note\":\"海軍 ✈\"}" + new string('x', 5000);
			string packed = StringCompressor.Compress(text);
			Assert.NotEqual(text, packed);
			Assert.Equal(text, StringCompressor.DeCompress(packed));
			string across = new string('x', 4095) + "海軍 ✈";
			Assert.Equal(across, StringCompressor.DeCompress(StringCompressor.Compress(across)));
		}

		[Serializable]
		public class Loadout
		{
			public string m_name;
			public List<int> m_slots = new List<int>();
		}

		public class NotSerializable
		{
			public int m_value;
		}

		[Fact]
		public void L1_ObjectCopier_clones_serializable_objects_and_refuses_others()
		{
			Loadout source = new Loadout { m_name = "veh_high1", m_slots = { 1, 2, 3 } };
			Loadout copy = ObjectCopier.Clone(source);
			Assert.NotSame(source, copy);
			Assert.NotSame(source.m_slots, copy.m_slots);
			Assert.Equal("veh_high1", copy.m_name);
			Assert.Equal(new[] { 1, 2, 3 }, copy.m_slots);
			Assert.Throws<ArgumentException>(() => ObjectCopier.Clone(new NotSerializable()));
		}

		[Fact]
		public void L1_Shuffle_keeps_every_item()
		{
			List<int> items = Enumerable.Range(0, 200).ToList();
			items.Shuffle();
			Assert.Equal(Enumerable.Range(0, 200), items.OrderBy(i => i));
			Assert.NotEqual(Enumerable.Range(0, 200), items);
		}
	}
}
