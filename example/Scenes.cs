// The scenes as the scene files would build them: objects, components and the scripts' public fields,
// only those that the scripts use. Art and sound are blank placeholders: named textures, and named
// clips with a length.
using System;
using System.Linq;
using AIS;
using PRIDALIN;
using UnityEngine;

public static class Scenes
{
	// Scenes 0 and 1.
	public static void Title()
	{
		Sound();
		TitleManager title = Add<TitleManager>("TitleManager");
		title.cam = Add<Camera>("Camera", 0, 1, -3);
		title.curve = new AISAnimationCurve();
		title.UI = Make("UI");
		title.playbtn = Add<BoxCollider>("PlayButton").gameObject;
		title.NetAnimation = Add<Animator>("Net");
		title.Vocal_Title = new AudioClip("TitleVoice", 1);
		// TitleManager shows texture 0 while the sound is off.
		title.vocalTex = Textures("VocalOff", "VocalOn");
		title.BGMatTex = Textures("MusicOff", "MusicOn");
		title.matVocal = Add<MeshRenderer>("VocalButton").material;
		title.matBG = Add<MeshRenderer>("MusicButton").material;
		title.TitleArray = "Arabic Chinese Dutch English French German Japanese Korean Russian Spanish".Split(' ')
			.Select(language => Make("Title" + language)).ToArray();

		ShopManager shop = Add<ShopManager>("ShopManager");
		shop.ShopScreen = Make("ShopScreen", 0, 10).transform;
		shop.curve = new AISAnimationCurve();
		shop.PurchaseButton = Add<BoxCollider>("PurchaseButton").gameObject;
		shop.PurchseButtonRender = Add<MeshRenderer>("PurchaseButtonArt").gameObject;
		shop.PriceText = Text("PriceText", "$0.99");
		shop.PurchasedText = Text("PurchasedText", "purchased");
		shop.PurchasedText.GetComponent<MeshRenderer>().enabled = false;
		shop.BlackBGTransparent = Make("ShopBackdrop", active: false);
		shop.moreBtn = Add<MeshRenderer>("MoreButton").gameObject;

		SkyManager sky = Add<SkyManager>("Sky");
		sky._Skytrans = sky.transform;
		sky.curve = new AISAnimationCurve();
	}

	// Scene 2.
	public static void Level()
	{
		Sound();
		UIManager ui = Add<UIManager>("UIManager");
		ui.PausePopup = Make("PausePopup", 0, 10).transform;
		ui.LevelFailedPopup = Make("FailedPopup", 0, 10).transform;
		ui.TransprentBg = Make("PauseBackdrop", active: false);
		ui.transparent1 = Make("FailedBackdrop", active: false);
		// UIManager shows texture 0 while the sound is on.
		ui.vocalTex = Textures("VocalOn", "VocalOff");
		ui.BGMatTex = Textures("MusicOn", "MusicOff");
		ui.matVocal = Add<MeshRenderer>("VocalButton").material;
		ui.matBG = Add<MeshRenderer>("MusicButton").material;

		ScoreManager score = Add<ScoreManager>("ScoreManager");
		score.txtScoreDisplay = Text("Score");
		score.UScore_text = Text("YourScore");
		score.hScore_text = Text("HighScore");
		score.PointCountArr = new int[3];
		score.DisplayObject = Many(3, i => Make("Life" + i, i, 5));
		score.DisplayParticle = Many(3, i => Add<ParticleSystem>("LifeParticle" + i, i, 5));
		score.textposition = Many(3, i => Make("PopupSpot" + i, i * 2 - 4, 2).transform);
		for (int i = 1; i <= 3; i++)
		{
			TextMesh popup = Text("Popup" + i);
			popup.gameObject.AddComponent<ScoreCountMove>();
			popup.gameObject.SetActive(false);
			score.FreeMoveScoreList.Add(popup);
		}

		Ball_Controller balls = Add<Ball_Controller>("BallController");
		balls.BallPos = Make("BallSpot", 0, 0.5f, 8).transform;
		balls.BallOutOfGround = Make("OutOfGround", 0, 10, 20).transform;
		balls.BallHitPosArr = Many(3, i => Make("Target" + i, i * 2 - 4, 2, -10).transform);
		balls.BallOutPos = Many(3, i => Make("OutPos" + i, i * 2 - 4, 4, 10).transform);
		balls.BallList = Many(12, i => Ball("Ball" + i, "Ball")).Append(Ball("Shoe", "Shoe")).ToList();
		balls.Vocal_heatAppreciation = Many(6, i => new AudioClip("CheerVoice" + i, 1));
		balls.Vocal_MissApreciation = Many(5, i => new AudioClip("MissVoice" + i, 1));

		EnemyController enemies = Add<EnemyController>("EnemyController");
		enemies.FreeEnemyAnimatorList = Many(7, i => Add<Animator>("Enemy" + i)).ToList();
		enemies.FreeEnemyList = enemies.FreeEnemyAnimatorList.Select(animator => animator.gameObject).ToList();
		enemies.EnemyPosArr = Many(5, i => Make("Slot" + i, 0, 0, 10 + i).transform);
		enemies.KeekPosOfEnemy = Make("KickSpot", 0, 0, 9).transform;
		enemies.OutPosOfEnemy = Make("ExitSpot", 15, 0, 10).transform;
		enemies.InPosOfEnemy = Make("EntrySpot", -15, 0, 16).transform;
		enemies.curve = new PRIDALINAnimationCurve();
		enemies.SFX_FootStep = new AudioClip("FootSteps", 1);
		enemies.SFX_Keek = new AudioClip("Kick", 0.5f);

		RefreeController referee = Add<RefreeController>("Referee", 5, 0, 5);
		referee.RefreeAnimator = referee.gameObject.AddComponent<Animator>();
		referee.Vocal_Appreciation = Many(4, i => new AudioClip("RefereeVoice" + i, 1));

		MainPlayerController player = Add<MainPlayerController>("MainPlayer");
		player.MainPlayerAnimartor = player.gameObject.AddComponent<Animator>();
		player.txtGO = Text("Countdown");
		player.txtGO.gameObject.SetActive(false);
		player.EnmCont = enemies;
		player.RefCont = referee;
		player.Vocal_Go123 = new AudioClip("Go123", 4);

		MainPlayerTrriger head = Add<MainPlayerTrriger>("Head", 0, 1.6f);
		head.gameObject.AddComponent<BoxCollider>();
		head.MPCont = player;
		head.HeadParticle = Add<ParticleSystem>("HeadParticle", 0, 1.6f);
		Add<BoxCollider>("BoxCollider", 0, 0, -2);

		OnPause pause = Add<OnPause>("PauseButton", 3, 4);
		player.pauseBtn = pause.gameObject;
		pause.quad = pause.gameObject;
		pause.gameObject.AddComponent<MeshRenderer>();
		pause.gameObject.AddComponent<MeshCollider>();
		pause.gameObject.AddComponent<Reposition>();
		pause.pausequad = Make("PauseQuad", active: false);
		pause.play = Add<MeshCollider>("ResumeButton").gameObject;
		pause.play.GetComponent<MeshCollider>().enabled = false;
		pause.curve = new AISAnimationCurve();

		OnHomw home = Add<OnHomw>("HomeButton", -3, 4);
		home.Home = home.gameObject;
		home.gameObject.AddComponent<MeshCollider>();
		home.gameObject.AddComponent<Reposition>();
		home.pausequad = Make("HomeQuad", active: false);
	}

