/*
 * Holds the list of game entries for the more-games popup and, from an editor context menu, writes
 * it as JSON to MoreGameInfo.txt under AssetPath, which RGMoreGameManger later reads back with
 * FromJsonOverwrite.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace ZalreLia.MoreGames
{
    public class GameInfoSo : ScriptableObject
    {
        private string AssetPath = "Assets/Resources/SeldeTroData/game_variable_api_files/cdn_files/MoreGames";
         public List<StructGameInfo> GameInfoList = new List<StructGameInfo>();

        [ContextMenu("Save to Json", false, 0)]
         void SaveJson()
        {
            if (!Directory.Exists(AssetPath))
            {
                Directory.CreateDirectory(AssetPath);
            }

            string filepath = AssetPath + "/MoreGameInfo.txt";
            // JsonUtility writes only GameInfoList; the private path field is not serialized.
            string jsonString = JsonUtility.ToJson(this);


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
