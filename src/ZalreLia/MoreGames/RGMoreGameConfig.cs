/*
 * Holds the thumbnail logic and launch-session count that RGMoreGameManger reads from
 * MoreGameConfig.txt, and from an editor context menu writes these two fields as JSON to that
 * file, creating the folder if needed.
 */
using UnityEngine;
using System.IO;

namespace ZalreLia.MoreGames
{
    [System.Serializable]
    public class RGMoreGameConfig : ScriptableObject
    {
        [SerializeField] public MOREGAMES_THUMBNAIL_LOGIC m_ThumbnailLogic;
        [SerializeField] public int m_MoreGameOnLaunchSessionCnt;

        private string AssetPath = "Assets/Resources/SeldeTroData/game_variable_api_files/cdn_files/MoreGames";

        [ContextMenu("Save to Json", false, 0)]
        void SaveJson()
        {
            if (!Directory.Exists(AssetPath))
            {
                Directory.CreateDirectory(AssetPath);
            }

            string filepath = AssetPath + "/MoreGameConfig.txt";
            string jsonString = JsonUtility.ToJson(this);


            // FileMode.Create replaces any earlier file instead of appending.
            using (FileStream stream = new FileStream(filepath, FileMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    writer.Write(jsonString);
                }
            }
        }
    }
}
