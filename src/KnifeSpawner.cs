/*
 * Spawns regular knives and powerups from the pool on a randomized timer while the game is in its
 * Play state. It despawns them on request or when a game starts or ends. Each spawn restarts the
 * timer and chooses between a regular knife and a powerup using the active counts and each
 * powerup's knife requirement and probability; a powerup's type is then drawn by weighted chance.
 * Both active lists feed those counts, so every knife has to leave through DespawnKnife.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KnifeSpawner : Singleton<KnifeSpawner>
{
    /// <summary>
    /// Holds regular knives only. Depth and the powerup requirement checks count only this list.
    /// </summary>
    protected List<Knife> activeKnives = new List<Knife>();
    protected List<Powerup> activePowerups = new List<Powerup>();

    [Header("Knives count")]
    public int maxKnivesCount;
    public int maxPowerupsCount;

    [Header("Powerups infos")]
    public List<PowerupInfo_SO> powerupsInfos = new List<PowerupInfo_SO>();

    [Header("Knives spawn")]
    public float startDelay;

    protected CustomTimer startDelayTimer;

    [Header("Spawn time")]
    public float minKnifeSpawnTimespan;
    public float maxKnifeSpawnTimespan;
    protected CustomTimer knifeTimer;

    [Header("Spawn position")]
    public GameObject minSpawnHeight;
    public GameObject maxSpawnHeight;

    public int ActiveKnivesCount => activeKnives.Count;
    public int ActivePowerupsCount => activePowerups.Count;
    /// <summary>
    /// Lowest knivesRequired among powerupsInfos, computed on first read and cached, with -1
    /// marking it unset. With an empty list it stays 9999, which keeps powerups from spawning.
    /// </summary>
    protected int MinimumKnivesRequirementForPowerupSpawn
    {
        get
        {
            if (m_MinimumKnivesRequirementForPowerupSpawn == -1)
            {
                int min = 9999;
                for (int i = 0; i < powerupsInfos.Count; i++)
                {
                    if (powerupsInfos[i].knivesRequired < min)
                    {
                        min = powerupsInfos[i].knivesRequired;
                    }
                }
                m_MinimumKnivesRequirementForPowerupSpawn = min;
            }
            return m_MinimumKnivesRequirementForPowerupSpawn;
        }
    }
    protected int m_MinimumKnivesRequirementForPowerupSpawn = -1;
    /// <summary>
    /// Percent chance of a regular knife: 100 minus the probabilities of the powerups whose knife
    /// requirement is met. Example: requirements 3 and 5 with probabilities 10 and 20 give 90 at 4
    /// active knives and 70 at 5.
    /// </summary>
    public int RegularKnifeSpawnProbability
    {
        get
        {
            int prob = 100;
            for (int i = 0; i < powerupsInfos.Count; i++)
            {
                if (powerupsInfos[i].knivesRequired <= ActiveKnivesCount)
                {
                    prob -= powerupsInfos[i].probability;
                }
            }
            return prob;
        }
    }

    private void Awake()
    {
        Singleton<GameManager>.instance.GamePlayed += ResetSpawner;
        Singleton<GameManager>.instance.GameEnded += ResetSpawner;
    }

    private void Update()
    {
        // Nothing spawns outside the Play state.
        if (Singleton<GameManager>.instance.State != GameManager.GameStates.Play)
        {
            return;
        }

        if (startDelayTimer != null && startDelayTimer.Expired)
        {
            SpawnKnife(SpawningPowerup());
        }

        // After ResetSpawner, knifeTimer stays null until SpawnKnife runs again.
        if(knifeTimer != null)
        {
            // Spawning continues while either list is below its cap, so when regular knives are at
            // their cap a powerup can still be spawned.
            if (ActiveKnivesCount < maxKnivesCount || ActivePowerupsCount < maxPowerupsCount)
            {
                if (knifeTimer.Expired)
                {
                    SpawnKnife(SpawningPowerup());
                }
            }
        }
    }

    public void SpawnKnife(bool isPowerup)
    {
        // reset Spawn Timer
        ResetKnifeTimer();
        // choose random X pos
        float xSpawn = Camera.main.ViewportToWorldPoint(new Vector3(UnityEngine.Random.Range(0, 2), 0f, 0f)).x;
        // choose random Y pos
        float ySpawn = UnityEngine.Random.Range(minSpawnHeight.transform.position.y, maxSpawnHeight.transform.position.y);
        // spawn knife at appropriate level
        Vector3 spawnPos = new Vector3(xSpawn, ySpawn, -activeKnives.Count);

        Knife insKnife;
        if (!isPowerup)
        {
            insKnife = Singleton<PoolManager>.instance.Spawn("Knife", spawnPos).GetComponent<Knife>();
            activeKnives.Add(insKnife);
        }
        else
        {
            // The pool key is the drawn powerup name, so each name in powerupsInfos needs a
            // matching pool.
            insKnife = Singleton<PoolManager>.instance.Spawn(PowerupNameToSpawn(), spawnPos).GetComponent<Powerup>();
            activePowerups.Add((Powerup)insKnife);
        }
        insKnife.Init();
    }

    public void DespawnKnife(Knife knife, bool isPowerup)
    {
        // Any indicator above the screen is returned before the knife itself.
        knife.SetPositionIndicator(false);
        if (!isPowerup)
        {
            activeKnives.Remove(knife);
            // Regular knives share the "Knife" pool; powerups go back to the pool named in their
            // info asset.
            Singleton<PoolManager>.instance.Despawn("Knife", knife.gameObject);
            return;
        }
        activePowerups.Remove((Powerup)knife);
        Singleton<PoolManager>.instance.Despawn(PowerupNameToDespawn((Powerup)knife), knife.gameObject);
    }

    private void ResetKnifeTimer()
    {
        // A random length between the min and max timespans, in seconds.
        knifeTimer = new CustomTimer(UnityEngine.Random.Range(minKnifeSpawnTimespan, maxKnifeSpawnTimespan), false);
        knifeTimer.Start();
    }

    private void ResetSpawner()
    {
        // Each DespawnKnife call removes index 0 from its list, so these loops drain both lists.
        while(activeKnives.Count > 0)
        {
            DespawnKnife(activeKnives[0], false);
        }

        while (activePowerups.Count > 0)
        {
            DespawnKnife(activePowerups[0], true);
        }

        knifeTimer = null;
    }

    private bool SpawningPowerup()
    {
        // if not allowed to spawn a powerup, return false
        if (ActivePowerupsCount >= maxPowerupsCount || ActiveKnivesCount < MinimumKnivesRequirementForPowerupSpawn)
        {
            return false;
        }

        // if reached spawn limit, return true
        if (ActiveKnivesCount >= maxKnivesCount)
        {
            return true;
        }

        int rand = UnityEngine.Random.Range(0, 100);

        // if rand is lower than chances, return false
        if (rand < RegularKnifeSpawnProbability)
        {
            return false;
        }

        // if rand is higher than chances, return true
        return true;
    }

    private string PowerupNameToSpawn()
    {
        // loop through available powerup infos
        List<PowerupInfo_SO> powerupProbs = new List<PowerupInfo_SO>();
        // Sum of the eligible probabilities; dividing each by it below makes the draw cover only
        // the eligible set.
        float totalProb = 0f;

        for (int i = 0; i < powerupsInfos.Count; i++)
        {
            // compare powerup required knives
            if (powerupsInfos[i].knivesRequired <= ActiveKnivesCount)
            {
                // add them if it's allowed
                powerupProbs.Add(powerupsInfos[i]);
                totalProb += powerupsInfos[i].probability;
            }
        }

        // Sort by lowest prob
        Sorting<PowerupInfo_SO>.BubbleSort(ref powerupProbs, (PowerupInfo_SO i, PowerupInfo_SO j) =>
        {
            if (i.probability < j.probability)
            {
                return true;
            }
            return false;
        });

        float rand = UnityEngine.Random.Range(0f, 1f);
        float addition = 0f;

        // run rand against probs
        for (int i = 0; i < powerupProbs.Count; i++)
        {
            // Walks one cumulative band per entry. Example: eligible probabilities 10 and 20 give
            // a total of 30 and bounds 0.333 then 1.0, so a roll of 0.5 picks the second entry.
            // Sort order changes which entry gets which band, not the band's width.
            if (rand <= powerupProbs[i].probability / totalProb + addition)
            {
                return powerupProbs[i].powerupName;
            }

            addition += powerupProbs[i].probability / totalProb;
        }

        return "";
    }

    private string PowerupNameToDespawn(Powerup powerup)
    {
        return powerup.infos.powerupName;
    }
}
