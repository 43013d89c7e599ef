/*
 * Builds the spiral game's scene around a Container script. Fill creates its named fields, and the
 * builder then hides the objects that start unseen, tags those looked up by tag, and wires
 * animator events that send a message when their clip ends. It parents the fake ball and sixteen
 * balls under the ball container, makes prefabs for the pieces and gems, and sets up the camera,
 * ColorManager, purchaser and share objects. Mover is set last.
 */
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// A tagged object with a Collider, made a prefab; trigger true gives a trigger collider,
		/// as TRIGGER and the gems use.
		/// </summary>
		static GameObject Prefab (string name, string tag, bool trigger = false)
		{
			GameObject go = Obj (name, tag: tag);
			go.AddComponent<Collider> ().isTrigger = trigger;
			return PlayerLoop.Prefab (go);
		}

		/// <summary>The spiral game: Container and the objects it reads, the ball starting on the -z side of the spiral's axis.</summary>
		static void Spiral ()
		{
			var container = new GameObject ("Container").AddComponent<Container> ();
			Fill (container, "BallContainer fakeball middle outCollider particles PLAYICON PLAYICON2 REWARDICON1 REWARDICON2 highscoreText endscoreText scoreText timeText gemscoreText giftText tapToPlay opening start over over2 errorsound gemsound gemcollect giftopen cheers playButton scoreTxt gemscoreTxt GAMEOVERBG GAMEOVERBG_OVERLAYS GAMESTART_OVERLAYS GAMEOVERBG_BALLS GAMEOVERBG_TEXTURES LOGO VIDEOAD GIFT GIFT_SPARK GIFT_SPARK2 FINGER TAPTOPLAY SOUNDON SOUNDOFF GIFTBOX GIFTBOX2 GIFTBOX3 VIDEOADREWARD");
			foreach (GameObject go in new [] { container.highscoreText.gameObject, container.GAMEOVERBG, container.LOGO, container.GAMESTART_OVERLAYS, container.BallContainer })
				go.AddComponent<Animator> ();
			foreach (GameObject hidden in new [] { container.PLAYICON2, container.REWARDICON1, container.REWARDICON2, container.scoreTxt, container.GAMEOVERBG, container.GAMEOVERBG_BALLS, container.GAMEOVERBG_TEXTURES, container.VIDEOAD, container.GIFT, container.GIFT_SPARK, container.GIFT_SPARK2, container.TAPTOPLAY, container.GIFTBOX, container.GIFTBOX2, container.GIFTBOX3, container.VIDEOADREWARD })
				hidden.SetActive (false);
			// Tags give these objects a second name that `hit` matches as well as the object's
			// name.
			container.VIDEOAD.tag = "VIDEOAD";
			container.GIFT.tag = "gift";
			container.SOUNDON.tag = "soundon";
			container.SOUNDOFF.tag = "soundoff";
			// One object per tag, each named after its tag, so an object with each of these tags
			// exists.
			foreach (string tag in new [] { "balls", "pattern", "facebooklike", "purchase" })
				Obj (tag, tag: tag);
			// Each box's "go" trigger sends giftbox_end to the box once its 1.5-second clip ends;
			// the giftbox script points back at the container.
			foreach (GameObject box in new [] { container.GIFTBOX, container.GIFTBOX2, container.GIFTBOX3 }) {
				box.AddComponent<giftbox> ().mycontainer = container;
				box.AddComponent<Animator> ().AddEvent ("go", "giftbox_end", 1.5f);
			}
			container.VIDEOADREWARD.AddComponent<giftbox> ().mycontainer = container;
			// Here "go" sends video_end after 1 second.
			container.VIDEOADREWARD.AddComponent<Animator> ().AddEvent ("go", "video_end", 1f);

			GameObject ballContainer = container.BallContainer;
			// The fake ball sits 0.2 above this in local space, so while the container is
			// unrotated and unscaled it starts at height 2.16 + 0.2 = 2.36.
			ballContainer.transform.position = new Vector3 (0, 2.16f, -1.025f);
			ballContainer.AddComponent<BallContrainerSCR> ().mycontainer = container;
			ballContainer.GetComponent<Animator> ().AddEvent ("ballgo", "active_rotation", 1f);
			container.fakeball.transform.parent = ballContainer.transform;
			container.fakeball.transform.localPosition = new Vector3 (0, 0.2f, 0);
			container.fakeball.AddComponent<Rigidbody> ();
			container.fakeball.AddComponent<Collider> ();
			// Sixteen inactive balls, ball0 to ball15, under the ball container, each with a Ball
			// script pointing back at the container.
			container.balls = Many (16, i => {
				GameObject ball = Obj ("ball" + i, false, parent: ballContainer);
				ball.AddComponent<Ball> ().container = container;
				ball.AddComponent<Collider> ();
				return ball;
			});
			container.particles.AddComponent<ParticleEmitter> ();
			container.slide = Prefab ("slide", "slide");
			container.debris = Prefab ("debris", "debris");
			container.TRIGGER = Prefab ("TRIGGER", "TRIGGER", true);
			container.boom = PlayerLoop.Prefab (Obj ("boom"));
			container.gemset = Many (6, i => {
				GameObject gem = Prefab ("gem" + i, "Gem", true);
				gem.AddComponent<SimpleRotator> ();
				return gem;
			});
			container.gem = container.gemset [0];
			// Only entry 0 of each table starts at 1, the rest at 0.
			container.is_unlocked = new int[16];
			container.is_unlocked_texture = new int[8];
			container.is_unlocked [0] = container.is_unlocked_texture [0] = 1;
			// One locker and one inactive check object per ball and per pattern, under their
			// game-over panels.
			container.lockers = Many (16, i => Obj ("locker" + i, parent: container.GAMEOVERBG_BALLS));
			container.checklockers = Many (16, i => Obj ("check" + i, false, parent: container.GAMEOVERBG_BALLS));
			container.texturelockers = Many (8, i => Obj ("patternlocker" + i, parent: container.GAMEOVERBG_TEXTURES));
			container.texturechecklockers = Many (8, i => Obj ("patterncheck" + i, false, parent: container.GAMEOVERBG_TEXTURES));
			container.successsounds7 = Many (28, i => Obj ("success" + i).AddComponent<AudioSource> ());

			// Tagged MainCamera so Camera.main finds it; GameCamera shares the object.
			GameObject cameraObject = Obj ("Main Camera", tag: "MainCamera");
			Camera camera = cameraObject.AddComponent<Camera> ();
			container.gameCamera = cameraObject.AddComponent<GameCamera> ();
			container.gameCamera.ball = container.fakeball;
			container.gameCamera.container = container;
			container.gameCamera.mylight = Obj ("light").AddComponent<Light> ();

			var colors = new GameObject ("ColorManager").AddComponent<ColorManager> ();
			Fill (colors, "cylinder BG slideMaterial cylinderMaterial cylinderMaterial2 debrisMaterial");
			container.gameCamera.myCylinder = colors.cylinder;
			colors.BG.AddComponent<Image> ();
			colors.mycamera = camera;
			colors.textures = new Texture[6];
			// Eight lists of six textures, named pattern0-0 to pattern7-5.
			colors.texturearray = Many (8, i => new ColorManager.TextureList { mytextures = Many (6, j => new Texture { name = "pattern" + i + "-" + j }) });
			colors.slidecolor = new [] { "F25F5CFF", "FFE066FF", "247BA0FF", "70C1B3FF", "B2DBBFFF", "9B5DE5FF" };
			colors.bgcolor = new [] { "1B1B3AFF", "2E294EFF", "0B3954FF", "1D3557FF", "264653FF", "3D348BFF" };
			colors.bgcolor_night = new [] { "0D0D1DFF", "17142AFF", "061C2AFF", "0E1A2BFF", "13232AFF", "1E1A45FF" };
			colors.debriscolor = new [] { "FFFFFFFF", "F4F1DEFF", "E07A5FFF", "F2CC8FFF", "81B29AFF", "EE6C4DFF" };

			container.mypurchaser = new GameObject ("Purchaser").AddComponent<Purchaser> ();
			container.mypurchaser.mycontainer = container;
			container.myshare = new GameObject ("NativeShare").AddComponent<NativeShare> ();
			new GameObject ("label").AddComponent<LocalizedText> ().localizedKey = "SmartLocalization.Howto";
			// This builder never sets container.ball, so until something does, Mover returns null
			// and Hit logs "no active object" and only runs a frame.
			Mover = () => container.ball;
		}
	}
}
