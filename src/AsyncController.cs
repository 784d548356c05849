/*
 * AsyncController is a lazily created singleton that connects the game to the RG_Async multiplayer
 * backend: Init subscribes its handlers to the backend's static events and starts the backend, and
 * every later step is driven by those event callbacks. On the async-ready event it either logs in
 * with the stored login or searches profiles by device ID and creates a guest login. After login
 * it fetches the cloud save (a compressed JSON PlayerProfile), reconciles it with local data and
 * starts the scene load. Matchmaking, session results, leagues, Facebook linking and reset flows
 * share fields such as m_Username, the verify flags, the current opponent and session, and popup
 * references.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RG_Async;
using I2.Loc;
using System.IO;
using System;

/// <summary>
/// A plain C# class rather than a MonoBehaviour, so Unity never calls OnDisable on it; that method
/// runs only from the reset paths below. Delayed calls go through the MonoBehaviour passed to Init.
/// </summary>
public class AsyncController
{
    /// <summary>
    /// Filled on first access of Instance and never reset in this class, so every caller shares one
    /// controller and its state.
    /// </summary>
    static AsyncController m_Instance;
    /// <summary>
    /// Login type sent with CreateLogin and Login; OnAsyncSuccess overwrites it with the backend's
    /// stored type when a login already exists.
    /// </summary>
    RG_Async.RG_AsyncMultiplayer.RG_Login_Type m_LoginType = RG_Async.RG_AsyncMultiplayer.RG_Login_Type.UserName;
    /// <summary>
    /// Profile fields used when building CreateLogin and UpdateProfile payloads; Clear resets them
    /// all to empty together with the usernames.
    /// </summary>
    string m_Email = string.Empty, m_FirstName = string.Empty, m_LastName = string.Empty, m_Sex = string.Empty,
        m_Country = string.Empty,
        m_City = string.Empty, m_State = string.Empty;
    /// <summary>
    /// Identity for Login, CreateLogin and profile-score updates. OnGetUserSavedDataSuccessEvent
    /// compares reply tags against it to recognise the player's own saved data.
    /// </summary>
    string m_Username = string.Empty;
    string m_name = string.Empty;
    public string M_Username
    {
        // Goes through GetDisplayUserName, which currently returns its input unchanged, so this
        // equals m_Username; SendSession uses it to tell which side of a session is the local
        // player.
        get { return GetDisplayUserName(m_Username); }
    }


    public string M_Name
    {
        // Reads the name from the global player profile rather than from m_name, so it reflects
        // whatever UpdateUserName last saved locally.
        get { return SingletonManager<GlobalManager>.Get.m_playerProfile.GetPlayerUserName(); }
    }

    #region Common
    /// <summary>
    /// Static so another component can set it before or after Init; OnLoginSuccess registers it
    /// with the backend only when it is non-empty.
    /// </summary>
    public static string DeviceToken = string.Empty;
    /// <summary>
    /// Last status announced through OnNetworkEventTrigger; IsNetworkEventTriggered compares
    /// against it to suppress repeated notifications of the same status.
    /// </summary>
    public NETWORK_SERVER_STATUS networkStatus = NETWORK_SERVER_STATUS.ONLINE;
    /// <summary>
    /// bDelinkDeviceID marks that the user picked one of several profiles on this device and is
    /// consumed once by OnLoginSuccess. bInitialLoginCheck is true only while the device-ID search
    /// started by OnAsyncSuccess is pending, so an empty or unmatched result then creates a guest
    /// login.
    /// </summary>
    bool bDelinkDeviceID = false, bInitialLoginCheck = false;
    RG_Async.RG_AsyncMultiplayer.RG_Login_Type m_SocialLoginType;
    /// <summary>
    /// What the pending profile search is for; OnSearchProfilesSuccessEvent and
    /// OnSearchProfilesFailureEvent reset both to None, so each value applies to one search reply
    /// only.
    /// </summary>
    RG_Async.RG_AsyncMultiplayer.RG_Login_Type verifyLoginType, verifyLinkType;
    float m_Latitude, m_Longitude;

    /// <summary>
    /// Logins from the last search that passed VerifyUser; rebuilt on each search while no login
    /// exists. The no-argument LoadProfile reads index 0, so it needs at least one entry.
    /// </summary>
    List<RG_Async.RG_Login> ValidLoginDetails;
    /// <summary>
    /// Last login that passed VerifyUser in OnSearchProfilesSuccessEvent; used when exactly one
    /// valid login was found.
    /// </summary>
    RG_Async.RG_Login m_LoginDetail;
    /// <summary>
    /// Sentinel username; LoadProfile and TryLogin treat it as a request for a new profile instead
    /// of a real account name.
    /// </summary>
    const string Create_New_Profile = "Create_New_Profile";
    /// <summary>
    /// constPlayerData is both the saved-data key holding the compressed PlayerProfile and the tag
    /// of its upload; constLoginTag is passed to Login calls.
    /// </summary>
    const string constPlayerData = "PLAYERGAMEDATA", constLoginTag = "LOGINTAG";
    /// <summary>
    /// PlayerPrefs flag: set to 0 after a successful cloud upload. When it reads 1 while the cloud
    /// save is being fetched, local data wins and is uploaded over the server copy.
    /// </summary>
    const string HasLocalModificationsKey = "SS2GA.HAS_LOCAL_MODIFICATIONS";



    public RG_Async.RG_User CurrentOpponentuser
    {
        get { return currentOpponentuser; }
    }
    /// <summary>
    /// Opponent chosen by matchmaking, the scripted rival path or a revenge fetch;
    /// RemoveCurrentOpponentUserInList clears it after a session is sent.
    /// </summary>
    RG_Async.RG_User currentOpponentuser;
    /// <summary>
    /// Opponent scores fetched after an opponent is selected; UpdateOpponentPlayerProfile edits and
    /// uploads them, and returns early while this is null.
    /// </summary>
    RG_Async.RG_ProfileScores currentOpponentProfileScore;
    /// <summary>
    /// Set when the backend confirms the opponent selection; SendSession writes the result, scores
    /// and custom data into it before sending.
    /// </summary>
    RG_Async.RG_Session currentSession;
    public RG_Async.RG_Session CurrentSession
    {
        get { return currentSession; }
        set { currentSession = value; }
    }
    /// <summary>
    /// Opponent PlayerProfile decoded from their saved data; handed to listeners through
    /// OnMatchFoundEvent.
    /// </summary>
    PlayerProfile currentOpponentprofile;

    /// <summary>
    /// Raised by IsNetworkEventTriggered on each status change; SendSession also subscribes a retry
    /// handler here while offline.
    /// </summary>
    public static Action <NETWORK_SERVER_STATUS> OnNetworkEventTrigger;
    /// <summary>
    /// Raised with a session and opponent profile on success, and with two nulls plus the tag when
    /// fetching users or selecting an opponent fails or finds no one.
    /// </summary>
    public static Action<RG_Async.RG_Session, PlayerProfile, string> OnMatchFoundEvent;
    public static Action<List<RG_Async.RG_Session>> OnGetBattleLogSessionsEvent;
    /// <summary>
    /// Raised with the decoded profile for battle-log and revenge saved-data replies.
    /// </summary>
    public static Action<PlayerProfile, string> ProfileReceviedEvent;

    /// <summary>
    /// Creates the instance on first use without subscribing anything; Init must still be called
    /// before backend callbacks reach this object.
    /// </summary>
    public static AsyncController Instance
    {
        get {
            if (m_Instance != null)
                return m_Instance;
            else {
                m_Instance = new AsyncController();
                return m_Instance;
            }
        }
    }
    /// <summary>
    /// Subscribing before RG_AsyncMultiplayer.Init means events raised during or right after
    /// backend initialisation already reach these handlers. The MonoBehaviour is kept so
    /// OnGetUserSavedDataSuccessEvent can schedule StartPollingNotification through Invoke.
    /// </summary>
    public void Init(MonoBehaviour _monoInstance)
    {
        Debug.Log("*************************************************Asyncontroller.Init()***********************************");
        // Seeds the flag only when absent, so a pending 1 left by an earlier run is not wiped
        // before the cloud save is reconciled.
        if (!PlayerPrefs.HasKey(HasLocalModificationsKey))
        {
            PlayerPrefs.SetInt(HasLocalModificationsKey, 0);
        }
        monoInstance = _monoInstance;
        AddListeners();
        RG_Async.RG_AsyncMultiplayer.Init();
    }
    /// <summary>
    /// OK popup currently tracked for connection UI. NetworkDisconnected shows a new one only while
    /// this is null; NetworkInvoke and ConnectionCheck update its button, and NetworkConnected
    /// drops the reference.
    /// </summary>
    OKPopup okpopupref;
    /// <summary>
    /// PlayerPrefs key holding the username to log into after a reset reload. ISRELOADGAME is
    /// static, so it keeps its value across the scene reload.
    /// </summary>
    const string RELOAD_EXISTING_USERNAME = "RELOAD_EXISTING_USERNAME";
    public static bool ISRELOADGAME = false;

    /// <summary>
    /// When true, the network, server-error, lock and maintenance handlers return at once without
    /// changing networkStatus or showing popups.
    /// </summary>
    public bool dontShowErrorPOpUps = false;
    MonoBehaviour monoInstance;
    /// <summary>
    /// Created on the first OnAsyncSuccess and kept afterwards.
    /// </summary>
    public TimerManager m_timeManager;
    /// <summary>
    /// Guards against calling RG_AsyncMultiplayer.Init more than once during reconnect flows;
    /// NetworkDisconnected resets it when the user is not logged in, so the next reconnect can
    /// initialise again.
    /// </summary>
    public bool Asyncmutiplayer_init = false;
    /// <summary>
    /// Registers the device token, optionally removes this device from the other usernames, then
    /// branches. A new profile gets default data that is saved locally and uploaded before
    /// LoadGame. An existing profile requests the cloud save, and loading continues in
    /// OnGetUserSavedDataSuccessEvent. Both paths end by turning off the reload state.
    /// </summary>
    private void OnLoginSuccess(RG_Async.RG_Player player, string successFrom)
    {
        RG_ExternDeclarations.NativeLog("OnLoginSuccessEvent", RG_ExternDeclarations.LogType.Error);
        string deviceToken = DeviceToken;
        // Registration needs both a player and a token; with an empty token this login skips it.
        if (player != null && !string.IsNullOrEmpty(deviceToken))
        {
            RG_Async.RG_AsyncMultiplayer.Instance.RegisterDeviceToken(deviceToken);
        }
        Debug.LogError("******************Device Token ***********************" + (string.IsNullOrEmpty(DeviceToken) ? "missing" : "set"));
        if (bDelinkDeviceID)
        {
            // Reset before the loop so the device unlinking happens once per user choice, not on
            // every later login.
            bDelinkDeviceID = false;
            if (ValidLoginDetails != null && ValidLoginDetails.Count > 0)
            {
                // Each other valid username for this device gets an empty device ID. Example:
                // logins A and B were found and the user logged in as A, so only B is sent to
                // UpdateDeviceID.
                foreach (RG_Async.RG_Login m_LoginDetail in ValidLoginDetails)
                {
                    if (RG_Async.RG_AsyncMultiplayer.UserName != m_LoginDetail.userName)
                    {
                        RG_Async.RG_AsyncMultiplayer.Instance.UpdateDeviceID(string.Empty
                        , m_LoginDetail.userName
                        , RG_Async.RG_AsyncMultiplayer.RG_Login_Type.UserName);
                    }
                }
            }
        }
        if (RG_Async.RG_AsyncMultiplayer.Instance.IsNewProfile)
        {
            // A fresh PlayerProfile replaces the global one, gets defaults and is saved locally
            // before UpdatePlayerGameData serialises it, so the upload contains the defaults.
            SingletonManager<GlobalManager>.Get.m_playerProfile = new PlayerProfile();
            SingletonManager<GlobalManager>.Get.SetDefaultDataForPlayer();
            SingletonManager<GlobalManager>.Get.m_playerProfile.SavePlayerData();
            SingletonManager<GlobalManager>.Get.AfterPlayerProfileLoaded();
            UpdatePlayerGameData();
            LoadGame();
        }
        else
        {
            // Loading continues asynchronously when the saved-data reply arrives.
            FetchAndSaveLocal();
        }
        // ISRELOADGAME going false is enough to keep OnAsyncSuccess out of its reload branch,
        // which needs both the flag and a stored username.
        PlayerPrefs.SetString(RELOAD_EXISTING_USERNAME, null);
        ISRELOADGAME = false;
    }
    
    /// <summary>
    /// Shows the proceed popup with the player's name as a coloured rich-text subtitle; the text
    /// depends on whether the backend reports a new profile.
    /// </summary>
    void SetLoginSussesCallback()
    {
        if (RG_Async.RG_AsyncMultiplayer.Instance.IsNewProfile)
        {
            okpopupref = ShowOKPopUp(string.Empty, ScriptLocalization.Get("key_great") + "\n" + ScriptLocalization.Get("key_nowletsgetgoing"), ScriptLocalization.Get("key_proceed"), null, "<color=#39A782FF>" + M_Name + "</color>");
        }
        else
        {
            OKPopup okpopupref = ShowOKPopUp(string.Empty, ScriptLocalization.Get("key_welcomeback"), ScriptLocalization.Get("key_proceed"), null, "<color=#39A782FF>" + M_Name + "</color>");
        }
    }

    
    /// <summary>
    /// Only the Facebook path changes anything, and only when the current player is linked to the
    /// signed-in Facebook user ID. Each non-empty Facebook field is copied onto the player. If any
    /// compared value differed, a profile update is sent whose firstName and lastName come from
    /// this controller's m_FirstName and m_LastName fields.
    /// </summary>
    void UpdatePlayerSocialData(RG_Async.RG_AsyncMultiplayer.RG_Login_Type lType)
    {
        if (RG_Async.RG_AsyncMultiplayer.Instance != null && RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer != null)
        {
            RG_Async.RG_Player player = RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer;
            bool toUpdate = false;
            if (lType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook) //FACEBOOK
            {
                if (player.IsFBLinkedWith(FacebookController.Instance.m_UserID))
                {
                    if (!string.IsNullOrEmpty(FacebookController.Instance.m_FirstName))
                    {
                        // Once toUpdate is true the remaining comparisons are skipped, but the
                        // later field copies still run.
                        if (!toUpdate)
                        {
                            toUpdate = player.firstName != FacebookController.Instance.m_FirstName;
                        }
                        player.firstName = string.Empty + FacebookController.Instance.m_FirstName;
                    }
                    if (!string.IsNullOrEmpty(FacebookController.Instance.m_LastName))
                    {
                        if (!toUpdate)
                        {
                            toUpdate = player.lastName != FacebookController.Instance.m_LastName;
                        }
                        player.lastName = string.Empty + FacebookController.Instance.m_LastName;
                    }
                    if (!string.IsNullOrEmpty(FacebookController.Instance.m_ProfilePictureURL))
                    {
                        if (!toUpdate)
                        {
                            toUpdate = player.login.FB_PicUrl != FacebookController.Instance.m_ProfilePictureURL;
                        }
                        player.picUrl = string.Empty + FacebookController.Instance.m_ProfilePictureURL;
                    }
                    if (!string.IsNullOrEmpty(FacebookController.Instance.m_Email))
                    {
                        if (!toUpdate)
                        {
                            toUpdate = player.login.FB_Email != FacebookController.Instance.m_Email;
                        }
                        player.login.FB_Email = string.Empty + FacebookController.Instance.m_Email;
                    }

                }
            }
            // Only the Facebook branch can set toUpdate, so any other type never sends an update.
            if (toUpdate)
            {
                Dictionary<string, string> gameScoreDic = new Dictionary<string, string>();
                if (!string.IsNullOrEmpty(m_FirstName))
                {
                    gameScoreDic.Add("firstName", m_FirstName);
                }
                if (!string.IsNullOrEmpty(m_LastName))
                {
                    gameScoreDic.Add("lastName", m_LastName);
                }
                if (lType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
                {
                    if (!string.IsNullOrEmpty(FacebookController.Instance.m_ProfilePictureURL))
                    {
                        gameScoreDic.Add("FB_PicUrl", FacebookController.Instance.m_ProfilePictureURL);
                    }
                    if (!string.IsNullOrEmpty(FacebookController.Instance.m_Email))
                    {
                        gameScoreDic.Add("FB_Email", FacebookController.Instance.m_Email);
                    }
                }
                // device_id is always added, so every update also refreshes the device binding for
                // this profile.
                gameScoreDic.Add("device_id", RG_Async.RG_AsyncMultiplayer.DeviceID);

                RG_Async.RG_AsyncMultiplayer.Instance.UpdateProfile(gameScoreDic);
            }
        }
    }
    /// <summary>
    /// Only E_NO_PROFILE is acted on: it forces ShowLoginPopup to create a new guest login with a
    /// unique ID. Other errors are ignored here.
    /// </summary>
    private void OnLoginFailure(int errorcode, string error, string successFrom)
    {
        switch (error)
        {
            case "E_NO_PROFILE":
                ShowLoginPopup(true);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Returns true when any listed character occurs in the name. An empty name returns false, and
    /// a null name throws when Contains is called on it.
    /// </summary>
    bool IsSpecialCharacterExists(string username)
    {
        char[] specialChrs = "~`!@#$%^&*()_-+=][{};:\"\\|?/><".ToCharArray();
        for (int i = 0; i < specialChrs.Length; i++)
        {
            if (username.Contains("" + specialChrs[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts how many different listed characters appear, not how many times. Example: "a!!b@"
    /// gives 2, because '!' is counted once.
    /// </summary>
    int SpecialCharacterCount(string username)
    {
        char[] specialChrs = "~`!@#$%^&*()_-+=][{};:\"\\|?/><".ToCharArray();
        int count = 0;
        for (int i = 0; i < specialChrs.Length; i++)
        {
            if (username.Contains("" + specialChrs[i]))
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Builds the saved-data table only from non-empty fields, always adding language English.
    /// Roles are Test in debug builds or Normal otherwise, plus Guest when bGuest; a release guest
    /// therefore sends Normal and Guest. The parent username and game score tag are empty. The
    /// reply arrives in OnCreateLoginSuccessEvent or OnCreateLoginFailureEvent.
    /// </summary>
    public void CreateLogin(bool bGuest = false)
    {
        RG_Async.RG_GameData gamedata = new RG_GameData();
        Hashtable usersavedata = new Hashtable();
        gamedata.userName = m_Username;
        if (!string.IsNullOrEmpty(m_Username))
        {
            usersavedata.Add("userName", m_Username);
        }
        if (!string.IsNullOrEmpty(m_FirstName))
        {
            usersavedata.Add("firstName", m_FirstName);
        }
        if (!string.IsNullOrEmpty(m_LastName))
        {
            usersavedata.Add("lastName", m_LastName);
        }
        if (!string.IsNullOrEmpty(m_Email))
        {
            usersavedata.Add("Email", m_Email);
        }
        usersavedata.Add("language", "English");

        string parentUserName = string.Empty;
        string gameScoreTag = string.Empty;
        List<string> role = new List<string>();
        if (Debug.isDebugBuild)
        {
            role.Add(RG_Async.RG_AsyncMultiplayer.RG_Role_Type.Test.ToString());
        }
        else
        {
            role.Add(RG_Async.RG_AsyncMultiplayer.RG_Role_Type.Normal.ToString());
        }
        if (bGuest)
        {
            role.Add(RG_Async.RG_AsyncMultiplayer.RG_Role_Type.Guest.ToString());
        }
        RG_Async.RG_AsyncMultiplayer.Instance.CreateLogin(m_Username, m_LoginType, usersavedata, gamedata, parentUserName, gameScoreTag, role);
    }
    /// <summary>
    /// An empty first name falls back to the display name; the last name is stored as given, even
    /// if empty.
    /// </summary>
    public void SetFirstLastName(string fname, string lname, string displayname)
    {
        if (string.IsNullOrEmpty(fname))
        {
            m_FirstName = displayname;
        }
        else
        {
            m_FirstName = fname;
        }
        m_LastName = lname;
    }
    /// <summary>
    /// Seeds four wallet currencies at 0 and credits them, then writes zeroed profile scores. The
    /// cloud upload of the local profile happens only inside the profile-scores branch, so a player
    /// without profileScores is not uploaded here.
    /// </summary>
    private void OnCreateLoginSuccessEvent(RG_Async.RG_Player player, string successFrom)
    {
        RG_ExternDeclarations.NativeLog("OnCreateLoginSuccessEvent", RG_ExternDeclarations.LogType.Error);
        if (player != null)
        {
            if (player.wallet != null)
            {
                player.wallet.AddNewCurrency("currency_1", 0); // add default
                player.wallet.AddNewCurrency("currency_2", 0); // add default
                player.wallet.AddNewCurrency("currency_3", 0); // add default
                player.wallet.AddNewCurrency("currency_4", 0); // add default

                RG_Async.RG_AsyncMultiplayer.Instance.CreditWallet(player.userName, player.wallet.currencies);
            }
            if (player.profileScores != null)
            {
                Dictionary<string, string> a = new Dictionary<string, string>();
                a.Add("rank", "0");
                a.Add("x1", "0.0");
                a.Add("x2", "0.0");
                a.Add("x3", "0.0");
                a.Add("x4", "0.0");
                a.Add("x5", "0.0");
                RG_Async.RG_AsyncMultiplayer.Instance.UpdateProfileScores(player.userName, a);
                UpdatePlayerGameData();
            }
        }
    }

    /// <summary>
    /// A clash on the chosen name reuses the open login popup to show the error, or opens a new
    /// login flow when none is open.
    /// </summary>
    private void OnCreateLoginFailureEvent(int errorCode, string error, string successFrom)
    {
        switch (error)
        {
            case "E_PROFILE_EXISTS":
                ShowLoginPopup(m_Username, ScriptLocalization.Get("key_namealreadyexists"), true);
                break;
            default:
                break;
        }
    }
    void StartNetworkPinging(int pingDelay)
    {
        RG_Async.RG_AsyncMultiplayer.Instance.StartAutoNetworkCheck(pingDelay);
    }
    /// <summary>
    /// With None or an unlisted type, a login passes if its Facebook ID matches the signed-in user,
    /// its username matches m_Username, or its device ID matches this device or is empty. The
    /// specific types test one rule only. Example: in None mode a login with an empty deviceID
    /// passes whatever its username. A null login always fails.
    /// </summary>
    bool VerifyUser(RG_Async.RG_Login login, RG_Async.RG_AsyncMultiplayer.RG_Login_Type loginType = RG_Async.RG_AsyncMultiplayer.RG_Login_Type.None)
    {
        if (login != null)
        {
            switch (loginType)
            {
                case RG_Async.RG_AsyncMultiplayer.RG_Login_Type.None:
                default:
                    if (!string.IsNullOrEmpty(FacebookController.Instance.m_UserID) && login.FB_ID == FacebookController.Instance.m_UserID)
                    {
                        return true;
                    }
                    if (!string.IsNullOrEmpty(m_Username) && login.userName == m_Username)
                    {
                        return true;
                    }
                    else if (login.deviceID == RG_Async.RG_AsyncMultiplayer.DeviceID || string.IsNullOrEmpty(login.deviceID))
                    {
                        return true;
                    }
                    break;
                case RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook:
                    return (!string.IsNullOrEmpty(FacebookController.Instance.m_UserID) && login.FB_ID == FacebookController.Instance.m_UserID);
                case RG_Async.RG_AsyncMultiplayer.RG_Login_Type.UserName:
                    return (!string.IsNullOrEmpty(m_Username) && login.userName == m_Username);
                case RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Guest:
                    return (login.deviceID == RG_Async.RG_AsyncMultiplayer.DeviceID);
            }
        }
        return false;
    }

    /// <summary>
    /// Handles every profile-search reply; verifyLoginType, verifyLinkType and bInitialLoginCheck
    /// say why the search was made. Before any login exists, it collects verified logins and then
    /// either verifies a link, asks the user to choose, logs in to the single match, or creates a
    /// guest. When a login already exists it checks link or social conflicts. Empty results drive
    /// the Facebook link flow. All three flags are reset at the end.
    /// </summary>
    void OnSearchProfilesSuccessEvent(List<RG_Async.RG_Login> loginDetails, string successFrom)
    {
        if (loginDetails != null && loginDetails.Count > 0) //MORE THAN ONE LOGIN PROFILE EXISTS
        {
            if (!RG_Async.RG_AsyncMultiplayer.IsLoginCreated)  //LOADING
            {
                // The list is reused rather than replaced, so references to it stay valid while it
                // is refilled.
                if (ValidLoginDetails == null)
                {
                    ValidLoginDetails = new List<RG_Async.RG_Login>();
                }
                else
                {
                    ValidLoginDetails.Clear();
                }
                // bok keeps only the result for the last login checked; the branches below test
                // that value, not the list count.
                bool bok = false;
                foreach (RG_Async.RG_Login login in loginDetails)
                {
                    bok = VerifyUser(login, verifyLoginType);
                    if (bok)
                    {
                        ValidLoginDetails.Add(login);
                        m_LoginDetail = login;
                    }
                }

                if (verifyLinkType != RG_Async.RG_AsyncMultiplayer.RG_Login_Type.None)
                {
                    VerifyAccountLinked(loginDetails);
                }
                else if (bok)
                {
                    RG_ExternDeclarations.NativeLog("OnSearchProfilesSuccessEvent", RG_ExternDeclarations.LogType.Error);
                    // Several valid logins: the unlink flag is armed and the user is asked what to
                    // do. LoadProfile and ContinueProfile are passed as the two actions, with the
                    // no and yes labels.
                    if (ValidLoginDetails.Count > 1)
                    {
                        bDelinkDeviceID = true;
                        SimpleYesNoPopup popuprefs = (SimpleYesNoPopup)PopupController.Instance.ActivatePopup("SimpleYesNoPopup");
                        string body = ScriptLocalization.Get("key_oldprofilepopup_body");
                        string username = ValidLoginDetails[0].userName;

                        // Counts every occurrence of the listed characters, using a different set
                        // from the helper methods above. Three or more replace the name with GUEST
                        // in the message. Example: "ab#c$d%" has three matches.
                        int specialcount = System.Text.RegularExpressions.Regex.Matches(username, "[~!@#$%^&*()_+{}:\"<>?]").Count;
                        if (specialcount >= 3)
                            username = "GUEST";

                        // The localised body must contain the %a placeholder for the username to
                        // appear.
                        body = body.Replace("%a", username);
                        popuprefs.SetPopUpInformationwithoutlocalize(ScriptLocalization.Get("key_oldprofilepopup_title"), body,
                            LoadProfile, ContinueProfile, ScriptLocalization.Get("key_nolabel"), ScriptLocalization.Get("key_yeslabel"));
                        
                    }
                    else
                    {
                        // Exactly one valid login: log straight into it by username, after
                        // refreshing its social data.
                        m_LoginType = RG_Async.RG_AsyncMultiplayer.RG_Login_Type.UserName;
                        m_Username = string.Empty + m_LoginDetail.userName;
                        UpdatePlayerSocialData(verifyLoginType);
                        RG_Async.RG_AsyncMultiplayer.Instance.Login(m_Username, m_LoginType, constLoginTag);
                    }
                }
                else
                {
                    // Nothing verified: only the initial device check falls back to guest
                    // creation; other searches end silently.
                    if (bInitialLoginCheck)
                    {
                        ShowLoginPopup();
                    }
                }
            }
            else
            {
                // A login already exists, so the reply can only be used to check an account link
                // or a social login against the logged-in username.
                bool bMatched = false;
                if (verifyLinkType != RG_Async.RG_AsyncMultiplayer.RG_Login_Type.None)
                {
                    VerifyAccountLinked(loginDetails);
                }
                else if (verifyLoginType != RG_Async.RG_AsyncMultiplayer.RG_Login_Type.None)
                {
                    if (verifyLoginType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook
                        || verifyLoginType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Google)
                    {
                        foreach (RG_Async.RG_Login login in loginDetails)
                        {
                            if (!string.IsNullOrEmpty(login.userName) && RG_Async.RG_AsyncMultiplayer.UserName == login.userName)
                            {
                                bMatched = true;
                                UpdatePlayerSocialData(verifyLoginType);
                                break;
                            }
                        }
                        CheckSocialCondition(bMatched, loginDetails.Count);
                    }
                }
            }
        }
        else
        {
            // No profile uses this ID. For a Facebook link, a registered player is linked straight
            // away. A guest with the login popup open only sees the popup updated and the callback
            // run, without a link call.
            if (verifyLinkType != RG_Async.RG_AsyncMultiplayer.RG_Login_Type.None) //LINK ACCOUNT VERIFICATION
            {
                if (verifyLinkType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
                {
                    if (!RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.bIsGuest)
                    {
                        RG_Async.RG_AsyncMultiplayer.Instance.LinkFBAccount(FacebookController.Instance.m_UserID, FacebookController.Instance.m_Email, FacebookController.Instance.m_ProfilePictureURL);
                    }
                    else if (loginpopup != null) // USE ONLY FOR LOGIN POPUP
                    {
                        loginpopup.SetSocialLoginUserInfo(false, FacebookController.Instance.DisplayName());
                        if (FBlinkSuccessCallback != null)
                            FBlinkSuccessCallback();
                    }
                    else
                    {
                        RG_Async.RG_AsyncMultiplayer.Instance.LinkFBAccount(FacebookController.Instance.m_UserID, FacebookController.Instance.m_Email, FacebookController.Instance.m_ProfilePictureURL);
                    }
                }
                // Runs for any pending link type, before verifyLinkType is cleared for the rest of
                // this method.
                UpdatePlayerSocialData(verifyLinkType);
                verifyLinkType = RG_Async.RG_AsyncMultiplayer.RG_Login_Type.None;
            }
            else if (bInitialLoginCheck)
            {
                ShowLoginPopup();
            }
            else if (verifyLoginType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook
               || verifyLoginType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Google)
            {
                if (RG_Async.RG_AsyncMultiplayer.IsLoginCreated)
                {
                    // Zero matches and zero profiles leads CheckSocialCondition into its linking
                    // case.
                    CheckSocialCondition(false, 0);
                }
            }
        }
        // Always reset, so a stale purpose cannot affect the next search reply.
        bInitialLoginCheck = false;
        verifyLoginType = RG_Async.RG_AsyncMultiplayer.RG_Login_Type.None;
        verifyLinkType = RG_Async.RG_AsyncMultiplayer.RG_Login_Type.None;
    }

    /// <summary>
    /// Used as a popup action; needs ValidLoginDetails to hold at least one login.
    /// </summary>
    private void LoadProfile()
    {
        LoadProfile(RG_Async.RG_AsyncMultiplayer.RG_Login_Type.UserName, ValidLoginDetails[0].userName);
    }
    /// <summary>
    /// Closes the popup, then either starts a new profile for the sentinel name or logs into the
    /// given account. Setting bDelinkDeviceID makes OnLoginSuccess remove this device from the
    /// other found logins.
    /// </summary>
    public void LoadProfile(RG_Async.RG_AsyncMultiplayer.RG_Login_Type loginType, string username)
    {
        PopupController.Instance.DeactivatePopup();
        if (username == Create_New_Profile)
        {
            ShowLoginPopup();
            return;
        }
        m_LoginType = loginType;
        m_Username = username;
        UpdatePlayerSocialData(verifyLoginType);
        bDelinkDeviceID = true;
        RG_Async.RG_AsyncMultiplayer.Instance.Login (m_Username, m_LoginType, constLoginTag);
    }
    /// <summary>
    /// Also arms the device unlink; ShowLoginPopup then creates a guest login when none exists, or
    /// opens the username popup otherwise.
    /// </summary>
    private void ContinueProfile()
    {
        PopupController.Instance.DeactivatePopup();
        bDelinkDeviceID = true;
        ShowLoginPopup();
    }
    /// <summary>
    /// Acts only after login and while a login type is being verified. A match with profiles found
    /// shows an already-linked notice when Facebook is linked to this user. No profiles at all
    /// triggers LinkFBAccount with the current Facebook details, whether or not the player already
    /// has a link. Profiles found without a match sign out of Facebook and show a message on the
    /// login popup.
    /// </summary>
    void CheckSocialCondition(bool bMatched, int profilesFound)
    {
        if (RG_Async.RG_AsyncMultiplayer.IsLoginCreated && verifyLoginType != RG_Async.RG_AsyncMultiplayer.RG_Login_Type.None)
        {
            if (bMatched && profilesFound > 0)
            {
                if (verifyLoginType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
                {
                    if (RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.IsFBLinkedWith(FacebookController.Instance.m_UserID))
                    {
                        UpdatePlayerSocialData(verifyLoginType);
                        string msgbody = ScriptLocalization.Get("key_Alreadylinked_desc");
                        msgbody = msgbody.Replace("%type", "Facebook");
                        ShowOKPopUp(ScriptLocalization.Get("key_sync_title"), msgbody, null, false);
                        if (loginpopup != null)
                        {
                            loginpopup.SetAlreadylinedLoginType(RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook);
                        }
                    }
                }
            }
            else if (!bMatched && profilesFound == 0)
            {
                if (verifyLoginType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
                {
                    if (RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.IsFBLinked)
                    {
                        RG_Async.RG_AsyncMultiplayer.Instance.LinkFBAccount(FacebookController.Instance.m_UserID, FacebookController.Instance.m_Email, FacebookController.Instance.m_ProfilePictureURL);
                    }
                    else
                    {
                        RG_Async.RG_AsyncMultiplayer.Instance.LinkFBAccount(FacebookController.Instance.m_UserID, FacebookController.Instance.m_Email, FacebookController.Instance.m_ProfilePictureURL);
                    }
                }
            }
            else if (!bMatched && profilesFound > 0)
            {
                if (verifyLoginType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
                {
                    FBLogout();
                    if (loginpopup != null)
                    {
                        loginpopup.SetExistPopupInformation(null, "Facebook Account Already Linked With Some Proflie!Use a different Facebook Account.");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears a pending Facebook verification, removes the stored RG_FB_ID and signs out of the
    /// Facebook SDK, so the next link attempt starts from a fresh login.
    /// </summary>
    void FBLogout()
    {
        if (verifyLoginType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
            verifyLoginType = RG_Async.RG_AsyncMultiplayer.RG_Login_Type.None;
        PlayerPrefs.DeleteKey("RG_FB_ID");
        PlayerPrefs.Save();
        FacebookController.Instance.Logout();
    }

    /// <summary>
    /// Applies only to Facebook or Google links with a non-empty list. A match also refreshes
    /// social data. For Facebook, either outcome shows the same yes/no popup that offers loading
    /// the first listed login, which is stored in existing_login for ReLoadGame to use.
    /// </summary>
    void VerifyAccountLinked(List<RG_Async.RG_Login> loginDetails)
    {
        if (loginDetails != null && loginDetails.Count > 0 && verifyLinkType != RG_Async.RG_AsyncMultiplayer.RG_Login_Type.None)
        {
            if (verifyLinkType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook ||
                verifyLinkType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Google)
            {
                bool bMatched = false;
                foreach (RG_Async.RG_Login login in loginDetails)
                {
                    if (!string.IsNullOrEmpty(login.userName) && RG_Async.RG_AsyncMultiplayer.UserName == login.userName)
                    {
                        bMatched = true;
                        UpdatePlayerSocialData(verifyLinkType);

                        break;
                    }
                }
                if (bMatched)
                {
                    if (verifyLinkType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
                    {
                        existing_login = loginDetails[0];

                        SimpleYesNoPopup popuprefs = (SimpleYesNoPopup)PopupController.Instance.ActivatePopup("SimpleYesNoPopup");

                        string body = ScriptLocalization.Get("key_existingprofile_desc");
                        body = body.Replace("%type", "Facebook");
                        popuprefs.SetPopUpInformationwithoutlocalize(ScriptLocalization.Get("key_oldprofilepopup_title"), body,
                        ReLoadGame, ReLoadExistingProfileCancel, ScriptLocalization.Get("key_cancel"), ScriptLocalization.Get("key_Load"));

                    }
                }
                else
                {
                    if (verifyLinkType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
                    {
                        existing_login = loginDetails[0];

                        SimpleYesNoPopup popuprefs = (SimpleYesNoPopup)PopupController.Instance.ActivatePopup("SimpleYesNoPopup");
                        string body = ScriptLocalization.Get("key_existingprofile_desc");

                        body = body.Replace("%type", "Facebook");
                        popuprefs.SetPopUpInformationwithoutlocalize(ScriptLocalization.Get("key_oldprofilepopup_title"), body,
                        ReLoadGame, ReLoadExistingProfileCancel, ScriptLocalization.Get("key_cancel"), ScriptLocalization.Get("key_Load"));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Login that LoadsaveData reloads into, saving it as the login and storing it as the reload
    /// username.
    /// </summary>
    RG_Async.RG_Login existing_login;


    /// <summary>
    /// verifyLinkType is read when the button is pressed, after the search handler has run, not
    /// when the popup opened.
    /// </summary>
    void ReLoadExistingProfileCancel()
    {
        DeactivatePopup();
        if (verifyLinkType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
        {
            FBLogout();
            if (FBlinkSuccessCallback != null)
                FBlinkSuccessCallback();
        }
    }

    /// <summary>
    /// A failed search only clears the pending flags; no popup and no guest creation follow.
    /// </summary>
    void OnSearchProfilesFailureEvent(int errorCode, string errorMsg, string successFrom)
    {
        bInitialLoginCheck = false;
        verifyLoginType = RG_Async.RG_AsyncMultiplayer.RG_Login_Type.None;
        verifyLinkType = RG_Async.RG_AsyncMultiplayer.RG_Login_Type.None;
    }

    /// <summary>
    /// Backend-ready callback. The reload branch logs into the stored username only if it differs
    /// from m_Username, then starts network checks and returns early. Otherwise it logs in with the
    /// backend's saved login, or starts a device-ID search that can end in guest creation. Network
    /// checking with 10 and the GlobalManager notification run on every path.
    /// </summary>
    private void OnAsyncSuccess(double success, string successfrom)
    {
        Debug.Log("*************************************************************OnAsyncSuccess***********************");
        if (m_timeManager == null)
        {
            m_timeManager = new TimerManager(DateTime.Now);
            m_timeManager.Init();
        }
        // GetString with a null default; the reload branch needs a non-empty name as well as the
        // static flag.
        string existing_username = PlayerPrefs.GetString(RELOAD_EXISTING_USERNAME, null);
        if (ISRELOADGAME && !string.IsNullOrEmpty(existing_username))
        {
            if (m_Username != existing_username)
            {
                m_Username = existing_username;
                RG_Async.RG_AsyncMultiplayer.Instance.Login(m_Username, m_LoginType);
            }
            RG_Async.RG_AsyncMultiplayer.Instance.StartAutoNetworkCheck(10);
            SingletonManager<GlobalManager>.Get.OnAsycSuccess();
            return;
        }
        else if (RG_Async.RG_AsyncMultiplayer.IsLoginCreated)
        {
            m_LoginType = RG_Async.RG_AsyncMultiplayer.LoginType;
            m_Username = RG_Async.RG_AsyncMultiplayer.UserName;
            RG_Async.RG_AsyncMultiplayer.Instance.Login(m_Username, m_LoginType, constLoginTag);
        }
        else
        {
            bool bUserRestored = false;
            if (!bUserRestored)
            {
                // Marks this search as the first-run check so an empty or unmatched reply creates
                // a guest login.
                bInitialLoginCheck = true;
                {
                    SearchProfiles("device_id", RG_Async.RG_AsyncMultiplayer.DeviceID);
                }
            }
        }
        RG_Async.RG_AsyncMultiplayer.Instance.StartAutoNetworkCheck(10);
        SingletonManager<GlobalManager>.Get.OnAsycSuccess();
    }
    /// <summary>
    /// Sends a one-entry filter, for example device_id set to this device's ID or fbid set to a
    /// Facebook ID; replies go to the search handlers above.
    /// </summary>
    void SearchProfiles(string domain, string id)
    {
        Dictionary<string, string> searchObj = new Dictionary<string, string>();
        searchObj.Add(domain, id);
        RG_Async.RG_AsyncMultiplayer.Instance.SeachProfiles(searchObj);
    }

    /// <summary>
    /// The sentinel name is ignored. Before any login exists, the name creates a new non-guest
    /// login; afterwards it logs into that username and closes the popup.
    /// </summary>
    void TryLogin(string username)
    {
        if (username == Create_New_Profile)
        {
            return;
        }
        if (!RG_Async.RG_AsyncMultiplayer.IsLoginCreated)
        {
            m_Username = username;
            CreateLogin();
        }
        else
        {
            RG_Async.RG_AsyncMultiplayer.Instance.Login(username, RG_Async.RG_AsyncMultiplayer.RG_Login_Type.UserName);
            PopupController.Instance.DeactivatePopup();
        }
    }



    /// <summary>
    /// Rewinds a saved tutorial step for specific step and state pairs so resuming replays an
    /// earlier step; 13 with REWARDS_CURRENCY_INFO also moves the state to PVP_LEVEL_1. The targets
    /// 0, 25, 28, 34, 41, 49 and 60 match no later check value, so at most one rewind applies per
    /// call. Example: 29 with REWARD_2_VEHICLE_2_DESC_2 becomes 25.
    /// </summary>
    void HandleTutorialConsistency()
    {
        Debug.LogError("HandleTutorialConsistency for " + SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex + " and " + SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.state);

        //pvp rewards -----------------------------------
        if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex == 13 &&
           SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.state.Equals(TutorialManager.TutorialState.REWARDS_CURRENCY_INFO))
        {
            SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex = 0;
            SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.state = TutorialManager.TutorialState.PVP_LEVEL_1;
        }

        //s3------------------------------------------------------
        if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex == 29 &&
         SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.state.Equals(TutorialManager.TutorialState.REWARD_2_VEHICLE_2_DESC_2))
        {
            SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex = 25;
        }

        if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex == 32 &&
         SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.state.Equals(TutorialManager.TutorialState.S3_HOMESCREEN_MSG_2))
        {
            SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex = 28;
        }

        if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex == 38 &&
         SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.state.Equals(TutorialManager.TutorialState.S3_REWARD_3_CONSUMABLE))
        {
            SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex = 34;
        }

        if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex == 45 &&
          SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.state.Equals(TutorialManager.TutorialState.S4_REWARD_4))
        {
            SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex = 41;
        }

        //s5-------------------------------------
        if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex == 53 &&
         SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.state.Equals(TutorialManager.TutorialState.S5_REWARDS_5))
        {
            SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex = 49;
        }

        if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex == 63 &&
         SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.state.Equals(TutorialManager.TutorialState.S6_REWARD_6))
        {
            SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex = 60;
        }

        

        // Applies the possibly rewound step; it must run after the checks above, or the stale step
        // would be loaded.
        SingletonManager<TutorialManager>.Get.LoadCurrentState();
    }

    /// <summary>
    /// Closes the popup, then picks the start path. Without a TutorialManager, or once the tutorial
    /// reports nothing left to load, it checks tier asset bundles. A step of 0 or less starts the
    /// tutorial scene. States inside S5 are first pulled back to S5_REWARDS_5.
    /// </summary>
    void LoadGame()
    {
        DeactivatePopup();
        if (SingletonManager<TutorialManager>.Get != null)
        {
            HandleTutorialConsistency();
            if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex <= 0)
            {//not have tutorial state
                Debug.LogError("AsycController LoadGame LoadFromTutorialScene");
                SingletonManager<TutorialManager>.Get.LoadFromTutorialScene();
            }
            else
            {
                if (SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState() >= TutorialManager.TutorialState.S5_REWARDS_5 &&
                    SingletonManager<TutorialManager>.Get.CurrentState() <= TutorialManager.TutorialState.S5_LAST)
                {
                    SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S5_REWARDS_5, false, false);
                }

                // IncrementAndcheckTutorialSceneToLoad is called for its side effect, so it runs
                // exactly once per LoadGame; a true result below S5_LAST falls through with no
                // call here.
                if (!SingletonManager<TutorialManager>.Get.IncrementAndcheckTutorialSceneToLoad())
                {
                    if (Debug.isDebugBuild)
                        Debug.LogWarning("Scene loaded from FTUE Completed 1111");
                    SingletonManager<GlobalManager>.Get.CheckTierAssetBundleAtLaunch();
                }
                else if (SingletonManager<TutorialManager>.Get.CurrentState() >= TutorialManager.TutorialState.S5_LAST)
                {
                    if (Debug.isDebugBuild)
                        Debug.LogWarning("Scene loaded from FTUE Completed 3333");
                    SingletonManager<GlobalManager>.Get.CheckTierAssetBundleAtLaunch();
                }

			}
		
		
		}
        else
        {
            if (Debug.isDebugBuild)
                Debug.LogWarning("Scene loaded from FTUE Completed 2222");
            SingletonManager<GlobalManager>.Get.CheckTierAssetBundleAtLaunch();
        }
    }
    private void OnAsyncFailed(int errorCode, string error, string errorfrom)
    {
    }
    /// <summary>
    /// Tag for username updates; the success handler ignores replies with any other tag.
    /// </summary>
    const string updatePlayerusername = "UPDATE_CURRENT_USERNAME";
    /// <summary>
    /// Saves the name locally and refreshes the UI before the server call, so the new name shows
    /// even before the server confirms. Used as the submit callback of both the login and edit
    /// popups.
    /// </summary>
    void UpdateUserName(string newUsername)
    {
        string tag = updatePlayerusername;

        SingletonManager<GlobalManager>.Get.m_playerProfile.SavePlayerUserName(newUsername);
        MessageManagerScript.RefreshPlayerProfileEvent();
        if (RG_Async.RG_AsyncMultiplayer.Instance != null)
            RG_Async.RG_AsyncMultiplayer.Instance.UpdateUserName(newUsername, tag);
    }

    /// <summary>
    /// Stores the confirmed name. The login-popup flow (no edit popup ever opened) closes the
    /// popup, links a pending Facebook account not yet linked to the current access token, and
    /// shows a proceed popup with the matching follow-up. The edit flow closes up to six popups and
    /// shows a proceed popup with no follow-up. Both then refresh and upload the profile and
    /// scores.
    /// </summary>
    void OnUpdateUserNameSuccessEvent(string username, string tag)
    {
        if (tag == updatePlayerusername)
        {
            m_Username = GetDisplayUserName(username);
            m_name = GetDisplayUserName(RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.name);


            if (editusernamepopup == null)
            {
                DeactivatePopup();
                //If its a any social link
                if (verifyLinkType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook ||
                    verifyLinkType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Google)
                {
                    if (verifyLinkType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook &&
                        !RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.IsFBLinkedWith(Facebook.Unity.AccessToken.CurrentAccessToken.UserId))
                    {
                        RG_Async.RG_AsyncMultiplayer.Instance.LinkFBAccount(FacebookController.Instance.m_UserID, FacebookController.Instance.m_Email, FacebookController.Instance.m_ProfilePictureURL);
                    }
                    okpopupref = ShowOKPopUp(string.Empty, ScriptLocalization.Get("key_great") + "\n" + ScriptLocalization.Get("key_nowletsgetgoing"), ScriptLocalization.Get("key_proceed"), AfterLoginPoPUpwithsocialLink, "<color=#39A782FF>" + M_Name + "</color>", false);
                }
                else
                {
                    okpopupref = ShowOKPopUp(string.Empty, ScriptLocalization.Get("key_great") + "\n" + ScriptLocalization.Get("key_nowletsgetgoing"), ScriptLocalization.Get("key_proceed"), AfterLoginPopUp, "<color=#39A782FF>" + M_Name + "</color>", false);
                }
            }
            else
            {
                DeactivatePopup();
                // One popup was already closed above; this closes up to five more while loginpopup
                // is set, to clear stacked login popups.
                for (int i = 0; i < 5; i++)
                {
                    if (loginpopup != null)
                    {
                        DeactivatePopup();
                    }
                    else
                        break;
                }
                okpopupref = ShowOKPopUp(string.Empty, ScriptLocalization.Get("key_great") + "\n" + ScriptLocalization.Get("key_nowletsgetgoing"), ScriptLocalization.Get("key_proceed"), null, "<color=#39A782FF>" + M_Name + "</color>", false);
            }
            MessageManagerScript.RefreshPlayerProfileEvent();

            UpdatePlayerGameData();

            UpdatePlayerProfileScores();
        }
        else
        {
            Debug.LogError("OnUpdateUserNameSuccessEvent is not UPDATE_CURRENT_USERNAME");
        }
    }
    /// <summary>
    /// Runs the waiting callback once and clears it, so it cannot fire again.
    /// </summary>
    void AfterLoginPoPUpwithsocialLink()
    {
        DeactivatePopup();
        if (updateUsernamecallback != null)
        {
            updateUsernamecallback();
            updateUsernamecallback = null;
        }
    }
    /// <summary>
    /// Passes the callback to the notification popup without clearing it here.
    /// </summary>
    void AfterLoginPopUp()
    {
        DeactivatePopup();

        SocialLoginNotificationPopUp _slnp = (SocialLoginNotificationPopUp)PopupController.Instance.ActivatePopup("SocialLoginNotificationPopup");
        _slnp.SetPopUpInfo(updateUsernamecallback);
    }

    /// <summary>
    /// Only a name clash is handled: a pending Facebook link is signed out, and the message goes to
    /// the edit popup if one was opened, otherwise to the login popup.
    /// </summary>
    void OnUpdateUserNameFailureEvent(int errorcode, string erromsg, string tag)
    {
        Debug.LogError("Updateusername Failure " + erromsg);
        switch (erromsg)
        {
            case "E_PROFILE_EXISTS":
                if (verifyLinkType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
                {
                    FBLogout();
                }
                if (editusernamepopup != null)
                {
                    editusernamepopup.SetExistPopupInformation(ScriptLocalization.Get("key_namealreadyexists"));
                }
                else
                {
                    ShowLoginPopup(m_Username, ScriptLocalization.Get("key_namealreadyexists"), true);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Set by PVP_Unlocked_GuestChangeprocess; run after the username has been saved, either
    /// directly or through the notification popup.
    /// </summary>
    public System.Action updateUsernamecallback;
    EditUserNamePopUp editusernamepopup;
    /// <summary>
    /// After login exists, ShowLoginPopup opens the username popup, but only if none is tracked
    /// yet.
    /// </summary>
    public void PVP_Unlocked_GuestChangeprocess(Action callback)
    {
        updateUsernamecallback = callback;
        ShowLoginPopup();
    }
    public void EditUserName()
    {
        string title = ScriptLocalization.Get("key_editusername_title");
        string body = ScriptLocalization.Get("key_editusername_desc");

        editusernamepopup = (EditUserNamePopUp)PopupController.Instance.ActivatePopup("EditUserNamePopup");
        editusernamepopup.SetPopUpInformation(M_Name, UpdateUserName);

    }

    /// <summary>
    /// Sends a session against the given user with a random score from 100 to 999; Random.Range
    /// with ints excludes the upper bound. Below 500 is a loss, otherwise a win; for example 730 is
    /// sent as a Win.
    /// </summary>
    void dummysessions(string oppuser)
    {
        RG_Async.RG_Session session = new RG_Async.RG_Session();
        session.from_user = M_Username;
        session.to_user = oppuser;
        session.from_score = UnityEngine.Random.Range(100, 1000);
        if (session.from_score < 500)
        {
            session.result = RG_Async.RG_AsyncMultiplayer.RG_Result_Type.Loss;
        }
        else
        {
            session.result = RG_Async.RG_AsyncMultiplayer.RG_Result_Type.Win;
        }
        RG_Async.RG_AsyncMultiplayer.Instance.SendSession(session, oppuser);
    }


    /// <summary>
    /// Fetches another user's saved data; the tag decides which branch of
    /// OnGetUserSavedDataSuccessEvent handles the reply, for example BATTLELOGOPPPROFILE or REVENGE
    /// TAG.
    /// </summary>
    public void GetUserProfile(string username, string tag)
    {
        RG_Async.RG_AsyncMultiplayer.Instance.GetUserSavedData(username, null, tag);
    }

    public void SendSession()
    {
        if (currentSession != null)
        {
            // The opponent is whichever side of the session is not M_Username.
            string oppnuser = currentSession.from_user == M_Username ? currentSession.to_user : currentSession.from_user;
            RG_Async.RG_AsyncMultiplayer.Instance.SendSession(currentSession, oppnuser);
        }
    }
    /// <summary>
    /// Retry handler subscribed by SendSession while offline. On ONLINE it reports a Win when the
    /// last mission was Completed or Completed_Survival and a Loss otherwise, then unsubscribes
    /// itself.
    /// </summary>
    public void SendSessionWhileNetworkConnected(NETWORK_SERVER_STATUS status)
    {
        if (status == NETWORK_SERVER_STATUS.ONLINE)
        {
            bool _isWin = SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed ||
               SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed_Survival;

            if (_isWin)
            {
                SendSession(SingletonManager<GlobalManager>.Get.m_currentOpponentProfile,
                    RG_Async.RG_AsyncMultiplayer.RG_Result_Type.Win, false, false);
            }
            else if (SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.GameOver)
            {
                Instance.SendSession(SingletonManager<GlobalManager>.Get.m_currentOpponentProfile,
                    RG_Async.RG_AsyncMultiplayer.RG_Result_Type.Loss, false, false);
            }
            else
            {
                Instance.SendSession(SingletonManager<GlobalManager>.Get.m_currentOpponentProfile,
                   RG_Async.RG_AsyncMultiplayer.RG_Result_Type.Loss, false, false);
            }
            OnNetworkEventTrigger -= SendSessionWhileNetworkConnected;
        }

    }
    /// <summary>
    /// Values computed by SendSession and read by OnSendSessionSuccessEvent to adjust the
    /// opponent's scores.
    /// </summary>
    int intelgained, intelopplost;
    string sendingsessionOppUser;
    /// <summary>
    /// Unsubscribing first keeps at most one pending retry. With no reachable network it waits for
    /// the next status event instead of sending. It needs both a current session and an opponent;
    /// otherwise nothing happens.
    /// </summary>
    public void SendSession(PlayerProfile opponentprofile, RG_Async.RG_AsyncMultiplayer.RG_Result_Type result,bool IsPremiumWeaponUsed,bool IsPerfectwin)
    {
        OnNetworkEventTrigger -= SendSessionWhileNetworkConnected;
        if (!IsNetworkAvailable)
        {
            OnNetworkEventTrigger += SendSessionWhileNetworkConnected;
            return;
        }
        Debug.Log("*****************************SendSession**************************************");
        if (currentSession != null && currentOpponentuser != null)
        {
            currentSession.result = result;
            sendingsessionOppUser = currentSession.OppnInfo.userName;
            intelgained = SingletonManager<GlobalManager>.Get.PlayerWinIntelReward(opponentprofile);
            intelopplost = 0;

            // A win sets the opponent's intel loss and, when league data exists, the player's
            // victory points. A loss zeroes both intel values.
            if (result == RG_Async.RG_AsyncMultiplayer.RG_Result_Type.Win)
            {
                intelopplost = SingletonManager<GlobalManager>.Get.OpponentLostIntelDeduction(opponentprofile);

                if (currentleaguedata != null)
                {
                    currentSession.from_score = SingletonManager<GlobalManager>.Get.PlayerWinVictoryPoints();
                    // Victory points are taken from a real opponent only when both players hold
                    // the same league instance and both have league maps.
                    if (!currentSession.OppnInfo.GetUser().bIsBot
                        && currentSession.UserInfo.GetUser().existingLeagues != null
                        && currentSession.OppnInfo.GetUser().existingLeagues != null)
                    {
                        bool same = false;
                        // Same means one of my entries whose value equals the session's league ID
                        // also exists under the same key with the same value for the opponent.
                        // Example: mine {weekly: L7}, session L7, theirs {weekly: L7} gives true.
                        foreach (KeyValuePair<string, string> me in currentSession.UserInfo.GetUser().existingLeagues)
                        {
                            if (!same && me.Value == currentSession.leagueId)
                            {
                                if (currentSession.OppnInfo.GetUser().existingLeagues.ContainsKey(me.Key))
                                {
                                    if (currentSession.OppnInfo.GetUser().existingLeagues[me.Key] == me.Value)
                                    {
                                        same = true;
                                        break;
                                    }
                                }
                            }

                        }
                        if (same)
                        {
                            // Stored as a negative number so the session carries the opponent's
                            // deduction.
                            currentSession.to_score = -SingletonManager<GlobalManager>.Get.OpponentLostVictoryPointsDeduction();
						}
                        
                    }

                }

            }
            else
            {
                intelgained = 0;
                intelopplost = 0;
            }
            // Formatted as premium_perfect_intel with the default bool text. Example: premium
            // true, perfect false and 5 intel gives "True_False_5"; both sides receive the same
            // string.
            string customdata = IsPremiumWeaponUsed + "_" + IsPerfectwin + "_" + intelopplost;
            currentSession.fromCustomData = customdata;
            currentSession.toCustomData = customdata;

            RG_Async.RG_AsyncMultiplayer.Instance.SendSession(currentSession, sendingsessionOppUser);

            // The opponent leaves the cached list so the next FindMatch does not offer them again.
            RemoveCurrentOpponentUserInList(currentOpponentuser);
        }
    }
    /// <summary>
    /// Acts only on the reply for the last opponent sent, comparing the tag with the name
    /// remembered by SendSession. For a win it deducts the opponent's intel and victory points,
    /// uploads the player's scores and refreshes the league score.
    /// </summary>
    void OnSendSessionSuccessEvent(RG_Async.RG_Session session, int list, string tag)
    {
        Debug.LogError("***********************session.id" + session.leagueId);

        if (tag == sendingsessionOppUser)
        {
            if (session.result == RG_Async.RG_AsyncMultiplayer.RG_Result_Type.Win)
            {
                UpdateOpponentPlayerProfile(sendingsessionOppUser, intelopplost, SingletonManager<GlobalManager>.Get.OpponentLostVictoryPointsDeduction());

                UpdatePlayerProfileScores(0, 0, session.result);

                if (currentleaguedata != null)
                {
                    currentleaguedata.GetMyScore();
                }
            }
        }
        Debug.Log("OnSendSessionSuccessEvent" + tag);
    }
    void OnSendSessionFailureEvent(int err, string errmsg, string tag)
    {
        Debug.Log("OnSendSessionFailureEvent" + tag);
    }
    /// <summary>
    /// The milestone tag maps the score to a milestone reward and records the score. A reward found
    /// while the league still has time left is queued as a milestone box and its index is
    /// remembered. With league data present, the score is then written as hp.
    /// </summary>
    void OnGetMyGameScoreSuccessEvent(RG_Async.RG_GameScore myscore, string tag)
    {
        if (tag == "FORMILESTONEREWARD")
        {
            PVPLeagueMilestoneReward milestonerewardobj = currentleaguedata.GetUserMileStoneRewardItem((int)myscore.score);
            currentleaguedata.SetMileStoneRewardVP((int)myscore.score);
            if (milestonerewardobj != null)
            {

                if (currentleaguedata.currentSelectedleague.timeRemaining > 0)
                {
                    LeagueReward mile = new LeagueReward("MILESTONE REWARD", null, (int)myscore.score);
                    if (rewardBoxList == null)
                    {
                        rewardBoxList = new List<LeagueReward>();
                    }
                    rewardBoxList.Add(mile);
                    currentleaguedata.SetLastGivenMileStoneRewardVPindex(milestonerewardobj.index);
                }
            }
        }
        if (currentleaguedata != null)
        {
            SendGlobalEventVP((int)myscore.score);
        }
    }
    void OnGetMyGameScoreFailureEvent(int error, string errmsg, string tag)
    {
    }
    /// <summary>
    /// Forwards the full session list to the battle-log listener; replies without sessions are
    /// dropped.
    /// </summary>
    void OnGetSessionsSuccessEvent(RG_Async.RG_Sessions sessions, List<RG_Async.RG_Session> recentSessions, string tag)
    {
        if (sessions != null)
        {
            if (OnGetBattleLogSessionsEvent != null)
            {
                OnGetBattleLogSessionsEvent(sessions.sessionList);
            }
        }
    }
    void OnGetSessionsFailureEvent(int errorCode, string errorMsg, string tag)
    {
    }
    /// <summary>
    /// Opponent-profile replies tagged for matchmaking store the user and decoded profile, then
    /// select that opponent in the current league.
    /// </summary>
    void OnGetProfileSuccessEvent(RG_Async.RG_User user, string tag)
    {
        PlayerProfile _profile = GetUserProfile(user);

        if (tag.Contains("FIND MATCH TAG"))
        {
            if (_profile != null)
            {
                currentOpponentuser = user;
                PlayerProfile opponentprofile = _profile;
                currentOpponentprofile = opponentprofile;
                RG_Async.RG_AsyncMultiplayer.Instance.SelectOpponent(currentOpponentuser.userName, RG_Async.RG_AsyncMultiplayer.Instance.CurrentLeague, null);

            }
        }
    }
    void OnGetProfileFailureEvent(int err, string errmsg, string tag)
    {
    }

    /// <summary>
    /// Returns null when the user has no game data or an empty PLAYERGAMEDATA attribute; otherwise
    /// decompresses and deserialises it.
    /// </summary>
    PlayerProfile GetUserProfile(RG_Async.RG_User user)
    {
        string dataString = null;
        PlayerProfile profileToUpdate = null;
        if (user.gameData != null)
        {
            dataString = user.gameData.GetAttribute(constPlayerData);

            if (!string.IsNullOrEmpty(dataString))
            {
                profileToUpdate = DecompressDataObject<PlayerProfile>(dataString);
            }
        }
        return profileToUpdate;
    }

    void StopNetworkPinging()
    {
        RG_Async.RG_AsyncMultiplayer.Instance.StopAutoNetworkCheck();
    }
    /// <summary>
    /// Shown only when popups are allowed, the tutorial is past S1_WHEELMENU_10, and the scene is
    /// MainUI or bootstrap or a mission has started. A repeat SERVER_ERROR status is suppressed.
    /// Logged-in players get a plain notice; others get a retry popup that re-initialises the
    /// backend.
    /// </summary>
    private void OnServerError(int errorCode, string error, string errorFrom)
    {
        if (dontShowErrorPOpUps)
        {
            return;
        }
        if (SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState() < TutorialManager.TutorialState.S1_WHEELMENU_10)
        {
            return;
        }

        if (Application.loadedLevelName.Contains("MainUI") || Application.loadedLevelName.Contains("bootstrap") 
            || SingletonManager<GlobalManager>.Get.lastmissionState > MissionManagerScript.MissionState.InitializingMissionState)
        {
            if (IsNetworkEventTriggered(NETWORK_SERVER_STATUS.SERVER_ERROR))
            {
                if (RG_Async.RG_AsyncMultiplayer.Instance.IsUserLoggedIn)
                {
                    ShowOKPopUp(ScriptLocalization.Get("key_servererror"), ScriptLocalization.Get("key_servererrordesc"));
                }
                else
                {
                    ServerErrorPopUp();
                }
            }
        }
    }
    /// <summary>
    /// On the change to ONLINE, closes the connection popup and forgets it. A backend that never
    /// logged in is re-initialised once.
    /// </summary>
    void NetworkConnected(string connected)
    {
        if (dontShowErrorPOpUps)
            return;
        if (Application.loadedLevelName.Contains("MainUI") || Application.loadedLevelName.Contains("bootstrap") || SingletonManager<GlobalManager>.Get.lastmissionState > MissionManagerScript.MissionState.InitializingMissionState)
        {
            if (IsNetworkEventTriggered(NETWORK_SERVER_STATUS.ONLINE))
            {
                DeactivatePopup();
                okpopupref = null;
                if (!RG_Async.RG_AsyncMultiplayer.Instance.IsUserLoggedIn && !Asyncmutiplayer_init)
                {
                    RG_Async.RG_AsyncMultiplayer.Init();
                    Asyncmutiplayer_init = true;
                }
            }
        }
    }
    /// <summary>
    /// Shows the retry popup whenever the device is unreachable, without checking for an existing
    /// one.
    /// </summary>
    public void CheckNetworkConnectivityProblem()
    {
        if (!IsNetworkAvailable)
        {
            okpopupref = ShowOKPopUp(ScriptLocalization.Get("key_network"), ScriptLocalization.Get("key_disconnected"), ScriptLocalization.Get("key_retry"), NetworkInvoke, string.Empty, false);
        }
    }
    /// <summary>
    /// Resetting Asyncmutiplayer_init when not logged in lets a later reconnect call Init again.
    /// OFFLINE always passes IsNetworkEventTriggered, but a popup is shown only while none is
    /// tracked.
    /// </summary>
    private void NetworkDisconnected(int errorid, string errorcode, string errorFrom)
    {
        if (dontShowErrorPOpUps)
        {
            return;
        }
        if (SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState() < TutorialManager.TutorialState.S1_WHEELMENU_10)
        {
            return;
        }

        if (Application.loadedLevelName.Contains("MainUI") || Application.loadedLevelName.Contains("bootstrap") || SingletonManager<GlobalManager>.Get.lastmissionState > MissionManagerScript.MissionState.InitializingMissionState)
        {
            if (RG_Async.RG_AsyncMultiplayer.Instance != null && !RG_Async.RG_AsyncMultiplayer.Instance.IsUserLoggedIn)
            {
                Asyncmutiplayer_init = false;
            }
            if (IsNetworkEventTriggered(NETWORK_SERVER_STATUS.OFFLINE))
            {
                if (PopupController.Instance != null)
                {
                    if (okpopupref == null)
                        okpopupref = ShowOKPopUp(ScriptLocalization.Get("key_network"), ScriptLocalization.Get("key_disconnected"), ScriptLocalization.Get("key_retry"), NetworkInvoke, string.Empty, false);
                }
            }
        }
    }
    /// <summary>
    /// Runs after the retry delay. Still offline restores the Retry label. Online but not logged in
    /// initialises the backend once. Logged in announces ONLINE and closes the popup.
    /// </summary>
    void ConnectionCheck()
    {
        if (!IsNetworkAvailable)
        {
            if (okpopupref != null)
            {
                okpopupref.SetPopUpButtonText(ScriptLocalization.Get("key_retry"));
            }
        }
        else if (!RG_Async.RG_AsyncMultiplayer.Instance.IsUserLoggedIn)
        {
            if (!Asyncmutiplayer_init)
            {
                RG_Async.RG_AsyncMultiplayer.Init();
                Asyncmutiplayer_init = true;
            }
        }
        else
        {
            okpopupref = null;
            IsNetworkEventTriggered(NETWORK_SERVER_STATUS.ONLINE);
            DeactivatePopup();
        }
    }
    /// <summary>
    /// Retry button action: shows the connecting label and lets the popup call ConnectionCheck
    /// after a wait of 2.
    /// </summary>
    void NetworkInvoke()
    {
        if (okpopupref != null)
        {
            okpopupref.SetPopUpButtonText(ScriptLocalization.Get("key_connecting"), false);
            okpopupref.SetWaitMethodInvoke(ConnectionCheck, 2);
        }
    }
    /// <summary>
    /// Turns error popups back on before running the disconnect handler, so the offline popup can
    /// appear even if it was suppressed.
    /// </summary>
    public bool CheckIsNetworkConntected()
    {

        if (!IsNetworkAvailable)
        {
            dontShowErrorPOpUps = false;

            NetworkDisconnected(0, null, null);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Uses Unity's internetReachability, which reports whether a network interface is available;
    /// it does not contact the server.
    /// </summary>
    public bool IsNetworkAvailable
    {
        get
        {
            bool _isConnected = false;
            if (Application.internetReachability != NetworkReachability.NotReachable)
                _isConnected = true;
            else
                _isConnected = false;

            return _isConnected;
        }
    }

    /// <summary>
    /// Same gates as OnServerError; the popup body shows the backend's exception text for
    /// USER_LOCKED.
    /// </summary>
    void OnUserLoacked(string exception, string tag)
    {
        if (dontShowErrorPOpUps)
            return;
        if (SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState() < TutorialManager.TutorialState.S1_WHEELMENU_10)
            return;
        if (Application.loadedLevelName.Contains("MainUI") || Application.loadedLevelName.Contains("bootstrap") || SingletonManager<GlobalManager>.Get.lastmissionState > MissionManagerScript.MissionState.InitializingMissionState)
        {
            if (IsNetworkEventTriggered(NETWORK_SERVER_STATUS.USER_LOCKED))
            {
                ShowOKPopUp(ScriptLocalization.Get("key_userLocked"), exception);
            }
        }
    }
    /// <summary>
    /// Same gates again; reports SERVER_MAINTENANCE with the backend's text.
    /// </summary>
    void OnServerMaintain(string exception, string tag)
    {
        if (dontShowErrorPOpUps)
            return;
        if (SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState() < TutorialManager.TutorialState.S1_WHEELMENU_10)
            return;
        if (Application.loadedLevelName.Contains("MainUI") || Application.loadedLevelName.Contains("bootstrap") || SingletonManager<GlobalManager>.Get.lastmissionState > MissionManagerScript.MissionState.InitializingMissionState)
        {
            if (IsNetworkEventTriggered(NETWORK_SERVER_STATUS.SERVER_MAINTENANCE))
            {
                ShowOKPopUp(ScriptLocalization.Get("key_serverMaintence"), exception);
            }
        }
    }
    /// <summary>
    /// Returns false and raises nothing when the status repeats, except OFFLINE, which is raised
    /// every time. Example: ONLINE then ONLINE gives true then false; OFFLINE twice gives true both
    /// times.
    /// </summary>
    bool IsNetworkEventTriggered(NETWORK_SERVER_STATUS _status)
    {
        if (networkStatus == _status && networkStatus != NETWORK_SERVER_STATUS.OFFLINE)
        {
            return false;
        }
        networkStatus = _status;

        if (OnNetworkEventTrigger != null)
        {
            OnNetworkEventTrigger(networkStatus);
        }
        return true;
    }
    #endregion
    #region Match Making
    /// <summary>
    /// Scripted rival used at the S6_FIND_MATCH tutorial step; hackIndex selects the name and is 0
    /// in this class.
    /// </summary>
    string[] hackusernames = { "TutorialRival01" };
    bool hack_MatchMaking = true;
    int hackIndex = 0;
    
    /// <summary>
    /// Requests the rival's scores with a tag that OnGetProfileScoreSuccessEvent routes to
    /// SelectHAckOpponent.
    /// </summary>
    public void Create_HAck_RG_User()
    {
        RG_AsyncMultiplayer.Instance.GetProfileScores(hackusernames[hackIndex], "GET_PROFILESCORE_MATCHMAKING_HACK");
    }
    /// <summary>
    /// Builds a local RG_User around the fetched scores, then requests the rival's saved data with
    /// the matchmaking tag, so selection continues like a normal match.
    /// </summary>
    public void SelectHAckOpponent(RG_ProfileScores scores)
    {
        {
            currentOpponentProfileScore = scores;
            currentOpponentuser = new RG_User();
            currentOpponentuser.userName = string.Empty + hackusernames[hackIndex];
            currentOpponentuser.name = RG_AsyncMultiplayer.GetName(currentOpponentuser.userName, currentOpponentuser.firstName, currentOpponentuser.lastName, currentOpponentuser.email);
            currentOpponentuser.profileScores = scores;
            currentOpponentuser.profileScores.userName = string.Empty + hackusernames[hackIndex];
            currentOpponentuser.profileScores.name = RG_AsyncMultiplayer.GetName
                (currentOpponentuser.userName, currentOpponentuser.firstName, currentOpponentuser.lastName
                , currentOpponentuser.email);

            RG_AsyncMultiplayer.Instance.GetUserSavedData(currentOpponentuser.userName, null, "FIND MATCH TAG_" + currentOpponentuser.userName);
        }
    }
    /// <summary>
    /// Cached candidate opponents from the last GetUsers reply, consumed from the front.
    /// </summary>
    List<RG_Async.RG_User> OpponentUsersList;
    public void ClearOpponentList()
    {
        if(OpponentUsersList != null)
        {
            OpponentUsersList.Clear();
        }
        OpponentUsersList = null;
    }
    /// <summary>
    /// The tutorial step S6_FIND_MATCH uses the scripted rival. Otherwise, with or without a
    /// TutorialManager, an empty or missing cache fetches up to limit users and a filled cache
    /// offers the next one.
    /// </summary>
    public void FindMatch(int limit = 5)
    {
        if(SingletonManager<TutorialManager>.Get != null)
        {
            if(SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S6_FIND_MATCH)
            {
                Create_HAck_RG_User();
                return;
            }
            if (OpponentUsersList == null || OpponentUsersList.Count == 0)
            {
                RG_AsyncMultiplayer.Instance.GetUsers(limit);
            }
            else
            {
                GetOpponentInList(limit);
            }
        }
            
        else if (OpponentUsersList == null || OpponentUsersList.Count == 0)
        {
            RG_AsyncMultiplayer.Instance.GetUsers(limit);
        }
        else
        {
            GetOpponentInList(limit);
        }
    }

    /// <summary>
    /// Drops the current opponent and takes the new first entry. Example: [A, B] with A current
    /// offers B. An emptied cache is cleared and FindMatch fetches new users. The list must be
    /// non-null.
    /// </summary>
    public void GetOpponentInList(int fetchingcount)
    {
        if (currentOpponentuser != null)
        {
            OpponentUsersList.Remove(currentOpponentuser);
        }
        if (OpponentUsersList.Count > 0)
        {
            currentOpponentuser = OpponentUsersList[0];
            RG_AsyncMultiplayer.Instance.GetUserSavedData(currentOpponentuser.userName, null, "FIND MATCH TAG_" + currentOpponentuser.userName);
        }
        else
        {
            OpponentUsersList.Clear();
            FindMatch(fetchingcount);
        }
    }

    /// <summary>
    /// Removes the current opponent from the cache and clears it, only when both the cache and a
    /// current opponent exist.
    /// </summary>
    public void RemoveCurrentOpponentUserInList(RG_Async.RG_User currentopponentuser)
    {
        if (OpponentUsersList != null && OpponentUsersList.Count > 0 && currentOpponentuser != null)
        {
            OpponentUsersList.Remove(currentOpponentuser);
            currentOpponentuser = null;
        }
    }

    /// <summary>
    /// Caches the reply, takes its first user and requests their saved data, continuing in the
    /// matchmaking branch of OnGetUserSavedDataSuccessEvent. An empty reply raises
    /// OnMatchFoundEvent with nulls.
    /// </summary>
    void OnGetUsersSuccessEvent(List<RG_Async.RG_User> listOfusers, string tag)
    {
        {
            if (listOfusers != null && listOfusers.Count > 0)
            {
                for (int i = 0; i < listOfusers.Count; i++)
                {
                    Debug.Log("MATCH-MAKING-OPPONENT-" + listOfusers[i].userName + "-BOT = " + listOfusers[i].bIsBot + "-BASETR =  " + listOfusers[i].profileScores.x2);
                }
                OpponentUsersList = listOfusers;
                currentOpponentuser = OpponentUsersList[0];
                RG_AsyncMultiplayer.Instance.GetUserSavedData(currentOpponentuser.userName, null, "FIND MATCH TAG_" + currentOpponentuser.userName);
            }
            else
            {
                if (OnMatchFoundEvent != null)
                {
                    OnMatchFoundEvent(null, null, tag);
                }
            }
        }
    }

    void OnGetUsersFailureEvent(int err, string errmsg, string tag)
    {
        if (OnMatchFoundEvent != null)
        {
            OnMatchFoundEvent(null, null, tag);
        }
    }

    /// <summary>
    /// Stores the session and asks for the opponent's scores, then raises OnMatchFoundEvent right
    /// away, before that score reply arrives.
    /// </summary>
    void OnOpponentSelectedSuccessEvent(RG_Async.RG_Session session, RG_Async.RG_User user, string tag)
    {
        currentSession = session;
        GetProfileScores(currentSession.OppnInfo.userName, opponentprofileScoreFetch);
        if (OnMatchFoundEvent != null)
        {
            OnMatchFoundEvent(currentSession, currentOpponentprofile, tag);
        }
    }

    void OnOpponentSelectedFailureEvent(int err, string errmsg, string tag)
    {
        if (OnMatchFoundEvent != null)
        {
            OnMatchFoundEvent(null, null, tag);
        }
    }
    /// <summary>
    /// Applies server scores to the local profile: x3 is credited as INTEL, and x4 is subtracted
    /// from local victory points with a floor of 0. Example: 120 - 30 = 90, while 120 - 150 gives
    /// 0. The result is saved and uploaded. If the managers are not ready, it waits for the
    /// matchmaking ready event.
    /// </summary>
    public void SetPlayerProfileScore(RG_ProfileScores profileScore)
    {
        ZalreLia.Utilities.ZalreLiaLogs.Log("RGPLUGIN_SetPlayerProfileScore");
        if (SingletonManager<GlobalManager>.Get.M_PVPmatchmakingalgorithm != null && SingletonManager<GlobalManager>.Get.m_dataWarehouse != null && SingletonManager<GlobalManager>.Get.m_playerProfile != null)
        {

            CurrencyItem i = new CurrencyItem(eCurrencyType.INTEL, (int)profileScore.x3);
            SingletonManager<GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase(i);
            int vp = SingletonManager<GlobalManager>.Get.m_playerProfile.m_pvpVictoryPoints - (int)profileScore.x4;
            SingletonManager<GlobalManager>.Get.m_playerProfile.m_pvpVictoryPoints = vp < 0 ? 0 : vp;
            SingletonManager<GlobalManager>.Get.m_playerProfile.SavePvpData();
            UpdatePlayerProfileScores();
        }
        else
        {
             PVPMatchMakingAlgorithm.pvpObjectReadyEvent += LaunchUpdatePlayerProfileScores;
        }
    }
    /// <summary>
    /// Replays with the player's current server scores and unsubscribes, so it runs once per ready
    /// event.
    /// </summary>
    public void LaunchUpdatePlayerProfileScores()
    {
        SetPlayerProfileScore(RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.profileScores);
        PVPMatchMakingAlgorithm.pvpObjectReadyEvent -= LaunchUpdatePlayerProfileScores;
    }

    /// <summary>
    /// attackTR is 0, baseTR sums the threat ratings of the equipped HA and LA vehicles (for
    /// example 40 + 35 = 75), and updatedXp is the PVP base threat rating; all are passed
    /// positionally to the full overload.
    /// </summary>
    public void UpdatePlayerProfileScores(int inteldeduction = 0, int vpdeduction = 0,RG_Async.RG_AsyncMultiplayer.RG_Result_Type result = RG_Async.RG_AsyncMultiplayer.RG_Result_Type.Win)
    {
        int attackTR = 0;
        int baseTR =  SingletonManager<GlobalManager>.Get.GetThreatRatingForLoadout(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedHAVehicle.VehicleKey))
            + SingletonManager<GlobalManager>.Get.GetThreatRatingForLoadout(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedLAVehicle.VehicleKey));
        int updatedXp = SingletonManager<GlobalManager>.Get.GetPlayerPVPBaseThreatRating();  
        UpdatePlayerProfileScores(attackTR, baseTR, updatedXp, inteldeduction, vpdeduction,result);
    }

    /// <summary>
    /// Adds intel to the opponent's x3 and subtracts victory points from rp with a floor of 0.
    /// Example: rp 20 minus 30 gives 0. Does nothing until the opponent's scores have been fetched.
    /// </summary>
    public void UpdateOpponentPlayerProfile(string opponentuser,int inteldection,int vpdeduction)
    {
        if (currentOpponentProfileScore == null)
        {
            return;
        }

        currentOpponentProfileScore.x3 += inteldection;
        currentOpponentProfileScore.rp -= vpdeduction;
        if (currentOpponentProfileScore.rp < 0)
        {
            currentOpponentProfileScore.rp = 0;
        }
        Dictionary<string, string> a = new Dictionary<string, string>();

        a.Add("x3", currentOpponentProfileScore.x3.ToString());
        a.Add("rp", currentOpponentProfileScore.rp.ToString());
        RG_Async.RG_AsyncMultiplayer.Instance.UpdateProfileScores(opponentuser, a);
    }

    /// <summary>
    /// Needs a logged-in player. Each value is compared as text with the server copy and sent only
    /// when different. x1 is sent as 0 below level 3. Whenever the matchmaking algorithm exists,
    /// bToUpdate is set, so an update goes out even if x5 was unchanged. Example: local 90 against
    /// server rp 90 adds no rp entry.
    /// </summary>
    public void UpdatePlayerProfileScores(int updatedXp, int attackTR, int baseTR, int inteldeduction,int VPdeduction, RG_Async.RG_AsyncMultiplayer.RG_Result_Type result = RG_Async.RG_AsyncMultiplayer.RG_Result_Type.Win)
    {
        if (RG_Async.RG_AsyncMultiplayer.Instance != null && RG_Async.RG_AsyncMultiplayer.Instance.IsUserLoggedIn)
        {
            bool bToUpdate = false;
            Dictionary<string, string> a = new Dictionary<string, string>();
            if (updatedXp.ToString() != RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.profileScores.xp.ToString())
            {
                a.Add("xp", updatedXp.ToString());
                bToUpdate = true;
            }
            if (attackTR.ToString() != RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.profileScores.x1.ToString())
            {
                if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level < 3)
                {
                    a.Add("x1", "0");
                }
                else
                {
                    a.Add("x1", attackTR.ToString());
                }
                bToUpdate = true;
            }
            if (baseTR.ToString() != RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.profileScores.x2.ToString())
            {
                a.Add("x2", baseTR.ToString());
                bToUpdate = true;
            }
            if (inteldeduction.ToString() != RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.profileScores.x3.ToString())
            {
                a.Add("x3", inteldeduction.ToString());
                bToUpdate = true;
            }
            if (SingletonManager<GlobalManager>.Get.M_PVPmatchmakingalgorithm != null)
            {
                if  (SingletonManager<GlobalManager>.Get.GetCurrentSkillLevel().ToString() != RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.profileScores.x5.ToString())
                {
                    a.Add("x5", SingletonManager<GlobalManager>.Get.GetCurrentSkillLevel().ToString());
                }
                bToUpdate = true;
            }
            if (SingletonManager<GlobalManager>.Get.m_playerProfile.m_pvpVictoryPoints != (int)RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.profileScores.rp)
            {
                a.Add("rp", SingletonManager<GlobalManager>.Get.m_playerProfile.m_pvpVictoryPoints.ToString());
                bToUpdate = true;
            }

            if (bToUpdate == true)
            {
                RG_Async.RG_AsyncMultiplayer.Instance.UpdateProfileScores(m_Username, a);
            }
            else
            {
                Debug.Log("No changes in Profile scores ");
            }
        }
    }

    /// <summary>
    /// The username is appended to the tag, so handlers match with Contains; for example
    /// OPPONENT_PROFILESCORE_name.
    /// </summary>
    public void GetProfileScores(string username, string tag)
    {
        RG_Async.RG_AsyncMultiplayer.Instance.GetProfileScores(username, tag + "_" + username);
    }

    /// <summary>
    /// Routes by tag substring: opponent score replies are stored, and scripted-rival replies
    /// continue into SelectHAckOpponent.
    /// </summary>
    void OnGetProfileScoreSuccessEvent(RG_ProfileScores profileScore, string tag)
    {
        if(tag.Contains(opponentprofileScoreFetch))
        {
            currentOpponentProfileScore = profileScore;
        }
        if(tag.Contains("GET_PROFILESCORE_MATCHMAKING_HACK"))
        {
            SelectHAckOpponent(profileScore);
        }
    }

    void OnGetProfileScoreFailedEvent(int error, string errmsg, string tag)
    {
    }
    #endregion Match Making
    #region League
    const string profileScoreFetch = "USER_PROFILESCORE";
    const string opponentprofileScoreFetch = "OPPONENT_PROFILESCORE";
    /// <summary>
    /// Requires level 3 or more, a completed tutorial or a visited PVP tutorial, and a non-guest
    /// player; it reads CurrentPlayer, so it needs a logged-in player.
    /// </summary>
    public bool IsPlayerCanSeeLeague
    {
        get
        {
            return SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level >= 3 && (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.state == TutorialManager.TutorialState.TUTORIAL_COMPLETED|| SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsPvpFtueVisited) && !RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.bIsGuest ;
        }
    }

    PVPLeagueData currentleaguedata;
    public PVPLeagueData Currentleaguedata
    {
        get
        {
            return currentleaguedata;
        }
    }
    /// <summary>
    /// OnGotrunningLeague fires once and is then cleared; newLeaguestarted stays subscribed.
    /// </summary>
    public System.Action OnGotrunningLeague;
    public System.Action newLeaguestarted;
    public void RunningLeagues_RG()
    {
        RG_Async.RG_AsyncMultiplayer.Instance.GetRunningLeagues_RG();
    }

    /// <summary>
    /// Ignored for players who cannot see leagues. A league whose type ID is in the player's league
    /// map with the same ID becomes current; for example map {t1: L9} picks the league with type t1
    /// and ID L9. A previous value is kept when none matches. With no league at all, one is built
    /// from the full list, milestone prefs are reset and the new-league listener is notified.
    /// </summary>
    private void OnRunningLeagueEventSuccess(RG_Leagues leagues, List<RG_League> list, string tag)
    {
        Debug.LogError("IS PLAYER CAN SEE LEAGUE:" + IsPlayerCanSeeLeague);
        if (!IsPlayerCanSeeLeague)
        {
            return;
        }
        Debug.LogError("OnRunningLeagueEventSuccess" + leagues.leagueList.Count);
        if (RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.existingLeagues.Count > 0)
        {
            foreach (RG_League l in list)
            {
                if (RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.existingLeagues.ContainsKey(l.type_id))
                {
                    if (l.id == RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.existingLeagues[l.type_id])
                    {
                        currentleaguedata = new PVPLeagueData(l);
                    }
                }
            }
        }
        if (currentleaguedata == null)
        {
            currentleaguedata = new PVPLeagueData(leagues.leagueList);
            PlayerPrefs.SetInt("GIVENMILESTONEREWARDVP", 0);
            PlayerPrefs.SetInt("GIVENMILESTONEREWARDVPindex", 0);
            PlayerPrefs.Save();
            if (currentleaguedata != null)
            {
                PVPRewardDelivery.isnewleagustartshowed = true;
                if (newLeaguestarted != null)
                {
                    newLeaguestarted();
                }
            }
        }
        // Selecting the current league before raising the one-shot callback lets listeners read
        // the selected league.
        RG_Async.RG_AsyncMultiplayer.Instance.SelectLeague(currentleaguedata.currentSelectedleague);
        if (currentleaguedata != null)
        {
            if (OnGotrunningLeague != null)
            {
                OnGotrunningLeague();
                OnGotrunningLeague = null;
            }
        }
    }

    private void OnGetRunningLeaguesFailureEvent(int exception, string errstr, string tag)
    {
        Debug.LogError("OnGetRunningLeaguesFailureEvent");
    }

    List<LeagueReward> rewardBoxList;
    public List<LeagueReward> RewardBoxList
    {
        get
        {
            return rewardBoxList;
        }
    }
    public System.Action processReward;
    /// <summary>
    /// Queues one event reward per league the player took part in, skipping league IDs already
    /// queued, then notifies processReward even when nothing new was added.
    /// </summary>
    private void OnCanProcessLeagueRewards(List<RG_LeagueRewardData> rewarddata)
    {
        if (rewardBoxList == null)
        {
            rewardBoxList = new List<LeagueReward>();
        }
        Debug.LogError("OnCanProcessLeagueRewards");

        foreach (RG_LeagueRewardData l in rewarddata)
        {
            Debug.LogError("OnCanProcessLeagueRewards---------->" + l.league.id);
            if (l.you.DidPlayed)
            {
                if (!CheckRewardAddedTORewardBox(l.league.id))
                {
                    rewardBoxList.Add(new LeagueReward("EVENT REWARD", l));
                }
            }
        }

        if (processReward != null)
        {
            processReward();
        }
    }
    /// <summary>
    /// Milestone entries carry no league data and are skipped, so only event rewards count toward
    /// duplicates.
    /// </summary>
    bool CheckRewardAddedTORewardBox(string leagueid)
    {
        foreach (LeagueReward lr in rewardBoxList)
        {
            if (lr.data != null && lr.data.league.id == leagueid)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Marks the reward and checks its expiry: expiry days in seconds minus seconds since the
    /// league ended. Example: 3 days is 259200, and ending 100000 seconds ago leaves 159200, which
    /// is still valid. The result is only logged here.
    /// </summary>
    void ProcessReward(RG_LeagueRewardData leaguerewarddata)
    {
        if (leaguerewarddata.you.DidPlayed) //play and win>
        {
            leaguerewarddata.bIsRewarded = true;
            PVPLeagueData l = new PVPLeagueData(leaguerewarddata.league);
            List<PVPRewardItem> r = l.GetUserRewardItem((int)leaguerewarddata.you.rank);
            if (r != null)
            {
                long currUtc = RG_AsyncMultiplayer.ConvertToUnixTimestamp(DateTime.UtcNow);
                long diff = currUtc - leaguerewarddata.league.endTimeStamp;
                int ttl = l.GetRewardExpiryTimeInDays();
                long ttlinstamp = ttl * 24 * 60 * 60;
                ttlinstamp = ttlinstamp - diff;
                if (ttlinstamp > 0)
                {
                    Debug.LogError("****************************Got Reward*************************");
                }
                else
                {
                    Debug.LogError("Reward Expired");
                }
            }
        }
    }
    /// <summary>
    /// For each completed global event league with custom configs, writes the player's leaderboard
    /// score as hp, or 0 when the player's delta is null.
    /// </summary>
    void LeagueCompetedEventSuccess(RG_Leagues leagues, List<RG_League> leaguelist, string tag)
    {
        Debug.LogError("LeagueCompetedEventSuccess");
        foreach (RG_League l in leaguelist)
        {
            Debug.LogError("LeagueCompetedEventSuccess---------->" + l.id);
            if (l.customConfigs != null && l.customConfigs.Count > 0)
            {
                if (l.Status == RG_AsyncMultiplayer.RG_LeagueStatus.Completed)
                {
                    if (IsGlobalEvent(l))
                    {
                        if (l.leaderboardConfigs[0].you.delta != null)
                        {
                            SendGlobalEventVP((int)l.leaderboardConfigs[0].you.score);
                        }
                        else
                        {
                            SendGlobalEventVP(0);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only the selected league moving to Completed counts. Global events report the score the same
    /// way as above with null checks on the leaderboard, and the milestone index pref is reset.
    /// </summary>
    void LeagueStatusChangedEvent(RG_League league, RG_AsyncMultiplayer.RG_LeagueStatus previous, RG_AsyncMultiplayer.RG_LeagueStatus current, string tag)
    {
        Debug.LogError("LeagueStatusChangedEvent" + league.id);
        if (currentleaguedata != null)
        {
            if (currentleaguedata.currentSelectedleague.id == league.id && current == RG_AsyncMultiplayer.RG_LeagueStatus.Completed)
            {
                if (IsGlobalEvent(league))
                {
                    if (league.leaderboardConfigs != null && league.leaderboardConfigs.Count > 0)
                    {
                        if (league.leaderboardConfigs[0].you != null)
                        {
                            if (league.leaderboardConfigs[0].you.delta != null)
                            {
                                SendGlobalEventVP((int)league.leaderboardConfigs[0].you.score);
                            }
                            else
                            {
                                SendGlobalEventVP(0);
                            }
                        }
                    }
                }
                PlayerPrefs.SetInt("GIVENMILESTONEREWARDVPindex", 0);
                PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// Treats newly started leagues as a running-leagues reply, with a fixed tag.
    /// </summary>
    void OnLeaguesStartedEventSucess(RG_Leagues leagues, List<RG_League> leaguelist, string tag)
    {
        Debug.LogError("OnLeaguesStartedEventSucess");
        OnRunningLeagueEventSuccess(leagues, leaguelist, "FromOnLeagueStartedEvent");
    }

    void OnUpcomingLeagueEventSuccess(RG_Leagues leagues, List<RG_League> leaguelist, string tag)
    {
        Debug.LogError("OnUpcomingLeagueEventSuccess");
    }

    void OnGetFutureLeaguesEventSuccess(RG_Leagues leagues, List<RG_League> leaguelist, string tag)
    {
        Debug.LogError("OnGetFutureLeaguesEventSuccess");
    }

    void OnGetFutureLeaguesEventFailed(int error, string errmsg, string tag)
    {
        Debug.LogError("OnGetFutureLeaguesEventFailed");

    }

    

    /// <summary>
    /// Writes the score under hp and does nothing while logged out.
    /// </summary>
    public void SendGlobalEventVP(int VP = 0)
    {
        if (RG_Async.RG_AsyncMultiplayer.Instance != null && RG_Async.RG_AsyncMultiplayer.Instance.IsUserLoggedIn)
        {
            
            Dictionary<string, string> a = new Dictionary<string, string>();
            a.Add("hp", VP.ToString());
            RG_Async.RG_AsyncMultiplayer.Instance.UpdateProfileScores(m_Username, a, null);
        }
    }

    public void ResetLeagueVP()
    {
        if (RG_Async.RG_AsyncMultiplayer.Instance != null && RG_Async.RG_AsyncMultiplayer.Instance.IsUserLoggedIn)
        {
            Dictionary<string, string> a = new Dictionary<string, string>();
            a.Add("hp", 0.ToString());
            RG_Async.RG_AsyncMultiplayer.Instance.UpdateProfileScores(m_Username, a, null);
        }
    }

    /// <summary>
    /// True only when the first custom config has an EventType entry equal to GLOBAL_EVENT; null
    /// leagues or empty configs give false.
    /// </summary>
    public bool IsGlobalEvent(RG_League leg)
    {
        if (leg != null && leg.customConfigs != null)
        {
            if (leg.customConfigs.Count > 0)
            {
                if (leg.customConfigs[0].data.ContainsKey("EventType"))
                {
                    string eventtypestring = leg.customConfigs[0].data["EventType"].ToString();
                    Debug.LogError("**************EVENT TYPE :" + eventtypestring);

                    return eventtypestring == "GLOBAL_EVENT";
                }
            }
        }
        return false;
    }

    #endregion

    #region addListeners
    /// <summary>
    /// Each call adds another subscription to these static events, so calling it twice makes every
    /// handler run twice per event.
    /// </summary>
    public void AddListeners()
    {
        RG_Async.RG_AsyncMultiplayer.OnNetworkFailureEvent += NetworkDisconnected;
        RG_Async.RG_AsyncMultiplayer.OnNetworkSuccessEvent += NetworkConnected;
        RG_Async.RG_AsyncMultiplayer.OnServerErrorEvent += OnServerError;
        RG_Async.RG_AsyncMultiplayer.OnUserLockedEvent += OnUserLoacked;
        RG_Async.RG_AsyncMultiplayer.OnServerUnderMaintenanceEvent += OnServerMaintain;

        RG_Async.RG_AsyncMultiplayer.OnAsyncSuccessEvent += OnAsyncSuccess;
        RG_Async.RG_AsyncMultiplayer.OnAsyncFailedEvent += OnAsyncFailed;

        RG_Async.RG_AsyncMultiplayer.OnCreateLoginSuccessEvent += OnCreateLoginSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnCreateLoginFailureEvent += OnCreateLoginFailureEvent;
        RG_Async.RG_AsyncMultiplayer.OnUpdateUserNameSuccessEvent += OnUpdateUserNameSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnUpdateUserNameFailureEvent += OnUpdateUserNameFailureEvent;



        RG_Async.RG_AsyncMultiplayer.OnLoginSuccessEvent += OnLoginSuccess;
        RG_Async.RG_AsyncMultiplayer.OnLoginFailureEvent += OnLoginFailure;

        RG_Async.RG_AsyncMultiplayer.OnSearchProfilesSuccessEvent += OnSearchProfilesSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnSearchProfilesFailureEvent += OnSearchProfilesFailureEvent;

        RG_Async.RG_AsyncMultiplayer.OnGetMyGameScoreSuccessEvent += OnGetMyGameScoreSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnGetMyGameScoreFailureEvent += OnGetMyGameScoreFailureEvent;

        RG_Async.RG_AsyncMultiplayer.OnLinkAccountSuccessEvent += OnLinkAccountSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnLinkAccountFailureEvent += OnLinkAccountFailureEvent;

        RG_Async.RG_AsyncMultiplayer.OnGetUsersSuccessEvent += OnGetUsersSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnGetUsersFailureEvent += OnGetUsersFailureEvent;

        RG_Async.RG_AsyncMultiplayer.OnGetSessionsSuccessEvent += OnGetSessionsSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnGetSessionsFailureEvent += OnGetSessionsFailureEvent;

        RG_Async.RG_AsyncMultiplayer.OnSendSessionSuccessEvent += OnSendSessionSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnSendSessionFailureEvent += OnSendSessionFailureEvent;

        RG_Async.RG_AsyncMultiplayer.OnGetProfileSuccessEvent += OnGetProfileSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnGetProfileFailureEvent += OnGetProfileFailureEvent;



        RG_Async.RG_AsyncMultiplayer.OnOpponentSelectedSuccessEvent += OnOpponentSelectedSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnOpponentSelectedFailureEvent += OnOpponentSelectedFailureEvent;

        RG_Async.RG_AsyncMultiplayer.OnUpdatePlayerSavedDataSuccessEvent += OnUpdatePlayerSavedDataSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnUpdatePlayerSavedDataFailureEvent += OnUpdatePlayerSavedDataFailureEvent;

        RG_Async.RG_AsyncMultiplayer.OnGetUserSavedDataSuccessEvent += OnGetUserSavedDataSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnGetUserSavedDataFailureEvent += OnGetUserSavedDataFailureEvent;


        //league
        RG_Async.RG_AsyncMultiplayer.OnGetRunningLeaguesSuccessEvent += OnRunningLeagueEventSuccess;
        RG_Async.RG_AsyncMultiplayer.OnGetRunningLeaguesFailureEvent += OnGetRunningLeaguesFailureEvent;
        RG_AsyncMultiplayer.OnLeaguesUpcomingEvent += OnUpcomingLeagueEventSuccess;

        RG_Async.RG_AsyncMultiplayer.OnGetFutureLeaguesSuccessEvent += OnGetFutureLeaguesEventSuccess;
        RG_Async.RG_AsyncMultiplayer.OnGetFutureLeaguesFailureEvent += OnGetFutureLeaguesEventFailed;
        RG_Async.RG_AsyncMultiplayer.OnLeaguesStartedEvent += OnLeaguesStartedEventSucess;

        RG_Async.RG_AsyncMultiplayer.OnLeaguesCompletedEvent += LeagueCompetedEventSuccess;

        RG_Async.RG_AsyncMultiplayer.OnLeagueStatusChangedEvent += LeagueStatusChangedEvent;


        RG_Async.RG_AsyncMultiplayer.OnCanProcessLeagueRewards += OnCanProcessLeagueRewards;

        //global
        RG_Async.RG_AsyncMultiplayer.OnGetNearByGameScoresSuccessEvent += OnGetTopNearGameScoresSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnGetNearByGameScoresFailureEvent += OnGetTopNearGameScoresFailureEvent;

        //profilescore
        RG_Async.RG_AsyncMultiplayer.OnGetProfileScoresSuccessEvent += OnGetProfileScoreSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnGetProfileScoresFailureEvent += OnGetProfileScoreFailedEvent;
        RG_AsyncMultiplayer.OnUpdateProfileScoresSuccessEvent += OnUpdateProfileScoresSuccessEvent;
        RG_AsyncMultiplayer.OnUpdateProfileScoresFailureEvent += OnUpdateProfileScoresFailureEvent;
    }

    /// <summary>
    /// Removes the subscriptions added by AddListeners; LoadsaveData and ResetGame call it before
    /// reloading so handlers of this instance stop receiving events.
    /// </summary>
    void OnDisable()
    {
        RG_Async.RG_AsyncMultiplayer.OnNetworkFailureEvent -= NetworkDisconnected;
        RG_Async.RG_AsyncMultiplayer.OnNetworkSuccessEvent -= NetworkConnected;
        RG_Async.RG_AsyncMultiplayer.OnServerErrorEvent -= OnServerError;

        RG_Async.RG_AsyncMultiplayer.OnAsyncSuccessEvent -= OnAsyncSuccess;
        RG_Async.RG_AsyncMultiplayer.OnAsyncFailedEvent -= OnAsyncFailed;

        RG_Async.RG_AsyncMultiplayer.OnCreateLoginSuccessEvent -= OnCreateLoginSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnCreateLoginFailureEvent -= OnCreateLoginFailureEvent;
        RG_Async.RG_AsyncMultiplayer.OnUpdateUserNameSuccessEvent -= OnUpdateUserNameSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnUpdateUserNameFailureEvent -= OnUpdateUserNameFailureEvent;


        RG_Async.RG_AsyncMultiplayer.OnLoginSuccessEvent -= OnLoginSuccess;
        RG_Async.RG_AsyncMultiplayer.OnLoginFailureEvent -= OnLoginFailure;

        RG_Async.RG_AsyncMultiplayer.OnSearchProfilesSuccessEvent -= OnSearchProfilesSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnSearchProfilesFailureEvent -= OnSearchProfilesFailureEvent;

        RG_Async.RG_AsyncMultiplayer.OnGetMyGameScoreSuccessEvent -= OnGetMyGameScoreSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnGetMyGameScoreFailureEvent -= OnGetMyGameScoreFailureEvent;

        RG_Async.RG_AsyncMultiplayer.OnGetNearByGameScoresSuccessEvent -= OnGetTopNearGameScoresSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnGetNearByGameScoresFailureEvent -= OnGetTopNearGameScoresFailureEvent;
        RG_Async.RG_AsyncMultiplayer.OnLinkAccountSuccessEvent -= OnLinkAccountSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnLinkAccountFailureEvent -= OnLinkAccountFailureEvent;

        RG_Async.RG_AsyncMultiplayer.OnGetUsersSuccessEvent -= OnGetUsersSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnGetUsersFailureEvent -= OnGetUsersFailureEvent;

        RG_Async.RG_AsyncMultiplayer.OnGetSessionsSuccessEvent -= OnGetSessionsSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnGetSessionsFailureEvent -= OnGetSessionsFailureEvent;

        RG_Async.RG_AsyncMultiplayer.OnSendSessionSuccessEvent -= OnSendSessionSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnSendSessionFailureEvent -= OnSendSessionFailureEvent;

        RG_Async.RG_AsyncMultiplayer.OnGetProfileSuccessEvent -= OnGetProfileSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnGetProfileFailureEvent -= OnGetProfileFailureEvent;



        RG_Async.RG_AsyncMultiplayer.OnOpponentSelectedSuccessEvent -= OnOpponentSelectedSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnOpponentSelectedFailureEvent -= OnOpponentSelectedFailureEvent;

        RG_Async.RG_AsyncMultiplayer.OnUpdatePlayerSavedDataSuccessEvent -= OnUpdatePlayerSavedDataSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnUpdatePlayerSavedDataFailureEvent -= OnUpdatePlayerSavedDataFailureEvent;

        RG_Async.RG_AsyncMultiplayer.OnGetUserSavedDataSuccessEvent -= OnGetUserSavedDataSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnGetUserSavedDataFailureEvent -= OnGetUserSavedDataFailureEvent;


        //league
        RG_Async.RG_AsyncMultiplayer.OnGetRunningLeaguesSuccessEvent -= OnRunningLeagueEventSuccess;
        RG_Async.RG_AsyncMultiplayer.OnGetRunningLeaguesFailureEvent -= OnGetRunningLeaguesFailureEvent;
        RG_AsyncMultiplayer.OnLeaguesUpcomingEvent -= OnUpcomingLeagueEventSuccess;

        RG_Async.RG_AsyncMultiplayer.OnGetFutureLeaguesSuccessEvent -= OnGetFutureLeaguesEventSuccess;
        RG_Async.RG_AsyncMultiplayer.OnGetFutureLeaguesFailureEvent -= OnGetFutureLeaguesEventFailed;
        RG_Async.RG_AsyncMultiplayer.OnLeaguesStartedEvent -= OnLeaguesStartedEventSucess;

        RG_Async.RG_AsyncMultiplayer.OnLeaguesCompletedEvent -= LeagueCompetedEventSuccess;

        RG_Async.RG_AsyncMultiplayer.OnLeagueStatusChangedEvent -= LeagueStatusChangedEvent;
        RG_Async.RG_AsyncMultiplayer.OnCanProcessLeagueRewards -= OnCanProcessLeagueRewards;

        //profilescore
        RG_Async.RG_AsyncMultiplayer.OnGetProfileScoresSuccessEvent -= OnGetProfileScoreSuccessEvent;
        RG_Async.RG_AsyncMultiplayer.OnGetProfileScoresFailureEvent -= OnGetProfileScoreFailedEvent;
        RG_AsyncMultiplayer.OnUpdateProfileScoresSuccessEvent -= OnUpdateProfileScoresSuccessEvent;
        RG_AsyncMultiplayer.OnUpdateProfileScoresFailureEvent -= OnUpdateProfileScoresFailureEvent;
    }
    #endregion

    #region Cloud Save



    /// <summary>
    /// Serialises the global profile to JSON, compresses it and uploads it under PLAYERGAMEDATA,
    /// then saves currency locally; it does nothing while the profile is null.
    /// </summary>
    public void UpdatePlayerGameData()
    {
        ZalreLia.Utilities.ZalreLiaLogs.Log("RGPLUGIN_UpdatePlayerGameData");
        if (SingletonManager<GlobalManager>.Get.m_playerProfile != null)
        {
            string _playerdata = CompressedDataObject(SingletonManager<GlobalManager>.Get.m_playerProfile);
            Dictionary<string, string> myProfile = new Dictionary<string, string>();
            myProfile.Add(constPlayerData, _playerdata);
            RG_Async.RG_AsyncMultiplayer.Instance.UpdatePlayerSavedData(myProfile, constPlayerData);
            SingletonManager<GlobalManager>.Get.m_playerProfile.SavePlayerCurrency();
        }
    }

    /// <summary>
    /// Any successful upload clears the local-modifications flag. A tag containing RESETSERVERDATA
    /// ends the server reset chain with ResetGame.
    /// </summary>
    void OnUpdatePlayerSavedDataSuccessEvent(RG_Async.RG_User user, Dictionary<string, object> savedic, string tag)
    {
        PlayerPrefs.SetInt(HasLocalModificationsKey, 0);
        if (tag.Contains(RESETSERVERDATATAG))
        {
            ResetGame();
        }
    }

    /// <summary>
    /// Hands the retry of a failed upload to GlobalManager.
    /// </summary>
    void OnUpdatePlayerSavedDataFailureEvent(int errcode, string err, string tag)
    {
        SingletonManager<GlobalManager>.Get.InvokeSaveDataTOServer();
    }

    /// <summary>
    /// Requests the player's own saved data; OnGetUserSavedDataSuccessEvent handles it in the
    /// branch for an empty tag or one equal to m_Username.
    /// </summary>
    public void FetchAndSaveLocal()
    {
        RG_Async.RG_AsyncMultiplayer.Instance.GetUserSavedData();
    }

    /// <summary>
    /// Own-profile branch: a missing, empty or undecodable server profile, or a new profile, gets
    /// defaults that are then uploaded. A local-modifications flag of 1 loads local data and
    /// uploads it. A decoded server profile replaces the local one. A reply without the key uploads
    /// local data. Scores and league data follow, then LoadGame.
    /// </summary>
    void OnGetUserSavedDataSuccessEvent(RG_Async.RG_User user, Dictionary<string, object> savedic, string tag)
    {
        if (tag == m_Username || string.IsNullOrEmpty(tag))
        {
            if (savedic.ContainsKey(constPlayerData))
            {
                string payerdata = savedic[constPlayerData].ToString();
                // Decompression returns null for an empty string, so the null test below also
                // covers empty saved data.
                PlayerProfile _playerprofile = DecompressDataObject<PlayerProfile>(payerdata);
                if (_playerprofile == null || string.IsNullOrEmpty(payerdata) || RG_Async.RG_AsyncMultiplayer.Instance.IsNewProfile)
                {
                    if (SingletonManager<GlobalManager>.Get.m_playerProfile == null)
                    {
                        SingletonManager<GlobalManager>.Get.m_playerProfile = new PlayerProfile();
                    }
                    SingletonManager<GlobalManager>.Get.SetDefaultDataForPlayer();
                    SingletonManager<GlobalManager>.Get.m_playerProfile.SavePlayerData();
                    UpdatePlayerGameData();
                }
                else if (PlayerPrefs.GetInt(HasLocalModificationsKey).Equals(1))
                {
                    if (SingletonManager<GlobalManager>.Get.m_playerProfile == null)
                    {
                        SingletonManager<GlobalManager>.Get.m_playerProfile = new PlayerProfile();
                    }
                    SingletonManager<GlobalManager>.Get.m_playerProfile.LoadPlayerData();
                    SingletonManager<GlobalManager>.Get.RefreshVehicleWeaponLoadout();
                    UpdatePlayerGameData();
                }
                else if (_playerprofile != null)
                {
                    SingletonManager<GlobalManager>.Get.m_playerProfile = _playerprofile;
                    SingletonManager<GlobalManager>.Get.m_playerProfile.SavePlayerData();
                }
                else
                {
                    if (SingletonManager<GlobalManager>.Get.m_playerProfile == null)
                    {
                        SingletonManager<GlobalManager>.Get.m_playerProfile = new PlayerProfile();
                        SingletonManager<GlobalManager>.Get.SetDefaultDataForPlayer();
                        SingletonManager<GlobalManager>.Get.m_playerProfile.SavePlayerData();
                    }
                    UpdatePlayerGameData();
                }
            }
            else
            {
                UpdatePlayerGameData();
            }
            // Must follow the reconciliation, because it credits server intel and victory points
            // onto whichever profile was kept.
            SetPlayerProfileScore(RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.profileScores);
            SingletonManager<GlobalManager>.Get.AfterPlayerProfileLoaded();

            if (IsPlayerCanSeeLeague)
            {
                RG_Async.RG_AsyncMultiplayer.Instance.GetRunningLeagues_RG();
                RG_Async.RG_AsyncMultiplayer.Instance.GetSessions(20);
                // Players with leagues get a delay of 2 before polling starts, after the league
                // and session requests; others start with no delay.
                monoInstance.Invoke("StartPollingNotification", 2);
            }
            else
            {
                monoInstance.Invoke("StartPollingNotification", 0);
            }
            LoadGame();
        }
        else if (tag.Contains("FIND MATCH TAG"))
        {
            if (currentOpponentuser != null && tag.Contains(currentOpponentuser.userName))
            {
                if (savedic.ContainsKey(constPlayerData))
                {
                    string payerdata = savedic[constPlayerData].ToString();
                    currentOpponentprofile = DecompressDataObject<PlayerProfile>(payerdata);
                    RG_Async.RG_AsyncMultiplayer.Instance.SelectOpponent(currentOpponentuser.userName, RG_Async.RG_AsyncMultiplayer.Instance.CurrentLeague, null);
                }
            }

        }
        else if (tag.Contains("BATTLELOGOPPPROFILE"))
        {
            if (savedic.ContainsKey(constPlayerData))
            {
                string payerdata = savedic[constPlayerData].ToString();
                PlayerProfile _playerprofile = DecompressDataObject<PlayerProfile>(payerdata);
                if (ProfileReceviedEvent != null)
                {
                    ProfileReceviedEvent(_playerprofile, tag);
                }
            }
        }
        else if (tag.Contains("REVENGE TAG"))
        {
            if (savedic.ContainsKey(constPlayerData))
            {
                string payerdata = savedic[constPlayerData].ToString();
                PlayerProfile _playerprofile = DecompressDataObject<PlayerProfile>(payerdata);
                if (ProfileReceviedEvent != null)
                {
                    ProfileReceviedEvent(_playerprofile, tag);
                }
            }
            currentOpponentuser = user;
        }
    }

    /// <summary>
    /// Only error code -130001 is handled. For the player it creates a default profile when none
    /// exists and uploads it. For the current matchmaking opponent it searches again with the
    /// configured fetch count.
    /// </summary>
    void OnGetUserSavedDataFailureEvent(int errcode, string err, string tag)
    {
        if (errcode == -130001)
        {
            if (tag == m_Username || string.IsNullOrEmpty(tag))
            {
                if (SingletonManager<GlobalManager>.Get.m_playerProfile == null)
                {
                    SingletonManager<GlobalManager>.Get.m_playerProfile = new PlayerProfile();
                    SingletonManager<GlobalManager>.Get.SetDefaultDataForPlayer();
                    SingletonManager<GlobalManager>.Get.m_playerProfile.SavePlayerData();
                }
                UpdatePlayerGameData();
            }
            else if (tag.Contains("FIND MATCH TAG"))
            {
                if (currentOpponentuser != null && tag.Contains(currentOpponentuser.userName))
                {
                    FindMatch(SingletonManager<GlobalManager>.Get.GetMatchMakingFetchUsersCount());
                }
            }
        }
    }
    #endregion
    #region Login Methods
    #region Social Login/Controller
    public void LinkFBAccount(string fbid, string fbemail, string picurl, string tag = null)
    {
        RG_Async.RG_AsyncMultiplayer.Instance.LinkFBAccount(fbid, fbemail, picurl, tag);
    }
    public void LinkGPAccount(string GPid, string GPemail, string picurl, string tag = null)
    {
        RG_Async.RG_AsyncMultiplayer.Instance.LinkGPAccount(GPid, GPemail, picurl, tag);
    }

    /// <summary>
    /// Reloads the linked account's picture. For Facebook, the callback runs now when no login
    /// popup is open, and a success popup follows whose OK button runs FBlinkCall.
    /// </summary>
    void OnLinkAccountSuccessEvent(RG_Async.RG_AsyncMultiplayer.RG_Login_Type type, string tag)
    {
        RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.LoadPicture(type);
        if (type == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
        {
            if (loginpopup == null)
            {
                if (FBlinkSuccessCallback != null)
                    FBlinkSuccessCallback();
            }
            SyncPopUps(true, type, FacebookController.Instance.m_Username, FBlinkCall);
        }
    }
    /// <summary>
    /// Acts only while a Facebook link is pending: runs the callback when no login popup is open
    /// and shows a failure popup that just closes.
    /// </summary>
    void OnLinkAccountFailureEvent(int err, string errmsg, string tag)
    {
        Debug.LogError("OnLinkAccountFailureEvent");
        if (verifyLinkType == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
        {
            if (loginpopup == null)
            {
                if (FBlinkSuccessCallback != null)
                    FBlinkSuccessCallback();
            }
            SyncPopUps(false, verifyLinkType, FacebookController.Instance.m_Username, DeactivatePopup);

        }
    }
    /// <summary>
    /// With a login popup, shows the Facebook name on it and runs the callback; otherwise just
    /// closes the top popup.
    /// </summary>
    void FBlinkCall()
    {
        if (loginpopup != null)
        {
            loginpopup.SetSocialLoginUserInfo(false, FacebookController.Instance.DisplayName());
            if (FBlinkSuccessCallback != null)
                FBlinkSuccessCallback();
        }
        else
        {
            DeactivatePopup();
        }
    }
    void GPLinkCall()
    {
        if (loginpopup != null)
        {
            if (GPlinkSuccessCallback != null)
                GPlinkSuccessCallback();
        }
        else
        {
            DeactivatePopup();
        }
    }
    /// <summary>
    /// Fills %type and %username in the success or failure text; types other than Facebook and
    /// Google show nothing.
    /// </summary>
    public void SyncPopUps(bool success, RG_Async.RG_AsyncMultiplayer.RG_Login_Type type, string username, System.Action callback = null)
    {
        if (type == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
        {
            string msgbody = ScriptLocalization.Get(success ? "key_sync_success" : "key_sync_failed");
            msgbody = msgbody.Replace("%type", "Facebook");
            msgbody = msgbody.Replace("%username", username);
            ShowOKPopUp(ScriptLocalization.Get("key_sync_title"), msgbody, callback, false);
        }
        else if (type == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Google)
        {
            string msgbody = ScriptLocalization.Get(success ? "key_sync_success" : "key_sync_failed");
            msgbody = msgbody.Replace("%type", "Google Play services");
            msgbody = msgbody.Replace("%username", username);
            ShowOKPopUp(ScriptLocalization.Get("key_sync_title"), msgbody, callback, false);
        }
    }
    #endregion
    #region Popup Calls
    /// <summary>
    /// Without an action, the OK button just closes the popup. With localize true, title and
    /// message are treated as localisation keys.
    /// </summary>
    private void ShowOKPopUp(string title, string msg, System.Action method = null, bool localize = false)
    {
        if (localize)
        {
            title = ScriptLocalization.Get(title);
            msg = ScriptLocalization.Get(msg);
        }
        OKPopup okpopupref = (OKPopup)PopupController.Instance.ActivatePopup("OkPopup");
        if (method == null)
            okpopupref.SetPopUpInformation(title, msg, DeactivatePopup, string.Empty, string.Empty);
        else
            okpopupref.SetPopUpInformation(title, msg, method, string.Empty, string.Empty);
    }
    /// <summary>
    /// Returns null when no PopupController exists, so callers storing the result in okpopupref get
    /// null and may show another popup later.
    /// </summary>
    OKPopup ShowOKPopUp(string title, string msg, string oklabel, System.Action method = null, string subtitle = "", bool localize = false)
    {
        if (PopupController.Instance == null)
        {
            return null;
        }
        if (localize)
        {
            title = ScriptLocalization.Get(title);
            msg = ScriptLocalization.Get(msg);
        }
        OKPopup okpopupref = (OKPopup)PopupController.Instance.ActivatePopup("OkPopup");
        if (method == null)
            okpopupref.SetPopUpInformation(title, msg, DeactivatePopup, oklabel, subtitle);
        else
            okpopupref.SetPopUpInformation(title, msg, method, oklabel, subtitle);
        return okpopupref;
    }
    void OkPopUpLoading()
    {
        if (okpopupref != null)
        {
            okpopupref.SetLoading(true);
        }
    }
    /// <summary>
    /// Its retry action re-initialises the backend once, through checkLogin.
    /// </summary>
    void ServerErrorPopUp()
    {
        ServerErrorPopup spop = (ServerErrorPopup)PopupController.Instance.ActivatePopup("ServerErrorPopUp");
        spop.SetPopUpInformation(checkLogin);
    }
    void checkLogin()
    {
        if (!Asyncmutiplayer_init)
        {
            RG_Async.RG_AsyncMultiplayer.Init();
            Asyncmutiplayer_init = true;
        }
    }
    private void DeactivatePopup()
    {
        PopupController.Instance.DeactivatePopup();
    }
    private void ShowYesNoPopup(string title, string msg, System.Action yesAction, System.Action noAction)
    {
        SimpleYesNoPopup _yesno = (SimpleYesNoPopup)PopupController.Instance.ActivatePopup("SimpleYesNoPopup");
        _yesno.SetPopUpInformation(title, msg, yesAction, noAction, string.Empty, string.Empty);
    }
    #endregion
    #region Login Process
    const string MANUAL_LINK = "PLAYER_LINKING";
    LoginPopup loginpopup;
    /// <summary>
    /// Before any login, or when forced, a new unique ID becomes the username and a guest login is
    /// created. Otherwise it opens the username popup only if none is tracked; its submit calls
    /// UpdateUserName.
    /// </summary>
    private void ShowLoginPopup(bool createNewProfile = false)
    {
        if (!RG_Async.RG_AsyncMultiplayer.IsLoginCreated || createNewProfile)
        {
            m_Username = RG_AsyncMultiplayer.GetUniqueID();
            Debug.LogError("###### m_Username := " + m_Username+"\n"+m_Username.Length);
            CreateLogin(true);
        }
        else if (loginpopup == null)
        {
            loginpopup = (LoginPopup)PopupController.Instance.ActivatePopup("LoginPopup");
            loginpopup.SetPopUpInformation(ScriptLocalization.Get("key_CREATEUSERNAME"), ScriptLocalization.Get("key_CREATEUSERNAMEDesc"
                ), UpdateUserName,string.Empty);
        }
    }
    /// <summary>
    /// Shows the two strings on the open login popup when asked to reuse it; otherwise it falls
    /// back to the normal login flow.
    /// </summary>
    private void ShowLoginPopup(string errormsg, string bodystring, bool useexistingpopup)
    {
        if (useexistingpopup)
        {
            if (loginpopup != null)
            {
                loginpopup.SetExistPopupInformation(errormsg, bodystring);
            }
            else
            {
                ShowLoginPopup();
            }
        }
        else
        {
            ShowLoginPopup();
        }
    }
    /// <summary>
    /// JSON through DataSaveUtility, then StringCompressor; DecompressDataObject below applies the
    /// two steps in reverse.
    /// </summary>
    public static string CompressedDataObject(System.Object _object)
    {
        string _cs = DataSaveUtility.Instance.ToJson(_object);
        return StringCompressor.Compress(_cs);
    }
    /// <summary>
    /// Null or empty input skips decompression and returns default(T), which is null for class
    /// types such as PlayerProfile.
    /// </summary>
    public static T DecompressDataObject<T>(string compressedData)
    {
        T _deserializedProfile = default(T);
        if (!string.IsNullOrEmpty(compressedData))
        {
            string data = StringCompressor.DeCompress(compressedData);
            _deserializedProfile = DataSaveUtility.Instance.Create<T>(data);
        }
        return _deserializedProfile;
    }
    #endregion
    public string GetDisplayUserName(string username)
    {
        return username;
    }
    #endregion
    #region Verifications
    
    System.Action FBlinkSuccessCallback, GPlinkSuccessCallback;
    /// <summary>
    /// Keeps the callback and marks a Facebook link as pending. If already signed into Facebook it
    /// checks profiles now; otherwise SearchProfiles_FB runs after the Facebook login completes.
    /// </summary>
    public void TryLinkFBAccount(System.Action linkingsuccesscallback)
    {
        FBlinkSuccessCallback = linkingsuccesscallback;
        if (FacebookController.Instance.IsUserLoggedIn() && !string.IsNullOrEmpty(FacebookController.Instance.m_UserID))
        {
            verifyLinkType = RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook;
            SearchProfiles_FB(true);
        }
        else {
            verifyLinkType = RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook;
            FacebookController.Instance.Login(SearchProfiles_FB);
        }

    }
    /// <summary>
    /// A failed or ID-less Facebook login just runs the callback. An account already linked to this
    /// player reports that without a search. Otherwise profiles are searched by fbid, and
    /// OnSearchProfilesSuccessEvent handles the reply with the pending link type.
    /// </summary>
    void SearchProfiles_FB(bool succes)
    {
        if (succes && !string.IsNullOrEmpty(FacebookController.Instance.m_UserID))
        {
            if (IsUserFBVaild)
            {
                if (loginpopup != null)
                {
                    loginpopup.SetSocialLoginUserInfo(false, FacebookController.Instance.DisplayName());
                    if (FBlinkSuccessCallback != null)
                        FBlinkSuccessCallback();
                }
                else
                {
                    if (FBlinkSuccessCallback != null)
                        FBlinkSuccessCallback();
                    string message = ScriptLocalization.Get("key_Alreadylinked_desc");
                    message = message.Replace("%type", "Facebook");
                    ShowOKPopUp(ScriptLocalization.Get("key_sync_title"), message);
                }

            }
            else
            {
                Dictionary<string, string> a = new Dictionary<string, string>();
                a.Add("fbid", FacebookController.Instance.m_UserID);
                RG_Async.RG_AsyncMultiplayer.Instance.SeachProfiles(a);
            }
        }
        else
        {
            if (FBlinkSuccessCallback != null)
                FBlinkSuccessCallback();
        }

    }
    /// <summary>
    /// Compares against the Facebook SDK's current access token, so it needs an active Facebook
    /// session as well as a logged-in player.
    /// </summary>
    public bool IsUserFBVaild
    {
        get
        {
            return (FacebookController.Instance.IsUserLoggedIn() && RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.IsFBLinkedWith(Facebook.Unity.AccessToken.CurrentAccessToken.UserId));
        }
    }


    /// <summary>
    /// Only writes a log line; the callback is not invoked.
    /// </summary>
    public void TryLinkGPAccount(System.Action callback)
    {
        Debug.Log("Google+ Not Enabled!Google+ Error");
    }
    #endregion

    #region ToBeRemoved
    #region global
    /// <summary>
    /// The sandbox or production leaderboard ID is chosen from the server layer's sandbox setting
    /// at each read.
    /// </summary>
    string Global_Leaderboard_ID
    {
        get {
            if (RG_ServerLayer.IsSandbox)
            {
                return SANDBOX_Global_Leaderboard_ID;
            }
            else
            {
                return PRODUCTION_Global_Leaderboard_ID;
            }
        }
    }
    const string SANDBOX_Global_Leaderboard_ID = "SANDBOX_LEADERBOARD_ID";
    const string PRODUCTION_Global_Leaderboard_ID = "PRODUCTION_LEADERBOARD_ID";
    const string GLOBAL_TOP_NEAR_LIST = "GLOBAL_TOP_NEAR_LEADERBOADEDLIST";
    public System.Action<RG_GameScores, string> LeaderboardCallback;
    /// <summary>
    /// Results come back through LeaderboardCallback; a failure passes two nulls.
    /// </summary>
    public void GetTopNearleaderboard(int count, int higher, int lower)
    {
        RG_Async.RG_AsyncMultiplayer.Instance.GetNearByGameScores(Global_Leaderboard_ID, count, higher, lower, GLOBAL_TOP_NEAR_LIST);
    }

    void OnGetTopNearGameScoresSuccessEvent(RG_Async.RG_GameScores gamescores, string tag)
    {
        Debug.LogError("OnGetTopNearGameScoresSuccessEvent");
        if (LeaderboardCallback != null)
        {
            LeaderboardCallback(gamescores, tag);
        }

    }

    void OnGetTopNearGameScoresFailureEvent(int err, string code, string tag)
    {
        Debug.LogError("OnGetTopNearGameScoresFailureEvent");
        if (LeaderboardCallback != null)
        {
            LeaderboardCallback(null, null);
        }
    }
    #endregion
    #endregion


    #region SaveData
    const string RESETSERVERDATATAG = "RESETSERVERDATA";
    /// <summary>
    /// Uploads the current profile before LoadsaveData wipes local data and reloads into
    /// existing_login.
    /// </summary>
    public void ReLoadGame()
    {
        UpdatePlayerGameData();
        LoadsaveData();
    }
    /// <summary>
    /// Order matters: local prefs and stored data are wiped first, and the reload username is
    /// written after DeleteAll so it survives. The backend is told which login to restore before
    /// logging out and unsubscribing. Managers are destroyed and prefs saved before the loading
    /// scene is requested, with bootstrap set as the next level.
    /// </summary>
    public void LoadsaveData()
    {
        PlayerPrefs.DeleteAll();
        ZalreLia.PluginsManager.DeleteZalreLiaData();

        UpdatePlayerGameData();

        if (SingletonManager<TutorialManager>.Get != null)
        {
            GameObject.Destroy(SingletonManager<TutorialManager>.Get.gameObject);
        }
        if (existing_login != null)
        {
            PlayerPrefs.SetString(RELOAD_EXISTING_USERNAME, existing_login.userName);
            ISRELOADGAME = true;
            RG_Async.RG_AsyncMultiplayer.Instance.SaveLogin(existing_login.userName);
        }
        RG_Async.RG_AsyncMultiplayer.Instance.Logout();
        OnDisable();
        Clear();
        PlayerPrefs.Save();
        SingletonManager<GlobalManager>.Get.ResetGame();
        OnGetBattleLogSessionsEvent = null;
        GameObject.Destroy(SingletonManager<GlobalManager>.Get.gameObject);
        GameObject.Destroy(UnibillIAPManager.Instance.gameObject);
        PlayerPrefs.SetString("NextLevelToLoad", "bootstrap");
        Application.LoadLevel("loading");
        Application.LoadLevel(0);
    }
    /// <summary>
    /// Resets cached identity fields so a reloaded session starts without the previous player's
    /// names.
    /// </summary>
    public void Clear()
    {
        m_Email = string.Empty;
        m_FirstName = string.Empty;
        m_LastName = string.Empty;
        m_Sex = string.Empty;

        m_Country = string.Empty;
        m_City = string.Empty;
        m_State = string.Empty;

        m_Username = string.Empty;
        m_name = string.Empty;
    }

    /// <summary>
    /// Confirmation only; accepting starts ResetProfileScores.
    /// </summary>
    public void Clear_LocalServer_Data()
    {
        string title = ScriptLocalization.Get("key_cleardata_title");
        string body = ScriptLocalization.Get("key_cleardata_desc");
        SimpleYesNoPopup _yesno = (SimpleYesNoPopup)PopupController.Instance.ActivatePopup("SimpleYesNoPopup");
        _yesno.SetPopUpInformationwithoutlocalize(title, body,
            ResetProfileScores, DeactivatePopup, ScriptLocalization.Get("key_nolabel"), ScriptLocalization.Get("key_yeslabel"));

    }

    /// <summary>
    /// Starts the server reset chain: zeroed scores with RESETSERVERDATA lead
    /// OnUpdateProfileScoresSuccessEvent to upload a default profile with the same tag, whose
    /// success calls ResetGame.
    /// </summary>
    public void ResetProfileScores()
    {
        PopupController.Instance.ActivatePopup("RevengeLoading");
        Dictionary<string, string> a = new Dictionary<string, string>();
        a.Add("rank", "0");
        a.Add("x1", "0.0");
        a.Add("x2", "0.0");
        a.Add("x3", "0.0");
        a.Add("x4", "0.0");
        a.Add("x5", "0.0");
        a.Add("rp","0.0");
        RG_Async.RG_AsyncMultiplayer.Instance.UpdateProfileScores(m_Username, a, RESETSERVERDATATAG);
    }
    /// <summary>
    /// Like LoadsaveData, but it reloads into the current m_Username, marks LegalInfoPopUpAccepted
    /// after the wipe so it survives, and sets AndroidPermission as the next level.
    /// </summary>
    public void ResetGame()
    {
        PlayerPrefs.DeleteAll();
        ZalreLia.PluginsManager.DeleteZalreLiaData();
        PlayerPrefs.SetString(RELOAD_EXISTING_USERNAME, m_Username);
        ISRELOADGAME = true;
        if (SingletonManager<TutorialManager>.Get != null)
        {
            GameObject.Destroy(SingletonManager<TutorialManager>.Get.gameObject);
        }
        GameObject.Destroy(UnibillIAPManager.Instance.gameObject);
        RG_Async.RG_AsyncMultiplayer.Instance.SaveLogin(m_Username);
        RG_Async.RG_AsyncMultiplayer.Instance.Logout();
        OnDisable();
        Clear();
        SingletonManager<GlobalManager>.Get.ResetGame();
        OnGetBattleLogSessionsEvent = null;
        GameObject.Destroy(SingletonManager<GlobalManager>.Get.gameObject);
        GameObject.Destroy(UnibillIAPManager.Instance.gameObject);
        PlayerPrefs.SetInt("LegalInfoPopUpAccepted", 1);
        PlayerPrefs.SetString("NextLevelToLoad", "AndroidPermission");
        Application.LoadLevel("loading");
    }

    /// <summary>
    /// Deletes every file and subfolder below path but keeps path itself; returns whether it
    /// existed. Example: path/a.txt and path/sub/b.txt leave only an empty path.
    /// </summary>
    static bool TryClearFolder(string path)
    {
        bool exists = Directory.Exists(path);
        if (exists)
        {
            Array.ForEach(Directory.GetFiles(path), File.Delete);
            Array.ForEach(Directory.GetDirectories(path), delegate (string childPath)
            {
                TryClearFolder(childPath);
                Directory.Delete(childPath);
            });
        }
        return exists;
    }
    /// <summary>
    /// Only the reset tag is acted on: a fresh default profile is saved and uploaded with the same
    /// tag to continue the reset chain.
    /// </summary>
    void OnUpdateProfileScoresSuccessEvent(RG_ProfileScores scores, string tag)
    {
        if (tag == RESETSERVERDATATAG)
        {
            SingletonManager<GlobalManager>.Get.m_playerProfile = null;
            SingletonManager<GlobalManager>.Get.m_playerProfile = new PlayerProfile();
            SingletonManager<GlobalManager>.Get.SetDefaultDataForPlayer();
            SingletonManager<GlobalManager>.Get.m_playerProfile.SavePlayerData();
            UpdatePlayerGameData(tag);
        }
    }

    void OnUpdateProfileScoresFailureEvent(int err, string msg, string tag)
    {

    }
    /// <summary>
    /// Same upload as the parameterless overload but with the caller's tag, which the saved-data
    /// success handler checks, and without the local currency save.
    /// </summary>
    public void UpdatePlayerGameData(string tag)
    {
        if (SingletonManager<GlobalManager>.Get.m_playerProfile != null)
        {
            string _playerdata = CompressedDataObject(SingletonManager<GlobalManager>.Get.m_playerProfile);
            Dictionary<string, string> myProfile = new Dictionary<string, string>();
            myProfile.Add(constPlayerData, _playerdata);
            RG_Async.RG_AsyncMultiplayer.Instance.UpdatePlayerSavedData(myProfile, tag);
        }
    }
    #endregion
}
