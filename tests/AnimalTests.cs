using TouchScript.Behaviors;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;
using Xunit;

// Animals. Each one's Animator state (played here as the scene's state machine would reach it) picks its Spine animation,
// sound and motion; it walks to markers, toys and exits; taps, presses and pans fire its triggers; the shears shear the sheep.
public class AnimalTests : WorldTest
{
    // An animal as a room holds it: collider, body without gravity, Animator, Spine skeleton and its controller.
    private static T Animal<T>(string name, float x, float y = 0f) where T : AnimalController
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0f);
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        go.AddComponent<Animator>();
        go.AddComponent<SkeletonAnimation>();
        return go.AddComponent<T>();
    }

    private static GameObject Tagged(string name, string tag, float x, float y = 0f)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    private static void Border(BorderSide side, float x)
    {
        GameObject go = new GameObject(side + " Border");
        go.transform.position = new Vector3(x, 0f, 0f);
        go.AddComponent<SCR_Border>().SetBorderSide(side);
    }

    private static void Play(AnimalController animal, string state)
    {
        animal.GetComponent<Animator>().Play(state);
        Host.Step();
    }

    private static Spine.AnimationState Spine(Component animal)
    {
        return animal.GetComponent<SkeletonAnimation>().state;
    }

    [Fact]
    public void EachStatePlaysItsSpineAnimationSoundAndMotion()
    {
        GoatController goat = null;
        AudioClip steps = Resources.Load<AudioClip>("Steps"), snore = Resources.Load<AudioClip>("Snore");
        Host.Build(() =>
        {
            goat = Animal<GoatController>("Goat", 0f);
            goat.walkingSound = steps;
            goat.sleepingSound = snore;
        });
        Host.Step();
        AudioSource voice = goat.GetComponent<AudioSource>();

        Play(goat, "move");
        Host.StepSeconds(1f);
        Assert.Equal("move", Spine(goat).GetCurrentName(0));
        Assert.True(Spine(goat).GetCurrentLoop(0));
        Assert.Same(steps, voice.clip);
        Assert.True(voice.isPlaying);
        Assert.InRange(goat.transform.position.x, 1.9f, 2.05f);

        Play(goat, "rest");
        float x = goat.transform.position.x;
        Host.StepSeconds(1f);
        Assert.Equal("rest", Spine(goat).GetCurrentName(0));
        Assert.Same(snore, voice.clip);
        Assert.True(voice.isPlaying);
        Assert.Equal(x, goat.transform.position.x);

        Play(goat, "drink");
        Assert.Equal("drink", Spine(goat).GetCurrentName(0));
        Assert.False(Spine(goat).GetCurrentLoop(0));
        Assert.Equal(new[] { "idle" }, Spine(goat).GetQueuedNames(0));

        // Eating plays its sound out once.
        goat.eatingSound = Resources.Load<AudioClip>("Munch");
        Play(goat, "eat");
        Host.StepSeconds(0.5f);
        Assert.Same(goat.eatingSound, voice.clip);
        Assert.True(voice.isPlaying);
        Host.StepSeconds(0.6f);
        Assert.False(voice.isPlaying);

        Play(goat, "idle");
        Assert.Equal("idle", Spine(goat).GetCurrentName(0));
        Assert.False(voice.isPlaying);

        // A jump up leaps onto what is behind and above, once.
        Vector3 before = goat.transform.position;
        Play(goat, "jump");
        Host.StepSeconds(0.6f);
        Assert.Equal("jump", Spine(goat).GetCurrentName(0));
        Assert.False(Spine(goat).GetCurrentLoop(0));
        Assert.Equal(before + new Vector3(-4f, 5.5f, 0f), goat.transform.position);
        Assert.Empty(Host.Errors);
    }

    // The cat keeps to the floor (y -3 and below). Finding a marker tweens it there at walking speed, turned the way it goes; it has found it once the trip's time is up.
    [Fact]
    public void TheCatWalksToAMarkerFacingTheWayAndRunsToTheToy()
    {
        CatController cat = null;
        GoatController goat = null;
        Host.Build(() =>
        {
            Tagged("Marker", "Marker", -4f, -3f);
            Tagged("Ball", "Toy", 3f, -3f);
            cat = Animal<CatController>("Cat", 0f, -3f);
            goat = Animal<GoatController>("Goat", 6f, -3f);
        });
        Host.Step();
        Animator animator = cat.GetComponent<Animator>();

        // The goat standing idle on the way doesn't stop the cat's walk.
        Play(cat, "find_random");
        Play(cat, "move");
        Play(goat, "idle");
        Host.StepSeconds(1.8f);
        Assert.InRange(cat.transform.position.x, -4f, -3.4f);
        Assert.True(cat.transform.localScale.x < 0f);
        Assert.False(animator.GetBool("FoundObject"));
        Host.StepSeconds(0.3f);
        Assert.True(cat.transform.position.x < -3.99f);
        Assert.True(animator.GetBool("FoundObject"));

        // Far from the toy, a cat that may look for it is told to; it runs there at running speed and picks the other item next.
        animator.SetBool("CanLookForToy", true);
        Host.Step();
        Assert.True(animator.GetBool("LookForToy"));
        animator.SetBool("CanLookForToy", false);
        Play(cat, "find_toy");
        Assert.False(animator.GetBool("FoundObject"));
        Host.StepSeconds(0.7f);
        Assert.InRange(cat.transform.position.x, 3f, 3.2f);
        Assert.True(cat.transform.localScale.x > 0f);
        Assert.True(animator.GetBool("FoundObject"));
        Assert.Equal(1, animator.GetInteger("IndexToFind"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TapsPressesAndPansOnAnimalsFireTheirTriggers()
    {
        AdobeChickenController chicken = null;
        DogController dog = null;
        Host.Build(() =>
        {
            InputCamera();
            chicken = Animal<AdobeChickenController>("Chicken", -3f);
            chicken.gameObject.AddComponent<TapGesture>();
            chicken.gameObject.AddComponent<AnimalsBehaviourOnTap>();
            chicken.gameObject.AddComponent<PressGesture>();
            chicken.gameObject.AddComponent<ReleaseGesture>();
            chicken.gameObject.AddComponent<AnimalsBehaviourOnPress>();
            dog = Animal<DogController>("Dog", 1f);
            dog.gameObject.AddComponent<SimplePanGesture>();
            dog.gameObject.AddComponent<Transformer2D>();
            dog.gameObject.AddComponent<AnimalsBehaviourOnPan>();
        });
        Host.Step();
        Animator hen = chicken.GetComponent<Animator>();

        Host.SetMouse(ScreenPoint(new Vector2(-3f, 0f)), true);
        Host.Step();
        Assert.True(hen.GetBool("Hang"));
        Assert.False(hen.GetBool("Land"));
        Host.SetMouse(ScreenPoint(new Vector2(-3f, 0f)), false);
        Host.Step();
        Assert.True(hen.GetBool("Land"));
        Assert.True(hen.GetBool("GoMove"));

        // The dog is carried and swings against the drag; let go, it lands back where it was picked up.
        Animator pup = dog.GetComponent<Animator>();
        Drag(new Vector2(1f, 0f), new Vector2(4f, 0f), 10, false);
        Assert.True(pup.GetBool("Hang"));
        Assert.Equal(4f, dog.transform.position.x, 1);
        float z = dog.transform.eulerAngles.z;
        Assert.InRange(z, 180f, 359.9f);
        Host.SetMouse(ScreenPoint(new Vector2(4f, 0f)), false);
        Host.Step();
        Assert.True(pup.GetBool("Land"));
        Assert.Equal(new Vector3(1f, 0f, 0f), dog.transform.position);
        Assert.Equal(0f, dog.transform.eulerAngles.z);
        Assert.Empty(Host.Errors);
    }

    // Rule: for 2 s an animal is kept in by the side borders; then it walks through them, but not through the others.
    [Fact]
    public void AnAnimalIgnoresTheSideBordersAfterTwoSeconds()
    {
        GerHorseController horse = null;
        Host.Build(() =>
        {
            Border(BorderSide.Right, 2f);
            horse = Animal<GerHorseController>("Horse", 0f);
        });
        Host.Step();

        Play(horse, "move");
        Host.StepSeconds(1.8f);
        Assert.InRange(horse.transform.position.x, 0.9f, 1.1f);
        Host.StepSeconds(1.2f);
        Assert.True(horse.transform.position.x > 2.5f);
        Assert.Empty(Host.Errors);
    }

    // In the right-hand room the goat walks out past the left border (after 2 s) to the exit: it is gone when the room is entered again.
    [Fact]
    public void TheGoatLeavesThroughTheExitAndStaysGone()
    {
        GoatController goat = null;
        SCR_YemenFirstFloorRightPersistentData data = null;
        Host.RegisterScene("Yemen First Floor Right", () =>
        {
            Audio();
            Border(BorderSide.Left, -3f);
            GameObject exit = new GameObject("Exit Area");
            exit.transform.position = new Vector3(-8f, 0f, 0f);
            exit.AddComponent<BoxCollider2D>().isTrigger = true;
            exit.AddComponent<Rigidbody2D>().isKinematic = true;
            exit.AddComponent<SCR_InGameObject>();
            exit.AddComponent<TRIGGER_OnOverlapPhysicsStart>().FilterByName = "Goat";
            data = new GameObject("Persistent Data").AddComponent<SCR_YemenFirstFloorRightPersistentData>();
            exit.AddComponent<Custom_GoatExit>().persistentDataScript = data;
            goat = Animal<GoatController>("Goat", 0f);
            goat.faceRight = false;
            goat.gameObject.AddComponent<SCR_InGameObject>();
            data.goat = goat.gameObject;
        });
        Host.LoadScene("Yemen First Floor Right");
        Host.Step();

        Play(goat, "move");
        Host.StepSeconds(1.8f);
        Assert.InRange(goat.transform.position.x, -2.1f, -1.9f);
        Host.StepSeconds(3f);
        Assert.True(goat.transform.position.x < -7f);
        Assert.True(data.isGoatOut);

        Host.LoadScene("Yemen First Floor Right");
        Host.Step();
        Assert.False(goat.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    // Dragged onto the sheep, the shears open and shear it; let go, they close. A sheared sheep walks with its sheared animation.
    [Fact]
    public void TheShearsDraggedOntoTheSheepShearIt()
    {
        GerSheepController sheep = null;
        GerShear shears = null;
        Sprite open = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
        Sprite shut = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
        Host.Build(() =>
        {
            InputCamera();
            sheep = Animal<GerSheepController>("Sheep", 0f);
            sheep.tag = "GerSheep";
            sheep.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            GameObject tool = new GameObject("Shears");
            tool.transform.position = new Vector3(-3f, 2f, 0f);
            tool.AddComponent<BoxCollider>();
            tool.AddComponent<Rigidbody>().isKinematic = true;
            tool.AddComponent<SimplePanGesture>();
            tool.AddComponent<Transformer2D>();
            shears = tool.AddComponent<GerShear>();
            shears.sheep = sheep.gameObject;
            shears.sRenderer = tool.AddComponent<SpriteRenderer>();
            shears.sRenderer.sprite = shut;
            shears.openState = open;
            shears.closeState = shut;
        });
        Host.Step();

        Drag(new Vector2(-3f, 2f), new Vector2(0f, 0.2f), 10, false);
        Assert.Same(open, shears.sRenderer.sprite);
        Assert.True(sheep.GetComponent<Animator>().GetBool("Shear"));
        Host.SetMouse(ScreenPoint(new Vector2(0f, 0.2f)), false);
        Host.Step();
        Assert.Same(shut, shears.sRenderer.sprite);

        Play(sheep, "moveSheared");
        Host.StepSeconds(0.5f);
        Assert.Equal("moveSheared", Spine(sheep).GetCurrentName(0));
        Assert.InRange(sheep.transform.position.x, 0.9f, 1.05f);
        Assert.Empty(Host.Errors);
    }

    // As the sheep goes from idle to sheared, its fur falls: the hidden fur pile shows where it stands and the fur bits fly.
    [Fact]
    public void ShearingTheSheepDropsAFurPileAndFurBits()
    {
        GerSheepController sheep = null;
        ParticleSystem bits = null;
        GameObject pile = null;
        Renderer fur = null;
        Host.Build(() =>
        {
            sheep = Animal<GerSheepController>("Sheep", 3f, -1f);
            bits = new GameObject("Fur Bits").AddComponent<ParticleSystem>();
            bits.transform.parent = sheep.transform;
            pile = new GameObject("Fur Pile");
            pile.AddComponent<GerFurPile>();
            GameObject tuft = new GameObject("Tuft");
            tuft.transform.parent = pile.transform;
            fur = tuft.AddComponent<SpriteRenderer>();
            sheep.furPile = pile;
        });
        bits.Stop();
        Play(sheep, "Idle");
        Host.StepSeconds(0.5f);
        Assert.False(fur.enabled);
        Assert.False(bits.isPlaying);

        Play(sheep, "IdleSheared");
        Host.Step();
        Assert.True(fur.enabled);
        Assert.True(bits.isPlaying);
        Assert.Equal(new Vector3(3f, -1f, 0f), pile.transform.position);

        // Once the pile has gone, the next shearing shows it again.
        Host.StepSeconds(31f);
        Assert.False(fur.enabled);
        Play(sheep, "Idle");
        Play(sheep, "IdleSheared");
        Host.Step();
        Assert.True(fur.enabled);
        Assert.Empty(Host.Errors);
    }
}
