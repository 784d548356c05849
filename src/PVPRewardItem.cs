/*
 * A serializable PvP reward with a type, key and count. When the key is an image URL, its picture
 * is downloaded once into a cached sprite. Callers start the download through FetchURLTexture or
 * GetUrlTexture and read urlTexture once it is set.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class PVPRewardItem   {
    [SerializeField]
    protected PVPRewardType m_itemType;
    [SerializeField]
    protected string m_itemKey;
    [SerializeField]
    protected int m_itemCount;
    public Sprite urlTexture = null;

    public PVPRewardType ItemType { get { return m_itemType; } set { m_itemType = value; } }
    public string ItemKey { get { return m_itemKey; } set { m_itemKey = value; } }
    public int ItemCount { get { return m_itemCount; } set { m_itemCount = value; } }

    /// <summary>
    /// Runs the download coroutine on the given component only while no sprite is cached.
    /// </summary>
    public void  FetchURLTexture(MonoBehaviour component)
    {
             if(urlTexture == null)
                {
                  component.StartCoroutine(WWWLoadData())  ;
                }
          
    }
    /// <summary>
    /// Returns the cached sprite, or starts a download on the multiplayer singleton and returns
    /// null for now, so callers must ask again after it completes.
    /// </summary>
    public Sprite GetUrlTexture()
    {
        if (urlTexture != null)
        {
            return urlTexture;
        }
        else
        {
            RG_Async.RG_AsyncMultiplayer.Instance.StartCoroutine(WWWLoadData());
        }
        return null;
    }
    /// <summary>
    /// m_itemKey is used as the download URL. On success the whole texture becomes a sprite pivoted
    /// at its bottom-left corner; on an error the cache is cleared.
    /// </summary>
    IEnumerator WWWLoadData()
    {
        WWW www = new WWW(m_itemKey);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            var texture = www.texture;
            if (texture)                //Only if not null
            {
                urlTexture = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
                
                Debug.LogError("**************************URL IMAGE FETCHED*************************");
            }
        }
        else
        {
            urlTexture = null;
        }
    }
}
