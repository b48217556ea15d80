using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverManager : MonoBehaviour
{
    public Text scoreText;
    public float stateTime = 1.0f;
    private float currentTime = 0f;
    // Start is called before the first frame update
    void Start()
    {
        // Score saved by GameSceneManager.SubLife, or 0 if it was never saved.
        int score = PlayerPrefs.GetInt("score");
        scoreText.text = "スコア：" + score;
    }

    // Update is called once per frame
    void Update()
    {
        currentTime += Time.deltaTime;
        // Fire3 is ignored for the first stateTime seconds of this scene.
        if (currentTime > stateTime) {
            if (Input.GetButtonDown("Fire3")) {
                SceneManager.LoadScene("TitleScene");
            }
        }
    }
}
