/*
 * Builds the Game scene in code. It resets the shared assets, makes the room and character
 * prefabs, then sets up the world camera with its scrolling, colour filter, mask and letterboxing.
 * Each manager is then created as its own named object and its references are filled in. Flags are
 * gathered by reflection from Constants and joined with the achievement names and one "_Valid"
 * name per quest, so the quest list feeds both the flag set and the QuestManager. The interface is
 * built last, because GameUi looks up QuestManager, DayManager and EffectsLog by their object
 * names and needs them to exist already.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>The Game scene: Logic, the managers, the cameras; its interface (GameUi), characters (GameCharacters) and rooms (GameRooms).</summary>
public static partial class Scenes
{
	static readonly string[] __ACHIEVEMENT_FLAGS = { "ALEJANDRO-JULIA_5", "ALEJANDRO-WINTERS_6", "JULIA_SPY_BOB_3", "JULIA_SPY_JACOB_3", "PeedOnCairn" };

	/// <summary>
	/// Quest ids, in the order the QuestManager receives them. Each also yields a flag named id
	/// plus "_Valid": "TUTO_PLANE" gives "TUTO_PLANE_Valid". Adding a quest here therefore adds its
	/// flag too.
	/// </summary>
	static readonly string[] __QUESTS =
	{
		"TUTO_PLANE", "TUTO_LIBRARY", "TUTO_EXPLORATION", "TUTO_NEXT", "TUTO_CRAFT", "TUTO_WORKSHOP", "TUTO_NEW_CRAFT",
		"TUTO_WATER", "TUTO_FIRECAMP", "TUTO_ITEMS", "TUTO_MAP", "TUTO_NIGHT", "TUTO_FOOD", "TUTO_FIRE_INTENSITY", "Q001", "Q001_b",
	};

	/// <summary>
	/// Makes a mono 44100 Hz clip, not streamed, with seconds * 44100 samples cut to an int. For
	/// example, 60 s gives 2,646,000 samples, 10 s gives 441,000, and the default 1 s gives 44,100.
	/// No sample data is written here.
	/// </summary>
	static AudioClip Clip(string name, float seconds = 1f)
	{
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false, false);
	}

	static void Game()
	{
		GameAssets.Reset();
		RoomPrefabs();
		GameObject[] characters = CharacterPrefabs();

		// Cameras: the world's (scrolling, colour grading by time of day), the LUT mask's, the letterboxing one
		Camera cam = Ui.Add<Camera>("MainCamera");
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0f, 0f, -10f);
		ParallaxScrollingCam scrolling = cam.gameObject.AddComponent<ParallaxScrollingCam>();
		Ui.Set(scrolling, "_animator", cam.gameObject.AddComponent<Animator>());
		// The camera follows its scroll offset, without the mouse parallax
		scrolling.ParallaxMotionType = ParallaxScrollingCam.E_ParallaxMotionType.Move;
		scrolling.MoveMaxValue = Vector2.zero;
		AmplifyColorEffect colorFilter = cam.gameObject.AddComponent<AmplifyColorEffect>();
		RenderColorMaskFadeAndBlocker maskGenerator = Ui.Add<RenderColorMaskFadeAndBlocker>("MaskCamera", cam.transform);
		Ui.Set(maskGenerator, "_maskTexture", new Texture2D(1280, 720));
		DisplayManager display = Ui.Add<DisplayManager>("DisplayManager");
		Ui.Set(display, "_camerasToLetterbox", new[] { cam });

		// Managers
		Ui.Add<SaveManager>("SaveManager");
		Ui.Add<LevelData>("LevelData");
		Ui.Add<EffectsLog>("EffectsLog");
		Ui.Add<Inventory>("Inventory");
		Ui.Add<Crafting>("Crafting");
		Ui.Add<WaterSupplies>("WaterSupplies");
		Ui.Add<CampEntitiesSlotsManager>("CampEntitiesSlotsManager");
		DialogFaces(Ui.Add<DialogFacesStorage>("DialogFacesStorage"));
		Ui.Add<SteamStatsAndAchievements>("SteamStatsAndAchievements");
		Ui.Add<SteamChecker>("SteamChecker");
		Ui.Add<UnityAnalyticsIntegration>("UnityAnalyticsIntegration");
		Ui.Add<DemoManager>("DemoManager");

		// Every flag that the code and the data name
		IEnumerable<string> flags = typeof(Constants).GetFields(BindingFlags.Public | BindingFlags.Static)
			.Where(f => f.Name.StartsWith("__GAMEFLAG")).Select(f => (string)f.GetValue(null))
			.Concat(new[] { "Radio" }).Concat(__ACHIEVEMENT_FLAGS).Concat(__QUESTS.Select(q => q + "_Valid"));
		// Each name becomes a GameFlag, and only the one equal to
		// Constants.__GAMEFLAG__GATHER_NOTHING starts true. The cast requires every __GAMEFLAG
		// field to hold a string, else it throws InvalidCastException. Names are not
		// de-duplicated, so a name found twice gives two flags.
		Ui.Add<GameFlags>("GameFlags").Flags = flags.Select(f => new GameFlag { Name = f, ValueOnStart = f == Constants.__GAMEFLAG__GATHER_NOTHING }).ToArray();

		QuestManager quests = Ui.Add<QuestManager>("QuestManager");
		Ui.Set(quests, "_questsIds", __QUESTS.ToList());
		Ui.Set(quests, "_currentQuestIndex", -1);

		SoundManager sound = Ui.Add<SoundManager>("SoundManager");
		AudioSource music = sound.gameObject.AddComponent<AudioSource>();
		music.loop = true;
		Ui.Set(sound, "_musicSource", music);
		Ui.Set(sound, "_sfxSource", sound.gameObject.AddComponent<AudioSource>());
		Ui.Set(sound, "_musics", new[] { Clip("DayMusic", 60f), Clip("NightMusic", 60f), Clip("NewGameMusic", 60f) });
		// Each string goes to Ui.Set with the sound manager. After Trim('_') strips the leading
		// underscore, the same string names its 1-second clip: "_dragClip" gives a clip named
		// "dragClip".
		foreach (string clip in new[] { "_camSwipeInClip", "_popupSwipeClip", "_characterDeadClip", "_dleFloatingTextClip", "_dragClip", "_dropClip",
			"_dropFailClip", "_eatFoodClip", "_entityHoverClip", "_fightClip", "_fightHitClip", "_gaugeTickClip", "_getDrunkClip" })
			Ui.Set(sound, clip, Clip(clip.Trim('_')));

		DayManager day = Ui.Add<DayManager>("DayManager");
		day.SkySprites = Enumerable.Repeat(GameAssets.BlankSprite, DayManager.DAYTIME_DIVISION).ToArray();
		day.SkyRenderer = Ui.Add<SpriteRenderer>("Sky", cam.transform);
		day.SkyBlendRenderer = Ui.Add<SpriteRenderer>("SkyBlend", cam.transform);
		day.DayTimeCamFilter = colorFilter;
		day.FireCampFlickerAnim = Ui.Add<FlickerAnim>("FireCampFlicker");
		day.FireCampFlickerAnim.enabled = false;
		Ui.Set(day, "_nightCampSfxClip", Clip("NightCamp", 10f));
		Ui.Set(day, "_nightCampNoFireSfxClip", Clip("NightCampNoFire", 10f));
		Ui.Set(day, "_maskGenerator", maskGenerator);

		Logic logic = Ui.Add<Logic>("Logic");
		logic.Characters = characters;
		logic.LevelFile = Resources.Load<TextAsset>("Level");
		logic.StartDialogue = DialoguerDialogues.Intro_Crash;
		logic.RoomsContainerTR = Ui.Go("Rooms").transform;
		logic.WorldCamAsUICam = cam.gameObject.AddComponent<UICamera>();
		Ui.Set(logic, "_newGameLoadingMessages", new[] { "Loading_Characters", "Loading_Island", "Loading_Camp" });
		// Called last on purpose: GameUi finds QuestManager, DayManager and EffectsLog by these
		// exact object names.
		GameUi(logic, UiRoot());
	}
}
