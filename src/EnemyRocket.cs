/*
 * A rocket that accelerates ever harder along the direction given to Init, up to a cap, and dies
 * on touching the player or leaving the field.
 */
using UnityEngine;

public class EnemyRocket : MonoBehaviour
{
    public float acceralate = 1f;
    public float maxAcc = 10f;
    private Vector3 shotSpeedVector = Vector3.zero;
    private float acc = 0f;
    private Rigidbody m_Rigidbody;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Rocket_Launcher>().PlaySFX();
        m_Rigidbody = GetComponent<Rigidbody>();
    }

    public void Init(Vector3 speedHead, Vector3 angles)
    {
        // Init is called right after Instantiate, before this object's first physics step, so the
        // direction is already set when FixedUpdate runs.
        shotSpeedVector = speedHead / speedHead.magnitude;
        transform.eulerAngles = angles;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void FixedUpdate()
    {
        // Without Init, the +z default is used; the force below negates it, so the rocket then
        // heads toward -z.
        if (shotSpeedVector == Vector3.zero) 
        {
            shotSpeedVector = new Vector3(0f, 0f, 1.0f);
        }
        // Grows by acceralate each physics step: with the defaults 1 and 10, the cap is reached
        // after 10 steps.
        acc += acceralate;
        if (acc > maxAcc) { 
            acc = maxAcc;
        }
        // ForceMode.Acceleration ignores mass, and the minus sign sends the rocket against
        // shotSpeedVector.
        m_Rigidbody.AddForce(-acc * shotSpeedVector, ForceMode.Acceleration);
    }

    private void OnTriggerEnter(Collider collider) 
    {
        if (collider.CompareTag("Player")) {
            Destroy(gameObject);
        }
    }
    
    private void OnTriggerExit(Collider collider) 
    {
        if (collider.CompareTag("BattleField")) {
            Destroy(gameObject);
        }
    }
}
