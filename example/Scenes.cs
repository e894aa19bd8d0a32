/*
 * Builds the game's content in code. Register runs once: it fills the static prefab fields, adds
 * four characters as resources and maps each scene name to a builder. The builders later read
 * those prefab fields, so Register must come before a scene is loaded, as Program does. The small
 * helpers at the end each add one piece and return it, so calls nest to build a hierarchy in one
 * expression.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the engine's scene, prefab and Resources files would hold: the three scenes with their
/// objects and wired fields, the prefabs they hand to the scripts, and the characters under
/// Resources "Characters". Art and audio are blank named placeholders.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Handed to the game scene's ThemeHandler as this same array, whose index wraps: ThemeIndex 4
	/// picks 4 % 3 = 1, the second theme. The scene's starting camera, floor and score colours come
	/// from the first entry.
	/// </summary>
	public static ThemeHandler.Theme[] Themes = {
		new ThemeHandler.Theme { BackgroundColor = new Color(0.55f, 0.8f, 0.95f), FloorColor = new Color(0.2f, 0.3f, 0.4f), ObjectColor = new Color(0.95f, 0.4f, 0.3f) },
		new ThemeHandler.Theme { BackgroundColor = new Color(0.95f, 0.85f, 0.6f), FloorColor = new Color(0.45f, 0.3f, 0.2f), ObjectColor = new Color(0.3f, 0.6f, 0.9f) },
		new ThemeHandler.Theme { BackgroundColor = new Color(0.3f, 0.25f, 0.4f), FloorColor = new Color(0.9f, 0.9f, 0.95f), ObjectColor = new Color(0.95f, 0.8f, 0.2f) }
	};

	private static GameObject _ringPrefab;
	private static GameObject _coinPrefab;
	private static Notification[] _notificationPrefabs;
	private static Character _randomCharacterPrefab;
	private static GameObject _lockedCharacterPrefab;
	private static GameObject _facebookCharacterPrefab;

	/// <summary>
	/// _ringPrefab doubles as the done flag, so a second call returns at once and nothing is added
	/// twice.
	/// </summary>
	public static void Register() {
		if(_ringPrefab != null) {
			return;
		}
		// The project's gravity setting.
		Physics2D.gravity = new Vector2(0f, -30f);

		_ringPrefab = EngineHost.Prefab(CreateRing);
		_coinPrefab = EngineHost.Prefab(() => {
			// The 0.5 by 0.5 box around the centre matches the drawn circle of radius 0.25, so the
			// collider and the look cover the same area.
			GameObject coin = Box(new GameObject("Coin"), "Coin", new Vector2(0.5f, 0.5f), new Vector2(0f, 0f));
			coin.AddComponent<Coin>();
			CircleMesh circle = coin.AddComponent<CircleMesh>();
			circle.radius = 0.25f;
			circle.color = new Color(1f, 0.85f, 0.1f);
			return coin;
		});
		// Weighted 2 and 5; NotificationSystem.Step keeps the heavier, so it picks "KEEP GOING!".
		_notificationPrefabs = new Notification[] { CreateNotification(2, "NICE TRY!"), CreateNotification(5, "KEEP GOING!") };
		// Not added as a resource, so it is never among the loaded characters; its own SaveKey
		// lets a selection of it be told apart. Its unlock type stays the default Start.
		_randomCharacterPrefab = EngineHost.Prefab(() => {
			Character random = Placeholder("RandomCharacter").AddComponent<Character>();
			random.DisplayName = "RANDOM";
			random.SaveKey = "CHARACTER-RANDOM";
			return random.gameObject;
		}).GetComponent<Character>();
		// Unlike the other character prefabs it has no Character component, only a grey
		// RectangleMesh.
		_lockedCharacterPrefab = EngineHost.Prefab(() => {
			GameObject locked = new GameObject("LockedCharacter");
			locked.AddComponent<RectangleMesh>().color = new Color(0.5f, 0.5f, 0.5f);
			return locked;
		});
		_facebookCharacterPrefab = EngineHost.Prefab(() => Placeholder("FacebookCharacter"));

		// Order fixes the sorted order once loaded; Hopper, Order 0 and unlock type Start, is the
		// first Start character, so an empty or unknown selection falls back to it.
		AddCharacter("Hopper", 0, Character.UnlockType.Start, 1f);
		AddCharacter("Springer", 1, Character.UnlockType.Start, 1.2f);
		AddCharacter("Roller", 2, Character.UnlockType.Unlockable, 1f);
		AddCharacter("Flapper", 3, Character.UnlockType.Facebook, 1f);

		EngineHost.AddScene("InitializationScene", () => new GameObject("InitializationSceneHandler").AddComponent<InitializationSceneHandler>());
		EngineHost.AddScene("GameScene", CreateGameScene);
		EngineHost.AddScene("CharacterScene", CreateCharacterScene);
	}

	/// <summary>
	/// Builds the camera, floor and UI, and wires the fields GameHandler reads: the canvas groups
	/// it fades, its labels, clips and prefabs, plus a ThemeHandler and NotificationSystem on its
	/// own object.
	/// </summary>
	private static void CreateGameScene() {
		Camera camera = CreateCamera();
		camera.transform.position = new Vector3(2f, 1.5f, -10f);
		camera.backgroundColor = Themes[0].BackgroundColor;
		SpriteRenderer floor = Placeholder("Floor").GetComponent<SpriteRenderer>();
		floor.transform.position = new Vector3(0f, -0.5f, 0f);
		floor.color = Themes[0].FloorColor;

		GameObject canvas = new GameObject("Canvas");
		GameObject handlerObject = new GameObject("GameHandler");
		GameHandler handler = handlerObject.AddComponent<GameHandler>();
		handler.Menu = canvas.AddComponent<MenuHandler>();
		handler.MainCamera = camera;
		handler.Floor = floor;
		// Menu and score are separate groups so each fades on its own; a Text under a group at
		// alpha 0 is skipped by the look command.
		handler.MainMenuCanvasGroup = Group("MainMenu", canvas);
		Label("TapToPlay", handler.MainMenuCanvasGroup.gameObject, "TAP TO PLAY");
		handler.CoinsLabel = Label("CoinsLabel", canvas, "");
		handler.ScoreLabelCanvasGroup = Group("Score", canvas);
		handler.ScoreLabel = Label("ScoreLabel", handler.ScoreLabelCanvasGroup.gameObject, "");
		handler.ScoreLabel.color = Themes[0].FloorColor;
		handler.GameOverFadeCanvasGroup = Group("GameOverFade", canvas);
		handler.GameOverFadeCanvasGroup.gameObject.AddComponent<Image>();
		handler.GameOverFadeCanvasGroup.gameObject.SetActive(false);
		handler.GameOverCanvasGroup = Group("GameOver", canvas);
		Label("GameOverLabel", handler.GameOverCanvasGroup.gameObject, "GAME OVER");
		handler.BestScoreLabel = Label("BestScoreLabel", handler.GameOverCanvasGroup.gameObject, "");
		handler.NotificationAudioClip = Clip("notification");
		handler.GameOverAudioClip = Clip("gameover");
		handler.RestartAudioClip = Clip("restart");
		handler.CoinPrefab = _coinPrefab;
		handler.RingPrefabs = new GameObject[] { _ringPrefab };

		// The link back is needed because setting ThemeIndex writes BackgroundColor and FloorColor
		// on GameHandler.
		handler.ThemeHandler = handlerObject.AddComponent<ThemeHandler>();
		handler.ThemeHandler.GameHandler = handler;
		handler.ThemeHandler.Themes = Themes;
		handler.NotificationSystem = handlerObject.AddComponent<NotificationSystem>();
		handler.NotificationSystem.Notifications = _notificationPrefabs;
		// Notification copies go under a child of the game-over group, so fading that group fades
		// them too.
		handler.NotificationSystem.NotificationUiParent = Child("Notifications", handler.GameOverCanvasGroup.gameObject).transform;
	}

	/// <summary>
	/// Wires the character screen: flash overlay, name and amount labels, four buttons, the
	/// scroller and the three character prefabs from Register.
	/// </summary>
	private static void CreateCharacterScene() {
		CreateCamera().transform.position = new Vector3(0f, 0f, -10f);
		GameObject canvas = new GameObject("Canvas");
		CharacterSceneHandler handler = new GameObject("CharacterSceneHandler").AddComponent<CharacterSceneHandler>();
		handler.scrollAudioClip = Clip("scroll");
		handler.unlockAudioClip = Clip("unlock");
		handler.ScreenFlashCanvasGroup = Group("ScreenFlash", canvas);
		handler.ScreenFlashCanvasGroup.gameObject.AddComponent<Image>();
		handler.NameLabel = Label("NameLabel", canvas, "");
		handler.AmountLabel = Label("AmountLabel", canvas, "");
		handler.CloseButton = Button("Close", canvas);
		handler.SelectButton = Button("Select", canvas);
		handler.FacebookButton = Button("Facebook", canvas);
		handler.LockedButton = Button("Locked", canvas);
		handler.Scroller = new GameObject("Scroller").AddComponent<HorizontalScroller>();
		handler.RandomCharacterPrefab = _randomCharacterPrefab;
		handler.lockedCharacterPrefab = _lockedCharacterPrefab;
		handler.facebookCharacterPrefab = _facebookCharacterPrefab;
	}

	/// <summary>
	/// A ring at floor height: spikes tagged "Enemy" on the floor, and above them the ring object with
	/// its sprites and the point zone in its opening.
	/// </summary>
	private static GameObject CreateRing() {
		// ThemeObjectColorer must share the object with Ring, since it finds Ring with
		// GetComponent on its own object.
		GameObject root = new GameObject("Ring");
		Ring ring = root.AddComponent<Ring>();
		root.AddComponent<ThemeObjectColorer>();
		ring.RingObject = Child("RingObject", root);
		// RingObject sits 1.3 above the root, so the point zone, 2 tall around it, spans 0.3 to
		// 2.3 above the root, while the spikes' 0.5 box offset by 0.25 spans 0 to 0.5; the two do
		// not overlap.
		ring.RingObject.transform.localPosition = new Vector3(0f, 1.3f, 0f);
		ring.RingSpriteRenderer = Placeholder("RingSprite", ring.RingObject).GetComponent<SpriteRenderer>();
		ring.RingBackSpriteRenderer = Placeholder("RingBack", ring.RingObject).GetComponent<SpriteRenderer>();
		ring.SpikesSpriteRenderer = Box(Placeholder("Spikes", root), "Enemy", new Vector2(0.5f, 0.5f), new Vector2(0f, 0.25f)).GetComponent<SpriteRenderer>();
		Box(Child("PointZone", ring.RingObject), "PointZone", new Vector2(0.2f, 2f), new Vector2(0f, 0f));
		return root;
	}

	private static Notification CreateNotification(int weight, string text) {
		return EngineHost.Prefab(() => {
			GameObject notification = new GameObject("Notification");
			notification.AddComponent<Notification>().Weight = weight;
			Label("NotificationText", notification, text);
			return notification;
		}).GetComponent<Notification>();
	}

	/// <summary>
	/// Each character goes under "Characters/" + name, the folder the characters are loaded from.
	/// </summary>
	private static void AddCharacter(string name, int order, Character.UnlockType unlockType, float jumpStrengthPercentage) {
		EngineHost.AddResource("Characters/" + name, EngineHost.Prefab(() => {
			// The 0.8 box offset by 0.4 puts its bottom edge at the object's origin, so the
			// character stands on its position.
			GameObject gameObject = Box(Placeholder(name), "Untagged", new Vector2(0.8f, 0.8f), new Vector2(0f, 0.4f));
			Character character = gameObject.AddComponent<Character>();
			// "Hopper" gives DisplayName "HOPPER" and SaveKey "CHARACTER-HOPPER", the PlayerPrefs
			// key its unlock is kept under.
			character.DisplayName = name.ToUpperInvariant();
			character.SaveKey = "CHARACTER-" + character.DisplayName;
			character.Order = order;
			character.CharacterUnlockType = unlockType;
			PlayerDetails details = gameObject.AddComponent<PlayerDetails>();
			details.EffectParticleSprite = new Sprite { name = "Particle" };
			details.DeathExplosionMaterial = new Material { name = "DeathExplosion" };
			details.PointAudioClip = Clip("point");
			details.RunAudioClip = Clip("run");
			details.JumpAudioClips = new AudioClip[] { Clip("jump1"), Clip("jump2") };
			details.DeathAudioClip = new AudioClip[] { Clip("death") };
			details.DeathExplosionAudioClip = new AudioClip[] { Clip("explosion") };
			details.LandAudioClip = new AudioClip[] { Clip("land") };
			details.EffectParticleColor = Color.white;
			details.JumpStrengthPercentage = jumpStrengthPercentage;
			return gameObject;
		}));
	}

	private static Camera CreateCamera() {
		GameObject camera = new GameObject("Main Camera");
		// The tag makes Camera.main return it, which HorizontalScroller needs to turn pixels into
		// world units.
		camera.tag = "MainCamera";
		return camera.AddComponent<Camera>();
	}

	private static GameObject Child(string name, GameObject parent) {
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	/// <summary>
	/// An object drawing a blank sprite of its own name.
	/// </summary>
	private static GameObject Placeholder(string name, GameObject parent = null) {
		GameObject placeholder = parent == null ? new GameObject(name) : Child(name, parent);
		placeholder.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		return placeholder;
	}

	private static GameObject Box(GameObject gameObject, string tag, Vector2 size, Vector2 offset) {
		// Returns the object it was given, so it can wrap a Placeholder or Child call and add tag
		// and collider in one expression.
		gameObject.tag = tag;
		BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
		box.size = size;
		box.offset = offset;
		return gameObject;
	}

	private static CanvasGroup Group(string name, GameObject parent) {
		return Child(name, parent).AddComponent<CanvasGroup>();
	}

	private static Text Label(string name, GameObject parent, string text) {
		Text label = Child(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	private static MenuButton Button(string name, GameObject parent) {
		// A button is a Label carrying a MenuButton, showing its name upper-cased: "Close" reads
		// "CLOSE".
		MenuButton button = Label(name, parent, name.ToUpperInvariant()).gameObject.AddComponent<MenuButton>();
		return button;
	}

	private static AudioClip Clip(string name) {
		// A mono clip of 22050 samples at 44100 Hz, so half a second long, with the given name.
		return AudioClip.Create(name, 22050, 1, 44100, false);
	}
}
