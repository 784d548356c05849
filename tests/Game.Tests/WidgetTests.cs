using System.Collections.Generic;
using System.Extension;
using Galtelor.Unity3d.Bindings;
using Galtelor.Unity3d.InfiniteScroll;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// L1 (objectExtension, GameObjectExtension) and L2 (the widgets that no screen of the start uses), in-process.
	[Collection("engine")]
	public class WidgetTests
	{
		public class Engine
		{
			public int m_level = 3;
			public string Name { get; set; } = "turbine";
		}

		public class Ship
		{
			public int m_hull = 40;
			public Engine m_engine = new Engine();
			public float Speed { get; set; } = 1.5f;
		}

		[Fact]
		public void L1_objectExtension_paths_reach_fields_properties_and_nested_members()
		{
			Ship ship = new Ship();
			List<string> paths = ship.MemberPaths();
			Assert.Contains("m_hull", paths);
			Assert.Contains("Speed", paths);
			Assert.Contains("m_engine/m_level", paths);
			Assert.Contains("m_engine/Name", paths);
			Assert.DoesNotContain("m_engine", paths);
			Assert.Equal(new[] { "", "m_hull", "m_engine", "<Speed>k__BackingField" }, ship.FieldPaths());
			Assert.Equal(new[] { "", "Speed" }, ship.PropertyPaths());

			Assert.Equal(3, ship.GetValue("m_engine/m_level"));
			Assert.Equal("turbine", ship.GetValue("m_engine/Name"));
			ship.SetValue(7, "m_engine/m_level", "");
			ship.SetValue("jet", "m_engine/Name", "");
			ship.SetValue(2.5f, "Speed", "");
			Assert.Equal(7, ship.m_engine.m_level);
			Assert.Equal("jet", ship.m_engine.Name);
			Assert.Equal(2.5f, ship.Speed);
			Assert.Null(ship.GetValue("m_engine/m_missing"));
			Assert.Equal(40, ship.GetFieldValue<int>("m_hull"));

			// The same paths from the type alone.
			Assert.Contains("get_Speed", typeof(Ship).MethodTypePath());
			Assert.Contains("m_engine/m_level", typeof(Ship).MemberTypePaths(m => true));
			Assert.Contains("m_engine/Name", typeof(Ship).MemberPathsFromType(false, ""));
		}

		[Fact]
		public void L1_objectExtension_and_GameObjectExtension_on_a_game_object()
		{
			EngineHost.Reset();
			GameObject go = new GameObject("Counter");
			CounterIncrementDecrement counter = go.AddComponent<CounterIncrementDecrement>();
			counter.m_counterEndValue = 50f;
			Assert.Contains("CounterIncrementDecrement/m_counterEndValue", go.MemberPaths());
			Assert.Equal(50f, go.GetValue("CounterIncrementDecrement/m_counterEndValue"));
			go.SetValue(60f, "CounterIncrementDecrement/m_counterEndValue", "");
			Assert.Equal(60f, counter.m_counterEndValue);
			RawImage image = go.AddComponent<RawImage>();
			go.SetValue(Color.red, "RawImage/color", "");
			Assert.Equal(Color.red, image.color);

			counter.m_incrementFactor = 5f;
			CounterIncrementDecrement copy = new GameObject("Copy").AddComponent(counter);
			Assert.NotSame(counter, copy);
			Assert.Equal(60f, copy.m_counterEndValue);
			Assert.Equal(5f, copy.m_incrementFactor);
			Assert.Null(copy.GetCopyOf((Component)go.transform));
		}

		[Fact]
		public void L2_InfiniteScroll_wraps_at_both_ends()
		{
			EngineHost.Reset();
			GameObject root = new GameObject("Scroll");
			root.SetActive(false);
			root.AddComponent<RectTransform>().sizeDelta = new Vector2(480, 160);
			root.AddComponent<ScrollRect>();
			InfiniteScroll scroll = root.AddComponent<InfiniteScroll>();
			scroll.Content = new GameObject("Content").AddComponent<RectTransform>();
			scroll.Content.SetParent(root.transform, false);
			scroll.ItemPrefab = new GameObject("Item");
			scroll.ItemPrefab.AddComponent<Bindable>();
			root.SetActive(true);
			scroll.DataSource = new List<string> { "a", "b", "c", "d", "e" };
			Assert.Equal(0, scroll.SelectedIndex);
			scroll.Previous();
			Assert.Equal(4, scroll.SelectedIndex);
			scroll.Next();
			Assert.Equal(0, scroll.SelectedIndex);
			scroll.Previous(7);
			Assert.Equal(3, scroll.SelectedIndex);
			scroll.Next(2);
			Assert.Equal(0, scroll.SelectedIndex);
		}

		[Fact]
		public void L2_VerticalHorizontalTransition_runs_the_bar_down_and_round_until_dragged()
		{
			EngineHost.Reset();
			VerticalHorizontalTransition transition = new GameObject("Ticker").AddComponent<VerticalHorizontalTransition>();
			transition.m_scrollBar = new GameObject("Bar").AddComponent<Scrollbar>();
			transition.m_scrollBar.value = 0.5f;
			transition.m_speed = 0.25f;
			EngineHost.Step();
			Assert.Equal(0.25f, transition.m_scrollBar.value);
			EngineHost.Step();
			Assert.Equal(1f, transition.m_scrollBar.value);
			transition.OnBeginDrag(null);
			EngineHost.Step();
			Assert.Equal(1f, transition.m_scrollBar.value);
			transition.OnEndDrag(null);
			EngineHost.Step();
			Assert.Equal(0.75f, transition.m_scrollBar.value);
			transition.ResetScrollBarValue();
			Assert.Equal(0f, transition.m_scrollBar.value);
		}

		[Fact]
		public void L2_LayoutUpdater_and_ParallaxEffect_follow_their_rects()
		{
			EngineHost.Reset();
			GameObject go = new GameObject("Label");
			go.AddComponent<RectTransform>();
			LayoutElement element = go.AddComponent<LayoutElement>();
			RectTransform badge = new GameObject("Badge").AddComponent<RectTransform>();
			badge.sizeDelta = new Vector2(120, 40);
			badge.localPosition = new Vector3(20, 0, 0);
			go.AddComponent<LayoutUpdater>().rectTransform = badge;
			EngineHost.Step();
			Assert.Equal(100f, element.preferredWidth);
			badge.gameObject.SetActive(false);
			EngineHost.Step();
			Assert.Equal(0f, element.preferredWidth);

			ParallaxEffect parallax = new GameObject("Map").AddComponent<ParallaxEffect>();
			parallax.scroll = parallax.gameObject.AddComponent<ScrollRect>();
			parallax.scroll.content = new GameObject("Content").AddComponent<RectTransform>();
			RectTransform layer = new GameObject("Clouds").AddComponent<RectTransform>();
			parallax.m_parallaxLayers = new List<GameObject> { layer.gameObject };
			parallax.m_parallaxLayersMotionOffset = new List<float> { 0.5f };
			parallax.scroll.content.anchoredPosition = new Vector2(-200, 40);
			parallax.OnScrollRectsValueChangeEvent();
			Assert.Equal(new Vector2(-100, 20), layer.anchoredPosition);
		}

		[Fact]
		public void L2_Anim_fires_its_event_at_its_time_and_the_counter_runs_to_its_end()
		{
			EngineHost.Reset();
			GameObject go = new GameObject("Intel");
			CounterIncrementDecrement counter = go.AddComponent<CounterIncrementDecrement>();
			counter.m_counterEndValue = 30f;
			counter.m_incrementFactor = 10f;
			counter.m_incrementSpeed = 0.1f;
			int finished = 0;
			Anim anim = new Anim { EventToFire = new EventDelegate(counter.StartCounterAnim), EventToFireOnAnimationFinished = new EventDelegate(() => finished++) };
			anim.Parent = go.AddComponent<AnimationsCustom>();
			anim.SetAnimation();
			anim.AnimStartTime = 1f;
			Assert.Same(go, anim.AnimGO);
			Assert.False(anim.IsToRepeatAnim);

			go.SetActive(false);
			anim.SetAnimPlayOnVisibilityCheck(true);
			Assert.False(anim.IsGOAlreadyVisible);
			anim.SetAnimPlayOnVisibilityCheck(false);
			anim.CheckAndFireEvent(0.5f);
			Assert.False(go.activeSelf);
			anim.CheckAndFireEvent(1f);
			Assert.True(go.activeSelf);
			EngineHost.RunFor(1f);
			Assert.Equal(30f, counter.GetCounterValue());
			anim.OnFinished();
			Assert.Equal(1, finished);
			// A step that does not land on the end value stops at it.
			counter.m_counterEndValue = 31f;
			counter.m_incrementFactor = 0.3f;
			counter.StartCounterAnim();
			EngineHost.RunFor(1f);
			Assert.Equal(31f, counter.GetCounterValue());
		}

		[Fact]
		public void L2_RemoveJerkwithBlackbg_hides_its_cover_and_MeshModifier_sizes_a_quad()
		{
			EngineHost.Reset();
			RemoveJerkwithBlackbg cover = new GameObject("BlackBg").AddComponent<RemoveJerkwithBlackbg>();
			cover.timeinseconds = 0.5f;
			EngineHost.RunFor(0.3f);
			Assert.True(cover.gameObject.activeSelf);
			EngineHost.RunFor(0.5f);
			Assert.False(cover.gameObject.activeSelf);

			GameObject quad = new GameObject("Quad");
			quad.AddComponent<MeshFilter>();
			MeshModifier.SetSize(ref quad, new Vector2(4, 2), MeshModifier.XPivot.LEFT, MeshModifier.YPivot.TOP);
			Mesh mesh = quad.GetComponent<MeshFilter>().mesh;
			Assert.Equal(new Vector3(0, 0, 0), mesh.vertices[0]);
			Assert.Equal(new Vector3(-4, -2, 0), mesh.vertices[3]);
			Assert.Equal(new[] { 0, 1, 2, 3, 2, 1 }, mesh.triangles);
			quad.AddComponent<MeshRenderer>().sharedMaterial.mainTexture = new Texture2D(200, 100);
			MeshModifier.SetSize(ref quad);
			Assert.Equal(new Vector3(10, 5, 0), mesh.vertices[0]);
		}
	}
}
