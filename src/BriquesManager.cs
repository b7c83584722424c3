/*
 * Builds each level's wall of bricks and moves to the next level once the scene has no objects
 * tagged Brique. Start spawns level 1. Update polls for an empty field each frame and starts
 * LevelChange, which resets the ball, waits two seconds, increments lvlNumber and spawns again, or
 * calls GameManager.GameWin after level 3. SpawnBrique lays out a grid of lignes rows by colonnes
 * columns from the configuration list, then carves level-specific patterns by destroying some
 * bricks and adding indestructible ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BriquesManager : MonoBehaviour
{
    public BriqueConfiguration briqueConfiguration;
    GameObject nouvelleBrique;
    GameObject nouvellebriqueindesctructible;
    public GameObject briqueIndestructible;

    private float startpositionx = -6.5f;
    private float startpositiony = 4.5f;
    private float spacing = 1.52f;
    public int lignes, colonnes;
    public int lvlNumber;
    public int totalBrick;
    public BalleManager balleManager;
    /// <summary>
    /// Guards LevelChange: Update starts a new coroutine every frame while the field is empty, and
    /// only the first one past this flag does the work during its two-second wait.
    /// </summary>
    bool levelChanging;

    IEnumerator LevelChange()
    {
        if (!levelChanging) // Check if the coroutine is not already running
        {
            levelChanging = true; // Set the flag to true to indicate the coroutine is now running
            // Both branches also require totalBrick to be 0, and a lvlNumber above 3 matches
            // neither.
            if (totalBrick == 0 && lvlNumber < 3)
            {

                // The reset before the wait stops the ball, and the one after it is needed because
                // Fire is still accepted during the wait.
                balleManager.ResetBall();
                yield return new WaitForSeconds(2f);
                lvlNumber++;
                balleManager.ResetBall();
                SpawnBrique();
            }
            else if (totalBrick == 0 && lvlNumber == 3)
            {
                GameManager.Instance.GameWin();
            }
            // In the win branch the flag clears in the same frame, since nothing is awaited there.
            levelChanging = false; // Reset the flag to indicate the coroutine has finished executing
        }
    }

    public void SpawnBrique()
    {
        // These locals restart the layout at the grid's top-left corner on every call.
        float startpositionx = -6.5f;
        float startpositiony = 4.5f;
        int brickTypeCount = briqueConfiguration.BriquesTypes.Count;

        if (lvlNumber == 1)
        {
            for (int i = 0; i < lignes; i++)
            {
                // Maps rows to types from the end of the list toward its start. With 5 rows and 4
                // types: row 0 gives 5/5*3 = 3, row 1 gives 2.4 → 2, row 2 gives 1.8 → 1, row 3
                // gives 1.2 → 1, and row 4 gives 0.6 → 0.
                int brickTypeIndex = Mathf.FloorToInt((float)(lignes - i) / lignes * (brickTypeCount - 1));
                for (int j = 0; j < colonnes; j++)
                {
                    // Checked before indexing, since an empty list makes brickTypeIndex negative.
                    if (briqueConfiguration.BriquesTypes.Count == 0)
                    {
                        Debug.LogWarning("No brick types available in BriqueConfiguration.");
                        return;
                    }

                    BriqueConfiguration.BriqueType currentBrickType = briqueConfiguration.BriquesTypes[brickTypeIndex];
                    nouvelleBrique = Instantiate(currentBrickType.prefab);
                    // The prefab's BrickVie carries life and points; it destroys its object and
                    // adds the score when life reaches 0.
                    nouvelleBrique.GetComponentInChildren<BrickVie>().brickvie = currentBrickType.life;
                    nouvelleBrique.GetComponentInChildren<BrickVie>().brickscore = currentBrickType.points;
                    // Column j sits at x = -6.5 + 1.52j (j = 8 gives 5.66), and rows step down
                    // 0.75 from y = 4.5.
                    nouvelleBrique.transform.position = new Vector3(startpositionx, startpositiony, 0);
                    startpositionx = startpositionx + spacing;
                }
                startpositiony = startpositiony - .75f;
                startpositionx = -6.5f;
            }
        }
        if (lvlNumber == 2)
        {
            for (int i = 0; i < lignes; i++)
            {
                int brickTypeIndex = Mathf.FloorToInt((float)(lignes - i) / lignes * (brickTypeCount - 1));
                for (int j = 0; j < colonnes; j++)
                {
                    if (briqueConfiguration.BriquesTypes.Count == 0)
                    {
                        Debug.LogWarning("No brick types available in BriqueConfiguration.");
                        return;
                    }

                    BriqueConfiguration.BriqueType currentBrickType = briqueConfiguration.BriquesTypes[brickTypeIndex];
                    nouvelleBrique = Instantiate(currentBrickType.prefab);
                    nouvelleBrique.GetComponentInChildren<BrickVie>().brickvie = currentBrickType.life;
                    nouvelleBrique.GetComponentInChildren<BrickVie>().brickscore = currentBrickType.points;
                    // Columns 3 to 5 lose their regular brick, opening a central channel; Destroy
                    // takes effect after the frame, so positioning the brick further down still
                    // works.
                    if (j == 3 || j == 4 || j == 5)
                    {
                        Destroy(nouvelleBrique);
                    }
                    // Row 4 adds an indestructible brick one row lower (y 1.5 becomes 0.75)
                    // outside columns 3 to 5; the temporary change to startpositiony is undone
                    // afterwards.
                    if (i == 4)
                {
                    nouvellebriqueindesctructible = Instantiate(briqueIndestructible);
                    Debug.Log("BriqueIndestructible");
                    nouvellebriqueindesctructible.transform.position = new Vector3(startpositionx, startpositiony = startpositiony - .75f, 0);
                    if (j == 3 || j == 4 || j == 5)
                    {
                        Destroy(nouvellebriqueindesctructible);
                    }
                    startpositiony = startpositiony + .75f;
                }
                // Row 1 keeps an indestructible brick only at columns 3 and 5 among columns 0 to
                // 8, inside the channel.
                if (i == 1)
                {
                    nouvellebriqueindesctructible = Instantiate(briqueIndestructible);
                    Debug.Log("BriqueIndestructible");
                    nouvellebriqueindesctructible.transform.position = new Vector3(startpositionx, startpositiony, 0);
                    if (j == 0 || j == 1 || j == 2 || j == 4 || j == 6 || j == 7 || j == 8)
                    {
                        Destroy(nouvellebriqueindesctructible);
                    }
                }
                // Row 3 keeps one only at column 4, so the channel is partly blocked at two
                // depths.
                if (i == 3)
                {
                    nouvellebriqueindesctructible = Instantiate(briqueIndestructible);
                    Debug.Log("BriqueIndestructible");
                    nouvellebriqueindesctructible.transform.position = new Vector3(startpositionx, startpositiony, 0);
                    if (j == 0 || j == 1 || j == 2 || j == 3 || j == 5 || j == 6 || j == 7 || j == 8)
                    {
                        Destroy(nouvellebriqueindesctructible);
                    }
                }
                    nouvelleBrique.transform.position = new Vector3(startpositionx, startpositiony, 0);
                    startpositionx = startpositionx + spacing;

                }
                startpositiony = startpositiony - .75f;
                startpositionx = -6.5f;
            }
        }
        if (lvlNumber == 3)
        {
            for (int i = 0; i < lignes; i++)
            {
                int brickTypeIndex = Mathf.FloorToInt((float)(lignes - i) / lignes * (brickTypeCount - 1));
                for (int j = 0; j < colonnes; j++)
                {
                    if (briqueConfiguration.BriquesTypes.Count == 0)
                    {
                        Debug.LogWarning("No brick types available in BriqueConfiguration.");
                        return;
                    }

                    BriqueConfiguration.BriqueType currentBrickType = briqueConfiguration.BriquesTypes[brickTypeIndex];
                    nouvelleBrique = Instantiate(currentBrickType.prefab);
                    nouvelleBrique.GetComponentInChildren<BrickVie>().brickvie = currentBrickType.life;
                    nouvelleBrique.GetComponentInChildren<BrickVie>().brickscore = currentBrickType.points;
                    // Level 3 uses the same rows and type mapping, with holes at columns 0, 3, 4,
                    // 5 and 8 of the top row.
                    if (i == 0)
                    {
                        if (j == 0 || j == 3 || j == 4 || j == 5 || j == 8)
                        {
                            Destroy(nouvelleBrique);
                        }
                    }
                    if (i == 1)
                    {
                        nouvellebriqueindesctructible = Instantiate(briqueIndestructible);
                        // Row 1's indestructible goes 2.25 lower (three rows, to y 1.5) and
                        // survives only at columns 0 and 8; the y change is undone before the
                        // regular brick is placed.
                        nouvellebriqueindesctructible.transform.position = new Vector3(startpositionx, startpositiony = startpositiony - 2.25f, 0);

                        // Row 1's regular bricks remain at columns 0, 3, 5 and 8.
                        if (j == 1 || j == 2 || j == 4 || j == 6 || j == 7)
                        {
                            Destroy(nouvelleBrique);
                        }
                        startpositiony = startpositiony + 2.25f;
                        if (j == 1 || j == 2 || j == 3 || j == 4 || j == 5 || j == 6 || j == 7)
                        {
                            Destroy(nouvellebriqueindesctructible);
                        }
                    }
                    if (i == 2)
                    {
                        nouvellebriqueindesctructible = Instantiate(briqueIndestructible);
                        // Row 2 places its indestructible one spacing to the left (column 0 gives
                        // x -8.02), then restores x; at columns 1, 2, 4, 6 and 7 both bricks are
                        // removed.
                        nouvellebriqueindesctructible.transform.position = new Vector3(startpositionx = startpositionx - spacing, startpositiony, 0);
                        if (j == 1 || j == 2 || j == 4 || j == 6 || j == 7)
                        {
                            Destroy(nouvelleBrique);
                            Destroy(nouvellebriqueindesctructible);
                        }

                        startpositionx = startpositionx + spacing;
                    }
                    if (i == 3)
                    {
                        nouvellebriqueindesctructible = Instantiate(briqueIndestructible);
                        // Subtracting -spacing moves one spacing right instead (column 8 gives x
                        // 7.18), and the next step restores x.
                        nouvellebriqueindesctructible.transform.position = new Vector3(startpositionx = startpositionx - (spacing * -1), startpositiony, 0);
                        if (j == 1 || j == 2 || j == 4 || j == 6 || j == 7)
                        {
                            Destroy(nouvelleBrique);
                            Destroy(nouvellebriqueindesctructible);
                        }
                        startpositionx = startpositionx + (spacing * -1);
                    }
                    if (i == 4)
                    {
                        nouvellebriqueindesctructible = Instantiate(briqueIndestructible);
                        // Row 4's indestructible sits one row lower (y 0.75); at columns 0, 3, 4,
                        // 5 and 8 it is removed together with the regular brick.
                        nouvellebriqueindesctructible.transform.position = new Vector3(startpositionx, startpositiony = startpositiony - .75f, 0);
                        if (j == 0 || j == 3 || j == 4 || j == 5 || j == 8)
                        {
                            Destroy(nouvelleBrique);
                            Destroy(nouvellebriqueindesctructible);
                        }
                        startpositiony = startpositiony + .75f;
                        // Columns 1 and 7 get a second indestructible at the row's own position,
                        // where the regular brick is also placed.
                        if (j == 1 || j == 7)
                        {
                            nouvellebriqueindesctructible = Instantiate(briqueIndestructible);
                            nouvellebriqueindesctructible.transform.position = new Vector3(startpositionx, startpositiony, 0);
                        }

                    }
                    // Bricks already passed to Destroy are still moved here; they vanish at the
                    // end of the frame.
                    nouvelleBrique.transform.position = new Vector3(startpositionx, startpositiony, 0);
                    startpositionx = startpositionx + spacing;
                }
                startpositiony = startpositiony - .75f;
                startpositionx = -6.5f;
            }
        }
    }
    void Start()
    {
        lvlNumber = 1;
        SpawnBrique();
    }

    void Update()
    {
        // Only objects carrying the Brique tag count toward finishing a level.
        if (GameObject.FindGameObjectsWithTag("Brique").Length == 0)
        {
            StartCoroutine(LevelChange());
        }
    }
    
    }
