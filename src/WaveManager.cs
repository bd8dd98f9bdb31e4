/*
 * Runs the waves: a single static instance counts living enemies, which a dying Enemy decrements,
 * and when the count reaches zero Update starts a new wave with more enemies. NewWave only raises
 * the counts and shows the wave banner; enemies appear when SpawnEnemies is called, placing each
 * at a random active spawn point.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveManager : MonoBehaviour
{
    public static WaveManager instance;
    [SerializeField] private GameObject[] enemies;
    [SerializeField] private Transform[] spawnPoints;
    [SerializeField] private int startingNumberOfEnemies;
    [SerializeField] private int moreEnemiesEachWave;
    private int WaveNumber;
    [SerializeField] private float spawnOffset;
    [SerializeField] private Animator animator;
    [SerializeField] private Text text;

    private int currentWaveEnemiesCount;
    public int currentlyAlive;

    private void Awake() {
        // A second manager only logs a warning; the first stays the instance.
        if(instance != null){
            Debug.LogWarning("More than one WaveManager");
        } else {
            instance = this;
        }
    }

    private void Start() {
        // The count starts at the first wave's size before any enemy is spawned.
        currentlyAlive = startingNumberOfEnemies;
        currentWaveEnemiesCount = startingNumberOfEnemies;
    }

    // Update is called once per frame
    public void Update()
    {
        if(currentlyAlive <= 0){
            NewWave();
        }
    }

    private void NewWave(){
        WaveNumber++;
        text.text = "Wave " + WaveNumber;
        animator.Play("NewWave");
        currentWaveEnemiesCount += moreEnemiesEachWave;
        // E.g. start 5, plus 2 each wave: wave 1 expects 7, wave 2 expects 9.
        currentlyAlive = currentWaveEnemiesCount;
    }

    public void SpawnEnemies(){
        for(int i = 0; i < currentWaveEnemiesCount; i++){
            int randomEnemy = Random.Range(0, enemies.Length);
            int randomSpawnPoint = Random.Range(0, spawnPoints.Length);
            // Inactive points are retried by undoing the increment while any spawn point is active.
            if(spawnPoints[randomSpawnPoint].GetComponent<SpawnPoint>().pointIsActive == true){
                Vector3 addVector = new Vector3(Random.Range(-spawnOffset, spawnOffset), Random.Range(-spawnOffset, spawnOffset), 0);
                Instantiate(enemies[randomEnemy], spawnPoints[randomSpawnPoint].position + addVector, transform.rotation);
            } else if(System.Array.Exists(spawnPoints, p => p.GetComponent<SpawnPoint>().pointIsActive)){
                i--;
            }
            
        }
    }
}
