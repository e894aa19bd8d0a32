/*
 * Runs one round of the game. It moves from main menu to playing to game over: menu clicks drive
 * the first and last steps, and the player's Died event drives the middle one. While playing,
 * Update spawns a ring whenever the right edge of the view reaches _nextSpawnRingX, and each spawn
 * moves that mark further right, sometimes adding a coin. LateUpdate keeps the camera and floor
 * following the player. GameOver_Co records the score, may show an interstitial ad, shows a
 * notification and the game-over UI, and a later click reloads the scene to restart.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class GameHandler : MonoBehaviour
{
    /// <summary>
    /// _state is never initialised, so it starts at MainMenu, the enum's first member.
    /// </summary>
    private enum State
    {
        MainMenu,
        Playing,
        GameOver
    }

    public NotificationSystem NotificationSystem;
    public ThemeHandler ThemeHandler;
    public MenuHandler Menu;
    public Camera MainCamera;
    public SpriteRenderer Floor;
    public CanvasGroup MainMenuCanvasGroup;
    public CanvasGroup GameOverCanvasGroup;
    public CanvasGroup ScoreLabelCanvasGroup;
    public CanvasGroup GameOverFadeCanvasGroup;
    public Text CoinsLabel;
    public Text ScoreLabel;
    public Text BestScoreLabel;
    public AudioClip NotificationAudioClip;
    public AudioClip GameOverAudioClip;
    public AudioClip RestartAudioClip;
    public GameObject CoinPrefab;
    public GameObject[] RingPrefabs;

    public Color GameOverScoreColor = Color.black;
    public Color GameOverFadeColor = Color.white;

    private Player _player;
    private State _state;

    /// <summary>
    /// Holds half the visible width (see Awake), not the full width.
    /// </summary>
    private float _screenWidthInWorldCoordinates;
    private float _nextSpawnRingX;
    private float _floorY = -0.5f;
    private float _cameraOffsetX = 2.0f;
    private float _ringSpawnMinOffset = 1.2f;
    private float _ringSpawnMaxOffset = 4.0f;

    /// <summary>
    /// Set in Start. A value of -1 turns coins off, because Random.value never falls below 0.
    /// </summary>
    private float _coinSpawnChance;
    private float _minCoinSpawnChance = 0.22f;
    private float _maxCoinSpawnChance = 0.40f;

    private int _obstaclesSpawned;
    private int _score;

    public static bool RunTutorialOnLoad = false;

    /// <summary>
    /// Persisted in PlayerPrefs; it reads 0 before any score has been saved.
    /// </summary>
    public int Highscore
    {
        get { return PlayerPrefs.GetInt("HIGHSCORE", 0); }
        set { PlayerPrefs.SetInt("HIGHSCORE", value); }
    }

    public Color BackgroundColor
    {
        get
        {
            return MainCamera.backgroundColor;
        }
        set
        {
            MainCamera.backgroundColor = value;
        }
    }

    public Color FloorColor
    {
        get
        {
            return Floor.color;
        }
        // Also recolours the score label so that it matches the floor.
        set
        {
            Floor.color = value;
            ScoreLabel.color = value;
        }
    }

    private void Awake()
    {
        Localization.Initialize(); // Needs to be here for scene handling purposes

        IAPHandler.Initialize();


        // Camera constants
        _screenWidthInWorldCoordinates = MainCamera.orthographicSize * MainCamera.aspect;
    }

    private void Start()
    {
        SpawnPlayer();

        Menu.FadeCanvasGroup(MainMenuCanvasGroup, 1.0f, 0.0f);
        Menu.FadeCanvasGroup(GameOverCanvasGroup, 0.0f, 0.0f);
        Menu.FadeCanvasGroup(ScoreLabelCanvasGroup, 0.0f, 0.0f);

        ScoreLabel.text = "0";
        BestScoreLabel.gameObject.SetActive(false);

        Menu.ClickedWithNoButtonsDown += ClickedMenuWithNoButtonsDown;

        Coins.Changed += CoinsAmountChanged;
        CoinsLabel.text = Utils.IntToStringWithThousandSeparator(Coins.Value);

        // Coin chance falls as more single coins are collected. With 0 collected, t is 1 and the
        // chance is 0.40; with 150, t is 0.5 and the chance is 0.31; from 300 on, t is 0 and the
        // chance is 0.22.
        float t = Mathf.Clamp01((300.0f- Coins.TotalSingleCoinsCollected) / 300.0f);
        float range = _maxCoinSpawnChance - _minCoinSpawnChance;

        _coinSpawnChance = _minCoinSpawnChance + range * t;


        // When no characters with the Unlockable type remain locked, coins are switched off and
        // the coin counter is hidden.
        if (Globals.CharacterSystem.GetLockedCharactersWithUnlockTypes(Character.UnlockType.Unlockable).Count < 1)
        {
            _coinSpawnChance = -1.0f;
            CoinsLabel.gameObject.SetActive(false);
        }


        AdsHelper.FetchInterstitialAdIfNeeded();
        AdsHelper.FetchIncentivizedAdIfNeeded();
    }

    private void Update()
    {
        if (_state == State.Playing)
        {
            // The right edge of the view is camera x plus half the width. At most one ring spawns
            // per frame, and each spawn pushes _nextSpawnRingX forward.
            float difference = (MainCamera.transform.position.x + _screenWidthInWorldCoordinates) - _nextSpawnRingX;
            if (difference >= 0.0f)
            {
                SpawnRing();
            }
        }
    }

    private void LateUpdate()
    {
        if (_player != null)
        {
            // LateUpdate runs after every Update, so the camera follows the player's position for
            // this frame. It stays _cameraOffsetX ahead of the player, and the floor is moved to
            // the camera's x so it always spans the view.
            Vector3 cameraPosition = MainCamera.transform.position;
            cameraPosition.x = _player.transform.position.x + _cameraOffsetX;
            MainCamera.transform.position = cameraPosition;

            Vector3 floorPosition = Floor.transform.position;
            floorPosition.x = MainCamera.transform.position.x;
            Floor.transform.position = floorPosition;
        }
    }

    private void CoinsAmountChanged()
    {
        if (CoinsLabel != null)
        {
            CoinsLabel.text = Utils.IntToStringWithThousandSeparator(Coins.Value);
        }
    }

    private void ClickedMenuWithNoButtonsDown()
    {
        // A click in MainMenu starts play. Clicks while Playing are ignored; this also covers the
        // wait for an ad inside GameOver_Co. A click in GameOver restarts by reloading the scene.
        switch (_state)
        {
            case State.MainMenu:
                {
                    _state = State.Playing;
                    StartPlaying();
                }
                break;

            case State.Playing:
                {
                        
                }
                break;

            case State.GameOver:
                {
                    Sound.CreateAndPlayOneShot(0.66f, 1.0f, RestartAudioClip);
                    // Event handlers and tweens are detached before the scene reload, so they do
                    // not outlive this handler.
                    Cleanup();
                    SceneManager.LoadScene("GameScene");
                }
                break;
        }
    }

    private void StartPlaying()
    {
        Menu.FadeCanvasGroup(MainMenuCanvasGroup, 0.0f, 0.15f);
        Menu.Locked = true;
        _player.Locked = false;
        _player.Jump();

        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Normal Gameplay");

        // The first ring is spawned at once, which also sets _nextSpawnRingX. Until then it is 0,
        // which the camera has already passed.
        SpawnRing();
    }

    private void SpawnPlayer()
    {
        // An object already tagged Player is reused. Otherwise the selected character is created,
        // and the random choice is first resolved to an unlocked character.
        GameObject playerGameObject = GameObject.FindGameObjectWithTag("Player");
        if (playerGameObject != null)
        {
            _player = playerGameObject.GetComponent<Player>();
        }
        else
        {
            Character character = Globals.CharacterSystem.SelectedCharacter;
            if (character.SaveKey == "CHARACTER-RANDOM")
            {
                character = Globals.CharacterSystem.GetRandomUnlockedCharacter();
            }


            playerGameObject = Globals.CharacterSystem.InstantiateCharacter(character).gameObject;
            _player = playerGameObject.AddComponent<Player>();
        }

        playerGameObject.transform.position = new Vector3(0.0f, _floorY, 1.0f);
        playerGameObject.tag = "Player";

        // The player stays locked on the menu until StartPlaying unlocks it.
        _player.Locked = true;
        _player.PointScored += PointScored;
        _player.Died += PlayerDied;
    }

    private void SpawnRing()
    {
        GameObject ringGameObject = Instantiate(GetRandomRingPrefab());
        // The ring appears 4 units beyond the right edge of the view at floor height, so it enters
        // the view from off screen.
        ringGameObject.transform.position = new Vector3(MainCamera.transform.position.x + _screenWidthInWorldCoordinates + 4.0f, _floorY, 0.0f);
        ringGameObject.transform.rotation = Quaternion.identity;

        ThemeObjectColorer objectColorer = ringGameObject.GetComponent<ThemeObjectColorer>();
        if (objectColorer != null)
        {
            objectColorer.SetThemeHandler(ThemeHandler);
        }


        // A ring with a coin gets 1.5 extra units of gap. For example, if Random.Range gives 2.0
        // and coins spawn, the gap is 3.5, and the next ring spawns once the view's right edge
        // reaches this ring's x plus 3.5.
        bool spawnCoins = Random.value <= _coinSpawnChance;
        float space = Random.Range(_ringSpawnMinOffset, _ringSpawnMaxOffset) + (spawnCoins ? 1.5f : 0.0f);

        _nextSpawnRingX = ringGameObject.transform.position.x + space;


        if (spawnCoins)
        {
            GameObject coinGameObject = Instantiate(CoinPrefab);
            // The coin lies between 1.5 and space + 2.3 units past the ring, and 1 to 3 units
            // above the floor. With a space of 3.5 that is 1.5 to 5.8 units ahead.
            coinGameObject.transform.position = new Vector3(ringGameObject.transform.position.x + Random.Range(1.5f, space + 2.3f), _floorY + Random.Range(1.0f, 3.0f), 3.0f);
            coinGameObject.transform.rotation = Quaternion.identity;
        }



        _obstaclesSpawned++;
    }

    private void PointScored()
    {
        // The score label fades in only on the first point of a round.
        if (_score == 0)
        {
            Menu.FadeCanvasGroup(ScoreLabelCanvasGroup, 0.2f, 0.2f);
        }

        _score++;
        ScoreLabel.text = _score.ToString();


        // Scale score label
        {
            // The label jumps to 1.2× scale and eases elastically back to normal size over one
            // second.
            ScoreLabel.transform.localScale = Vector3.one * 1.2f;

            GoTweenConfig config = new GoTweenConfig();
            config.vector3Prop("localScale", Vector3.one, false);
            config.setEaseType(GoEaseType.ElasticOut);

            Go.to(ScoreLabel.transform, 1.0f, config);
        }


        // The theme advances every 5 points; for example, a score of 12 gives theme index 2.
        ThemeHandler.ThemeIndex = _score / 5;
    }

    private void PlayerDied()
    {
        StartCoroutine(GameOver_Co());
    }

    private IEnumerator ShowInterstitialAdDelayed_Co(float delayInSeconds)
    {
        yield return new WaitForSeconds(delayInSeconds);

        AdsHelper.ShowInterstitialAdIfAvailable();
    }

    private IEnumerator DelayedScreenshot_Co()
    {
        yield return new WaitForSeconds(0.4f);

        Screenshot.Capture(Screen.width, Screen.height, Camera.main);
    }

    /// <summary>
    /// The high score is updated before it is used, so a new record gives a share percentage of
    /// 1.0. A score of 8 against a best of 10 gives 0.8.
    /// </summary>
    private IEnumerator GameOver_Co()
    {
        if (_score > Highscore)
        {
            Highscore = _score;
        }


        SimpleSocial.SubmitScore(_score, Globals.LEADERBOARD_ID);
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Normal Gameplay", _score);

        Globals.ScoreToShare = _score;
        Globals.PreviousScoreToHighScorePercentage = Highscore > 0 ? (float)_score / Highscore : 0f;
        Globals.TotalGamesPlayed++;

        // The screenshot is taken 0.4 s from now. The game-over overlay only starts after at least
        // one real-time second, so the capture shows the field rather than the menu.
        StartCoroutine(DelayedScreenshot_Co());

        // Realtime waits are not affected by Time.timeScale.
        yield return new WaitForSecondsRealtime(1.0f);

        // The ad step counter only grows after six games have been played. An ad is shown once the
        // counter reaches the configured step count, ads are enabled and an ad is available.
        if (Globals.TotalGamesPlayed > 6)
        {
            Globals.InterstitialAdStepCount++;
        }
        if (AdsHelper.IsAdsEnabled && Globals.InterstitialAdStepCount >= Globals.ShowInterstitialAdOnStepCount && AdsHelper.IsInterstitialAdAvailable)
        {
            bool waitForAd = true;

            // Both delegates are declared before either lambda is built, so each lambda can remove
            // both handlers. Whichever event fires first detaches both, so handlers do not pile up
            // across rounds.
            System.Action interstitialAdClosed = null;
            System.Action interstitialAdShowFailed = null;

            interstitialAdClosed = () =>
            {
                Globals.InterstitialAdStepCount = 0;


                AdsHelper.InterstitialAdClosed -= interstitialAdClosed;
                AdsHelper.InterstitialAdShowFailed -= interstitialAdShowFailed;

                Debug.Log("Interstitial ad closed");
                waitForAd = false;
            };

            AdsHelper.InterstitialAdClosed += interstitialAdClosed;

            // Using += on the null delegate simply assigns this lambda.
            interstitialAdShowFailed += () =>
            {
                AdsHelper.InterstitialAdClosed -= interstitialAdClosed;
                AdsHelper.InterstitialAdShowFailed -= interstitialAdShowFailed;

                Debug.Log("Interstitial ad failed to show");
                waitForAd = false;
            };

            AdsHelper.InterstitialAdShowFailed += interstitialAdShowFailed;

            StartCoroutine(ShowInterstitialAdDelayed_Co(0.2f));
            // Polls every frame until one of the two handlers clears waitForAd.
            yield return new WaitWhile(() => { return waitForAd; });

            yield return new WaitForSecondsRealtime(0.1f);
        }

        // Clicks only reach the restart branch from here on.
        _state = State.GameOver;

        // Replaces the %HIGHSCORE% token in the localized text with the stored best score.
        BestScoreLabel.text = Localization.GetString("best").Replace("%HIGHSCORE%", Highscore.ToString());


        // The overlay is reset to transparent and recoloured before it is shown, then faded
        // towards 0.94.
        GameOverFadeCanvasGroup.alpha = 0.0f;
        GameOverFadeCanvasGroup.GetComponent<Image>().color = GameOverFadeColor;
        GameOverFadeCanvasGroup.gameObject.SetActive(true);
        Menu.FadeCanvasGroup(GameOverFadeCanvasGroup, 0.94f, 0.2f);

        Notification notification = null;

        NotificationSystem.Step();
        Notification mostImportantNotification = NotificationSystem.MostImportantNotification;
        // Only a notification with positive weight is displayed.
        if (mostImportantNotification != null && mostImportantNotification.Weight > 0)
        {
            notification = NotificationSystem.InstantiateNotification(mostImportantNotification, NotificationSystem.NotificationUiParent);
        }

        // A notification with weight 5 or more plays its own sound instead of the game-over sound.
        // The game-over UI then appears one real-time second later.
        if (notification != null && notification.Weight >= 5)
        {
            Sound.CreateAndPlayOneShot(NotificationAudioClip);
        }
        else
        {
            Sound.CreateAndPlayOneShot(0.66f, 1.0f, GameOverAudioClip);
        }

        if (notification != null && notification.Weight >= 5)
        {
            yield return new WaitForSecondsRealtime(1.0f);
        }

        // This overrides the floor colour that the FloorColor setter gave the score label.
        ScoreLabel.color = BestScoreLabel.color = GameOverScoreColor;

        Menu.FadeCanvasGroup(GameOverCanvasGroup, 1.0f, 0.2f);
        Menu.FadeCanvasGroup(ScoreLabelCanvasGroup, 1.0f, 0.2f);
        BestScoreLabel.gameObject.SetActive(true);
        // Unlocking the menu lets the next click reach ClickedMenuWithNoButtonsDown and restart
        // the game.
        Menu.Locked = false;

        AdsHelper.ShowBannerAdBottomIfNeeded();


        yield return null;
    }

    private GameObject GetRandomRingPrefab()
    {
        // The integer Random.Range excludes its maximum, so any index from 0 to Length-1 can be
        // chosen.
        return RingPrefabs[Random.Range(0, RingPrefabs.Length)];
    }

    private void Cleanup()
    {
        if (Menu != null)
        {
            Menu.ClickedWithNoButtonsDown -= ClickedMenuWithNoButtonsDown;
        }

        if (_player != null)
        {
            _player.PointScored -= PointScored;
            _player.Died -= PlayerDied;
        }

        if (ScoreLabel != null)
        {
            Go.killAllTweensWithTarget(ScoreLabel);
            Go.killAllTweensWithTarget(ScoreLabel.transform);
        }
        if (ScoreLabelCanvasGroup != null)
        {
            Go.killAllTweensWithTarget(ScoreLabelCanvasGroup);
        }
    }

    private void OnDestroy()
    {
        // Detaches from Coins.Changed so that later coin changes no longer call into this
        // destroyed handler.
        Coins.Changed -= CoinsAmountChanged;
    }
}
