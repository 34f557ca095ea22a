// Stand-in for PathologicalGames.SpawnPool: hands out instances of prefabs under its own transform and takes them back for reuse.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = string.Empty;

        private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        private readonly List<Transform> spawned = new List<Transform>();
        private readonly List<Transform> despawned = new List<Transform>();

        public Transform group
        {
            get { return transform; }
        }

        void Awake()
        {
            // This stub registers an empty poolName as is, whereas PoolManager's SpawnPool derives
            // a name from its object's name.
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy()
        {
            SpawnPool registered;
            if (PoolManager.Pools.TryGetValue(poolName, out registered) && registered == this)
            {
                PoolManager.Pools.Remove(poolName);
            }
        }

        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, Vector3.zero, Quaternion.identity);
        }

        /// <summary>Reuses a despawned instance of prefab, else instantiates a new one.</summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            // This stub keeps no per-prefab limits or preloading, unlike PoolManager's pools.
            Transform inst = despawned.Find(t => t != null && prefabOf[t] == prefab);
            if (inst != null)
            {
                despawned.Remove(inst);
            }
            else
            {
                inst = ((GameObject)Object.Instantiate(prefab.gameObject)).transform;
                prefabOf[inst] = prefab;
            }
            inst.parent = group;
            inst.position = pos;
            inst.rotation = rot;
            spawned.Add(inst);
            inst.gameObject.SetActive(true);
            inst.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        /// <summary>Plays the spawned system and despawns it once it has died.</summary>
        public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
        {
            Transform inst = Spawn(prefab.transform, pos, rot);
            ParticleSystem ps = inst.GetComponent<ParticleSystem>();
            ps.Play();
            StartCoroutine(DespawnWhenDead(ps));
            return ps;
        }

        private IEnumerator DespawnWhenDead(ParticleSystem ps)
        {
            yield return null;
            while (IsSpawned(ps.transform) && ps.IsAlive())
            {
                yield return null;
            }
            if (IsSpawned(ps.transform))
            {
                Despawn(ps.transform);
            }
        }

        public void Despawn(Transform inst)
        {
            if (!spawned.Remove(inst))
            {
                Debug.LogError("SpawnPool " + poolName + ": " + inst.name + " was not spawned by this pool");
                return;
            }
            inst.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            inst.gameObject.SetActive(false);
            despawned.Add(inst);
        }

        public bool IsSpawned(Transform inst)
        {
            return spawned.Contains(inst);
        }
    }
}
