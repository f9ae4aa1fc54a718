using UnityEngine;

/// <summary>
/// The localized texts, one row per label, loaded from Resources/AllLanguages; each column holds
/// the label in one language, read as its first entry.
/// </summary>
public class AllLanguages : ScriptableObject
{
    public AllLanguagesData[] dataArray;
}

[System.Serializable]
public class AllLanguagesData
{
    public string[] English;
    public string[] Spanish;
    public string[] Simplifiedchinese;
    public string[] Traditionalchinese;
    public string[] Korean;
    public string[] Japanese;
    public string[] German;
    public string[] Russian;
    public string[] French;
    public string[] Portuguese;
    public string[] Arabic;
    public string[] Finnish;
    public string[] Danish;
    public string[] Dutch;
    public string[] Greek;
    public string[] Italian;
    public string[] Norwegian;
    public string[] Swedish;
    public string[] Thai;
    public string[] Turkish;
    public string[] Ukranian;
    public string[] Vietnamese;
    public string[] Indonesian;
    public string[] Malay;
}
