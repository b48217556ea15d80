using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player ship. It moves with the input axes, tilts when steering, fires fan-shaped volleys on
/// Fire3 and stays inside the battlefield. It starts out invincible and bluish, then becomes
/// vulnerable. A hit from an enemy or enemy shot costs a life through GameSceneManager, which also
/// schedules the respawn before this object destroys itself.
/// </summary>
public class Player : MonoBehaviour
{

    public GameObject shotGameObject;
    public GameObject explosion;
    public float playerSpeed = 5.0f;
    public float battleFiledWidth = 20.0f;
    public float battleFiledHeight = 20.0f;
    private bool isInbincible = true;
    public float inbincibleTime = 1.0f;
    private float currentTime = 0;
    private Vector3 normalPosture = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 rightPosture = new Vector3(0.0f, 0.0f, -30.0f);
    private Vector3 leftPosture = new Vector3(0.0f, 0.0f, 30.0f);
    private GameSceneManager gameSceneManagaer;
    private bool isHit = false;
    private Rigidbody m_Rigidbody;
    private Material material;
    private Color color;
    private bool isShooting = false;

    // Start is called before the first frame update
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        gameSceneManagaer = (GameSceneManager)FindObjectOfType(typeof(GameSceneManager));
        material = GetComponent<Renderer>().material; // プレイヤーのRender取得
        color = material.color; // プレイヤーの色を保持しておく
        material.color = new Color(0.5f, 0.5f, 1f, 1.0f);

    }

    // Update is called once per frame
    void Update()
    {

        float x = Input.GetAxisRaw("Horizontal");
        float y = Input.GetAxisRaw("Vertical");
        bool fire3 = Input.GetButtonDown("Fire3");

        // GetAxisRaw returns -1, 0 or 1 per axis, so diagonal input moves faster than playerSpeed:
        // about 1.41 times as fast.
        m_Rigidbody.velocity = new Vector3(playerSpeed * x, 0, playerSpeed * y);
        if (x == 1) {
            gameObject.transform.eulerAngles = rightPosture;
        }
        else if (x == -1) {
            gameObject.transform.eulerAngles = leftPosture;
        }
        else {
            gameObject.transform.eulerAngles = normalPosture;
        }

        if (fire3 == true && isShooting == false) {
            StartCoroutine("Shot");
        }

        // Once inbincibleTime has passed, the saved colour comes back and hits start counting.
        if (isInbincible == true) {
            currentTime += Time.deltaTime;
            if (currentTime > inbincibleTime) {
                material.color = color;
                isInbincible = false;
            }
        }
    }

    /// <summary>
    /// Four rows at 10, 20, 30 and 40 degrees, 0.1 s apart, with a 0.5 s cooldown at the end. That
    /// is 0.8 s between volleys and 16 bullets per volley.
    /// </summary>
    private IEnumerator Shot () 
    {
        isShooting = true;
        makeShot(10);
        yield return new WaitForSeconds(0.1f);
        makeShot(20);
        yield return new WaitForSeconds(0.1f);
        makeShot(30);
        yield return new WaitForSeconds(0.1f);
        makeShot(40);
        yield return new WaitForSeconds(0.5f);
        isShooting = false;
    }

    private void makeShot (float angle)
    {
        float angle_radian = angle * Mathf.PI / 180.0f;
        Quaternion q = gameObject.transform.rotation;
        // These two straight shots get no Init, so PlayerShot falls back to +z. Their side offset
        // widens with the angle: 10 gives ±0.3 and 40 gives ±0.6.
        Instantiate(shotGameObject, m_Rigidbody.position + new Vector3(0.2f + angle / 100f, 0, 0.4f), q);
        Instantiate(shotGameObject, m_Rigidbody.position + new Vector3(-0.2f - angle / 100f, 0, 0.4f), q);
        GameObject _gameObject = Instantiate(shotGameObject, m_Rigidbody.position + new Vector3(0.5f, 0, 0.2f), q);
        PlayerShot playerShot = _gameObject.GetComponent<PlayerShot>();
        // Angled shot to the right: 30 degrees gives direction (0.5, 0, 0.866) and yaw 30.
        playerShot.Init(new Vector3(Mathf.Sin(angle_radian), 0, Mathf.Cos(angle_radian)) , new Vector3(0, angle, 0)); 

        _gameObject = Instantiate(shotGameObject, m_Rigidbody.position + new Vector3(-0.5f, 0, 0.2f), q);
        playerShot = _gameObject.GetComponent<PlayerShot>();
        // Mirror image of the right shot; cos(-a) equals cos(a), so only x flips sign.
        playerShot.Init(new Vector3(-Mathf.Sin(angle_radian), 0, Mathf.Cos(-angle_radian)) , new Vector3(0, -angle, 0));
    }

    /// <summary>
    /// Runs after Update's velocity change and clamps the player to ±width/2 and ±height/2 (±10 by
    /// default). It also pins y to 0.
    /// </summary>
    void LateUpdate ()
    {
        // フィールド外に出ないように
        float x = m_Rigidbody.position.x;
        float z = m_Rigidbody.position.z;
        if (x > battleFiledWidth / 2) {
            x = battleFiledWidth / 2;
        }
        if (x < -battleFiledWidth / 2) {
            x = -battleFiledWidth / 2;
        }
        if (z > battleFiledHeight / 2) {
            z = battleFiledHeight / 2;
        }
        if (z < -battleFiledHeight / 2) {
            z = -battleFiledHeight / 2;
        }
        m_Rigidbody.position = new Vector3(x, 0.0f, z);

    }

    private void OnCollisionEnter(Collision collision)
    {
    }

    private void OnCollisionExit(Collision collision)
    {
    }

    private void OnTriggerEnter(Collider collider) 
    {
        if (collider.CompareTag("EnemyShot") || collider.CompareTag("Enemy")) {
            if (isInbincible != true && isHit != true) { // 無敵時間が過ぎていて、ヒット済みでない and EnemyShotとEnemyの重なりと後後で無敵にするために置いとく
                // SubLife may already load the game-over scene. The explosion, respawn request and
                // destroy still run in this call.
                isHit = true;
                gameSceneManagaer.SubLife();
                Quaternion q = gameObject.transform.rotation;
                Instantiate(explosion, m_Rigidbody.position, q);
                gameSceneManagaer.makeInitPlayer();
                Destroy(gameObject);
            }
        }
    }

}
