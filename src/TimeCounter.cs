using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour
{
    Text timeText;
    float time;
    string preTimeText = "Time : ";
    // Start is called before the first frame update
    void Start()
    {
        // Needs a Text on the same object.
        timeText = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        // Seconds since this object's first frame, shown unformatted.
        timeText.text = preTimeText + time;
    }
}
