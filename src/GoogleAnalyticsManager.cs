using UnityEngine;

/// <summary>
/// Keeps the scene's analytics component across scene loads, as SingletonGameManager keeps the
/// game's progress; the first copy stays and later copies destroy themselves.
/// </summary>
public class GoogleAnalyticsManager : MonoBehaviour
{
    public static GoogleAnalyticsManager instance;

    public GoogleAnalyticsV4 googleAnalytics;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;

            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