	// In every scene; SoundManager.Awake keeps only the first copy.
	static void Sound()
	{
		SoundManager sound = Add<SoundManager>("SoundManager");
		AudioSource Source(string name, AudioClip clip = null, bool loop = false)
		{
			AudioSource source = sound.gameObject.AddComponent<AudioSource>();
			source.name = name;
			source.clip = clip;
			source.loop = loop;
			return source;
		}
		sound.Vocal_AudioSource = Source("Vocal_AudioSource");
		sound.Fx_AudioSource = Source("Fx_AudioSource");
		sound.Button_AudioSource = Source("Button_AudioSource");
		sound.BG_AudioSource = Source("BG_AudioSource", null, true);
		sound.Gardan_Ambiance = Source("Gardan_Ambiance", new AudioClip("Garden", 30), true);
		sound.Extra_AudioSource = Source("Extra_AudioSource");
		sound.SFX_Loop_AudioSource = Source("SFX_Loop_AudioSource");
		sound.SFX_Particle_AudioSource = Source("SFX_Particle_AudioSource");
		sound.SFX_BallPass = Source("SFX_BallPass", new AudioClip("BallPass", 0.5f));
		sound.SFX_Heat = Source("SFX_Heat", new AudioClip("Heat", 0.3f));
		sound.ExtraBtnSound = new AudioClip("ButtonClick", 0.2f);
		sound.MainScreen_Clip = new AudioClip("TitleMusic", 60);
		sound.LevelScreen_Clip = new AudioClip("LevelMusic", 60);
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, float x = 0, float y = 0, float z = 0) where T : Component, new()
	{
		return Make(name, x, y, z).AddComponent<T>();
	}

	static T[] Many<T>(int count, Func<int, T> make)
	{
		return Enumerable.Range(1, count).Select(make).ToArray();
	}

	static TextMesh Text(string name, string text = null)
	{
		TextMesh mesh = Add<TextMesh>(name);
		mesh.text = text;
		mesh.gameObject.AddComponent<MeshRenderer>();
		return mesh;
	}

	static Texture2D[] Textures(string first, string second)
	{
		return new[] { new Texture2D(first), new Texture2D(second) };
	}

	static GameObject Ball(string name, string tag)
	{
		GameObject ball = Make(name, active: false);
		ball.tag = tag;
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<BoxCollider>();
		ball.AddComponent<MeshRenderer>();
		ball.AddComponent<Ball_Throw>();
		return ball;
	}
}
