/*
 * Startup scene. It caps the frame rate, counts launches, applies the saved mute setting, sets up
 * localization, ads and social sign-in, and then loads GameScene. The switch happens once the
 * timer passes two seconds, or sooner when the self-promo interstitial finishes loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InitializationSceneHandler : MonoBehaviour
{
    private float _timer;
    private float _delay = 2.0f;
    private System.Action _selfPromoLoaded;

    void Awake()
    {
        Application.targetFrameRate = 60;


        Globals.AppLaunchCount++;


        if (Globals.IsAudioMuted)
        {
            AudioListener.volume = 0.0f;
        }
        else
        {
            AudioListener.volume = 1.0f;
        }


        Localization.Initialize();


        _selfPromoLoaded = () =>
        {
            // Unsubscribes itself, so the handler runs at most once.
            NorritroInterstitialAd.Loaded -= _selfPromoLoaded;

            // The promo is shown only from the second launch on, and only while ads are enabled.
            if (AdsHelper.IsAdsEnabled && Globals.AppLaunchCount > 1)
            {
                NorritroInterstitialAd.Show();
            }

            // Adding the full delay pushes the timer past the threshold, so the next Update loads
            // the scene. For example, 0.5 s becomes 2.5 s, which exceeds 2.
            _timer += _delay;
        };

        NorritroInterstitialAd.Loaded += _selfPromoLoaded;
        NorritroInterstitialAd.Load("com.norritro.hoppyhoop");


        AdsHelper.InitializeWithManualFetching("YOUR_APPODEAL_APP_KEY");


        SimpleSocial.SignIn();
    }

    void Update()
    {
        _timer += Time.deltaTime;
        if (_timer > _delay)
        {
            SceneManager.LoadScene("GameScene");
        }
    }

    void OnDestroy()
    {
        // Also detaches here in case the scene changes before the promo ever loads.
        NorritroInterstitialAd.Loaded -= _selfPromoLoaded;
    }
}
