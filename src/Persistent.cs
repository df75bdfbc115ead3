using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

//Это один из классов, которые живут постоянно
//В общем - это классы слоя, отвечающего за глобальные составляющие игры
public class Persistent : MonoBehaviour
{
    public bool IsForDORSALIO;
    public bool clientSpecific;
    public GameClient gameClient;

    void Awake()
    {
        // Kept across scene loads because it holds the client wrapper and ad setup.
        DontDestroyOnLoad(gameObject);

        //Переход через классы для реализации обертки под различными клиентами, на разных платформах
        if (IsForDORSALIO)
        {
            gameClient = new DORSALIOClient();
            clientSpecific = true;

            //Language manager
            var lang = string.Empty;
            var langManager = LanguageManager.Instance;

            if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                lang = "zh-CHS";
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
            {
                lang = "zh-CHT";
            }

            lang = gameClient.FilterLanguage(lang);
            langManager.ChangeLanguage(lang);

            var healthString = langManager.GetTextValue("health_advice");
            // The absolute path must resolve to an active object in the loaded scene, or this
            // throws.
            var t = GameObject.Find("/Canvas/client_dorsalio/Healthy").GetComponent<Text>();
            t.text = healthString;
        }
        else
        {
            gameClient = new GenericClient();
        }

        // Requires AdsManager on this object. When lives ads are on, a rewarded ad is fetched up
        // front.
        if (!gameClient.GetAdsEnabledLives())
        {
            GetComponent<AdsManager>().enabled = false;
        }
        else
        {
            Heyzap.HZIncentivizedAd.Fetch();
        }
    }
}
