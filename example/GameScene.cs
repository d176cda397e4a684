/*
 * Build sets the shared UI layer and placeholder material first, because Art and Button read them.
 * It then creates the root with GameControl, the camera with its button manager, and the input
 * chain TouchArea → GameInput → SpeedControl. Next it calls the Bird, Obstacle and IntroTutorial
 * helpers and wires what they return into GameControl's fields. Child comes from HomeScene through
 * the static import.
 */
using UnityEngine;
using static HomeScene;

// The Game scene as Unity would load it (additively, over Home): the bird and its parts, the obstacles, currency and
// hat the game brings on, the intro tutorial and the game-over menu, with placeholder art. One unit is one pixel of
// a 640x960 screen; everything sits under the "Game" root, far right of Home's camera so their raycasts do not mix.
// The hazards are triggers and the currency, hat and poo sensor plain colliders, so the poo sensor meets only hazards.
public static class GameScene
{
	/// <summary>
	/// The pillar centres sit (360+800)/2 = 580 from the middle, so the top pillar spans 180 to 980
	/// and the gap runs from -180 to 180. obstacleSpacing is also given to GameControl, so wrapped
	/// obstacles keep the same distance.
	/// </summary>
	const float obstacleGap = 360f, pillarHeight = 800f, firstObstacleX = 500f, obstacleSpacing = 380f;

	static int uiLayer;
	static Material placeholder;

	public static void Build()
	{
		uiLayer = LayerMask.NameToLayer( "UI" );
		placeholder = new Material();

		GameControl game = new GameObject( "Game" ).AddComponent<GameControl>();
		Transform root = game.transform;
		// At x 10000, the game camera and colliders stay far from Home's.
		root.position = new Vector3( 10000f, 0f, 0f );
		game.obstacleSpacing = obstacleSpacing;
		// GameControl adds this data's current value to its scroll speed.
		game.difficultyData = new DifficultyData { maxDifficultyValue = 200f, difficultyIncrement = 15f, eventsPerIncrement = 3 };

		GameObject cameraObject = Child( "GameCamera", root, 0f, 0f );
		// The camera sits 10 units in front of the z 0 plane where everything is placed.
		cameraObject.transform.localPosition = new Vector3( 0f, 0f, -10f );
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		// An orthographic size is half the view height: 480 gives 960 units, one unit per pixel of
		// a 960-pixel-tall screen.
		camera.orthographicSize = 480f;
		cameraObject.AddComponent<AspectRatioEvents>();
		CameraZoomOnIPhone5 zoom = cameraObject.AddComponent<CameraZoomOnIPhone5>();
		zoom.normalZoom = 480f;
		zoom.zoomOut = 568f;
		ButtonUIManager buttons = cameraObject.AddComponent<ButtonUIManager>();
		buttons.cameras = new Camera[] { camera };
		// Buttons raycast through this camera only against the UI layer.
		buttons.cullingMask = 1 << uiLayer;

		GameObject input = Child( "GameInput", root, 0f, 0f );
		TouchArea slowDownArea = input.AddComponent<TouchArea>();
		// With pixels set, the rect reads in screen pixels: x 0–160, y 800–960.
		slowDownArea.pixels = true;
		slowDownArea.touchArea = new Rect( 0f, 800f, 160f, 160f );	//bottom-left corner: the rect counts from the top
		GameInput gameInput = input.AddComponent<GameInput>();
		gameInput.touchArea = slowDownArea;
		SpeedControl speed = input.AddComponent<SpeedControl>();
		speed.gameInput = gameInput;
		speed.slowTimeScale = 0.4f;

		game.birdControl = Bird( root, gameInput );

		string[] hazards = { "BasicObstacle", "SharpObstacle", "ElectricObstacle", "FireObstacle" };
		game.obstacles = new IndividualObstacle[ hazards.Length ];
		for( int i = 0; i < hazards.Length; i++ )
			game.obstacles[ i ] = Obstacle( root, hazards[ i ], firstObstacleX + i * obstacleSpacing );

		foreach( float y in new float[] { 660f, -520f } )
		{
			// The ceiling at y 660 spans 620–700, and the ground at -520 spans -560 to -480. Both
			// are plain colliders.
			GameObject bound = Box( Child( y > 0 ? "Ceiling" : "Ground", root, 0f, y ), 2000f, 80f, false );
			bound.tag = "OutOfBounds";
			bound.layer = LayerMask.NameToLayer( "OutOfBounds" );
		}

		// Halfway between the first two obstacles: 500 + 190 = 690.
		CurrencyCollectable currency = Child( "Currency", root, firstObstacleX + obstacleSpacing * 0.5f, 0f ).AddComponent<CurrencyCollectable>();
		currency.verticalLimits = new Vector2( -150f, 150f );
		currency.audioSource = Sound( currency.gameObject, "Crunch", 0.3f );
		// The 40×40 bread box is the collected object; its TriggerEvent sits on the same object.
		currency.collectableObject = Box( Art( "Bread", currency.transform, 0f, 0f ), 40f, 40f, false );
		currency.collectableObject.tag = "Currency";
		currency.triggerEvent = currency.collectableObject.AddComponent<TriggerEvent>();
		game.currencyCollectable = currency;

		// At 500 + 950 = 1450, halfway between the third and fourth obstacles.
		HatCollectable hat = Child( "HatCollectable", root, firstObstacleX + obstacleSpacing * 2.5f, 0f ).AddComponent<HatCollectable>();
		Sound( hat.gameObject, "HatSound", 0.5f );
		hat.elementsParent = Box( Child( "HatElements", hat.transform, 0f, 0f ), 50f, 50f, false );
		hat.triggerEvent = hat.elementsParent.AddComponent<TriggerEvent>();
		hat.hatManager = Hats( hat.elementsParent );
		game.hatCollectable = hat;

		OtherScore otherScore = Child( "OtherScore", root, 150f, 0f ).AddComponent<OtherScore>();
		otherScore.verticalPos = 300f;
		otherScore.elements = Child( "OtherScoreElements", otherScore.transform, 0f, 0f );
		otherScore.photoRenderer = Art( "Photo", otherScore.elements.transform, 0f, 0f ).renderer;
		game.otherScore = otherScore;

		game.introTutorialScreen = IntroTutorial( root, gameInput );

		GUIPopup gameOver = Child( "GameOver", root, 0f, 0f ).AddComponent<GUIPopup>();
		// Hidden 1200 units below where it stands; GameControl.Awake hides it instantly.
		gameOver.curveAnimationTransform = Slide( gameOver.gameObject, new Vector3( 0f, -1200f, 0f ) );
		// The button names must match ReplayPressed and HomePressed on GameControl, or the presses
		// reach nothing.
		Button( "Replay", gameOver.transform, -130f, -100f, game );
		Button( "Home", gameOver.transform, 130f, -100f, game );
		game.gameOverMenu = gameOver;
	}

