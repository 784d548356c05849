/*
 * Drives the more-games popup. Init builds one item per game entry and one dot toggle per entry,
 * and ShowMoreGames scrolls to the index the manager chose. The snap controller's OnCenterIndex
 * event keeps the dots and the arrow, close and dot colors in step with the centered entry. Entry
 * data comes from RGMoreGameManger.Instance, and the arrow buttons report the current index back
 * to it. Closing restores the UI camera, raises the manager's close event and has the manager
 * destroy the popup instance.
 */
using ZalreLia.Utilities;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace ZalreLia.MoreGames
{
    public class MoreGameScreen : MonoBehaviour
    {

        [SerializeField] private GameObject m_MoreGameCanvas;
        [SerializeField] private Button m_btnClose;
        [SerializeField] private Button m_btnLeft;
        [SerializeField] private Button m_btnRight;
        [SerializeField] private GameObject m_objMoreGaMePrefab;
        [SerializeField] private GameObject m_ToggleObj;
        [SerializeField] private Transform m_ScrollViewParent;
        [SerializeField] private Transform m_dotTrasform;
        [SerializeField] private Transform m_ScrollView;
        [SerializeField] private SnapController m_snapCont;
        [SerializeField] RectTransform m_viewPort;
        public ScrollController m_ScrollController;


        private GameInfoSo m_MoreGameInfo;
        /// <summary>
        /// Index of the dot switched on last, so OnCenterIndex can switch it off when the center
        /// moves.
        /// </summary>
        private int m_preToggleIndex;
        private List<Toggle> m_toggleList = new List<Toggle>();

        /// <summary>
        /// True until the first ShowMoreGames call, which defers its snap.
        /// </summary>
        bool bSnapFirstTime = true;



        void Start()
        {
            m_btnClose.onClick.AddListener(() =>
            {
                OnCloseBtnClick();
            });


            m_btnLeft.onClick.AddListener(() =>
            {
                ScrollToNext(true);
            });


            m_btnRight.onClick.AddListener(() =>
            {
                ScrollToNext(false);
            });

        }

        void OnEnable()
        {
            // Subscribed only while enabled, so a hidden popup ignores snap events.
            m_snapCont.OnCenterIndex += OnCenterIndex;
        }
        void OnDisable()
        {
            m_snapCont.OnCenterIndex -= OnCenterIndex;

        }


        /// <summary>
        /// Init must run before Setup so the items exist; then the scroll controller is given the
        /// start index and snapped to it. The first call defers Snap by 0.1 s through Invoke, which
        /// finds Snap by its name, so renaming Snap breaks that call.
        /// </summary>
        public void ShowMoreGames(int index)
        {
            Init();
            m_ScrollController.Setup();
            m_ScrollController.CurrentSelectedIndex = index;
            if (bSnapFirstTime)
            {
                Invoke("Snap",0.1f);
                bSnapFirstTime = false;
            }
            else
                Snap();


        }


        private void Snap()
        {
            m_ScrollController.scrollToIndex(m_ScrollController.CurrentSelectedIndex);


        }

        #region Init

        public void Init()
        {
            m_MoreGameInfo = RGMoreGameManger.Instance.m_MoreGameInfo;

            if (m_MoreGameInfo != null)
            {
                // Items are built only when the scroll parent is empty, so later calls on the same
                // popup reuse them.
                if (m_MoreGameInfo.GameInfoList != null && m_MoreGameInfo.GameInfoList.Count > 0 && m_ScrollViewParent.childCount == 0)
                {
                    for (int i = 0; i < m_MoreGameInfo.GameInfoList.Count; i++)
                    {
                        var btnObj = Instantiate(m_objMoreGaMePrefab);
                        MoreGameUIItem obj = btnObj.GetComponent<MoreGameUIItem>();
                        obj.Init(m_MoreGameInfo.GameInfoList[i], m_viewPort);
                        btnObj.transform.parent = m_ScrollViewParent;
                        btnObj.transform.localScale = Vector3.one;

                    }


                    // Dots appear only for two or more entries; with one entry m_toggleList stays
                    // empty and OnCenterIndex skips the toggles.
                    if (m_MoreGameInfo.GameInfoList.Count > 1)
                    {
                        for (int i = 0; i < m_MoreGameInfo.GameInfoList.Count; i++)
                        {
                            SetDot();
                        }
                    }
                    if (m_toggleList.Count > 0)
                        m_toggleList[0].isOn = true;



                }
                else if (Debug.isDebugBuild)
                {
                    Debug.Log("More games m_MoreGameInfo is empty");
                }
            }

            // A single entry has nothing to scroll to, so both arrows are hidden.
            if (m_MoreGameInfo != null && m_MoreGameInfo.GameInfoList != null && m_MoreGameInfo.GameInfoList.Count == 1)
            {
                m_btnLeft.gameObject.SetActive(false);
                m_btnRight.gameObject.SetActive(false);

            }

        }



        private void SetDot()
        {
            // Each copy is activated and parented with worldPositionStays false, so it takes its
            // layout under the dot row.
            var btnObj = Instantiate(m_ToggleObj);
            btnObj.SetActive(true);
            btnObj.transform.SetParent(m_dotTrasform, false);
            Toggle _btnWorld = btnObj.GetComponent<Toggle>();
            if (_btnWorld != null)
            {
                _btnWorld.isOn = false;
                m_toggleList.Add(_btnWorld);
            }

        }


        #endregion Init

        #region Setting Properties
        private void OnCenterIndex(int index)
        {
            if (m_toggleList.Count > 0)
            {
                // index is used directly on m_toggleList, so it must be below the entry count;
                // e.g. moving from 0 to 2 turns dot 2 on, turns dot 0 off and stores 2.
                m_toggleList[index].isOn = true;

                if (m_preToggleIndex != index)
                {
                    m_toggleList[m_preToggleIndex].isOn = false;
                }
                m_preToggleIndex = index;
            }
            ChangeArrowAndDotColor(index);
        }


        private void ScrollToNext(bool bLeftMove)
        {
            // A move starts only after the last snap finished, but the current index is reported
            // to the manager on every press.
            if (m_snapCont.bIsSnapOver)
            {
                m_snapCont.ScrollToNext(bLeftMove);
            }
            RGMoreGameManger.Instance.SetMoreGameShown(m_snapCont.CurrentSelectedIndex);

        }

        #endregion Setting Properties

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Closing is deferred 0.2 s by a name-based Invoke; each Escape press schedules
                // another call.
                Invoke("OnCloseBtnClick", 0.2f);
            }
        }

        private void OnCloseBtnClick()
        {
            if (RGMoreGameManger.Instance.m_ObjUICamera != null)
            {
                RGMoreGameManger.Instance.m_ObjUICamera.gameObject.SetActive(true);
            }
            RGMoreGameManger.Instance.bIsMoreGamePopupOn = false;
            m_MoreGameCanvas.SetActive(false);
            if (RGMoreGameManger.OnMoreGameClose != null)
            {
                RGMoreGameManger.OnMoreGameClose();
            }
           // Runs last, after the close event, since it destroys the manager's popup object.
           RGMoreGameManger.Instance.DestroyCanvas();

        }


        private void SetButtonColor(Button bt, Color new_color)
        {
            bt.targetGraphic.color = new_color;
        }

        private void ChangeArrowAndDotColor(int index)
        {

            var _list = m_MoreGameInfo.GameInfoList;

            SetButtonColor(m_btnLeft, _list[index].ArrowColor);
            SetButtonColor(m_btnRight, _list[index].ArrowColor);
            SetButtonColor(m_btnClose, _list[index].CloseBtnColor);


            for (int i = 0; i < m_toggleList.Count; i++)
            {
                var _toggle = m_toggleList[i];
                // Every dot gets the centered entry's colors: graphic is the mark drawn when on,
                // targetGraphic the background.
                _toggle.graphic.color = _list[index].DotSelectedColor;
                _toggle.targetGraphic.color = _list[index].DotUnSelectedColor;

            }
        }
    }
}
