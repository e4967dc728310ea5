/*
 * One test for each job in the jobs list, then the rules that they rest on. Each loads its scene
 * through example/'s builders and runs frames through the stand-in's loop.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit makes a new instance for every test, so the constructor and the two fields are fresh each
/// time; the statics reset in the constructor are not, and would otherwise leak between tests.
/// </summary>
public class GameTests
{
    GameObject player;
    Spawning spawning;

    /// <summary>
    /// Clears the saved prefs, the points total and all held axes so that each test starts from
    /// nothing, and turns deleteScores off so scores saved before the menu loads stay put unless a
    /// test asks otherwise.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        Scenes.deleteScores = false;
        PlayerPrefs.DeleteAll();
        UIController.points = 0;
        Input.axes.Clear();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Takes either a GameObject or a Component and reads the mass of its Rigidbody2D; any other
    /// Object fails the cast with InvalidCastException.
    /// </summary>
    static float Mass(Object body) => (body is GameObject o ? o : ((Component)body).gameObject).GetComponent<Rigidbody2D>().mass;

    /// <summary>
    /// Reads the five keys Score1 to Score5 in rank order; a missing key reads as 0, so after
    /// DeleteAll this gives five zeros.
    /// </summary>
    static int[] Scores() => Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetInt("Score" + i)).ToArray();

    /// <summary>
    /// Saves a descending top five: i = 1 gives 60 - 10 = 50 and i = 5 gives 10, so the list is 50,
    /// 40, 30, 20, 10.
    /// </summary>
    static void SetScores()
    {
        for (int i = 1; i <= 5; i++)
        {
            PlayerPrefs.SetInt("Score" + i, 60 - 10 * i);
        }
    }

    // The Game scene after its first frame, with the spawner off so that only the bodies a test
    // places are there.
    void Game()
    {
        SceneManager.LoadScene("Game");
        spawning = Get<Spawning>("Spawner");
        // The spawner is found and turned off before the first frame runs, so it never gets a
        // frame of its own in these tests.
        spawning.gameObject.SetActive(false);
        Engine.Frame();
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // A clone of the spawner's sun or planet prefab, set up as Spawning sets it.
    NPC Body(bool sun, float x, float y, float mass, Vector2 velocity = default)
    {
        // Uses the first entry of the spawner's prefab arrays, which stay readable on the disabled
        // spawner.
        NPC body = Object.Instantiate(sun ? spawning.suns[0] : spawning.planets[0], new Vector3(x, y, 0), Quaternion.identity);
        body.GetComponent<Rigidbody2D>().mass = mass;
        body.GetComponent<Rigidbody2D>().velocity = velocity;
        // ChangeSize runs after mass is set so the model, collider and light sizes match the mass
        // given.
        body.GetComponent<Growth>().ChangeSize(mass);
        body.player = player;
        return body;
    }

    [Fact]
    public void HighScoreButtonTogglesTheSavedScores()
    {
        SetScores();
        SceneManager.LoadScene("MainMenu");
        Program.Click("High Score");
        Assert.Equal("High Scores:\n1. 50\n2. 40\n3. 30\n4. 20\n5. 10", Get<Text>("HighScoreDisplay").text);
        Program.Click("High Score");
        Assert.Equal("", Get<Text>("HighScoreDisplay").text);
    }

    [Fact]
    public void InstructionsButtonTogglesTheInstructions()
    {
        SceneManager.LoadScene("MainMenu");
        Program.Click("Instructions");
        Assert.StartsWith("*Used WASD", Get<Text>("InstructionsDisplay").text);
        Program.Click("Instructions");
        Assert.Equal("", Get<Text>("InstructionsDisplay").text);
    }

    [Fact]
    public void SceneButtonsLoadTheirScenes()
    {
        SceneManager.LoadScene("MainMenu");
        Program.Click("Game");
        Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));
        Program.Click("MainMenu");
        Assert.NotNull(GameObject.Find("HighScoreDisplay"));
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void ConsoleClicksButtonsHoldsKeysAndExits()
    {
        StringWriter output = new StringWriter();
        // The d line holds a key for a frame; the printed position with x near 2 is matched with a
        // regex because its later digits depend on the float math.
        Program.Run(new StringReader("Game\nd\n"), output);
        Assert.Matches(@"Player at \(2\.\d, 0\.0\)", output.ToString());
        // Exit as the first line quits, so the later Game line is never acted on: the button list
        // is printed but no player line is.
        Program.Run(new StringReader("Exit\nGame\n"), output = new StringWriter());
        Assert.True(Engine.quit);
        Assert.Contains("Buttons: Game, High Score, Instructions, Exit", output.ToString());
        Assert.DoesNotContain("Player", output.ToString());
    }

    [Fact]
    public void DeleteScoresClearsTheSavedScoresWhenTheMenuStarts()
    {
        SetScores();
        // Set before the menu loads, so the menu's first frame is what clears the scores.
        Scenes.deleteScores = true;
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
        Assert.Equal(new int[5], Scores());
    }

    [Fact]
    public void MovingPushesWithMassTimesSpeedAndBrakes()
    {
        Game();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Energy energy = player.GetComponent<Energy>();
        float speed = player.GetComponent<PlayerController>().speed, start = energy.energy;
        Input.axes["Horizontal"] = 1;
        Engine.Frame();
        // One frame of a unit axis adds speed times the 0.02 s step to the velocity.
        Assert.Equal(speed * 0.02f, body.velocity.x, 0.0001f);
        // The push costs 0.01 per unit of mass times speed, on top of the passive drain of 10 per
        // unit of mass per second, which is 0.2 per unit of mass over one step.
        Assert.Equal(start - 0.01f * body.mass * speed - 10 * body.mass * 0.02f, energy.energy, 0.01f);
        // Input against the velocity adds a braking push of the same size, at the same cost.
        Input.axes["Horizontal"] = -1;
        start = energy.energy;
        Engine.Frame();
        Assert.Equal(-speed * 0.02f, body.velocity.x, 0.0001f);
        Assert.Equal(start - 0.02f * body.mass * speed - 10 * body.mass * 0.02f, energy.energy, 0.01f);
    }

    [Fact]
    public void EnergyDrainsAndAtZeroThePlayerGoesSupernova()
    {
        Game();
        Energy energy = player.GetComponent<Energy>();
        Frames(49);
        // Game already ran one frame, so this is 50 frames, or one second: a drain of 10 * mass
        // leaves 990 * mass, which means energy starts at 1000 * mass.
        Assert.Equal(990 * Mass(player), energy.energy, 0.05f);
        energy.energy = 0.01f;
        UIController.points = 123.6f;
        Engine.Frame();
        Assert.True(player.GetComponent<Growth>().superNova);
        // 123.6 points are saved as 124, so the score is rounded and not cut down.
        Assert.Equal(124, PlayerPrefs.GetInt("Score1"));
        // After going supernova the player can still capture a planet moving at right angles.
        Body(false, 5, 0, 0.5f, new Vector2(0, 3));
        Frames(2);
        Assert.Equal(1, player.GetComponent<addToOrbit>().orbits);
        // Assert.False on a Unity Object is true once it has been destroyed, as destroyed objects
        // convert to false.
        Frames(30);
        Assert.False(player);
    }

    [Fact]
    public void GameOverSortsTheScoreIntoTheTopFive()
    {
        SetScores();
        Game();
        UIController.points = 500;
        player.GetComponent<addToOrbit>().orbits = 2;
        GameOverHandler handler = Get<GameOverHandler>("ButtonHandler");
        // With 50, 40, 30, 20, 10 saved, 35 goes in at third and pushes 10 out; 5 then ranks below
        // all five and changes nothing.
        handler.GameOver(35);
        handler.GameOver(5);
        Engine.Frame();
        Assert.Equal(new[] { 50, 40, 35, 30, 20 }, Scores());
        Assert.Equal(0, UIController.points);
        Assert.Equal(0, player.GetComponent<addToOrbit>().orbits);
        Assert.NotNull(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void CameraZoomsWithMassUntilSupernova()
    {
        Game();
        Camera camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        // The camera size is a base plus 0.1 per unit of the player's mass, so the base is found
        // by taking that part away.
        float baseSize = camera.orthographicSize - 0.1f * Mass(player);
        player.GetComponent<Growth>().Grow(2);
        Engine.Frame();
        Assert.Equal(baseSize + 0.1f * Mass(player), camera.orthographicSize, 0.001f);
        float size = camera.orthographicSize;
        player.GetComponent<Growth>().GoSuperNova();
        // After the supernova the zoom no longer tracks mass, so five frames leave the size
        // unchanged.
        Frames(5);
        Assert.Equal(size, camera.orthographicSize);
    }

    [Fact]
    public void SpawnerPlacesABodyAroundThePlayer()
    {
        Game();
        spawning.sunRate = 1;
        spawning.gameObject.SetActive(true);
        NPC[] spawned = { };
        // Allows up to 160 frames, 3.2 s, and stops at the first frame on which any NPC exists.
        for (int frame = 0; frame < 160 && spawned.Length == 0; frame++)
        {
            Engine.Frame();
            spawned = Object.FindObjectsOfType<NPC>();
        }
        NPC sun = Assert.Single(spawned);
        Rotate model = sun.GetComponentInChildren<Rotate>();
        Assert.NotNull(sun.GetComponent<StarGravity>());
        // The spawned body sits exactly 25 units from the player.
        Assert.Equal(25, (sun.transform.position - player.transform.position).magnitude, 0.001f);
        Assert.InRange(Mass(sun), sun.minMass, sun.maxMass);
        // The model's scale is a diameter whose circle area equals the mass: 2 * sqrt(m / pi), so
        // a mass of pi gives a scale of 2.
        Assert.Equal(2 * Mathf.Pow(Mass(sun) / Mathf.PI, 0.5f), model.transform.localScale.x, 0.001f);
        Assert.InRange(model.rotationSpeed, sun.minRot, sun.maxRot);
        Assert.Same(player, sun.player);
        Engine.Frame();
        // One frame later the body moves at a speed between maxForce and ten times maxForce.
        Assert.InRange(sun.GetComponent<Rigidbody2D>().velocity.magnitude, sun.maxForce - 0.01f, 10 * sun.maxForce + 0.01f);
    }

    [Fact]
    public void GravityPullsBodiesInRangeButNotCapturedOnes()
    {
        Game();
        // Three planets of mass 1: one 8 units away, one 15 away on layer 8 as if already in
        // orbit, and one 25 away.
        NPC near = Body(false, 8, 0, 1), captured = Body(false, -15, 0, 1), far = Body(false, 0, -25, 1);
        captured.gameObject.layer = 8;
        Engine.Frame();
        // The player pulls the planet and the planet pulls itself: twice 1 * pi * 8 / 8^2.
        Assert.Equal(-2 * Mathf.PI * 8 / 64 * 0.02f, near.GetComponent<Rigidbody2D>().velocity.x, 0.0001f);
        Assert.Equal(0, captured.GetComponent<Rigidbody2D>().velocity.magnitude);
        // Neither the body on layer 8 nor the one 25 units out is pulled.
        Assert.Equal(0, far.GetComponent<Rigidbody2D>().velocity.magnitude);
    }

    [Fact]
    public void PlayerAbsorbsALighterBodyAndIsAbsorbedByAHeavierStar()
    {
        Game();
        Energy energy = player.GetComponent<Energy>();
        float mass = Mass(player), start = energy.energy;
        // A planet of mass 0.5 touching the player is absorbed in one frame.
        NPC planet = Body(false, 1, 0, 0.5f);
        Engine.Frame();
        Assert.False(planet);
        Assert.Equal(mass + 0.5f, Mass(player), 0.001f);
        // Absorbing 0.5 mass adds 500 energy and 50 points, which is 1000 energy and 100 points
        // per unit of mass.
        Assert.Equal(start + 500 - 10 * (mass + 0.5f) * 0.02f, energy.energy, 0.01f);
        Assert.Equal(50, UIController.points, 0.001f);

        // A sun of mass 10 is heavier than the player's pi + 0.5, so this time the player is the
        // one absorbed.
        NPC sun = Body(true, -1, 0, 10);
        Engine.Frame();
        Assert.False(player);
        // The camera is detached before the player goes and the moon stops orbiting, and the score
        // from before is saved as Score1.
        Assert.Null(GameObject.Find("Main Camera").transform.parent);
        Assert.False(Get<Orbit>("Moon").orbiting);
        Assert.Equal(10 + mass + 0.5f, Mass(sun), 0.01f);
        Assert.Equal(50, PlayerPrefs.GetInt("Score1"));
    }

    [Fact]
    public void LighterStarDestroysItselfAndTheHeavierAbsorbsIt()
    {
        Game();
        float mass = Mass(player);
        NPC sun = Body(true, 1, 0, 1);
        Engine.Frame();
        Assert.False(sun);
        Assert.Equal(mass + 1, Mass(player), 0.001f);
    }

    [Fact]
    public void StarGrowsOverCriticalMassAndGoesSupernova()
    {
        Game();
        // The player's mass is pi, which by the area rule gives a model scale of 2.
        Assert.Equal(Mathf.PI, Mass(player), 0.001f);
        NPC sun = Body(true, 0, 15, 19.999f);
        Transform model = sun.GetComponentInChildren<Rotate>().transform;
        // The collider radius is half the model scale and the light range is five times it.
        Assert.Equal(model.localScale.x / 2, sun.GetComponent<CircleCollider2D>().radius, 0.001f);
        Assert.Equal(model.localScale.x * 5, model.GetComponent<Light>().range, 0.001f);
        Engine.Frame();
        Assert.True(sun.GetComponent<Growth>().superNova);
        Frames(40);
        Assert.False(sun);
        Assert.True(Get<AudioSource>("ExplosionAudio").isPlaying);
        Assert.NotNull(GameObject.FindGameObjectWithTag("SuperNova"));
        // The player never goes over critical mass.
        player.GetComponent<Growth>().Grow(30);
        Assert.False(player.GetComponent<Growth>().superNova);
    }

    [Fact]
    public void BodyMovingAtRightAnglesIsCapturedIntoOrbit()
    {
        Game();
        NPC planet = Body(false, 5, 0, 0.5f, new Vector2(0, 3));
        Engine.Frame();
        HingeJoint2D joint = planet.GetComponent<HingeJoint2D>();
        Assert.Same(player.GetComponent<Rigidbody2D>(), joint.connectedBody);
        // Once captured the planet is moved to layer 8, which the gravity test shows gravity
        // skips.
        Assert.Equal(8, planet.gameObject.layer);
        Assert.Equal(1, player.GetComponent<addToOrbit>().orbits);
        // A capture is worth 1000 points; the extra point allows for the points that orbits add
        // during the frame.
        Assert.InRange(UIController.points, 1000, 1001);
        Frames(3);
        Assert.Equal(joint.jointSpeed, joint.motor.motorSpeed);
        // The hinge turns at v / r = 3 / 5 rad/s, which is about 34.4 degrees per second; the
        // motor is set to the same speed.
        Assert.Equal(3f / 5 * 180 / Mathf.PI, joint.jointSpeed, 1f);
        Assert.Equal(5, (planet.transform.position - player.transform.position).magnitude, 0.05f);
    }

    [Fact]
    public void OnlyBodiesNoHeavierThanThePlayerMovingAt87To93DegreesAreCaptured()
    {
        Game();
        float[] angles = { 84, 90, -90, 96, 90 }, masses = { 0.5f, 0.5f, 0.5f, 0.5f, 4 };
        NPC[] bodies = new NPC[5];
        for (int i = 0; i < 5; i++)
        {
            // The five bodies sit 6 units out at 72 degree steps, each heading off its radius by
            // its angle at speed 10.
            float direction = i * 72 * Mathf.PI / 180, heading = direction + angles[i] * Mathf.PI / 180;
            bodies[i] = Body(false, 6 * Mathf.Cos(direction), 6 * Mathf.Sin(direction), masses[i], new Vector2(Mathf.Cos(heading), Mathf.Sin(heading)) * 10);
        }
        Engine.Frame();
        // 84 and 96 degrees fall outside the captured band while 90 and -90 fall inside; the fifth
        // is at 90 but its mass of 4 is above the player's pi.
        Assert.Equal(new[] { false, true, true, false, false }, bodies.Select(b => b.GetComponent<HingeJoint2D>() != null));
    }

    [Fact]
    public void HudShowsPointsGrowingWithBodiesInOrbit()
    {
        Game();
        player.GetComponent<addToOrbit>().orbits = 2;
        Frames(50);
        // Two orbits over one second give 20 points, so each orbit adds 10 points a second.
        Assert.Equal(20, UIController.points, 0.01f);
        Assert.Equal("Points: 20\nEnergy: " + player.GetComponent<Energy>().energy.ToString("F0"), Get<Text>("UI").text);
    }

    [Fact]
    public void CapturedBodyDrawsItsOrbitUntilThePlayerIsGone()
    {
        Game();
        NPC planet = Body(false, 5, 0, 0.5f, new Vector2(0, 3));
        Frames(2);
        LineRenderer line = planet.GetComponent<LineRenderer>();
        float radius = (planet.transform.position - player.transform.position).magnitude;
        // 37 points make 36 segments with the first point repeated at the end so that the circle
        // closes.
        Assert.Equal(37, line.positionCount);
        Assert.Equal(line.GetPosition(0), line.GetPosition(36));
        for (int i = 0; i < 36; i++)
        {
            Assert.Equal(radius, (line.GetPosition(i) - player.transform.position).magnitude, 0.01f);
        }
        Object.Destroy(player);
        Frames(2);
        Assert.False(line.enabled);
    }

    [Fact]
    public void MoonFollowsItsEllipseUntilOrbitingStops()
    {
        Game();
        Orbit moon = Get<Orbit>("Moon");
        // With the frame Game already ran, this is 50 frames, or one second.
        Frames(49);
        // A quarter of the period from the top, clockwise.
        Assert.Equal(moon.orbitPath.xAxis, moon.transform.localPosition.x, 0.01f);
        Assert.Equal(0, moon.transform.localPosition.y, 0.01f);
        moon.orbiting = false;
        Vector3 stopped = moon.transform.localPosition;
        Frames(10);
        Assert.Equal(stopped, moon.transform.localPosition);
    }

    [Fact]
    public void FarBodyDespawnsAfterTenSecondsOutOfRange()
    {
        Game();
        NPC planet = Body(false, 40, 0, 0.5f);
        Frames(300);
        // Moving into range for one frame resets the out-of-range timer, so the 10 seconds are
        // counted again from here.
        planet.transform.position = new Vector3(25, 0, 0);
        Engine.Frame();
        planet.transform.position = new Vector3(40, 0, 0);
        // 490 frames make 9.8 s, not yet enough; 20 more take it past 10 s and it is gone.
        Frames(490);
        Assert.True(planet);
        Frames(20);
        Assert.False(planet);

        NPC captured = Body(false, 5, 0, 0.5f, new Vector2(0, 3));
        Engine.Frame();
        // Destroying a captured body lowers the player's orbit count again.
        Object.Destroy(captured.gameObject);
        Engine.Frame();
        Assert.Equal(0, player.GetComponent<addToOrbit>().orbits);
    }

    [Fact]
    public void SupernovaDebrisDestroysAPlanet()
    {
        Game();
        NPC planet = Body(false, 0, 15, 0.5f);
        // The debris is placed one unit from the planet so that they overlap on the next frame.
        Object.Instantiate(player.GetComponent<Growth>().superNovaParticles, new Vector3(0, 16, 0), Quaternion.identity);
        Engine.Frame();
        Assert.False(planet);
    }

    [Fact]
    public void ModelSpinsAboutItsYAxisEachFrame()
    {
        Game();
        Rotate model = player.GetComponent<addToOrbit>().model;
        float start = model.transform.rotation.eulerAngles.y;
        Frames(10);
        // rotationSpeed is degrees per frame about Y, so ten frames turn it ten times that.
        Assert.Equal(start + 10 * model.rotationSpeed, model.transform.rotation.eulerAngles.y, 0.001f);
    }

    [Fact]
    public void BackgroundLayersMoveByParallaxAndDrift()
    {
        Game();
        BackGround background = Get<BackGround>("Background");
        foreach (BackGroundLayer layer in background.layers)
        {
            Transform shown = GameObject.Find(layer.layerName).transform;
            Assert.Same(layer.mySprite, shown.GetComponent<SpriteRenderer>().sprite);
            Assert.Equal(layer.orderInLayer, shown.GetComponent<SpriteRenderer>().sortingOrder);
        }
        Vector3[] before = background.layers.Select(layer => GameObject.Find(layer.layerName).transform.position).ToArray();
        player.transform.position += new Vector3(2, 1, 0);
        Frames(5);
        for (int i = 0; i < before.Length; i++)
        {
            BackGroundLayer layer = background.layers[i];
            Vector3 moved = GameObject.Find(layer.layerName).transform.position - before[i];
            // Each layer moves by its parallax factor times the player's offset plus its drift
            // speed times 0.1 s, which is five frames of 0.02 s.
            Assert.Equal(2 * layer.parallaxSpeedX + 0.1f * layer.backGroundSpeedX, moved.x, 0.001f);
            Assert.Equal(1 * layer.parallaxSpeedY + 0.1f * layer.backGroundSpeedY, moved.y, 0.001f);
        }
    }
}
