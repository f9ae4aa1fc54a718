using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the attached text's digits as Bangla digits, in the Bangla font, while the language is
/// Bangla, and as they were otherwise.
/// </summary>
public class BanglaNumber : MonoBehaviour
{
    private Text attachedText;
    private string initialText;
    private Font initialFont;
    private Language.UnicodeAnsiHandler banglaController = new Language.UnicodeAnsiHandler();

    private void Awake()
    {
        attachedText = GetComponent<Text>();
        initialText = attachedText.text;
        initialFont = attachedText.font;
    }

    private void OnEnable()
    {
        TranslateNumbers();
    }

    public void TranslateNumbers()
    {
        if (FindObjectOfType<SingletonGameManager>().levelProgressInstance.currentLanguage == Languages.BANGALI)
        {
            char[] digits = initialText.ToCharArray();
            for (int i = 0; i < digits.Length; i++)
            {
                if (digits[i] >= '0' && digits[i] <= '9')
                {
                    digits[i] = (char)('\u09E6' + digits[i] - '0');
                }
            }
            attachedText.font = Resources.Load<Font>("Bangali Font");
            attachedText.text = banglaController.get_ascii_word(new string(digits));
        }
        else
        {
            attachedText.font = initialFont;
            attachedText.text = initialText;
        }
    }
}
