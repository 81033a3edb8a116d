// Stand-in for PathologicalGames' spawn pool: a working replacement that makes each instance anew.
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot) => Instantiate(prefab, pos, rot).transform;
    }
}
