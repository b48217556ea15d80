using UnityEngine;

public class InitPlayer : MonoBehaviour
{
    public GameObject playerObject;
    public float playerSpeed = 5.0f;
    public float stateTime = 1.0f;
    private float currentTime = 0f;
    private Rigidbody m_Rigidbody;
    private Material material;
    private Color color;
    // Start is called before the first frame update
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        material = GetComponent<Renderer>().material; // プレイヤーのRender取得
        color = material.color; // プレイヤーの色を保持しておく
        material.color = new Color(0.5f, 0.5f, 1f, 1.0f);
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is reapplied every frame so the entrance moves at a constant speed.
        m_Rigidbody.velocity = new Vector3(0, 0, playerSpeed);
        currentTime += Time.deltaTime;
        // With the defaults 5 and 1, it travels about 5 units before the swap.
        if (currentTime > stateTime) {
            Quaternion q = gameObject.transform.rotation;
            Instantiate(playerObject, m_Rigidbody.position, q);
            Destroy(gameObject);
        }
    }
}
