/*
 * Shows one game entry in the popup: its image, plus a download button colored and labeled from
 * the entry. Both buttons open the entry's store URL and log a campaign event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZalreLia.Utilities;

namespace ZalreLia.MoreGames
{
    public class MoreGameUIItem : MonoBehaviour
    {

        [SerializeField] RawImage _image;
        [SerializeField] Button _openURLBtn;
        [SerializeField] Button _downloadBtn;
        StructGameInfo m_GameInfo;


        void Start()
        {
            _openURLBtn.onClick.AddListener(() =>
            {
                OnOpenURLClick();
            });

            _downloadBtn.onClick.AddListener(() =>
            {
                OnOpenURLClick();
            });

        }


        /// <summary>
        /// Called by MoreGameScreen.Init right after instantiation; rect is the scroll view's
        /// viewport, used for landscape placement.
        /// </summary>
        public void Init(StructGameInfo _info,RectTransform rect)
        {
            m_GameInfo = _info;
            SetData(rect);
        }





        private void SetData(RectTransform rect)
        {

           _image.texture = RGImageUtil.GetImageFromUrl(m_GameInfo.ImageURL,false,true);
            _image.SetNativeSize();

            // ColorBlock is a struct, so it is changed and then assigned back; setting all four
            // states to one color keeps the button's tint fixed.
            var colors = _downloadBtn.colors;
            colors.normalColor = m_GameInfo.DownloadBtnColor;
            colors.disabledColor = m_GameInfo.DownloadBtnColor;
            colors.pressedColor = m_GameInfo.DownloadBtnColor;
            colors.highlightedColor = m_GameInfo.DownloadBtnColor;
            _downloadBtn.colors = colors;

            var _txt = _downloadBtn.GetComponentInChildren<Text>();
            _txt.text = m_GameInfo.DownloadBtnTxt;
            _txt.color = m_GameInfo.DownloadBtnTxtColor;

            if (RGMoreGameManger.m_MoreGamesOrientation == MOREGAMES_ORIENTATION.LANDSCAPE)
            {
                // In landscape the image is offset against a 1536-unit reference height; e.g. a
                // viewport 1080 high gives y = 228, so the image moves to y 228 and the download
                // button moves up by 456.
                var y = (1536 - rect.rect.height) / 2;
                _image.transform.localPosition = new Vector3(0, y, 1);
                var _downBtnPos = _downloadBtn.transform.localPosition;
                _downloadBtn.transform.localPosition = new Vector3(_downBtnPos.x, _downBtnPos.y + y * 2, _downBtnPos.z);
            }
        }


        void OnOpenURLClick()
        {
            Application.OpenURL(m_GameInfo.StoerURL);
            RGFirebaseManager.LogFirebaseCampaignEvent(new Dictionary<string, string>()
            {
                {"source_game_id", DeviceInfoManager.GetApplicationName() },
                {"dest_game_id", (m_GameInfo.StoerURL).ToString()}
        });
        }
    }


}