	static BirdControl Bird( Transform root, GameInput gameInput )
	{
		// The bird's body is a 60×44 trigger box.
		GameObject birdObject = Box( Child( "Bird", root, -100f, 0f ), 60f, 44f, true );
		BirdCollisionControl collision = birdObject.AddComponent<BirdCollisionControl>();
		collision.colliderTriggerEvents = new TriggerEvent[] { birdObject.AddComponent<TriggerEvent>() };

		BirdControl bird = birdObject.AddComponent<BirdControl>();
		bird.enabled = false;	//the tutorial's choice starts it
		bird.gameInput = gameInput;
		bird.collisionControl = collision;
		// Tap mode gets a stronger flap and stronger gravity than hold mode.
		bird.flapStrengthTapMode = 600f;
		bird.gravityTapMode = -1800f;
		bird.flapStrengthHoldMode = 450f;
		bird.gravityHoldMode = -1200f;
		// Tilts up to 25° nose-up when jumping and 70° nose-down when falling.
		bird.jumpMaxRotation = Quaternion.Euler( 0f, 0f, 25f );
		bird.fallMaxRotation = Quaternion.Euler( 0f, 0f, -70f );
		bird.jumpRotationSpeed = 400f;
		bird.fallRotationSpeed = 200f;
		bird.maxFlyHeight = 400f;
		bird.maxFlyHeightIPhone5 = 480f;
		bird.speedDownLocalXPos = -200f;
		bird.hitCoolDownTime = 1.5f;
		bird.passedObstacleAudioSource = Sound( Child( "PassAudio", birdObject.transform, 0f, 0f ), "Point", 0.3f );

		Transform sprite = Child( "Sprite", birdObject.transform, 0f, 0f ).transform;
		bird.birdSpriteTransform = sprite;
		BirdAnimationControl animation = birdObject.AddComponent<BirdAnimationControl>();
		animation.birdControl = bird;
		animation.flyingBirdParentObject = Child( "Flying", sprite, 0f, 0f );
		// The casts hold because Art always adds a SpriteRenderer.
		animation.flySpriteRenderer = (SpriteRenderer)Art( "Fly", animation.flyingBirdParentObject.transform, 0f, 0f ).renderer;
		animation.squawkSpriteRenderer = (SpriteRenderer)Art( "Squawk", animation.flyingBirdParentObject.transform, 0f, 0f ).renderer;
		// The fly sprite starts visible and the squawk sprite hidden.
		animation.squawkSpriteRenderer.enabled = false;
		bird.animationControl = animation;
		Deaths( animation, birdObject.transform );

		bird.birdHatControl = birdObject.AddComponent<BirdHatControl>();
		// The worn hats sit under the sprite transform, apart from the collectable hat's manager.
		bird.birdHatControl.hatManager = Hats( sprite.gameObject );

		BirdAudioControl birdAudio = Child( "BirdAudio", birdObject.transform, 0f, 0f ).AddComponent<BirdAudioControl>();
		birdAudio.birdControl = bird;
		birdAudio.flapAudioClip = new AudioClip( "Flap", 0.2f );
		birdAudio.squawkAudioClips = new AudioClip[] { new AudioClip( "Squawk", 0.3f ) };
		birdAudio.deathChoppedAudio = new AudioClip( "Chopped", 1f );
		birdAudio.deathElectricAudio = new AudioClip( "Electrocuted", 1f );
		birdAudio.deathDefaultAudio = new AudioClip( "Thud", 1f );
		birdAudio.holdFlapAudioSource = Sound( Child( "HoldFlapAudio", birdObject.transform, 0f, 0f ), "Flapping", 0.4f );

		//the poo follows the bird until it drops on an obstacle below
		GameObject poo = Child( "Poo", root, -100f, 0f );
		Sound( poo, "Splat", 0.3f );
		BirdPooControl pooControl = poo.AddComponent<BirdPooControl>();
		pooControl.followTransform = poo.AddComponent<FollowTransform>();
		pooControl.followTransform.target = birdObject.transform;
		// The sensor is 10 wide and 220 tall, centred 150 below, so it spans from 40 to 260 units
		// under the poo.
		pooControl.triggerEvent = Box( Child( "PooTrigger", poo.transform, 0f, -150f ), 10f, 220f, false ).AddComponent<TriggerEvent>();
		pooControl.pooObject = Art( "PooDrop", poo.transform, 0f, -30f );
		pooControl.pooAnimator = pooControl.pooObject.AddComponent<Animator>();
		pooControl.pooAnimator.stateLength = 0.6f;
		pooControl.birdCollisionControl = collision;
		return bird;
	}

