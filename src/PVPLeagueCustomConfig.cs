/*
 * Holds the settings for a PvP event or league: its type, who is eligible, and how long rewards
 * last. Its methods turn the event and league enums into icon sprites loaded by path and into
 * localized display names.
 */
using UnityEngine;
using I2.Loc;
using Utils;

public class PVPLeagueCustomConfig
{
    public EVENT_TYPE                   EventType;
    public LEAGUE_ELIGIBLITY_TYPE       EligiblityType;
    public LEAGUE_TYPE                  LeagueType;
    public int                          EligiblityCurrencyType;
    public string                       EligibilityKey;
    public int                          EligibilityAmount;
    public int                          RewardExpiryTimeInDays;

    /// <summary>
    /// Any event type other than GLOBAL_EVENT gets the league event icon.
    /// </summary>
    public Sprite      GetEventSprite()
    {
        Sprite eventSprite = null;
        if (EventType == EVENT_TYPE.GLOBAL_EVENT)
            return eventSprite = UtilityClass.Load<Sprite>("UIIcons/PVP/global_event");
        else
            return eventSprite = UtilityClass.Load<Sprite>("UIIcons/PVP/League_event");

        
    }
    public Sprite      GetLeagueSprite()
    {
        // A global event has no league icon, so this returns null; league types outside gold,
        // silver and bronze also return null.
        if(EventType == EVENT_TYPE.GLOBAL_EVENT) { return null; }
        
        Sprite LeagueSprite = null;
        switch (LeagueType)
        {
            case LEAGUE_TYPE.GOLD_LEAGUE:LeagueSprite =  UtilityClass.Load<Sprite>("UIIcons/PVP/league_specialOps");
                 break;
            case LEAGUE_TYPE.SILVER_LEAGUE: LeagueSprite = UtilityClass.Load<Sprite>("UIIcons/PVP/league_commander");
                break;
            case LEAGUE_TYPE.BRONZE_LEAGUE: LeagueSprite = UtilityClass.Load<Sprite>("UIIcons/PVP/league_bootcamp");
                break;
            default:break;
        }
        return LeagueSprite;
        
    }
    public string      GetEventTypeName()
    {
        if (EventType == EVENT_TYPE.GLOBAL_EVENT)
            return ScriptLocalization.Get("key_GLOBAL_EVENT");
        else
            return ScriptLocalization.Get("key_LEAGUE_EVENT");
        
    }
    /// <summary>
    /// Unlike GetLeagueSprite, this does not check the event type, and it returns an empty string
    /// for any league type other than the three listed.
    /// </summary>
    public string      GetLeagueTypeName()
    {
       switch (LeagueType)
        {
            case LEAGUE_TYPE.GOLD_LEAGUE: return ScriptLocalization.Get("key_GoldLeague");
            case LEAGUE_TYPE.SILVER_LEAGUE: return ScriptLocalization.Get("key_SilverLeague");
            case LEAGUE_TYPE.BRONZE_LEAGUE: return ScriptLocalization.Get("key_BronzeLeague");
            default: break;
        }
        return string.Empty;
    }
}
