/*
 * Builds the game scene in code and returns the input settings asset it creates. Settings assets
 * come first, then prefabs under an inactive root, then the scene objects and the UI pages, whose
 * buttons are wired to GameManager, AdsManager and page methods. Powerups get their pool info
 * inside PowerupInfo while being added to the spawner, and the PoolManager list reads that info
 * afterwards, so the spawner must be set up before the pool list. Private serialized fields are
 * set through reflection, as a scene load would set them.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game scene, laid out in code as the Unity scene file would lay it out: its objects in
/// creation order, its settings assets, and the prefabs of the pools under an inactive root.
/// Positions are world units: the camera shows 5.625 x 10 around the origin.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Layer 8 holds only the juggle zone, and PlayerInput's tap mask is this layer's bit, 1
    /// &lt;&lt; 8 = 256.
    /// </summary>
    const int JuggleZoneLayer = 8;

    /// <summary>
    /// Builds the scene and returns its input settings asset.
    /// </summary>
    public static InputSettings_SO Build(bool mouseInput)
    {
        #region Assets

        // One input settings asset serves the menu's knife swiper and every knife prefab: a double
        // tap must come within 0.3 s and a long tap takes 0.5 s.
        InputSettings_SO inputSettings = ScriptableObject.CreateInstance<InputSettings_SO>();
        inputSettings.tapOnRelease = false;
        inputSettings.longTapTimeframe = 0.5f;
        inputSettings.doubleTapTimeframe = 0.3f;
        inputSettings.swipeOnRelease = false;
        inputSettings.swipeThreshold = 50;

        // Shared by all four knife prefabs.
        KnivesSettings_SO knivesSettings = ScriptableObject.CreateInstance<KnivesSettings_SO>();
        knivesSettings.rotationSpeed = 360;
        knivesSettings.rotationModifierByVelocity = 0.1f;
        knivesSettings.minRotSpeed = 90;
        knivesSettings.spawnThrowAngle = 75;
        knivesSettings.juggleAngle = 80;
        knivesSettings.spawnThrowForce = 13;
        knivesSettings.juggleForce = 14;

        AfterImageSettings_SO afterImageSettings = ScriptableObject.CreateInstance<AfterImageSettings_SO>();
        afterImageSettings.imageDuration = 0.3f;
        afterImageSettings.imageOpacity = 0.5f;
        afterImageSettings.spawnTime = 0.05f;

        // These keys are the names written to the prefs file, as in "BestScore=1" and
        // "PickedKnifeID=1".
        SaveSettings_SO saveSettings = ScriptableObject.CreateInstance<SaveSettings_SO>();
        saveSettings.MusicVolumeKey = "MusicVolume";
        saveSettings.EffectsVolumeKey = "EffectsVolume";
        saveSettings.VibrationOnKey = "VibrationOn";
        saveSettings.BestScoreKey = "BestScore";
        saveSettings.TotalScoreKey = "TotalScore";
        saveSettings.BestComboKey = "BestCombo";
        saveSettings.PickedKnifeIDKey = "PickedKnifeID";

        // The knives' indexes here are the saved picked knife ID (Hunter is 1), and the numbers
        // are the total score needed to unlock each; Kitchen at 0 is open from the start.
        KnifeType_SO[] knifeTypes = { KnifeType("Kitchen", 0), KnifeType("Hunter", 50), KnifeType("Dagger", 150) };

        List<AudioClipInfo_SO> clipInfos = new List<AudioClipInfo_SO>
        {
            ClipInfo("BGM_MainMenu", 60), ClipInfo("BGM_Background", 60), ClipInfo("Woosh", 0.3f), ClipInfo("SFX_Tap", 0.2f)
        };

        #endregion

        #region Prefabs

        // The root is inactive, so its children, the pooled prefabs, stay inactive in the
        // hierarchy: their components do not run, and FindObjectsOfType, used by the tests to
        // count knives, does not return them.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        Knife knife = KnifePrefab<Knife>(prefabs, "Knife", Knife.KnifeType.Regular, knivesSettings, inputSettings, afterImageSettings);

        // The bad knife gets its own juggle angle and force, set to the same values as the shared
        // knife settings.
        BadPowerup badKnife = KnifePrefab<BadPowerup>(prefabs, "Bad Knife", Knife.KnifeType.Bad, knivesSettings, inputSettings, afterImageSettings);
        badKnife.juggleAngle = 80;
        badKnife.juggleForce = 14;

        DoublePowerup doubleKnife = KnifePrefab<DoublePowerup>(prefabs, "Double Knife", Knife.KnifeType.Double, knivesSettings, inputSettings, afterImageSettings);
        // The double knife's score value.
        doubleKnife.scoreValue = 2;

        SlowPowerup slowKnife = KnifePrefab<SlowPowerup>(prefabs, "Slow Knife", Knife.KnifeType.Slow, knivesSettings, inputSettings, afterImageSettings);
        // A consumable with a 4 s lifetime that starts fading at 70% of it, 2.8 s; juggling it
        // slows the knives to half speed.
        slowKnife.hasLifetime = true;
        slowKnife.isConsumable = true;
        slowKnife.lifetime = 4;
        slowKnife.lifetimePercentToBeginFading = 0.7f;
        slowKnife.slowRatio = 0.5f;
        // The shadow is a child sprite of the slow knife.
        slowKnife.shadowSprite = Child(slowKnife.gameObject, "Shadow", Vector3.zero).AddComponent<SpriteRenderer>();

        GameObject sparks = Child(prefabs, "Sparks Particle", Vector3.zero);
        sparks.AddComponent<ParticleSystem>();

        // The sprite is named "Indicator" so look shows which object is the indicator.
        GameObject indicator = Child(prefabs, "Knife Indicator", Vector3.zero);
        indicator.AddComponent<SpriteRenderer>().sprite = new Sprite("Indicator");
        indicator.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        indicator.AddComponent<KnifePositionIndicator>();

        GameObject audioSource = Child(prefabs, "Audio Source Controller", Vector3.zero);
        audioSource.AddComponent<AudioSource>();
        audioSource.AddComponent<AudioSourceController>();

        GameObject afterImage = Child(prefabs, "After Image", Vector3.zero);
        afterImage.AddComponent<SpriteRenderer>();
        // After images fade through their alpha tweener, with isSprite set because they draw with
        // a SpriteRenderer.
        afterImage.AddComponent<AlphaTweener>().isSprite = true;

        #endregion

        #region Scene

        // With an orthographic size of 5 the view is 10 units tall; on the 1080 x 1920 grid the
        // tests use, screen y = (world y + 5) × 192, so the origin is at (540, 960).
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>().orthographicSize = 5;
        camera.transform.position = new Vector3(0, 0, -10);

        // The background sits behind everything at z 1 and sorting order -10, and starts with the
        // first knife type's background; the play page receives it so it can show the background
        // of the picked knife.
        GameObject background = new GameObject("Background");
        background.transform.position = new Vector3(0, 0, 1);
        SpriteRenderer backgroundRenderer = background.AddComponent<SpriteRenderer>();
        backgroundRenderer.sprite = knifeTypes[0].backgroundSprite;
        backgroundRenderer.sortingOrder = -10;

        // Three lives, matching the three health icons, and 1 s without damage after each hit.
        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.gravity = 12;
        gameManager.maxHealth = 3;
        gameManager.invulnerabilityTimeAfterTakingDamage = 1;

        new GameObject("InputManager").AddComponent<InputManager>().enableMouseInput = mouseInput;

        new GameObject("PlayerInput").AddComponent<PlayerInput>().validTapLayer = 1 << JuggleZoneLayer;

        // Centred at world y -2.5 with a height of 5, the zone covers world y -5 to 0, the lower
        // half of the screen (screen y 0 to 960); taps count only there.
        GameObject juggleZone = new GameObject("Juggle Zone") { layer = JuggleZoneLayer };
        juggleZone.transform.position = new Vector3(0, -2.5f, 0);
        juggleZone.AddComponent<BoxCollider>().size = new Vector3(5.625f, 5, 1);

        // The markers at world y -3.5 and -1.5, screen y 288 and 672, give the spawner its spawn
        // height range; RendererDisabler hides their sprites in play.
        GameObject spawnMin = new GameObject("Spawn Min");
        spawnMin.transform.position = new Vector3(0, -3.5f, 0);
        spawnMin.AddComponent<SpriteRenderer>().sprite = new Sprite("Spawn Min");
        spawnMin.AddComponent<RendererDisabler>();
        GameObject spawnMax = new GameObject("Spawn Max");
        spawnMax.transform.position = new Vector3(0, -1.5f, 0);
        spawnMax.AddComponent<SpriteRenderer>().sprite = new Sprite("Spawn Max");
        spawnMax.AddComponent<RendererDisabler>();

        // At most 4 knives and 1 powerup at a time; the bad and double knives need 2 knives active
        // and the slow knife 3, each with a probability of 10, and new knives come every 1.5 to
        // 2.5 s.
        KnifeSpawner spawner = new GameObject("KnifeSpawner").AddComponent<KnifeSpawner>();
        spawner.maxKnivesCount = 4;
        spawner.maxPowerupsCount = 1;
        spawner.powerupsInfos.Add(PowerupInfo(badKnife, 2, 10));
        spawner.powerupsInfos.Add(PowerupInfo(doubleKnife, 2, 10));
        spawner.powerupsInfos.Add(PowerupInfo(slowKnife, 3, 10));
        spawner.minKnifeSpawnTimespan = 1.5f;
        spawner.maxKnifeSpawnTimespan = 2.5f;
        spawner.minSpawnHeight = spawnMin;
        spawner.maxSpawnHeight = spawnMax;

        // Each pool is named after its prefab, which is why Spawn("After Image") finds the
        // after-image pool; all pools can grow past the given capacity.
        PoolManager poolManager = new GameObject("PoolManager").AddComponent<PoolManager>();
        poolManager.poolItems = new List<PooledItem_SO>
        {
            PooledItem(knife.gameObject, 5),
            badKnife.infos.poolInfo, doubleKnife.infos.poolInfo, slowKnife.infos.poolInfo,
            PooledItem(sparks, 5), PooledItem(indicator, 5), PooledItem(audioSource, 8), PooledItem(afterImage, 10)
        };

        AudioManager audioManager = new GameObject("AudioManager").AddComponent<AudioManager>();
        // clipInfos is a private serialized field, so it is set through reflection.
        SetSerialized(audioManager, "clipInfos", clipInfos);

        new GameObject("SaveManager").AddComponent<SaveManager>().saveSettings = saveSettings;

        new GameObject("UnlockablesManager").AddComponent<UnlockablesManager>().knifeTypes = knifeTypes;

        AdsManager adsManager = new GameObject("AdsManager").AddComponent<AdsManager>();

        #endregion

        #region UI

        GameObject ui = new GameObject("UI");
        ui.AddComponent<UIManager>();

        // The menu page holds the best score, the current and next knife images used for the swipe
        // animation, the unlock text, the Play button and the knife swiper.
        GameObject menu = Page(ui, "MenuPage");
        UIPageMenu menuPage = menu.AddComponent<UIPageMenu>();
        menuPage.BestScoreText = Child(menu, "BestScore", new Vector3(0, 3.5f, 0)).AddComponent<Text>();
        menuPage.currentKnifeTweener = KnifeImage(menu, "CurrentKnife", 1);
        menuPage.currentKnifeImage = menuPage.currentKnifeTweener.GetComponent<Image>();
        menuPage.newKnifeTweener = KnifeImage(menu, "NewKnife", 0);
        menuPage.newKnifeImage = menuPage.newKnifeTweener.GetComponent<Image>();
        menuPage.unlockedText = Child(menu, "Unlocked", new Vector3(0, -0.8f, 0)).AddComponent<Text>();
        // The knife images slide by 3 units in 0.25 s; the tests wait 0.5 s after a swipe, longer
        // than this.
        menuPage.offset = 3;
        menuPage.tweenDuration = 0.25f;
        AddButton(menu, "Play", new Vector3(0, -2, 0), gameManager.Play);
        // The swiper's 4 x 2.5 box around world (0, 1) covers screen x 156 to 924 and y 912 to
        // 1392, where the tests' swipes run.
        GameObject knifeSwiper = Child(menu, "Knife Swiper", new Vector3(0, 1, 0));
        knifeSwiper.AddComponent<BoxCollider>().size = new Vector3(4, 2.5f, 1);
        knifeSwiper.AddComponent<InputListener>().inputSettings = inputSettings;
        SwipeListener swipeListener = knifeSwiper.AddComponent<SwipeListener>();
        // Swipes on the box reach UnlockableSwiper, which steps through the knife types.
        swipeListener.onDirectionalTrigger.AddListener(knifeSwiper.AddComponent<UnlockableSwiper>().OnSwipe);

        GameObject settings = Page(ui, "SettingsPage");
        UIPageSettings settingsPage = settings.AddComponent<UIPageSettings>();
        // Each Off image sits on the same spot as its button, so it covers the button while that
        // setting is off.
        AddButton(settings, "Music", new Vector3(-1.5f, -4, 0), settingsPage.OnMusicActiveChange);
        AddButton(settings, "Effects", new Vector3(0, -4, 0), settingsPage.OnEffectsActiveChange);
        AddButton(settings, "Vibration", new Vector3(1.5f, -4, 0), settingsPage.OnVibrationActiveChange);
        settingsPage.musicOffImage = Icon(settings, "MusicOff", new Vector3(-1.5f, -4, 0));
        settingsPage.effectsOffImage = Icon(settings, "EffectsOff", new Vector3(0, -4, 0));
        settingsPage.vibrateOffImage = Icon(settings, "VibrationOff", new Vector3(1.5f, -4, 0));

        GameObject play = Page(ui, "PlayPage");
        UIPagePlay playPage = play.AddComponent<UIPagePlay>();
        // The red damage panel starts invisible at alpha 0, and its tweener flashes it when a life
        // is lost.
        Image damagePanel = Icon(play, "DamagePanel", Vector3.zero);
        damagePanel.color = new Color(1, 0, 0, 0);
        playPage.damageFeedbackPanel = damagePanel.gameObject.AddComponent<AlphaTweener>();
        // The icons are in order from the first life to the third.
        playPage.health = new[] { Icon(play, "Health1", new Vector3(-2, 4.5f, 0)), Icon(play, "Health2", new Vector3(-1.5f, 4.5f, 0)), Icon(play, "Health3", new Vector3(-1, 4.5f, 0)) };
        playPage.scoreText = Child(play, "Score", new Vector3(0, 4, 0)).AddComponent<Text>();
        playPage.gameBackground = backgroundRenderer;
        // TapToPlay needs an argument passed to PausePage, so it is wired through a lambda; the
        // play page keeps the button.
        playPage.tapToPlayButton = AddButton(play, "TapToPlay", Vector3.zero, () => playPage.PausePage(false));
        AddButton(play, "Pause", new Vector3(2, 4.5f, 0), gameManager.Pause);

        GameObject pause = Page(ui, "PausePage");
        pause.AddComponent<UIPagePause>();
        AddButton(pause, "Resume", new Vector3(0, 1, 0), gameManager.Resume);
        AddButton(pause, "Menu", new Vector3(0, -1, 0), gameManager.BackToMenu);

        GameObject end = Page(ui, "EndPage");
        UIPageGameOver endPage = end.AddComponent<UIPageGameOver>();
        endPage.BestScoreText = Child(end, "BestScore", new Vector3(0, 3, 0)).AddComponent<Text>();
        endPage.ScoreText = Child(end, "Score", new Vector3(0, 2, 0)).AddComponent<Text>();
        // Continue shows a rewarded ad; the end page keeps the button.
        endPage.continueButton = AddButton(end, "Continue", new Vector3(0, 0, 0), adsManager.ShowRewardedAd);
        AddButton(end, "Menu", new Vector3(0, -1.5f, 0), gameManager.BackToMenu);

        #endregion

        return inputSettings;
    }

    /// <summary>
    /// The parent is set before the local position, so the position is relative to the parent.
    /// </summary>
    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// A page is named after its tag and tagged with it.
    /// </summary>
    static GameObject Page(GameObject ui, string tag)
    {
        GameObject page = Child(ui, tag, Vector3.zero);
        page.tag = tag;
        return page;
    }

    /// <summary>
    /// Returns the button for the pages that store it.
    /// </summary>
    static Button AddButton(GameObject page, string name, Vector3 localPosition, UnityAction call)
    {
        Button button = Child(page, name, localPosition).AddComponent<Button>();
        button.onClick.AddListener(call);
        return button;
    }

    /// <summary>
    /// The sprite is named after the object, so look lines such as "Image UI/SettingsPage/MusicOff"
    /// name the icon.
    /// </summary>
    static Image Icon(GameObject page, string name, Vector3 localPosition)
    {
        Image image = Child(page, name, localPosition).AddComponent<Image>();
        image.sprite = new Sprite(name);
        return image;
    }

    /// <summary>
    /// Both knife images start at world (0, 1), over the swiper; the current one is fully visible
    /// and the next one hidden at alpha 0, and each carries alpha and position tweeners with the
    /// handler that drives them.
    /// </summary>
    static TweenerHandler KnifeImage(GameObject menu, string name, float alpha)
    {
        Image image = Child(menu, name, new Vector3(0, 1, 0)).AddComponent<Image>();
        image.color = new Color(1, 1, 1, alpha);
        image.gameObject.AddComponent<AlphaTweener>();
        image.gameObject.AddComponent<PositionTweener>();
        return image.gameObject.AddComponent<TweenerHandler>();
    }

    /// <summary>
    /// Every knife kind is built the same way: a rigidbody and box collider, an input listener with
    /// a tap listener that calls Juggle, and a "Sprite" child with an after-image handler; the
    /// sprite itself is not set here.
    /// </summary>
    static T KnifePrefab<T>(GameObject prefabs, string name, Knife.KnifeType type, KnivesSettings_SO settings, InputSettings_SO inputSettings, AfterImageSettings_SO afterImageSettings) where T : Knife
    {
        GameObject prefab = Child(prefabs, name, Vector3.zero);
        T knife = prefab.AddComponent<T>();
        knife.type = type;
        knife.settings = settings;
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<BoxCollider>();
        prefab.AddComponent<InputListener>().inputSettings = inputSettings;
        prefab.AddComponent<TapListener>().onTrigger.AddListener(knife.Juggle);
        GameObject sprite = Child(prefab, "Sprite", Vector3.zero);
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<AfterImageHandler>().settings = afterImageSettings;
        return knife;
    }

    /// <summary>
    /// The pool name is the prefab name, and the pool may grow past its capacity.
    /// </summary>
    static PooledItem_SO PooledItem(GameObject prefab, int capacity)
    {
        PooledItem_SO item = ScriptableObject.CreateInstance<PooledItem_SO>();
        item.itemName = prefab.name;
        item.prefab = prefab;
        item.capacity = capacity;
        item.expandable = true;
        return item;
    }

    /// <summary>
    /// Pools each powerup at 2 and stores the info on the powerup itself, where the PoolManager
    /// list later reads infos.poolInfo, so this has to run first.
    /// </summary>
    static PowerupInfo_SO PowerupInfo(Powerup powerup, int knivesRequired, int probability)
    {
        PowerupInfo_SO info = ScriptableObject.CreateInstance<PowerupInfo_SO>();
        info.poolInfo = PooledItem(powerup.gameObject, 2);
        info.knivesRequired = knivesRequired;
        info.probability = probability;
        powerup.infos = info;
        return info;
    }

    /// <summary>
    /// Every sprite of a knife type is named from the type name plus a suffix, such as "Kitchen
    /// Slow" or "Hunter Background", which the tests look for.
    /// </summary>
    static KnifeType_SO KnifeType(string name, float totalScoreNeededToUnlock)
    {
        KnifeType_SO knifeType = ScriptableObject.CreateInstance<KnifeType_SO>();
        knifeType.name = name;
        knifeType.totalScoreNeededToUnlock = totalScoreNeededToUnlock;
        knifeType.knifeSprite = new Sprite(name);
        knifeType.badKnifeSprite = new Sprite(name + " Bad");
        knifeType.slowKnifeSprite = new Sprite(name + " Slow");
        knifeType.slowKnifeShadowSprite = new Sprite(name + " Slow Shadow");
        knifeType.doubleKnifeSprite = new Sprite(name + " Double");
        knifeType.backgroundSprite = new Sprite(name + " Background");
        return knifeType;
    }

    /// <summary>
    /// The clip is named after its info, which gives the look lines such as "Audio Woosh".
    /// </summary>
    static AudioClipInfo_SO ClipInfo(string clipName, float length)
    {
        AudioClipInfo_SO info = ScriptableObject.CreateInstance<AudioClipInfo_SO>();
        info.clipName = clipName;
        info.clip = new AudioClip(clipName, length);
        return info;
    }

    /// <summary>
    /// Sets a private [SerializeField] field, as Unity's serializer does when it loads a scene.
    /// </summary>
    static void SetSerialized(Object target, string field, object value)
    {
        // GetField looks only for private instance fields; if the name does not match one it
        // returns null, and the call to SetValue then throws a NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
