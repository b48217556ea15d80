/*
 * Spawns enemy prefabs at random spots along z = 10 on a fixed timer, using this generator's
 * rotation.
 */
using UnityEngine;

public class EnemyGenerator : MonoBehaviour
{
    public GameObject enemy;
    public float stateTime = 1.0f;
    private float stateCurrent = 0.0f;
    private System.Random random = new System.Random(); 
    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        stateCurrent += Time.deltaTime;
        // Each tick draws 0 to 4. Case 0 spawns nothing, so 4 ticks in 5 spawn an enemy. Cases 1
        // and 4 both use the centre, which makes the centre twice as likely as either side.
        if (stateCurrent > stateTime) { 
            stateCurrent = 0.0f;
            Vector3? position = null;
            switch(random.Next(0, 5)) {
                case 1:
                    position = new Vector3(0.0f, 0.0f, 10.0f);
                    break;
                case 2:
                    position = new Vector3(5.0f, 0.0f, 10.0f);
                    break;
                case 3:
                    position = new Vector3(-5.0f, 0.0f, 10.0f);
                    break;
                case 4:
                    position = new Vector3(0.0f, 0.0f, 10.0f);
                    break;
                default:
                    break;
            }
            if (position != null) {
                Quaternion q = gameObject.transform.rotation;
                Instantiate(enemy, (Vector3)position, q);
            }
        }
    }
}
