/*
 * Asset listing the brick kinds a level can spawn, each with a prefab, a life count and points;
 * BriquesManager picks from this list by row position.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "BriqueData", menuName = "BreakOut/BriqueType")]
public class BriqueConfiguration : ScriptableObject
{
    [System.Serializable]
    public class BriqueType
    {
        public string name;
        public int points;
        public Color color;
        public GameObject prefab;
        public int life;
    }

    public List<BriqueType> BriquesTypes;
}
