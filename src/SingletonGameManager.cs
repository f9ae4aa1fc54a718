/*
 * Keeps one persistent manager alive across scenes that owns the player's saved progress and
 * settings. The first instance to wake registers itself as instance and survives scene loads. It
 * then caps the frame rate, loads the save file or creates it with defaults, and schedules splash
 * removal and Play Games sign-in four seconds later. It also unlocks the end-story button once
 * every level is done. Other scripts edit levelProgressInstance through instance and persist it
 * with SaveGameData, which rewrites the whole object to the same file that quitting writes.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using GameOverNativeiOS;

public class SingletonGameManager : MonoBehaviour {

    /// <summary>
    /// Set by the first instance to reach Awake; every other script reaches the save data through
    /// it.
    /// </summary>
    public static SingletonGameManager instance;

    /// <summary>
    /// Number of levels seeded into a new save. An existing save file is not resized to match.
    /// </summary>
    [SerializeField] private int totalLevels = 18;
    public LevelProgress levelProgressInstance = new LevelProgress();

    /// <summary>
    /// Stays true until the splash screen is dismissed; StartStoryEndGameCentreLogin waits for it
    /// to clear.
    /// </summary>
    public bool firstTimeInMenu = true;

    public bool hasAchievedMore = false;

    private float deltaTime = 0.0f;
    public Text fpsText;

    public Promotions currentPromotion = Promotions.DEFAULTLISTING;

    public List<string> pushNotifCollection = new List<string>();

   

    private void Awake(){
        Singleton();
    }

    private void Start() {

        ChangeLanguageOfAllCurrentScene();
    }

    private void LateUpdate() {


    }

    /// <summary>
    /// Writing on quit keeps setting changes such as music, haptics and language, which are
    /// otherwise held in memory only.
    /// </summary>
    private void OnApplicationQuit() {

        SaveGameData();

    }

    /// <summary>
    /// A second manager arriving with a later scene finds instance already set and destroys its
    /// whole GameObject, so FileSetup and the other startup calls run only for the first instance.
    /// </summary>
    private void Singleton() {
        if (instance == null) {
            instance = this;

            DontDestroyOnLoad( instance );

            SingletonCalls();
        }
        else if ( instance != null ) {
            Destroy( gameObject );
        }
    }

    /// <summary>
    /// Order matters: FileSetup must load the save before allLevelCompleted is read below.
    /// </summary>
    private void SingletonCalls() {

        FrameRateSetup();

        FileSetup();

        FirstTimeStoryStart();

        if (levelProgressInstance.allLevelCompleted)
        {
            EnableEndStory();
        }
    }

    private void FirstTimeStoryStart()
    {
        // Delayed four seconds by Invoke; the string must match the method name exactly or nothing
        // runs.
        Invoke("DisableSplashScreen", 4);
    }

    private void LoadStoryStart() {

        firstTimeInMenu = false;
        SceneManager.LoadScene(19);

    }

    /// <summary>
    /// Looks up the MenuController in the scene loaded at Awake time; reached only when the save
    /// says every level is complete.
    /// </summary>
    private void EnableEndStory()
    {
        MenuController menuController = FindObjectOfType<MenuController>();

        menuController.EnableEndStoryButtonInteraction();
    }

    /// <summary>
    /// Hides the object tagged "Splash" if it is showing, marks the menu as no longer first-time,
    /// then starts sign-in, so sign-in always follows the splash.
    /// </summary>
    private void DisableSplashScreen() {

        GameObject splash = GameObject.FindGameObjectWithTag( "Splash" );

        if (splash.activeInHierarchy ) {
            splash.SetActive( false );
        }

        firstTimeInMenu = false;

        GameCenterLogin();

    }

    /// <summary>
    /// Installs Play Games as the Social platform with a default configuration and asks the user to
    /// sign in. It is skipped when the user is already signed in, so repeat calls do nothing.
    /// </summary>
    private void GameCenterLogin() {
        if ( !Social.localUser.authenticated ) {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .Build();
            PlayGamesPlatform.InitializeInstance( config );
            PlayGamesPlatform.Activate();

            Social.localUser.Authenticate( ( bool success ) => {
                if ( success ) {
                    Debug.Log( "FAuthenticated" );
                }
                else {
                    Debug.Log( "Failed to authenticate" );
                }


            } );
        }
    }

    private void ShowFPS() {
        // Exponential smoothing moves the average 10% toward the new frame time each frame. For
        // example, a smoothed 0.0166667 s displays "16.7 ms (60 fps)".
        deltaTime += ( Time.unscaledDeltaTime - deltaTime ) * 0.1f;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        fpsText.text = string.Format( "{0:0.0} ms ({1:0.} fps)", msec, fps );
    }



    /// <summary>
    /// Either creates the save file from defaults (levels 1 to 3 unlocked, language from the
    /// device) and writes it at once, or replaces levelProgressInstance wholesale with the saved
    /// object. LevelProgress field initializers therefore matter only for a new save.
    /// </summary>
    private void FileSetup() {

        if ( !File.Exists( DataPath() ) ) {
            FileStream file = File.Create( DataPath() );

            BinaryFormatter bFormatter = new BinaryFormatter();

            DefaultLevelSetup();

            levelProgressInstance.currentLanguage = DefaultLanguageFromSystem();

            bFormatter.Serialize( file, levelProgressInstance );
            file.Close();
        }
        else if ( File.Exists( DataPath() ) ) {
            FileStream file = File.Open( DataPath(), FileMode.Open );

            BinaryFormatter bFormatter = new BinaryFormatter();

            levelProgressInstance = ( LevelProgress ) bFormatter.Deserialize( file );
            file.Close();
        }
    }

    /// <summary>
    /// Single file path shared by every load and save here, under Unity's per-app persistent data
    /// folder.
    /// </summary>
    private static string DataPath() {

        return Application.persistentDataPath + "/lost-ronin-saves";
    }

    private void FrameRateSetup() {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Keys are i + 1, so 18 levels fill keys 1 to 18 and unlock 1, 2 and 3. Dictionary.Add throws
    /// on an existing key, so this relies on the empty storage of a new LevelProgress.
    /// </summary>
    private void DefaultLevelSetup() {

        for ( int i = 0 ; i < totalLevels ; i++ ) {
            if ( i == 0 || i == 1 || i == 2) {     //Sample Unlocked levels
                LevelProgress.LevelProperties newLevelProperties = new LevelProgress.LevelProperties();
                newLevelProperties.isUnlocked = true;
                newLevelProperties.completeAmount = 0;
                newLevelProperties.totalAttempts = 0;
                newLevelProperties.lastDeathPlaceX = 0;

                levelProgressInstance.levelProgressStorage.Add( i + 1, newLevelProperties );
            }
            else {
                LevelProgress.LevelProperties newLevelProperties = new LevelProgress.LevelProperties();
                newLevelProperties.isUnlocked = false;
                newLevelProperties.completeAmount = 0;
                newLevelProperties.totalAttempts = 0;
                newLevelProperties.lastDeathPlaceX = 0;

                levelProgressInstance.levelProgressStorage.Add( i + 1, newLevelProperties );
            }
        }
    }

    private void ChangeLanguageOfAllCurrentScene() {


        TextLanguageController[] textLanguageControllersInCurrentScene = FindObjectsOfType<TextLanguageController>();
        BanglaNumber[] banglaNumbers = FindObjectsOfType<BanglaNumber>();

        foreach (TextLanguageController text in textLanguageControllersInCurrentScene) {
            text.AssignLanguagewiseText();
        }

        foreach ( BanglaNumber banglaNumber in banglaNumbers ) {
            banglaNumber.TranslateNumbers();
        }

   


    }


    private void RegisterForNotif()
    {

    }
    
    private void SetNotif()
    {
       
    }
    
    private void PushNotificationSender() {
        for ( int i = 1 ; i <= 40 ; i++ ) {
            PushNotificationScheduler( i * ( 72f ) );
        }
    }

    // Time is set with hours --------

    private void PushNotificationScheduler( double hours ) {
       
    }

    /// <summary>
    /// Advances one step through the promotion values and stays on the third once it is reached.
    /// </summary>
    public void SwitchPromotion() {

        if ( currentPromotion == Promotions.DEFAULTLISTING ) {
            currentPromotion = Promotions.DORVIZA_PROFILE;
        }

        else if ( currentPromotion == Promotions.DORVIZA_PROFILE ) {
            currentPromotion = Promotions.MUKTICAMP;
        }

    }

    /// <summary>
    /// Maps Unity's reported device language to the Languages enum. Generic Chinese falls to
    /// Simplified and any unlisted language falls to English.
    /// </summary>
    public Languages DefaultLanguageFromSystem() {

        switch ( Application.systemLanguage ) {
            case SystemLanguage.Spanish:
                return Languages.SPANISH;
            case SystemLanguage.ChineseTraditional:
                return Languages.CHINESE_TRADITIONAL;
            case SystemLanguage.ChineseSimplified:
                return Languages.CHINESE_SIMPLIFIED;
            case SystemLanguage.Japanese:
                return Languages.JAPANESE;
            case SystemLanguage.Korean:
                return Languages.KOREAN;
            case SystemLanguage.French:
                return Languages.FRENCH;
            case SystemLanguage.Portuguese:
                return Languages.PORTUGUESE;
            case SystemLanguage.German:
                return Languages.GERMAN;
            case SystemLanguage.Russian:
                return Languages.RUSSIAN;
            case SystemLanguage.Arabic:
                return Languages.ARABIC;
            case SystemLanguage.Finnish:
                return Languages.FINNISH;
            case SystemLanguage.Danish:
                return Languages.DANISH;
            case SystemLanguage.Dutch:
                return Languages.DUTCH;
            case SystemLanguage.Greek:
                return Languages.GREEK;
            case SystemLanguage.Italian:
                return Languages.ITALIAN;
            case SystemLanguage.Norwegian:
                return Languages.NORWEGIAN;
            case SystemLanguage.Swedish:
                return Languages.SWEDISH;
            case SystemLanguage.Thai:
                return Languages.THAI;
            case SystemLanguage.Turkish:
                return Languages.TURKISH;
            case SystemLanguage.Ukrainian:
                return Languages.UKRAINIAN;
            case SystemLanguage.Vietnamese:
                return Languages.VIETNAMESE;
            case SystemLanguage.Indonesian:
                return Languages.INDONESIAN;
            case SystemLanguage.Chinese:
                return Languages.CHINESE_SIMPLIFIED;
            // When Unity cannot identify the language, the native iOS plugin is asked for the
            // language code, and "ms" selects Malay.
            case SystemLanguage.Unknown:

                if (IOSNative.GetSystemLanguage() == "ms")
                {
                    return Languages.MALAY; 
                    
                } else
                {
                    return Languages.ENGLISH; 
                }
                
            default:
                return Languages.ENGLISH;
        }

    }





    /// <summary>
    /// Overwrites the existing save with the whole in-memory object. FileMode.Open throws if the
    /// file is missing, so FileSetup must have run first.
    /// </summary>
    public virtual void SaveGameData() {
        FileStream file = File.Open( DataPath(), FileMode.Open );

        BinaryFormatter bFormatter = new BinaryFormatter();
        bFormatter.Serialize( file, levelProgressInstance );
        file.Close();
    }



    /// <summary>
    /// Hands one level's record to a coroutine instead of writing it in this frame. The struct is
    /// passed by value, so later edits by the caller do not reach the save.
    /// </summary>
    public virtual void SaveGameData( int sceneKey, LevelProgress.LevelProperties properties ) {
        

        BinaryFormatter bFormatter = new BinaryFormatter();

        StartCoroutine(FrameOptimization(sceneKey, properties, bFormatter));
    }

    IEnumerator FrameOptimization( int sceneKey, LevelProgress.LevelProperties properties, BinaryFormatter bFormatter )
    {
        // Each step waits for a frame's end, spreading the update, the bookkeeping and the disk
        // write over separate frames.
        yield return new WaitForEndOfFrame();
        
        // Only existing keys are updated; an unknown level number is not added, but
        // lastLevelPlayed still takes it.
        if (levelProgressInstance.levelProgressStorage.ContainsKey( sceneKey )) {

         levelProgressInstance.levelProgressStorage[sceneKey] = properties;
            
        }

        yield return new WaitForEndOfFrame();


        levelProgressInstance.lastLevelPlayed = sceneKey;

        yield return new WaitForEndOfFrame();

        FileStream file = File.Open( DataPath(), FileMode.Open );
        bFormatter.Serialize( file, levelProgressInstance );
        file.Close();
            
        yield return new WaitForEndOfFrame();
    }


    /// <summary>
    /// Discards the in-memory progress and replaces it with what is on disk; unsaved changes are
    /// lost.
    /// </summary>
    public void LoadGameData() {

        FileStream file = File.Open( DataPath(), FileMode.Open );

        BinaryFormatter bFormatter = new BinaryFormatter();

        levelProgressInstance = ( LevelProgress ) bFormatter.Deserialize( file );
        file.Close();
    }
    

    /// <summary>
    /// Reports 100 percent progress, which marks the achievement as unlocked; the callback only
    /// logs the outcome.
    /// </summary>
    public void SubmitAchievements( string id ) {
        Social.ReportProgress( id, 100, ( bool result ) => {
            if ( result ) {
                Debug.Log( "Reported achievement" );
            }
            else {
                Debug.Log( "Failed to report achievement" );
            }
        } );
    }

    /// <summary>
    /// Any status other than MUSIC_ON becomes MUSIC_ON. Nothing is written to disk here.
    /// </summary>
    public void ChangeMusicStatus() {
        if (levelProgressInstance.currentMusicStatus == MusicStatus.MUSIC_ON) {

            levelProgressInstance.currentMusicStatus = MusicStatus.MUSIC_OFF;
        }
        else {
            levelProgressInstance.currentMusicStatus = MusicStatus.MUSIC_ON;
        }
    }

    public void ChangeHapticStatus() {

        if ( levelProgressInstance.currentHapticStatus == HapticStatus.HAPTIC_ON ) {
            levelProgressInstance.currentHapticStatus = HapticStatus.HAPTIC_OFF;
        }
        else {
            levelProgressInstance.currentHapticStatus = HapticStatus.HAPTIC_ON;
        }
    }

    /// <summary>
    /// Stores the choice, logs an analytics event and re-renders the current scene's text. The
    /// choice reaches disk with the next save.
    /// </summary>
    public void ChangeLanguage( Languages language) {

        levelProgressInstance.currentLanguage = language;


        GoogleAnalyticsManager.instance.googleAnalytics.LogEvent("Button Click", "Button Clicked", "Language : " + language.ToString(),0);

        ChangeLanguageOfAllCurrentScene();

    }

    public void StartStoryEndGameCentreLogin()
    {
        if (!levelProgressInstance.gameRunningForFirstTime && !firstTimeInMenu)
        {
            GameCenterLogin();
        }
    }
}
