/*
 * Exposes a parameterless call that spawns the current wave's enemies.
 */
using UnityEngine;

public class TriggeringSpawner : MonoBehaviour
{
    public void TriggerSpawn(){
        WaveManager.instance.SpawnEnemies();
    }
}
