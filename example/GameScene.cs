/*
 * Builds the breakout scene from code: the paddle and ball, the GameManager with its panels and
 * texts, the AudioScript, a brick template with four types for BriquesManager, three walls and an
 * inactive special entity for its spawner. Box places each object and gives it a box collider of
 * the given size, centred on its position. The scripts get their references straight from these
 * objects, so Build must finish before any of them wakes, as it does when SceneManager loads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// The game scene (build index 1), built as the engine would load it. The values are scene data:
/// a field with edges left, right and top, the paddle near the bottom and the ball above it.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        // The paddle is 2 wide and 0.3 tall at y -4, so its top face is at -3.85 and its ends are
        // at x -1 and 1.
        GameObject paddle = Box("Player", 0f, -4f, 2f, 0.3f);
        // The ball sits 0.8 above the paddle's centre, leaving a 0.5 gap between its bottom at
        // -3.35 and the paddle's top.
        GameObject ball = Box("Balle", 0f, -3.2f, 0.3f, 0.3f);
        ball.tag = "Balle";
        // A Rigidbody2D is non-kinematic by default, so Physics2D moves the ball by its velocity
        // and reflects that velocity when the ball first touches another box.
        ball.AddComponent<Rigidbody2D>();
        BalleManager balleManager = ball.AddComponent<BalleManager>();
        balleManager.ball = ball;
        balleManager.padplayer = paddle.transform;

        // The panels are empty objects; only their names and active state matter, and Program.Show
        // prints the names of those that are active.
        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
        game.Ingame = new GameObject("Ingame");
        game.GameOVER = new GameObject("GameOVER");
        game.GameWIN = new GameObject("GameWIN");
        game.GameScore = new GameObject("GameScore");
        game.GamePause = new GameObject("GamePause");
        game.GameLives = new GameObject("GameLives");
        game.BoutonRestart = new GameObject("BoutonRestart");
        game.GameScoreText = Text(game.GameScore, "Score: 0");
        game.GameHighScoreText = Text(new GameObject("GameHighScore"), "HighScore: 0");
        game.GameLivesText = Text(game.GameLives, "Vies: 3");
        game.Player = paddle;

        Audio();

        // Passing prefab: true keeps the template out of the scene, so it is never updated or
        // found by tag; only its clones count as Brique objects.
        GameObject brique = Box("Brique", 0f, 0f, 1.4f, 0.6f, prefab: true);
        brique.tag = "Brique";
        brique.AddComponent<BrickVie>();
        BriquesManager briques = new GameObject("BriquesManager").AddComponent<BriquesManager>();
        // Five rows of nine give the 45 bricks of level one.
        briques.lignes = 5;
        briques.colonnes = 9;
        briques.balleManager = balleManager;
        briques.briqueIndestructible = Box("BriqueIndestructible", 0f, 0f, 1.4f, 0.6f, prefab: true);
        // All four types share one template; a type sets only the points a brick is worth and the
        // hits it takes.
        briques.briqueConfiguration = new BriqueConfiguration
        {
            BriquesTypes = new List<BriqueConfiguration.BriqueType>
            {
                new BriqueConfiguration.BriqueType { name = "Bleue", points = 1, life = 1, prefab = brique },
                new BriqueConfiguration.BriqueType { name = "Verte", points = 2, life = 1, prefab = brique },
                new BriqueConfiguration.BriqueType { name = "Jaune", points = 3, life = 2, prefab = brique },
                new BriqueConfiguration.BriqueType { name = "Rouge", points = 5, life = 2, prefab = brique }
            }
        };

        // The walls' inner faces are at x -10 and 10 and at y 5.5. The 22-wide top wall spans x
        // -11 to 11 and closes the corners, and there is no bottom wall.
        Box("EdgeLeft", -10.5f, 0f, 1f, 12f).tag = "EdgeCollider";
        Box("EdgeRight", 10.5f, 0f, 1f, 12f).tag = "EdgeCollider";
        Box("EdgeTop", 0f, 6f, 22f, 1f).tag = "EdgeCollider";

        GameObject entity = Box("SpecialEntity", -9f, -1f, 1f, 0.5f);
        entity.tag = "SpecialEntity";
        entity.AddComponent<Rigidbody2D>().isKinematic = true;
        entity.AddComponent<SpecialEntity>();
        // The entity is kinematic, so Physics2D never moves it. Left inactive, it is not woken,
        // updated or found by tag. It serves the spawner as its template, and spawn row -1 matches
        // its own y.
        entity.SetActive(false);
        SpecialEntitySpawner spawner = new GameObject("SpecialEntitySpawner").AddComponent<SpecialEntitySpawner>();
        spawner.specialEntityPrefab = entity;
        spawner.spawnYPosition = -1f;
    }

    /// <summary>
    /// The AudioScript object with its seven sources and a blank placeholder clip for each sound.
    /// </summary>
    public static AudioScript Audio()
    {
        AudioScript audio = new GameObject("AudioScript").AddComponent<AudioScript>();
        audio.gameSource = Source(audio, "GameSource");
        audio.ballBounceSource = Source(audio, "BallBounceSource");
        audio.ballDownSource = Source(audio, "BallDownSource");
        audio.briqueDestroyedSource = Source(audio, "BriqueDestroyedSource");
        audio.briqueHitSource = Source(audio, "BriqueHitSource");
        audio.loseSource = Source(audio, "LoseSource");
        audio.winSource = Source(audio, "WinSource");
        // There is one AudioData per AudioType value, each with a clip named after its type, so a
        // played sound prints as, for example, BriqueHitSource plays BriqueHit.
        audio.audioData = Enum.GetValues<AudioType>()
            .Select(type => new AudioScript.AudioData { type = type, clip = new AudioClip { name = type.ToString() } })
            .ToArray();
        return audio;
    }

    static AudioSource Source(AudioScript audio, string name)
    {
        AudioSource source = audio.gameObject.AddComponent<AudioSource>();
        source.name = name;
        return source;
    }

    static TMP_Text Text(GameObject owner, string text)
    {
        TextMeshProUGUI component = owner.AddComponent<TextMeshProUGUI>();
        component.text = text;
        return component;
    }

    static GameObject Box(string name, float x, float y, float width, float height, bool prefab = false)
    {
        GameObject box = new GameObject(name, prefab);
        box.transform.position = new Vector3(x, y, 0f);
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return box;
    }
}
