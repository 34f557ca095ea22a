/*
 * Returns a pooled effect to its PoolManager pool once its particle systems stop. Begin attaches
 * or reuses the component, sets the pool and mode, collects the child particle systems and starts
 * a coroutine that checks about once per second. By default it waits until every system is dead;
 * with despawnOnFirstSystemDead it despawns as soon as any one is dead. OnSpawned refreshes the
 * system list when the pool respawns the object, but checking starts only through Begin or
 * StartCheck.
 */
using System.Collections;
using UnityEngine;

public class DespawnParticleSystemHierarchy : MonoBehaviour
{
    public  string poolName = "Particles";
    public  bool   despawnOnFirstSystemDead = false;

    private bool   done = false;
    private float  updateFrequency = 1;
    private ParticleSystem[] pSystems;

    #region interface methods

    void OnSpawned()
    {
        Reset();
    }

    #endregion

    #region methods

    void Reset()
    {
        pSystems = transform.GetComponentsInChildren<ParticleSystem>();
        done = false;
    }

    public void StartCheck()
    {
        StartCoroutine(Check());
    }

    IEnumerator Check()
    {
        while (!done)
        {
            if (ShouldDespawn())
            {
                PathologicalGames.PoolManager.Pools[poolName].Despawn(transform);
                done = true;
            }
            // After a despawn the wait still runs once, then the loop ends because done is set.
            yield return new WaitForSeconds(updateFrequency);
        }
    }

    /// <summary>
    /// An empty hierarchy gives false, since somethingDead stays false, so an object without
    /// particle systems is never despawned.
    /// </summary>
    bool ShouldDespawn()
    {
        bool somethingDead = false;
        foreach (ParticleSystem pSystem in pSystems)
        {
            if (pSystem.IsAlive())
            {
                // In wait-for-all mode a single live system is enough to keep the object.
                if (!despawnOnFirstSystemDead)
                {
                    return false;
                }
            }
            else
            {
                somethingDead = true;
                if (despawnOnFirstSystemDead)
                {
                    return true;
                }
            }
        }
        // In wait-for-all mode this is reached only when all systems are dead, giving true for a
        // non-empty list; in first-dead mode it is reached only when all are alive, giving false.
        return somethingDead;
    }

    #endregion

    #region static methods

    public static DespawnParticleSystemHierarchy Begin(GameObject go, string poolName, bool despawnOnFirstSystemDead)
    {
        DespawnParticleSystemHierarchy instance = go.GetComponent<DespawnParticleSystemHierarchy>();
        if (instance == null)
        {
            instance = go.AddComponent<DespawnParticleSystemHierarchy>();
        }

        instance.poolName = poolName;
        instance.despawnOnFirstSystemDead = despawnOnFirstSystemDead;
        // Reset runs before StartCheck so the check sees the current child systems and a cleared
        // done flag.
        instance.Reset();
        instance.StartCheck();

        return instance;
    }

    #endregion
}
