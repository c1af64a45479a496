/*
 * Chooses one of two hard-coded sets of ad identifiers and store links at startup and publishes it
 * through public static fields that other code reads without an instance. Awake writes the choice
 * "IG" to PlayerPrefs under the key "UserPref", reads it back, and passes the result first to
 * SetAdIds and then to SetStoreLinks. Each of those switches on the same string and copies the
 * matching Android instance fields into the statics. Until Awake has run, the nine statics hold
 * empty strings.
 */
using UnityEngine;

public class UserPreferences : MonoBehaviour
{
    #region Android_NORSAZA
    string unityGameId_Android_NORSAZA = "UNITY_GAME_ID_PLACEHOLDER_1";
    string admobBannerId_Android_NORSAZA = "ADMOB_BANNER_ID_PLACEHOLDER_1";
    string admobInterstitialId_Android_NORSAZA = "ADMOB_INTERSTITIAL_ID_PLACEHOLDER_1";
    string chartboostAppId_Android_NORSAZA = "CHARTBOOST_APP_ID_PLACEHOLDER_1";
    string chartboostAppSignature_Android_NORSAZA = "CHARTBOOST_APP_SIGNATURE_PLACEHOLDER_1";
    string adcolonyAppId_Android_NORSAZA = "ADCOLONY_APP_ID_PLACEHOLDER_1";
    string adColonyZoneId_Android_NORSAZA = "ADCOLONY_ZONE_ID_PLACEHOLDER_1";
    /// <summary>
    /// These two are static and set when the type is initialized, so they can be read before Awake
    /// runs, unlike the other per-set values.
    /// </summary>
    public static string moreAppsLink_Android_NORSAZA = "https://play.google.com/store/apps/developer?id=Example+Publisher+One";
    public static string rateUsLink_Android_NORSAZA = "https://play.google.com/store/apps/details?id=com.example.gameone";
    #endregion

    #region iOS_NORSAZA
    string unityGameId_iOS_NORSAZA = string.Empty;
    string admobBannerId_iOS_NORSAZA = string.Empty;
    string admobInterstitialId_iOS_NORSAZA = string.Empty;
    string chartboostAppId_iOS_NORSAZA = string.Empty;
    string chartboostAppSignature_iOS_NORSAZA = string.Empty;
    string moreAppsLink_iOS_NORSAZA = string.Empty;
    string rateUsLink_iOS_NORSAZA = string.Empty;
    #endregion

    #region Android_IG
    string unityGameId_Android_IG = "UNITY_GAME_ID_PLACEHOLDER_2";
    string admobBannerId_Android_IG = "ADMOB_BANNER_ID_PLACEHOLDER_2";
    string admobInterstitialId_Android_IG = "ADMOB_INTERSTITIAL_ID_PLACEHOLDER_2";
    string chartboostAppId_Android_IG = "CHARTBOOST_APP_ID_PLACEHOLDER_2";
    string chartboostAppSignature_Android_IG = "CHARTBOOST_APP_SIGNATURE_PLACEHOLDER_2";
    string adcolonyAppId_Android_IG = "ADCOLONY_APP_ID_PLACEHOLDER_2";
    string adColonyZoneId_Android_IG = "ADCOLONY_ZONE_ID_PLACEHOLDER_2";
    string moreAppsLink_Android_IG = "https://play.google.com/store/apps/developer?id=Example+Publisher+Two";
    string rateUsLink_Android_IG = "https://play.google.com/store/apps/details?id=com.example.gametwo";
    #endregion

    #region iOS_IG
    string unityGameId_iOS_IG = string.Empty;
    string admobBannerId_iOS_IG = string.Empty;
    string admobInterstitialId_iOS_IG = string.Empty;
    string chartboostAppId_iOS_IG = string.Empty;
    string chartboostAppSignature_iOS_IG = string.Empty;
    string moreAppsLink_iOS_IG = string.Empty;
    string rateUsLink_iOS_IG = string.Empty;
    #endregion

    /// <summary>
    /// These statics are shared by every instance, so if several instances wake, the last one to
    /// run Awake decides the values.
    /// </summary>
    public static string unityGameId = string.Empty;
    public static string admobBannerId = string.Empty;
    public static string admobInterstitialId = string.Empty;
    public static string chartboostAppId = string.Empty;
    public static string chartboostAppSignature = string.Empty;
    public static string adcolonyAppId = string.Empty;
    public static string adcolonyZoneId = string.Empty;
    public static string moreAppsLink = string.Empty;
    public static string rateUsLink = string.Empty;

    /// <summary>
    /// The preference is written before it is read, so both reads return "IG". Any value stored
    /// earlier is overwritten, so the "NORSAZA" cases cannot be reached from this method.
    /// </summary>
    void Awake()
    {
        //Set user preferences
        SetUserPreferences("IG");

        //Set ads ids
        SetAdIds(GetUserPreferences());

        //Set store links
        SetStoreLinks(GetUserPreferences());
    }

    void SetUserPreferences(string _user)
    {
        // PlayerPrefs keeps the value across sessions. The key must match the one read in
        // GetUserPreferences.
        PlayerPrefs.SetString("UserPref", _user);
    }

    string GetUserPreferences()
    {
        // Returns string.Empty when the key has never been set. With that value, neither switch
        // matches and nothing is assigned.
        return PlayerPrefs.GetString("UserPref", string.Empty);
    }

    void SetAdIds(string _userPref)
    {
        // Any value other than "NORSAZA" or "IG", including the empty default, matches no case, so
        // the public ids keep whatever they held before, which at first start is string.Empty.
        switch (_userPref)
        {
            // This case sets no AdColony ids, so adcolonyAppId and adcolonyZoneId keep their
            // previous values when "NORSAZA" is chosen.
            case "NORSAZA":
                {
                    //Android
                    unityGameId = unityGameId_Android_NORSAZA;
                    admobBannerId = admobBannerId_Android_NORSAZA;
                    admobInterstitialId = admobInterstitialId_Android_NORSAZA;
                    chartboostAppId = chartboostAppId_Android_NORSAZA;
                    chartboostAppSignature = chartboostAppSignature_Android_NORSAZA;
                }
                break;

            // For "IG", all seven ad ids are assigned, including the two AdColony values that the
            // "NORSAZA" case skips.
            case "IG":
                {
                    //Android
                    unityGameId = unityGameId_Android_IG;
                    admobBannerId = admobBannerId_Android_IG;
                    admobInterstitialId = admobInterstitialId_Android_IG;
                    chartboostAppId = chartboostAppId_Android_IG;
                    chartboostAppSignature = chartboostAppSignature_Android_IG;
                    adcolonyAppId = adcolonyAppId_Android_IG;
                    adcolonyZoneId = adColonyZoneId_Android_IG;
                }
                break;
        }
    }

    void SetStoreLinks(string _userPref)
    {
        // The matching works as in SetAdIds: a value other than the two known strings leaves
        // moreAppsLink and rateUsLink unchanged.
        switch (_userPref)
        {
            case "NORSAZA":
                {
                    // This case reads the static fields declared for that set rather than instance
                    // fields.
                    moreAppsLink = moreAppsLink_Android_NORSAZA;
                    rateUsLink = rateUsLink_Android_NORSAZA;
                }
                break;

            case "IG":
                {
                    moreAppsLink = moreAppsLink_Android_IG;
                    rateUsLink = rateUsLink_Android_IG;
                }
                break;
        }
    }
}
