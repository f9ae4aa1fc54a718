/*
 * Fills the attached UI Text with the string for one row of a localisation table, in the language
 * stored on the game manager's level progress. Awake captures the editor font and maximum best-fit
 * size and loads the Bangla font. OnEnable loads the table and applies the text each time the
 * object becomes active. Each case restores the captured size limit and font, with two exceptions:
 * Arabic keeps or overrides the size according to the tag, and Bangla uses its own font and text
 * collection.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class TextLanguageController : MonoBehaviour
{
    /// <summary>
    /// Row index shared by both text sources, the localisation asset's dataArray and
    /// BanglaTextCollections.banglaTexts, so it must be in range for each.
    /// </summary>
    public int currenDialogueRow;
    /// <summary>
    /// Loaded from Resources in OnEnable; each row holds one field per language, and only element 0
    /// of that field is shown.
    /// </summary>
    AllLanguages languages;
    Text attachedText;
    /// <summary>
    /// Converts the Bangla entry into the form passed to the Text, which is then drawn with
    /// bangaliFont.
    /// </summary>
    Language.UnicodeAnsiHandler banglaController = new Language.UnicodeAnsiHandler();
    Languages currentLanguage;
    /// <summary>
    /// Maximum best-fit size as set in the editor, kept so ResizeTextToInitialSize can undo the
    /// Arabic overrides of 80 or 40.
    /// </summary>
    int initialTextSize;
    /// <summary>
    /// currentFont is the editor-assigned font, captured before the Bangla case can swap in
    /// bangaliFont, so other languages can switch back to it.
    /// </summary>
    Font currentFont, bangaliFont;
    /// <summary>
    /// Unity runs Awake before the first OnEnable, so the captured font and size are ready when
    /// text is first applied.
    /// </summary>
    void Awake()
    {
        attachedText = GetComponent<Text>();
        currentFont = attachedText.font;
        // Loaded by name from a Resources folder; only the Bangla case uses it.
        bangaliFont = Resources.Load<Font>("Bangali Font");
        initialTextSize = GetComponent<Text>().resizeTextMaxSize;
        
       
       
    }
    void Start()
    {
        
    }

    /// <summary>
    /// Runs on every activation, so a language chosen while this object was inactive shows once the
    /// object is enabled again.
    /// </summary>
    void OnEnable()
    {

        languages = Resources.Load<AllLanguages>("AllLanguages");
        attachedText = GetComponent<Text>();
        AssignLanguagewiseText();
    }

    /// <summary>
    /// Public, so the text can be refreshed at once after a language change without toggling the
    /// object.
    /// </summary>
    public void AssignLanguagewiseText()
    {
        
        // Reads the language from the first SingletonGameManager found in the scene on every call,
        // so one must exist.
        currentLanguage = FindObjectOfType<SingletonGameManager>().levelProgressInstance.currentLanguage;
        switch(currentLanguage)
        {

            case Languages.ENGLISH:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].English[0].ToString();
                  break;
            case Languages.ARABIC:
                  // Arabic skips ResizeTextToInitialSize: tagged objects get a fixed limit, and
                  // others keep whatever limit the previous language left. For example, with an
                  // initial limit of 50, switching from English to Arabic on an
                  // essential-arabic-resize object gives 80, and switching back to English
                  // restores 50.
                  if (this.gameObject.tag=="essential-arabic-resize")
                  {
                        attachedText.resizeTextMaxSize = 80;
                        attachedText.resizeTextForBestFit = true;
                  }
                  else  if (this.gameObject.tag == "essential-arabic-resize-extreme")
                  {
                        attachedText.resizeTextMaxSize = 40;
                        attachedText.resizeTextForBestFit = true;
                  }
                 
                  attachedText.font = currentFont;
                  // ArabicFixer.Fix prepares the right-to-left string for Unity's Text, which does
                  // not shape Arabic letters itself.
                  attachedText.text = ArabicFixer.Fix(languages.dataArray[currenDialogueRow].Arabic[0].ToString());
                  break;
            case Languages.CHINESE_SIMPLIFIED:

                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Simplifiedchinese[0].ToString();
                  break;
            case Languages.CHINESE_TRADITIONAL:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Traditionalchinese[0].ToString();
                  break;
            case Languages.FRENCH:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].French[0].ToString();
                  break;
            case Languages.GERMAN:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].German[0].ToString();
                  break;
            case Languages.JAPANESE:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Japanese[0].ToString();
                  break;
            case Languages.KOREAN:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Korean[0].ToString();
                  break;
            case Languages.PORTUGUESE:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text =languages.dataArray[currenDialogueRow].Portuguese[0].ToString();
                  break;
            case Languages.RUSSIAN:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Russian[0].ToString();
                  break;
            case Languages.SPANISH:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Spanish[0].ToString();
                  break;
            case Languages.FINNISH:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Finnish[0].ToString();
                  break;
            case Languages.DANISH:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Danish[0].ToString();
                  break;
            case Languages.DUTCH:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Dutch[0].ToString();
                  break;
            case Languages.GREEK:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Greek[0].ToString();
                  break;
            case Languages.ITALIAN:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Italian[0].ToString();
                  break;
            case Languages.NORWEGIAN:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Norwegian[0].ToString();
                  break;
            case Languages.SWEDISH:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Swedish[0].ToString();
                  break;
            case Languages.THAI:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Thai[0].ToString();
                  break;
            case Languages.TURKISH:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Turkish[0].ToString();
                  break;
            case Languages.UKRAINIAN:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Ukranian[0].ToString();
                  break;
            case Languages.VIETNAMESE:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Vietnamese[0].ToString();
                  break;
            case Languages.INDONESIAN:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Indonesian[0].ToString();
                  break;
            case Languages.MALAY:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].Malay[0].ToString();
                  break;
            // Bangla ignores the localisation asset and reads the same row from
            // BanglaTextCollections.banglaTexts.
            case Languages.BANGALI:
                  ResizeTextToInitialSize();
                  attachedText.font = bangaliFont;
                  attachedText.text = banglaController.get_ascii_word(BanglaTextCollections.banglaTexts[currenDialogueRow]);
                  break;

            // Reached by UNKNOWN and by any other value without a case, so the text falls back to
            // English.
            default:
                  ResizeTextToInitialSize();
                  attachedText.font = currentFont;
                  attachedText.text = languages.dataArray[currenDialogueRow].English[0].ToString();
                  break;
        }

    }

    /// <summary>
    /// Restores the editor size limit and turns best fit on, undoing any Arabic override before
    /// another language's text is set.
    /// </summary>
    private void ResizeTextToInitialSize()
    {
        // GetComponent<Text>() returns the same component cached in attachedText.
        GetComponent<Text>().resizeTextMaxSize = initialTextSize;
        attachedText.resizeTextForBestFit = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
