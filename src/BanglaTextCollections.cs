/// <summary>
/// The rows of AllLanguages in Bangla, in the same order.
/// </summary>
public static class BanglaTextCollections
{
    public static string[] banglaTexts =
    {
        "সেটিংস",
        "সংগীত",
        "কম্পন",
        "ভাষা",
        "চেষ্টা",
        "সম্পূর্ণ"
    };
}
