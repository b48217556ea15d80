using UnityEngine;

public class HitEffect : MonoBehaviour
{
    public float lifeTime = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Metal_Impact>().PlaySFX();
        // The sound's AudioSource lives on this object, so the sound ends when the object does.
        Destroy(gameObject, lifeTime);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
