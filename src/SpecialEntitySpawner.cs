using UnityEngine;

public class SpecialEntitySpawner : MonoBehaviour
{
    public GameObject specialEntityPrefab;
    public float spawnYPosition; // Position Y fixe pour l'apparition de l'entité spéciale


    /// <summary>
    /// Spawns at scores 15, 55, 95 and so on, 40 apart.
    /// </summary>
    private int nextSpawnScoreThreshold = 15; // Score nécessaire pour déclencher la prochaine apparition


    void Update()
    {
        // Vérifiez si le score actuel atteint le prochain seuil de score pour l'apparition
        if (GameManager.Instance.score >= nextSpawnScoreThreshold)
        {
            // Générez l'entité spéciale
            SpawnSpecialEntity();
            // At most one spawn per frame; a score jump past several thresholds catches up over
            // the following frames.
            nextSpawnScoreThreshold += 40; // Augmente le seuil pour la prochaine apparition
        }
    }

    void SpawnSpecialEntity()
    {
        Vector3 spawnPosition = new Vector3(-9f, spawnYPosition, 0f);
        GameObject specialEntity = Instantiate(specialEntityPrefab, spawnPosition, Quaternion.identity);
        specialEntity.SetActive(true);
    }
}