	static void Deaths( BirdAnimationControl animation, Transform bird )
	{
		animation.deathChoppedSwitch = Child( "DeathChopped", bird, 0f, 0f ).AddComponent<CharacterObjectSwitch>();
		animation.deathChoppedSwitch.listenToCharacterChange = false;
		// One inactive art child per Character value, named after it.
		foreach( CharacterControl.Character character in System.Enum.GetValues( typeof( CharacterControl.Character ) ) )
			Art( character.ToString(), animation.deathChoppedSwitch.transform, 0f, 0f ).SetActive( false );

		animation.deathDefault = Child( "DeathDefault", bird, 0f, 0f );
		// Splat and Feathers are its two children.
		animation.deathDefault.AddComponent<EnableRandomChildObject>();
		Art( "Splat", animation.deathDefault.transform, 0f, 0f );
		Art( "Feathers", animation.deathDefault.transform, 0f, 0f );

		animation.deathElectrocuted = Child( "DeathElectrocuted", bird, 0f, 0f );
		Sound( animation.deathElectrocuted, "Buzz", 0.1f );
		SpriteAnimationGameObjects zap = animation.deathElectrocuted.AddComponent<SpriteAnimationGameObjects>();
		zap.spriteFrames = new GameObject[] { Art( "Zap_0", zap.transform, 0f, 0f ), Art( "Zap_1", zap.transform, 0f, 0f ) };
		zap.manualFrameTimes = new float[] { 0.1f, 0.1f };
		// The buzz plays on the first zap frame only; the second frame has no clip.
		zap.audioClips = new AudioClip[] { new AudioClip( "Buzz", 0.1f ), null };

		animation.deathFire = Art( "DeathFire", bird, 0f, 0f );
		// The fire effect carries a 1 s lifespan.
		animation.deathFire.AddComponent<ObjectLifespanOnEnable>().lifespan = 1f;

		// All three death effects start inactive; the chopped switch stays active with only its
		// children off.
		foreach( GameObject death in new GameObject[] { animation.deathDefault, animation.deathElectrocuted, animation.deathFire } )
			death.SetActive( false );
	}

