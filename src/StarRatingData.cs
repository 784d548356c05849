// The star rating settings the global manager holds from its scene.
[System.Serializable]
public class StarRatingData
{
}
