/*
 * An enemy bullet that travels backward along its transform. For its first seekTime seconds it
 * turns toward the player, then it flies straight and expires after lifeTime.
 */
using UnityEngine;

public class EnemyShot : MonoBehaviour
{
    public float shotSpeed = 11.0f;
    public float lifeTime = 5.0f;
    public float maxAngularVelocitySpeed = 1.0f;
    public float seekTime = 3.0f;
    private float currentTime = 0f;
    private Rigidbody m_Rigidbody;
    private bool isFocusing = true;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Flamethrower>().PlaySFX();
        m_Rigidbody = GetComponent<Rigidbody>();
        Destroy(gameObject, lifeTime);
    }

    // Update is called once per frame
    void Update()
    {
        currentTime += Time.deltaTime;
        Vector3 speedHead = transform.forward;

        //　追尾
        Player player = (Player)FindObjectOfType(typeof(Player));
        // Once homing stops because the player is missing or time has run out, isFocusing stays
        // false, so the shot never homes again, even after a new player appears.
        if (player != null && isFocusing && currentTime < seekTime) {
            var playerPos = player.GetComponent<Rigidbody>().position;
            // Unit vector from the player to the shot. Turning forward onto it makes -forward, the
            // travel direction, face the player.
            var targetPos = m_Rigidbody.position - playerPos;
            targetPos /= targetPos.magnitude;
            var cross = Vector3.Cross(speedHead, targetPos);
            // The cross product's size is the sine of the angle between the two vectors. At 90
            // degrees it is 1, scaled to 3.14, then clamped to ±maxAngularVelocitySpeed around y.
            cross *= 3.14f;
            if (cross.y > maxAngularVelocitySpeed) {
                cross = new Vector3(0f, maxAngularVelocitySpeed, 0f);
            }
            if (cross.y < -maxAngularVelocitySpeed) {
                cross = new Vector3(0f, -maxAngularVelocitySpeed, 0f);
            }
            m_Rigidbody.angularVelocity = cross;
        }
        else {
            // Stop
            m_Rigidbody.angularVelocity = Vector3.zero;
            isFocusing = false;
        }

        speedHead = transform.forward;
        // Recomputed after the turn and negated, so the shot moves opposite its forward at
        // shotSpeed.
        m_Rigidbody.velocity = speedHead / speedHead.magnitude * shotSpeed * -1.0f;
    }


    private void OnTriggerEnter(Collider collider) {
        if (collider.CompareTag("Player")) {
            Destroy(gameObject);
        }
    }
    
    private void OnTriggerExit(Collider collider) {
        if (collider.CompareTag("BattleField")) {
            Destroy(gameObject);
        }
    }
}