	//the hats, each with its sound, under a HatManager of the owner
	static HatManager Hats( GameObject owner )
	{
		HatManager hats = owner.AddComponent<HatManager>();
		hats.hatsParent = Child( "Hats", owner.transform, 0f, 0f );
		// Each hat gets a sound clip named after it.
		foreach( string hat in new string[] { "Crown", "TopHat" } )
			Sound( Art( hat, hats.hatsParent.transform, 0f, 0f ), hat, 0.5f );
		return hats;
	}

	//two pillars of one hazard around a gap, with a pass trigger between them; the game enables the pillars
	static IndividualObstacle Obstacle( Transform root, string hazard, float x )
	{
		IndividualObstacle obstacle = Child( "Obstacle_" + hazard, root, x, 0f ).AddComponent<IndividualObstacle>();
		// The pass trigger is only 10 wide and exactly the gap's height.
		Box( Child( "PassTrigger", obstacle.transform, 0f, 0f ), 10f, obstacleGap, true ).tag = "PassTrigger";

		obstacle.physicalPillars = new GameObject[ 2 ];
		for( int i = 0; i < 2; i++ )
		{
			// +1 places the top pillar above the gap, and -1 places the bottom pillar below it.
			float side = i == 0 ? 1f : -1f;
			GameObject pillar = Box( Art( i == 0 ? "Top" : "Bottom", obstacle.transform, 0f, side * ( obstacleGap + pillarHeight ) / 2f ), 100f, pillarHeight, true );
			pillar.tag = hazard;
			pillar.layer = LayerMask.NameToLayer( "Obstacle" );
			pillar.SetActive( false );
			obstacle.physicalPillars[ i ] = pillar;
		}

		GameObject top = obstacle.physicalPillars[ 0 ];
		if( hazard == "SharpObstacle" )
		{
			Sound( top, "SawSwish", 0.3f );
			ObstacleAudioControlAnimator saw = top.AddComponent<ObstacleAudioControlAnimator>();
			saw.obstacleAnimator = top.AddComponent<Animator>();
			saw.obstacleAnimator.stateLength = 0.8f;
			saw.normalizedTimePlay = 0.5f;
		}
		if( hazard == "ElectricObstacle" )
		{
			Sound( top, "Zap", 0.3f );
			GAFMovieClip clip = top.AddComponent<GAFMovieClip>();
			clip.fps = 30f;
			clip.framesCount = 24;
			// Matches the one-unit-per-pixel scale of the scene.
			clip.settings.pixelsPerUnit = 1f;
			Child( "Spark_1", top.transform, 0f, 0f ).AddComponent<GAFTransform>();
			top.AddComponent<ObstacleAudioControlGAF>().clip = clip;
			top.GetComponent<ObstacleAudioControlGAF>().normalizedTimePlay = 12f;
		}
		return obstacle;
	}

