// Stand-in for the ZalreLia MoreGames cross-promotion kit: the game-info record, its enums, and the carousel's scroll and snap controllers.
using System;
using UnityEngine;

namespace ZalreLia.MoreGames
{
	public enum MOREGAMES_ORIENTATION { POTRIATE, LANDSCAPE }
	public enum MOREGAMES_THUMBNAIL_LOGIC { IN_ORDER, RANDOM_ONCE }

	[Serializable]
	public class StructGameInfo
	{
		public string ImageURL, ThumbnailURL, StoerURL, DownloadBtnTxt;
		public Color ArrowColor = Color.white, CloseBtnColor = Color.white, DotSelectedColor = Color.white, DotUnSelectedColor = Color.grey, DownloadBtnColor = Color.white, DownloadBtnTxtColor = Color.black;
		[NonSerialized] public Texture2D m_Icon, m_Image;
	}

	public class ScrollController : MonoBehaviour
	{
		public int CurrentSelectedIndex { get; set; }

		public void Setup()
		{
			CurrentSelectedIndex = 0;
		}

		public void scrollToIndex(int _index)
		{
			CurrentSelectedIndex = _index;
		}
	}

	// Snaps the carousel page by page; a page's move is over at once. Its pages are the children of m_Content.
	public class SnapController : MonoBehaviour
	{
		public Transform m_Content;
		public event Action<int> OnCenterIndex;

		public int CurrentSelectedIndex { get; private set; }
		public bool bIsSnapOver { get { return true; } }

		public void ScrollToNext(bool _toLeft)
		{
			int last = m_Content != null ? m_Content.childCount - 1 : 0;
			CurrentSelectedIndex = Mathf.Clamp(CurrentSelectedIndex + (_toLeft ? -1 : 1), 0, Math.Max(0, last));
			if (OnCenterIndex != null)
			{
				OnCenterIndex(CurrentSelectedIndex);
			}
		}
	}
}
