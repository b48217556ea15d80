/*
 * A randomly wandering enemy. Every stateTime seconds it picks a new heading, and it occasionally
 * fires either a homing rocket or bursts of shots. Player shots wear down its hp; at zero it
 * reports a kill to GameSceneManager, spawns an explosion and destroys itself. isShooting stops a
 * new attack from starting until the current coroutine's cooldown ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int hp = 5;
    public GameObject shotGameObject;
    public GameObject explosion;
    public GameObject shotRocket;
    public float enemySpeed = 5.0f;
    public float stateTime = 1.0f;
    private System.Random random = new System.Random();
    private Vector3 normalPosture = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 rightPosture = new Vector3(0.0f, 0.0f, -30.0f);
    private Vector3 leftPosture = new Vector3(0.0f, 0.0f, 30.0f);
    private GameSceneManager gameSceneManagaer;
    private Rigidbody m_Rigidbody;
    private float stateCurrent = 0.0f;
    private float xSpeed = 0.0f;
    private float zSpeed = 0.0f;
    private bool isShooting = false;
    // Start is called before the first frame update
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        gameSceneManagaer = (GameSceneManager)FindObjectOfType(typeof(GameSceneManager));
        // Until the first state change it moves toward -z.
        zSpeed = -enemySpeed; //初期は手前に
    }

    // Update is called once per frame
    void Update()
    {
        // Once the timer passes stateTime, a new move is chosen. Next(0, 5) yields 0 to 4: 0 stops
        // in place, 1 and 3 move along +z and -z, and 2 and 4 move along +x and -x while tilting
        // to match.
        stateCurrent += Time.deltaTime;
        if (stateCurrent > stateTime) { 
            stateCurrent = 0.0f;
            xSpeed = 0.0f;
            zSpeed = 0.0f;
            switch (random.Next(0, 5)) {
                case 0:
                    break;
                case 1:
                    gameObject.transform.eulerAngles = normalPosture;
                    zSpeed = enemySpeed;
                    break;
                case 2:
                    gameObject.transform.eulerAngles = rightPosture;
                    xSpeed = enemySpeed;
                    break;
                case 3:
                    gameObject.transform.eulerAngles = normalPosture;
                    zSpeed = -enemySpeed;
                    break;
                case 4:
                    gameObject.transform.eulerAngles = leftPosture;
                    xSpeed = -enemySpeed;
                    break;
                default:
                    gameObject.transform.eulerAngles = normalPosture;
                    break;
            }
        }
        // Velocity is set every frame, so physics pushes never change the chosen heading for long.
        m_Rigidbody.velocity = new Vector3(xSpeed, 0, zSpeed);
        // Checked once per frame, so the attack rate depends on frame rate: about one start per
        // 100 idle frames. Of those starts, 4 in 10 are rockets.
        if (random.Next(0, 100) == 0 && isShooting == false) {

            if (random.Next(0, 10) < 4)
            {
                StartCoroutine("Rocket");
            }
            else {
                StartCoroutine("Shot");
            }
        }
    }

    private IEnumerator Rocket ()
    {
        isShooting = true;
        Vector3 speedHead = Vector3.zero;
        Player player = (Player)FindObjectOfType(typeof(Player));
        if (player != null) { 
            var playerPos = player.GetComponent<Rigidbody>().position;
            // Points from the player to this enemy. EnemyRocket applies force along the negative
            // of this vector, which drives the rocket toward the player. With no player, +z is
            // used.
            speedHead = m_Rigidbody.position - playerPos;
            speedHead /= speedHead.magnitude;
        }
        else {
            speedHead = new Vector3(0f, 0f, 1.0f);
        }
        // Yaw in degrees from the direction: (1, 0, 0) gives 90 and (0, 0, 1) gives 0.
        float angle_x = Mathf.Atan2(speedHead.x, speedHead.z) * 180 / Mathf.PI;

        Quaternion q = gameObject.transform.rotation;
        GameObject _gameObject = Instantiate(shotRocket, m_Rigidbody.position, q);
        EnemyRocket enemyRocket = _gameObject.GetComponent<EnemyRocket>();
        enemyRocket.Init(speedHead, new Vector3(0f, angle_x, 0f));
        yield return new WaitForSeconds(2.0f);
        isShooting = false;
    }
    private IEnumerator Shot ()
    {
        isShooting = true;
        Quaternion q = gameObject.transform.rotation;
        // Three pairs of shots, 0.5 to each side and 0.33 s apart, followed by a 2 s cooldown.
        Instantiate(shotGameObject, m_Rigidbody.position + new Vector3(0.5f, 0, 0), q);
        Instantiate(shotGameObject, m_Rigidbody.position - new Vector3(0.5f, 0, 0), q);
        yield return new WaitForSeconds(0.33f);
        Instantiate(shotGameObject, m_Rigidbody.position + new Vector3(0.5f, 0, 0), q);
        Instantiate(shotGameObject, m_Rigidbody.position - new Vector3(0.5f, 0, 0), q);
        yield return new WaitForSeconds(0.33f);
        Instantiate(shotGameObject, m_Rigidbody.position + new Vector3(0.5f, 0, 0), q);
        Instantiate(shotGameObject, m_Rigidbody.position - new Vector3(0.5f, 0, 0), q);
        yield return new WaitForSeconds(2.0f);
        isShooting = false;
    }

    private void OnTriggerEnter(Collider collider) {
        if (collider.CompareTag("PlayerShot")) {
            hp -= 1;
            // At hp 0 it adds a kill before destroying itself. Destroying the object also ends any
            // running attack coroutine.
            if (hp <= 0) {
                gameSceneManagaer.AddScore();
                Quaternion q = gameObject.transform.rotation;
                Instantiate(explosion, m_Rigidbody.position, q);
                Destroy(gameObject);
            }
        }
    }
    
    private void OnTriggerExit(Collider collider) {
        // Leaving the BattleField trigger volume removes the enemy.
        if (collider.CompareTag("BattleField")) {
            Destroy(gameObject);
        }
    }
}