	static IntroTutorialScreen IntroTutorial( Transform root, GameInput gameInput )
	{
		IntroTutorialScreen tutorial = Child( "IntroTutorial", root, 0f, 0f ).AddComponent<IntroTutorialScreen>();
		tutorial.displayOnStart = true;
		tutorial.gameInput = gameInput;
		tutorial.guiParent = Child( "TutorialGUI", tutorial.transform, 0f, 0f );
		// Hidden 1200 units above, opposite to the game-over menu's slide.
		tutorial.cats = new CurveAnimationTransform[] { Slide( tutorial.guiParent, new Vector3( 0f, 1200f, 0f ) ) };

		MaterialColorTransition fade = Art( "TutorialBackdrop", tutorial.transform, 0f, 0f ).AddComponent<MaterialColorTransition>();
		// The backdrop colours go from clear to half-transparent black, over 0.3 s.
		fade.colors = new Color[] { Color.clear, new Color( 0f, 0f, 0f, 0.5f ) };
		fade.transitionTime = 0.3f;
		tutorial.mctg = tutorial.gameObject.AddComponent<MaterialColorTransitionGroup>();
		tutorial.mctg.mcts = new MaterialColorTransition[] { fade };

		// These call TapPressed and HoldPressed on the tutorial.
		Button( "Tap", tutorial.guiParent.transform, -130f, -100f, tutorial );
		Button( "Hold", tutorial.guiParent.transform, 130f, -100f, tutorial );

		//the corners in the order of the tutorial's choices: bottom-left, top-left, bottom-right, top-right
		tutorial.slowDownButtons = new SlowDownButton[ 4 ];
		for( int i = 0; i < 4; i++ )
		{
			// i=0 → (-250,-410), 1 → (-250,410), 2 → (250,-410), 3 → (250,410). The target is left
			// null because it is replaced just below.
			GameObject corner = Button( "SlowDown_" + i, tutorial.guiParent.transform, i < 2 ? -250f : 250f, i % 2 == 0 ? -410f : 410f, null );
			SlowDownButton slowDown = corner.AddComponent<SlowDownButton>();
			slowDown.menuMessageRecipient = tutorial;
			slowDown.selectedObject = Art( "Selected", corner.transform, 0f, 0f );
			// The release goes to SlowDownButton.PassIDToMenu instead of a name+"Pressed" method.
			corner.GetComponent<ButtonUI>().scriptWithMethodToInvoke = slowDown;
			corner.GetComponent<ButtonUI>().methodToInvoke = "PassIDToMenu";
			tutorial.slowDownButtons[ i ] = slowDown;
		}
		return tutorial;
	}

	//slides a menu from where it stands (shown) by hiddenOffset (hidden)
	static CurveAnimationTransform Slide( GameObject menu, Vector3 hiddenOffset )
	{
		CurveAnimationTransform slide = menu.AddComponent<CurveAnimationTransform>();
		// The start is read from the current position, so Slide must be called after the menu is
		// placed.
		slide.start = menu.transform.localPosition;
		slide.end = slide.start + hiddenOffset;
		return slide;
	}

	static GameObject Art( string name, Transform parent, float x, float y )
	{
		GameObject art = Child( name, parent, x, y );
		// The sprite carries only a name; all art shares the one placeholder material created in
		// Build.
		art.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		art.renderer.material = placeholder;
		return art;
	}

	static GameObject Box( GameObject owner, float width, float height, bool trigger )
	{
		BoxCollider box = owner.AddComponent<BoxCollider>();
		// The boxes are 10 deep along z, around the z 0 plane.
		box.size = new Vector3( width, height, 10f );
		box.isTrigger = trigger;
		return owner;
	}

	static AudioSource Sound( GameObject owner, string clip, float length )
	{
		AudioSource source = owner.AddComponent<AudioSource>();
		source.clip = new AudioClip( clip, length );
		// Clips play only when code asks for them.
		source.playOnAwake = false;
		return source;
	}

	//a button on the UI layer that calls its name + "Pressed" on target when released
	static GameObject Button( string name, Transform parent, float x, float y, MonoBehaviour target )
	{
		// Slow-down corners are 120 wide and other buttons 200; all are 100 tall, plain colliders.
		GameObject button = Box( Art( name, parent, x, y ), name.StartsWith( "SlowDown" ) ? 120f : 200f, 100f, false );
		button.layer = uiLayer;
		ButtonUI buttonUI = button.AddComponent<ButtonUI>();
		buttonUI.scriptWithMethodToInvoke = target;
		buttonUI.materialStates = new Material[] { placeholder, placeholder };
		return button;
	}
}
