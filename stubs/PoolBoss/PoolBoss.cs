// Stand-in for PoolBoss (DarkTonic.PoolBoss), an object pool: SpawnInPool reuses a despawned clone of
// the prefab or instantiates a new one; Despawn deactivates an object and returns it to its pool.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.PoolBoss
{
    public static class PoolBoss
    {
        static Dictionary<Transform, List<Transform>> pools;
        static Dictionary<Transform, Transform> prefabOf;

        public static Transform SpawnInPool(Transform transToSpawn, Vector3 position, Quaternion rotation)
        {
            pools = pools ?? new Dictionary<Transform, List<Transform>>();
            prefabOf = prefabOf ?? new Dictionary<Transform, Transform>();
            if (!pools.TryGetValue(transToSpawn, out List<Transform> free)) pools[transToSpawn] = free = new List<Transform>();
            free.RemoveAll(t => t == null);
            Transform spawned;
            if (free.Count > 0) { spawned = free[0]; free.RemoveAt(0); }
            else { spawned = Object.Instantiate(transToSpawn); prefabOf[spawned] = transToSpawn; }
            spawned.position = position;
            spawned.rotation = rotation;
            spawned.gameObject.SetActive(true);
            return spawned;
        }

        /// <summary>
        /// skipDespawnedEvent is ignored and no despawned event is ever sent, while PoolBoss sends
        /// one unless this is true.
        /// </summary>
        public static void Despawn(Transform transToDespawn, bool skipDespawnedEvent = false)
        {
            pools = pools ?? new Dictionary<Transform, List<Transform>>();
            prefabOf = prefabOf ?? new Dictionary<Transform, Transform>();
            transToDespawn.gameObject.SetActive(false);
            Transform prefab = prefabOf.TryGetValue(transToDespawn, out Transform p) ? p : transToDespawn;
            if (!pools.TryGetValue(prefab, out List<Transform> free)) pools[prefab] = free = new List<Transform>();
            if (prefab != transToDespawn && !free.Contains(transToDespawn)) free.Add(transToDespawn);
        }
    }
}
