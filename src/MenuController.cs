/*
 * Drives the world-selection menu: the camera sits over one of six worlds, and a swipe, the arrow
 * buttons or the last played level decide which one. Once a world is chosen, only that world's
 * level buttons or its purchase buttons are shown. Awake caches each world's x position and the
 * SingletonGameManager. Start then reads saved progress and the music, haptic and language
 * settings from levelProgressInstance, wires the button listeners and fills the completion bars.
 * Each frame, Update handles Escape and swipes. currentWorld is shared by the swipe, button and
 * camera code and indexes the world, position and holder lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;
using ArabicSupport;
using UnityEngine.Purchasing;

public class MenuController : MonoBehaviour
{

    private enum MenuStates
    {
        ON_WORLD_1,
        ON_WORLD_2,
        ON_WORLD_3,
        ON_WORLD_4,
        ON_WORLD_5,
        ON_WORLD_6
    }

    [SerializeField] private MenuStates currentMenuState;
    /// <summary>
    /// Local copies of the saved settings, refreshed from the manager each time the matching button
    /// colour is updated.
    /// </summary>
    [SerializeField] private MusicStatus currentMusicStatus;
    [SerializeField] private HapticStatus currentHapticStatus;

    private bool isClicked = false;
    private float initialMousePositionX = 0;

    private GameObject mainCamera;
    private bool hasChangedState = false;

    /// <summary>
    /// The step, -1, 0 or +1, applied to currentWorld by the last swipe, drag or arrow button.
    /// </summary>
    private int nextWorldDelta = 0;

    /// <summary>
    /// Press and release points of the current touch or click; Swipe compares them on release.
    /// </summary>
    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;

    private SingletonGameManager sgm;

    public GameObject loadingScreen;
    /// <summary>
    /// Index from 0 to 5 of the world the camera is over; Swipe and the arrow buttons keep it
    /// inside that range.
    /// </summary>
    public int currentWorld = 0;
    public Button endStory;
    public Color ONColor;
    public Color OFFColor;
    public GameObject settingsPanel;
    public GameObject exitMenu;
    public GameObject worldPanelForSettings;
    public GameObject mukticampPromotion;
    public GameObject dorvizaPromotion;

    /// <summary>
    /// Thresholds on the normalised swipe vector: x must exceed swipeRateFactorX in size and y must
    /// stay within plus or minus swipeRateFactorY. With 0.5, a swipe of (-100, 40) normalises to
    /// about (-0.93, 0.37) and counts as a leftward swipe.
    /// </summary>
    [SerializeField] private float swipeRateFactorX = 0.5f;
    [SerializeField] private float swipeRateFactorY = 0.5f;

    [SerializeField] private float cameraSpeed = 5.0f;

    [SerializeField] private List<GameObject> worldObjectsInMenu = new List<GameObject>();
    /// <summary>
    /// Filled in Awake in the same order as worldObjectsInMenu, so index i is world i's x.
    /// </summary>
    private List<float> worldPositionX = new List<float>();

    /// <summary>
    /// These two lists run in parallel with one entry per world, and both are indexed by
    /// currentWorld.
    /// </summary>
    [SerializeField] private List<GameObject> LevelButtonHolder = new List<GameObject>();
    [SerializeField] private List<GameObject> levelPurchaseButtonHolder = new List<GameObject>();
    [SerializeField] private List<Button> swipeIndicators = new List<Button>();

    [SerializeField] private List<Image> levelCompletionFillers = new List<Image>();

    [SerializeField] private List<Button> languageButtons = new List<Button>();
    [SerializeField] private List<Button> onOffButtons = new List<Button>();

    /// <summary>
    /// completeAmount of each stored level, in the order the storage dictionary enumerates its
    /// values; FillLevelCompletion pairs entry i with filler i.
    /// </summary>
    private List<int> levelCompletionAmount = new List<int>();

    /// <summary>
    /// True while settings is closed; SettingsSwitcher flips it on each open or close.
    /// </summary>
    private bool currentSetting = true;
    // Use this for initialization
    void Awake()
    {
        // Captured here so that Start, through ManualCameraPositionChange, finds worldPositionX
        // already filled.
        mainCamera = Camera.main.gameObject;
        foreach (var obj in worldObjectsInMenu)
        {
            worldPositionX.Add(obj.transform.position.x);
        }

        // Looked up once; almost every method below dereferences it.
        sgm = FindObjectOfType<SingletonGameManager>();
    }

    void Start()
    {
        // Amounts must be loaded before FillLevelCompletion reads them further down.
        GetFillAmountFromSingletonManager();

        // Sets currentWorld and the camera from the last played level before EnableSwipeIndicator
        // runs at the end of Start.
        ManualCameraPositionChange(sgm.levelProgressInstance.lastLevelPlayed);

        currentMusicStatus = sgm.levelProgressInstance.currentMusicStatus;
        currentHapticStatus = sgm.levelProgressInstance.currentHapticStatus;

        OnOffButtonsDelegates();
        LanguageButtonDelegates();
        MusicButtonColorChange();
        HapticButtonColorChange();
        ChangeLanguageButtonColors();
        DisableSplashScreen();

        SwipeAlternativeButtonDelegates();

        FillLevelCompletion();

        sgm.StartStoryEndGameCentreLogin();

        // Shows one promotion panel for the current promotion; with any other value both panels
        // keep their scene state. SwitchPromotion runs only after the panels are chosen.
        if (sgm.currentPromotion == Promotions.MUKTICAMP_MARK10)
        {
            mukticampPromotion.SetActive(true);
            dorvizaPromotion.SetActive(false);
        }
        else if (sgm.currentPromotion == Promotions.DORVIZA_PROFILE)
        {
            mukticampPromotion.SetActive(false);
            dorvizaPromotion.SetActive(true);
        }

        sgm.SwitchPromotion();

        EnableSwipeIndicator();
    }

    void Update()
    {
        AndroidBackButtonHandle();

        Swipe();
    }

    void LateUpdate()
    {
    }

    /// <summary>
    /// Escape closes the exit menu if it is open. Otherwise it closes settings through
    /// SettingsSwitcher, so currentSetting stays in step, or else it opens the exit menu.
    /// worldPanelForSettings sits behind whichever panel is open.
    /// </summary>
    private void AndroidBackButtonHandle()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (exitMenu.activeInHierarchy)
            {
                worldPanelForSettings.SetActive(false);
                exitMenu.SetActive(false);
            }
            else if (settingsPanel.activeInHierarchy)
            {
                worldPanelForSettings.SetActive(false);
                SettingsSwitcher();
            }
            else
            {
                worldPanelForSettings.SetActive(true);
                exitMenu.SetActive(true);
            }
        }
    }

    private void GetFillAmountFromSingletonManager()
    {
        // Cleared first so that repeated calls after each world change do not grow the list.
        levelCompletionAmount.Clear();
        foreach (var item in sgm.levelProgressInstance.levelProgressStorage.Values)
        {
            levelCompletionAmount.Add(item.completeAmount);
        }
    }

    /// <summary>
    /// Inactive fillers are skipped. The last played level's filler is animated up from zero
    /// instead of set at once, but only when the manager reports more progress and this is not the
    /// first menu visit. The flag is cleared so the animation plays once.
    /// </summary>
    private void FillLevelCompletion()
    {
        for (int i = 0; i < levelCompletionFillers.Count; i++)
        {
            if (levelCompletionFillers[i].gameObject.activeInHierarchy)
            {
                if (sgm.hasAchievedMore && !sgm.firstTimeInMenu && sgm.levelProgressInstance.lastLevelPlayed == i + 1)
                {
                    levelCompletionFillers[i].fillAmount = 0;

                    sgm.hasAchievedMore = false;

                    StartCoroutine(AnimateAmountCompleted(i));

                    continue;
                }
                levelCompletionFillers[i].fillAmount = CalculateFillAmount(levelCompletionAmount[i]);
            }
        }
    }

    /// <summary>
    /// After a half-second pause, raises the fill by 0.005 per step while it is at or below the
    /// target, then stops. The 0.0001 s wait amounts to about one step per frame, so reaching 0.5
    /// takes about 100 steps and ends just above the target.
    /// </summary>
    private IEnumerator AnimateAmountCompleted(int i)
    {
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            if (levelCompletionFillers[i].fillAmount <= CalculateFillAmount(levelCompletionAmount[i]))
            {
                levelCompletionFillers[i].fillAmount += 0.005f;
                yield return new WaitForSeconds(0.0001f);
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Buckets a completion percentage into bar levels: 0 gives 0, 1–33 gives 0.17, 34–50 gives
    /// 0.5, 51–67 gives 0.67, 68–99 gives 0.83 and exactly 100 gives 1. For example, 40 gives 0.5.
    /// Negative values and values above 100 fall through to 0.
    /// </summary>
    private float CalculateFillAmount(int amount)
    {
        if (amount == 0)
        {
            return 0f;
        }
        else if (amount > 0 && amount <= 33)
        {
            return 0.17f;
        }
        else if (amount > 33 && amount <= 50)
        {
            return 0.5f;
        }
        else if (amount > 50 && amount <= 67)
        {
            return 0.67f;
        }
        else if (amount > 67 && amount <= 99)
        {
            return 0.83f;
        }
        else if (amount == 100)
        {
            return 1f;
        }
        return 0f;
    }

    private void PlayerInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            OnMouseDownActions();
        }

        else if (Input.GetMouseButtonUp(0))
        {
            OnMouseUpActions();
        }
    }

    /// <summary>
    /// Pulls the camera toward the current world's x shifted by cameraSpeed, on the side the
    /// pointer has moved from the press point, and records the matching step in nextWorldDelta. At
    /// the first or last world, a pull past the end is replaced by easing back onto the world
    /// itself.
    /// </summary>
    private void OnMouseDragActions()
    {
        if (Input.mousePosition.x < initialMousePositionX)
        {
            if (mainCamera.transform.position.x != worldObjectsInMenu[5].transform.position.x)
            {
                nextWorldDelta = 1;
                float currentMouseX = Input.mousePosition.x;
                if (Input.mousePosition.x - currentMouseX < 0.2f)
                {
                    CameraTranslation(cameraSpeed);
                }
                return;
            }
        }
        if (Input.mousePosition.x > initialMousePositionX)
        {
            if (mainCamera.transform.position.x != worldObjectsInMenu[0].transform.position.x)
            {
                nextWorldDelta = -1;
                float currentMouseX = Input.mousePosition.x;
                if (Input.mousePosition.x - currentMouseX > -0.2f)
                {
                    CameraTranslation(-cameraSpeed);
                }
                return;
            }
        }
        if (mainCamera.transform.position.x == worldObjectsInMenu[5].transform.position.x || mainCamera.transform.position.x == worldObjectsInMenu[0].transform.position.x)
        {
            nextWorldDelta = 0;
            CameraTranslation(0);
        }
    }

    /// <summary>
    /// Applies nextWorldDelta and snaps the camera; it relies on the drag handler having set a
    /// nonzero step only where a neighbouring world exists.
    /// </summary>
    private void OnMouseUpActions()
    {
        isClicked = false;
        initialMousePositionX = 0;
        currentWorld += nextWorldDelta;
        mainCamera.transform.position = new Vector3(worldObjectsInMenu[currentWorld].transform.position.x, mainCamera.transform.position.y, mainCamera.transform.position.z);
        EnableLevelSelectorOfSelectedWorld(currentWorld);
        GetFillAmountFromSingletonManager();
    }

    /// <summary>
    /// Index 0 is the previous-world button and 1 the next-world button, as wired in
    /// SwipeAlternativeButtonDelegates; each is hidden at the end it cannot move past.
    /// </summary>
    private void EnableSwipeIndicator()
    {
        if (currentWorld == 0)
        {
            swipeIndicators[0].gameObject.SetActive(false);
            swipeIndicators[1].gameObject.SetActive(true);
        }
        else if (currentWorld == 5)
        {
            swipeIndicators[0].gameObject.SetActive(true);
            swipeIndicators[1].gameObject.SetActive(false);
        }
        else
        {
            swipeIndicators[0].gameObject.SetActive(true);
            swipeIndicators[1].gameObject.SetActive(true);
        }
    }

    private void OnMouseDownActions()
    {
        isClicked = true;
        initialMousePositionX = Input.mousePosition.x;
    }

    private bool IsMouseMoving()
    {
        return !(Input.GetAxis("Mouse X") == 0);
    }

    /// <summary>
    /// Moves the camera a tenth of the way to the target on each call, so calls over successive
    /// frames ease it in; delta offsets the target from the current world's cached x.
    /// </summary>
    private void CameraTranslation(float delta)
    {
        mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position,
                                            new Vector3(worldPositionX[currentWorld] + delta,
                                            mainCamera.transform.position.y,
                                            mainCamera.transform.position.z),
                                            0.1f);
    }

    private void OnOffButtonsDelegates()
    {
        // Button 0 is music and button 1 is haptics; the two colour methods use the same order.
        onOffButtons[0].onClick.AddListener(() => { ChangeMusicStatus(); });
        onOffButtons[1].onClick.AddListener(() => { ChangeHapticStatus(); });
    }

    void ChangeHapticStatus()
    {
        sgm.ChangeHapticStatus();
        HapticButtonColorChange();
    }

    void ChangeMusicStatus()
    {
        // The manager flips the status first, so the audio controller and the button colour below
        // read the new value.
        sgm.ChangeMusicStatus();

        FindObjectOfType<AudioController>().ChangeAudio();

        MusicButtonColorChange();
    }

    void MusicButtonColorChange()
    {
        // Reads the saved status rather than keeping its own, so the colour follows the manager's
        // value.
        currentMusicStatus = sgm.levelProgressInstance.currentMusicStatus;
        if (currentMusicStatus == MusicStatus.MUSIC_ON)
        {
            onOffButtons[0].GetComponentInChildren<Text>().color = ONColor;
        }
        else
        {
            onOffButtons[0].GetComponentInChildren<Text>().color = OFFColor;
        }
    }

    void HapticButtonColorChange()
    {
        currentHapticStatus = sgm.levelProgressInstance.currentHapticStatus;
        if (currentHapticStatus == HapticStatus.HAPTIC_ON)
        {
            onOffButtons[1].GetComponentInChildren<Text>().color = ONColor;
        }
        else
        {
            onOffButtons[1].GetComponentInChildren<Text>().color = OFFColor;
        }
    }

    void LanguageButtonDelegates()
    {
        // Button index i is treated as Languages value i here and in ChangeLanguageButtonColors.
        for (int i = 0; i < languageButtons.Count; i++)
        {
            ButtonDelegate(i);
        }
    }

    private void SwipeAlternativeButtonDelegates()
    {
        swipeIndicators[0].onClick.AddListener(() => { GotoPreviousWorld(); });
        swipeIndicators[1].onClick.AddListener(() => { GotoNextWorld(); });
    }

    private void GotoPreviousWorld()
    {
        // Steps back unless the camera sits exactly on the first world. The analytics event and
        // ChangesUponSwipe run either way, so a press at the end only re-snaps the camera and logs
        // again.
        if (mainCamera.transform.position.x != worldObjectsInMenu[0].transform.position.x)
        {
            nextWorldDelta = -1;
            currentWorld += nextWorldDelta;
        }
        GoogleAnalyticsManager.instance.googleAnalytics.LogEvent("Button Click", "Button Clicked", "Go To Previous World Button", 0);
        ChangesUponSwipe();
    }

    private void GotoNextWorld()
    {
        // Same as GotoPreviousWorld, mirrored for the last world at index 5.
        if (mainCamera.transform.position.x != worldObjectsInMenu[5].transform.position.x)
        {
            nextWorldDelta = 1;
            currentWorld += nextWorldDelta;
        }
        GoogleAnalyticsManager.instance.googleAnalytics.LogEvent("Button Click", "Button Clicked", "Go To Next World Button", 0);
        ChangesUponSwipe();
    }

    private void ButtonDelegate(int i)
    {
        // Because i is a parameter of this method, each listener captures its own copy; a lambda
        // written directly in the for loop would share the single loop variable.
        languageButtons[i].onClick.AddListener(() => { ChangeLanguage((Languages)i); });

        if (i == (int)Languages.ARABIC)
        {
            // The Arabic label text is reshaped with ArabicFixer before display.
            languageButtons[i].GetComponentInChildren<Text>().text = ArabicFixer.Fix(languageButtons[i].GetComponent<Text>().text, false, false);
        }
    }

    void ChangeLanguage(Languages lang)
    {
        sgm.ChangeLanguage(lang);
        ChangeLanguageButtonColors();
    }

    void ChangeLanguageButtonColors()
    {
        Languages currentLang = sgm.levelProgressInstance.currentLanguage;

        for (int i = 0; i < languageButtons.Count; i++)
        {
            if ((int)currentLang == i)
            {
                languageButtons[i].GetComponent<Text>().color = ONColor;
            }
            else
            {
                languageButtons[i].GetComponent<Text>().color = OFFColor;
            }
        }
    }

    private void DisableSplashScreen()
    {
        GameObject splash = GameObject.FindGameObjectWithTag("Splash");
        // The tagged object must exist, since its state is read. It is hidden only on later visits
        // to the menu; on the first visit it stays as the scene set it.
        if (!sgm.firstTimeInMenu && splash.activeInHierarchy)
        {
            splash.SetActive(false);
        }
    }

    /// <summary>
    /// Common tail of every world change: snaps the camera, swaps the level holders, reloads the
    /// amounts, updates the arrows and logs the 1-based world number, so index 2 is logged as
    /// "World : 3".
    /// </summary>
    private void ChangesUponSwipe()
    {
        mainCamera.transform.position = new Vector3(worldObjectsInMenu[currentWorld].transform.position.x, mainCamera.transform.position.y, mainCamera.transform.position.z);
        EnableLevelSelectorOfSelectedWorld(currentWorld);
        GetFillAmountFromSingletonManager();
        EnableSwipeIndicator();

        GoogleAnalyticsManager.instance.googleAnalytics.LogEvent("Screen Log", "World Screen", "World : " + (currentWorld + 1), currentWorld + 1);
    }

    private void Swipe()
    {
        // Swipes are ignored while the settings panel or the exit menu is open; only the release
        // does any work.
        if (!settingsPanel.activeInHierarchy && !exitMenu.activeInHierarchy)
        {
            if (Input.GetMouseButtonDown(0))
            {
                firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            }
            if (Input.GetMouseButtonUp(0))
            {
                secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

                currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                // Normalising makes the thresholds depend on direction, not on swipe length.
                currentSwipe.Normalize();

                // A leftward finger movement advances to the next world and a rightward one goes
                // back; the count checks keep currentWorld within 0 and Count - 1.
                if (currentSwipe.x < -swipeRateFactorX
                    && currentSwipe.y > -swipeRateFactorY && currentSwipe.y < swipeRateFactorY)
                {
                    if (currentWorld < worldObjectsInMenu.Count - 1)
                    {
                        nextWorldDelta = 1;
                        currentWorld += nextWorldDelta;
                    }
                }
                if (currentSwipe.x > swipeRateFactorX
                    && currentSwipe.y > -swipeRateFactorY && currentSwipe.y < swipeRateFactorY)
                {
                    if (currentWorld > 0)
                    {
                        nextWorldDelta = -1;
                        currentWorld += nextWorldDelta;
                    }
                }
                // Runs on every release, even a tap that changed nothing, re-snapping the camera
                // and refreshing the bars.
                ChangesUponSwipe();
                FillLevelCompletion();
            }
        }
    }

    private void ShowStoryStart()
    {
        // Reached by name through Invoke from LoadStoryStart.
        SceneManager.LoadScene("Beginning");
    }

    private void ShowStoryEnd()
    {
        SceneManager.LoadScene("Ending");
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void DontExitGame()
    {
        worldPanelForSettings.SetActive(false);
        exitMenu.SetActive(false);
    }

    public void SettingsSwitcher()
    {
        // While the exit menu is open, this closes the exit menu instead. Otherwise currentSetting
        // decides whether settings and its backing panel open or close.
        if (!exitMenu.activeInHierarchy)
        {
            if (currentSetting == true)
            {
                worldPanelForSettings.SetActive(true);
                settingsPanel.SetActive(true);
                currentSetting = !currentSetting;
            }
            else
            {
                worldPanelForSettings.SetActive(false);
                settingsPanel.SetActive(false);
                currentSetting = !currentSetting;
            }
        }
        else
        {
            DontExitGame();
        }
    }

    public void SettingButtonPressed()
    {
        GoogleAnalyticsManager.instance.googleAnalytics.LogEvent("Button Click", "Button Clicked", "Setting Button", 0);
    }

    /// <summary>
    /// Only the holders at the given index can be shown; every other world has both holders hidden,
    /// and world 0 always shows its level buttons. World n from 1 to 5 shows level buttons when
    /// levels 3n-2 to 3n are all at 100 or levels 3n+1 to 3n+3 are all unlocked; otherwise it shows
    /// its purchase buttons. For example, world 2 needs levels 4–6 complete or 7–9 unlocked. The
    /// storage must therefore hold keys 1 to 18.
    /// </summary>
    public void EnableLevelSelectorOfSelectedWorld(int currentLevelHolderIndex)
    {

        Dictionary<int, LevelProgress.LevelProperties> levelProgressStorage = FindObjectOfType<SingletonGameManager>().levelProgressInstance.levelProgressStorage;

        for (int i = 0; i < LevelButtonHolder.Count; i++)
        {
            if (i == currentLevelHolderIndex)
            {
                if (i == 0)
                {
                    LevelButtonHolder[i].SetActive(true);
                    levelPurchaseButtonHolder[i].SetActive(false);
                }
                else if (i == 1)
                {
                    if (((levelProgressStorage[1].completeAmount >= 100 && levelProgressStorage[2].completeAmount >= 100 && levelProgressStorage[3].completeAmount >= 100)) || (levelProgressStorage[4].isUnlocked && levelProgressStorage[5].isUnlocked && levelProgressStorage[6].isUnlocked))
                    {
                        LevelButtonHolder[i].SetActive(true);
                        levelPurchaseButtonHolder[i].SetActive(false);
                    }
                    else
                    {
                        LevelButtonHolder[i].SetActive(false);
                        levelPurchaseButtonHolder[i].SetActive(true);
                    }
                }
                else if (i == 2)
                {
                    if (((levelProgressStorage[4].completeAmount >= 100 && levelProgressStorage[5].completeAmount >= 100 && levelProgressStorage[6].completeAmount >= 100)) || (levelProgressStorage[7].isUnlocked && levelProgressStorage[8].isUnlocked && levelProgressStorage[9].isUnlocked))
                    {
                        LevelButtonHolder[i].SetActive(true);
                        levelPurchaseButtonHolder[i].SetActive(false);
                    }
                    else
                    {
                        LevelButtonHolder[i].SetActive(false);
                        levelPurchaseButtonHolder[i].SetActive(true);
                    }
                }
                else if (i == 3)
                {
                    if (((levelProgressStorage[7].completeAmount >= 100 && levelProgressStorage[8].completeAmount >= 100 && levelProgressStorage[9].completeAmount >= 100)) || (levelProgressStorage[10].isUnlocked && levelProgressStorage[11].isUnlocked && levelProgressStorage[12].isUnlocked))
                    {
                        LevelButtonHolder[i].SetActive(true);
                        levelPurchaseButtonHolder[i].SetActive(false);
                    }
                    else
                    {
                        LevelButtonHolder[i].SetActive(false);
                        levelPurchaseButtonHolder[i].SetActive(true);
                    }
                }
                else if (i == 4)
                {
                    if (((levelProgressStorage[10].completeAmount >= 100 && levelProgressStorage[11].completeAmount >= 100 && levelProgressStorage[12].completeAmount >= 100)) || (levelProgressStorage[13].isUnlocked && levelProgressStorage[14].isUnlocked && levelProgressStorage[15].isUnlocked))
                    {
                        LevelButtonHolder[i].SetActive(true);
                        levelPurchaseButtonHolder[i].SetActive(false);
                    }
                    else
                    {
                        LevelButtonHolder[i].SetActive(false);
                        levelPurchaseButtonHolder[i].SetActive(true);
                    }
                }
                else if (i == 5)
                {
                    if (((levelProgressStorage[13].completeAmount >= 100 && levelProgressStorage[14].completeAmount >= 100 && levelProgressStorage[15].completeAmount >= 100)) || (levelProgressStorage[16].isUnlocked && levelProgressStorage[17].isUnlocked && levelProgressStorage[18].isUnlocked))
                    {
                        LevelButtonHolder[i].SetActive(true);
                        levelPurchaseButtonHolder[i].SetActive(false);
                    }
                    else
                    {
                        LevelButtonHolder[i].SetActive(false);
                        levelPurchaseButtonHolder[i].SetActive(true);
                    }
                }
            }
            else
            {
                LevelButtonHolder[i].SetActive(false);
                levelPurchaseButtonHolder[i].SetActive(false);
            }
        }
    }

    public void LoadLevelFromMenu(int levelIndexInBuildSettings)
    {
        SceneManager.LoadScene(levelIndexInBuildSettings);
    }

    public void LoadStoryStart(int levelIndexInBuildSettings)
    {
        // The scene load is deferred by half a second, giving the loading screen time to appear
        // before the scene changes.
        loadingScreen.SetActive(true);
        Invoke("ShowStoryStart", 0.5f);
    }

    public void LoadStoryEnd(int levelIndexInBuildSettings)
    {
        loadingScreen.SetActive(true);
        Invoke("ShowStoryEnd", 0.5f);
    }

    /// <summary>
    /// Maps levels in groups of three to worlds: 1–3 to world 0, 4–6 to world 1, and so on up to
    /// 16–18 to world 5, so level 8 gives world 2. Outside 1–18, currentWorld is left unchanged but
    /// the camera moves to x = 0.
    /// </summary>
    public void ManualCameraPositionChange(int lastPlayedLevel)
    {
        float objPos = 0f;
        if (lastPlayedLevel >= 1 && lastPlayedLevel <= 3)
        {
            objPos = worldPositionX[0];
            currentWorld = 0;
        }
        else if (lastPlayedLevel >= 4 && lastPlayedLevel <= 6)
        {
            objPos = worldPositionX[1];
            currentWorld = 1;
        }
        else if (lastPlayedLevel >= 7 && lastPlayedLevel <= 9)
        {
            objPos = worldPositionX[2];
            currentWorld = 2;
        }
        else if (lastPlayedLevel >= 10 && lastPlayedLevel <= 12)
        {
            objPos = worldPositionX[3];
            currentWorld = 3;
        }
        else if (lastPlayedLevel >= 13 && lastPlayedLevel <= 15)
        {
            objPos = worldPositionX[4];
            currentWorld = 4;
        }
        else if (lastPlayedLevel >= 16 && lastPlayedLevel <= 18)
        {
            objPos = worldPositionX[5];
            currentWorld = 5;
        }

        mainCamera.transform.position = new Vector3(objPos,
                                            mainCamera.transform.position.y,
                                            mainCamera.transform.position.z);

        EnableLevelSelectorOfSelectedWorld(currentWorld);
    }

    public void SwipeAlternativeButtons(int worldNumberDelta)
    {
    }

    public void LoadScene(int sceneNo)
    {
        SceneManager.LoadScene(sceneNo);
    }

    public void EnableEndStoryButtonInteraction()
    {
        endStory.interactable = true;
    }

    public void LoadAchievements()
    {
        // The achievements UI opens only after authentication succeeds and the user reports as
        // authenticated; a failure is only logged.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                if (Social.localUser.authenticated)
                {
                    Social.ShowAchievementsUI();
                }
            }
            else
            {
                Debug.Log("Failed to authenticate");
            }
        });
    }

    public void LoadMukticamp()
    {
        // Opens a store page outside the app and records the click as an analytics event.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.fenrinex.mukticamp");
        GoogleAnalyticsManager.instance.googleAnalytics.LogEvent("Button Click", "Button Clicked", "Mukticamp Button", 0);
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Dorviza+Games+Inc");
        GoogleAnalyticsManager.instance.googleAnalytics.LogEvent("Button Click", "Button Clicked", "More Games Button", 0);
    }
}
