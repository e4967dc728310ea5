/*
 * Builds the MainMenu and Game scenes and their prefabs in code, setting the scripts' public fields
 * as the scene files' inspector would. A button is a game object named by the string that its
 * click passes to ButtonHandler.LoadScene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // Ticks deleteScores on the menu's ButtonHandler.
    public static bool deleteScores;
    // The loaded scene's buttons.
    public static readonly List<GameObject> buttons = new List<GameObject>();

    public static void Register()
    {
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["Game"] = Game;
    }

    static void MainMenu()
    {
        buttons.Clear();
        new GameObject("ButtonHandler").AddComponent<ButtonHandler>().deleteScores = deleteScores;
        new GameObject("HighScoreDisplay").AddComponent<Text>();
        new GameObject("InstructionsDisplay").AddComponent<Text>();
        foreach (string name in new[] { "Game", "High Score", "Instructions", "Exit" })
        {
            Button(name);
        }
    }

    static void Game()
    {
        buttons.Clear();
        ParticleSystem superNova = SuperNova();

        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<CircleCollider2D>();
        GameObject model = Child("Model", player, 2);
        model.AddComponent<Light>();
        Growth growth = player.AddComponent<Growth>();
        growth.growingObject = model.transform;
        growth.superNovaParticles = superNova;
        player.AddComponent<StarGravity>();
        player.AddComponent<PlayerController>().speed = 5;
        player.AddComponent<Energy>();
        player.AddComponent<addToOrbit>().model = model.AddComponent<Rotate>();

        GameObject mainCamera = Child("Main Camera", player);
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>().orthographicSize = 10;
        mainCamera.AddComponent<CameraController>();

        GameObject moon = Child("Moon", player);
        moon.tag = "Satellite";
        Orbit orbit = moon.AddComponent<Orbit>();
        orbit.orbitPath = new Ellipse(3, 2);
        orbit.orbitPeriod = 4;
        orbit.orbiting = true;

        Spawning spawning = new GameObject("Spawner").AddComponent<Spawning>();
        spawning.suns = new[] { Body("Sun", 1, 8, superNova) };
        spawning.planets = new[] { Body("Planet", 0.2f, 1.5f, superNova) };
        spawning.sunRate = 0.3f;
        spawning.spawnFrequency = 2;

        GameObject ui = new GameObject("UI");
        ui.AddComponent<UIController>().UIBox = ui.AddComponent<Text>();

        GameObject buttonHandler = new GameObject("ButtonHandler");
        buttonHandler.AddComponent<ButtonHandler>();
        GameObject mainMenuButton = Button("MainMenu");
        mainMenuButton.SetActive(false);
        buttonHandler.AddComponent<GameOverHandler>().MainMenuButton = mainMenuButton;

        new GameObject("ExplosionAudio").AddComponent<AudioSource>();

        BackGround background = new GameObject("Background").AddComponent<BackGround>();
        background.cameraTransform = mainCamera.transform;
        background.layers = new[] { Layer("Stars", -2, 0.9f, 0), Layer("Nebula", -1, 0.6f, 0.2f) };
    }

    // A sun or planet prefab: suns grow, pull with StarGravity and light up; planets pull with
    // Gravity and are destroyed by supernova debris.
    static NPC Body(string name, float minMass, float maxMass, ParticleSystem superNova)
    {
        bool sun = name == "Sun";
        GameObject body = new GameObject(name);
        NPC npc = body.AddComponent<NPC>();
        npc.minMass = minMass;
        npc.maxMass = maxMass;
        npc.maxForce = 0.5f;
        npc.minRot = 1;
        npc.maxRot = 10;
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<CircleCollider2D>();
        GameObject model = Child("Model", body);
        model.AddComponent<Rotate>();
        if (sun)
        {
            model.AddComponent<Light>();
        }
        Growth growth = body.AddComponent<Growth>();
        growth.growingObject = model.transform;
        growth.growing = sun;
        growth.superNovaParticles = superNova;
        if (sun)
        {
            body.AddComponent<StarGravity>();
        }
        else
        {
            body.AddComponent<Gravity>();
            body.AddComponent<SuperNovaKiller>();
        }
        body.AddComponent<CircleRenderer>().ellipse = new Ellipse(0, 0);
        Engine.MakePrefab(body);
        return npc;
    }

    static ParticleSystem SuperNova()
    {
        GameObject superNova = new GameObject("SuperNova") { tag = "SuperNova" };
        superNova.AddComponent<Rigidbody2D>().mass = 0.1f;
        superNova.AddComponent<CircleCollider2D>().radius = 2;
        Engine.MakePrefab(superNova);
        return superNova.AddComponent<ParticleSystem>();
    }

    static GameObject Child(string name, GameObject parent, float scale = 1)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localScale = Vector3.one * scale;
        return child;
    }

    static GameObject Button(string name)
    {
        GameObject button = new GameObject(name);
        buttons.Add(button);
        return button;
    }

    // The art is missing, so each layer shows a blank sprite.
    static BackGroundLayer Layer(string name, int order, float parallaxSpeed, float driftSpeed)
    {
        return new BackGroundLayer
        {
            mySprite = new Sprite(), layerName = name, orderInLayer = order,
            parallaxSpeedX = parallaxSpeed, parallaxSpeedY = parallaxSpeed, backGroundSpeedX = driftSpeed
        };
    }
}
