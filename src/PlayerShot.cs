using UnityEngine;

/// <summary>
/// A player bullet moving at a constant velocity. The direction comes from Init, or +z if Init was
/// never called. The bullet dies on hitting an enemy, leaving the field or after lifeTime; the
/// enemy's own trigger handles the damage.
/// </summary>
public class PlayerShot : MonoBehaviour
{
    public GameObject hitEffect;
    public float shotSpeed = 15.0f;
    public float lifeTime = 5.0f;
    private Rigidbody m_Rigidbody;
    private Vector3 shotSpeedVector = Vector3.zero;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Blaster>().PlaySFX();
        m_Rigidbody = GetComponent<Rigidbody>();
        Destroy(gameObject, lifeTime);
    }

    public void Init(Vector3 speedHead, Vector3 angles)
    {
        speedHead /= speedHead.magnitude;
        // Scaled by shotSpeed as it is when Init runs, so changing shotSpeed afterwards does not
        // affect this bullet.
        shotSpeedVector = shotSpeed * speedHead;
        transform.eulerAngles = angles;
    }

    // Update is called once per frame
    void Update()
    {
        // A zero vector means Init was never called, as for Player's straight shots, so the bullet
        // defaults to straight +z.
        if (shotSpeedVector == Vector3.zero) 
        {
            shotSpeedVector = new Vector3(0f, 0f, shotSpeed);
        }
        // Velocity is reapplied every frame, so the speed stays constant.
        m_Rigidbody.velocity = shotSpeedVector;
    }

     private void OnCollisionEnter(Collision collision)
    {
    }

    private void OnCollisionExit(Collision collision)
    {
    }

    private void OnTriggerEnter(Collider collider) {
        if (collider.CompareTag("Enemy")) {
            Quaternion q = gameObject.transform.rotation;
            // Spawns the hit effect where the bullet was, then removes the bullet.
            Instantiate(hitEffect, m_Rigidbody.position, q);
            Destroy(gameObject);
        }
    }

    private void OnTriggerExit(Collider collider) {
        if (collider.CompareTag("BattleField")) {
            Destroy(gameObject);
        }
    }
}
