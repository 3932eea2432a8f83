/*
 * Builds each level's objects in code: Build sends level 0 to the intro, 1 to the main menu and
 * any other number to the game, and each builder creates GameObjects, adds components and fills
 * their fields. Player.Load calls Build while no component can wake, so every reference set here
 * is in place before any Awake runs. The helpers at the end make the shared pieces: a hair type
 * manager, pressable boxes with clips, and plain renderers.
 */
using UnityEngine;

/// <summary>
/// Puts together in code the objects that each level's scene holds, as the engine would load them.
/// Art is a blank placeholder; screen points are units across and up from the GUI camera.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Negative numbers and anything above 1 also get the game, so level 5 builds the game scene.
	/// </summary>
	public static void Build(int level)
	{
		if(level == 0)
		{
			BuildIntro();
		}
		else if(level == 1)
		{
			BuildMainMenu();
		}
		else
		{
			BuildGame();
		}
	}

	private static void BuildIntro()
	{
		IntroManager introManager = new GameObject("IntroManager").AddComponent<IntroManager>();
		introManager.variantsCollection = new ShaderVariantCollection();
		GameObject loading = new GameObject("loadingAnimation");
		// Hidden before its components are added, so its Animation, its IntroLoader and the
		// scissors child do not wake at load, only once loading is shown.
		loading.SetActive(false);
		introManager.loadingAnimation = loading;
		Animation loaderAnimation = loading.AddComponent<Animation>();
		loaderAnimation.AddClip("FadeIn", 1f);
		loaderAnimation.AddClip("FadeOut", 1f);
		GameObject scissors = new GameObject("scissors");
		scissors.transform.parent = loading.transform;
		Animation scissorAnimation = scissors.AddComponent<Animation>();
		scissorAnimation.AddClip("loader_scissors_loop", 1f, true);
		scissorAnimation.AddClip("loader_scissors_end", 1f);
		// Only marks the loop as playing; it advances only while scissors is active in the
		// hierarchy, which needs loading to be shown.
		scissorAnimation.Play("loader_scissors_loop");
		IntroLoader loader = loading.AddComponent<IntroLoader>();
		loader.loaderAnimation = loaderAnimation;
		loader.scissorAnimation = scissorAnimation;
		loader.fadeQuadRenderer = Blank(new GameObject("fadeQuad"));
		loader.scissorRenderers = new Renderer[] { Blank(scissors) };

		HS3LockFilterManager filters = new GameObject("HS3LockFilterManager").AddComponent<HS3LockFilterManager>();
		// Limits are in MB and a filter passes at or below its limit: a 768 MB device passes both
		// 1024 filters but not the 512 one.
		filters.lowEndHairFilter = new DeviceLockFilter { maxSystemMemorySize = 1024 };
		filters.antialiasingFilter = new DeviceLockFilter { maxSystemMemorySize = 1024 };
		filters.loadLevelSynchronouslyFilter = new DeviceLockFilter { maxSystemMemorySize = 512 };
		filters.adrenoFilter = new DeviceLockFilterAndroidGraphicsDevice { graphicsDeviceNames = new string[] { "Adreno (TM) 2" } };
		filters.tegraFilter = new DeviceLockFilterAndroidGraphicsDevice { graphicsDeviceNames = new string[] { "Tegra 3" } };
		filters.hairMaterial = new Material();
		filters.hairMaterialLowEnd = new Material();
		filters.sprayCanMaterial = new Material();
		filters.sprayCanMaterialAdreno = new Material();
		filters.antialiasing = 4;
	}

	private static void BuildMainMenu()
	{
		MainMenuManager menu = new GameObject("MainMenuManager").AddComponent<MainMenuManager>();
		MainMenuGUIManager gui = new GameObject("MainMenuGUIManager").AddComponent<MainMenuGUIManager>();
		menu.guiManager = gui;
		gui.guiCamera = new GameObject("guiCamera").AddComponent<Camera>();
		// Its box spans x 412 to 612 and y 50 to 250 at depth 4.5 to 5.5, so a press at 512,150
		// casts a ray along +z from the camera at the origin that hits it at distance 4.5.
		gui.startButton = Button<UiAnimationCurveButton>("startButton", 512, 150, 200, false);
		gui.randomButton = Button<UiAnimationCurveRotationButton>("randomButton", 800, 150, 120, true);
		gui.backButton = Button<UiAnimationCurveButton>("backButton", 100, 700, 120, true);
		// This box spans x 262 to 762 and y 270 to 770, clear of all three buttons, so a press
		// hits at most one box.
		gui.polaroidsButton = Box(new GameObject("polaroids"), 512, 520, 500);
		gui.overlay = new GameObject("overlay").AddComponent<OverlayTransition>();
		gui.stencilOverlay = new GameObject("stencilOverlay").AddComponent<StencilOverlay>();

		Logo logo = new GameObject("Logo").AddComponent<Logo>();
		logo.animator = logo.gameObject.AddComponent<Animator>();
		// Once played, this clip stops after 2 seconds of frame time and sends AppearGUI to the
		// scripts on the Logo object.
		logo.animator.AddClip("LightLogo", 2f, false, "AppearGUI");
		logo.animator.AddClip("LightIdle", 1f, true);
		logo.depthOverlayRenderer = Blank(new GameObject("depthOverlay"));
		logo.activationMaterial = new Material();

		menu.characterLoader = new GameObject("CharacterLoader").AddComponent<CharacterLoader>();
		menu.characterLoader.characters = new string[] { "Ann", "Ben", "Cleo", "Dev", "Eli", "Fay" };
		// RootBehaviour's Start, LateUpdate and OnDestroy all use this manager, so each root level
		// must have one.
		menu.hairTypeManager = HairTypes();
		Shared();
	}

	private static void BuildGame()
	{
		Game game = new GameObject("Game").AddComponent<Game>();
		game.stationManager = game.gameObject.AddComponent<StationManager>();
		game.cameraManager = game.gameObject.AddComponent<CameraManager>();
		game.cameraManager.guiCamera = new GameObject("guiCamera").AddComponent<Camera>();
		game.hairTypeManager = HairTypes();
		new GameObject("GameStateLoader").AddComponent<GameStateLoader>();
		Shared();
	}

	/// <summary>
	/// SingleBehaviour.Instance finds these by searching the level, so SimplyTouch.FilterTouch
	/// needs this object built.
	/// </summary>
	private static void Shared()
	{
		new GameObject("SimplyTouch").AddComponent<SimplyTouch>();
		new GameObject("SharedGameState").AddComponent<SharedGameState>();
	}

	private static HairTypeManager HairTypes()
	{
		HairTypeManager manager = new GameObject("HairTypeManager").AddComponent<HairTypeManager>();
		HairType straight = manager.gameObject.AddComponent<HairType>();
		straight.headHairWidthMultiplier = new Vector2(1f, 2f);
		straight.beardMoustacheWidthMultiplier = new Vector2(0.5f, 1f);
		HairType afro = manager.gameObject.AddComponent<HairType>();
		afro.hairType = HairTypeEnum.Afro;
		afro.popTransition = true;
		afro.popInCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f));
		afro.popOutCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.25f, 0f));
		manager.hairTypes = new HairType[] { straight, afro };
		GameObject prefab = new GameObject("HairCutoff");
		// Inactive so its HairCutoff never wakes; Object.Instantiate copies that inactive state to
		// every clone.
		prefab.SetActive(false);
		manager.hairCutOffPrefab = prefab.AddComponent<HairCutoff>();
		return manager;
	}

	private static T Button<T>(string name, float x, float y, float size, bool hideOnStart) where T : UiButton, new()
	{
		GameObject button = new GameObject(name);
		Box(button, x, y, size);
		Animation animation = button.AddComponent<Animation>();
		animation.AddClip("ButtonPressAnimation", 0.2f);
		animation.AddClip("ButtonReleaseAnimation", 0.2f);
		animation.AddClip("ButtonReleaseOutsideAnimation", 0.2f);
		Blank(button);
		T component = button.AddComponent<T>();
		component.hideOnStart = hideOnStart;
		return component;
	}

	/// <summary>
	/// A square box collider of that width around screen point x, y, in front of the GUI camera.
	/// </summary>
	private static Collider Box(GameObject gameObject, float x, float y, float size)
	{
		// z 5 puts the box in front of the GUI camera at the origin, which looks along +z; the box
		// is 1 unit deep.
		gameObject.transform.position = new Vector3(x, y, 5f);
		Collider box = gameObject.AddComponent<Collider>();
		box.size = new Vector3(size, size, 1f);
		return box;
	}

	private static Renderer Blank(GameObject gameObject)
	{
		Renderer renderer = gameObject.AddComponent<Renderer>();
		renderer.sharedMaterial = new Material();
		return renderer;
	}
}
