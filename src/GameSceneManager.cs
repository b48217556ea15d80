using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Tracks kills and lives for the game scene and refreshes both labels every frame. It ends the run
/// when lives hit zero and respawns the player after a delay.
/// </summary>
public class GameSceneManager : MonoBehaviour
{
    public Text scoreText;
    public Text lifeText;
    public GameObject initPlayerObject;
    private int score = 0;
    private int life = 3;
    
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        scoreText.text = "倒した数：" + score;
        lifeText.text = "ライフ：" + life;
    }

    public void AddScore ()
    {
        score += 1;
    }

    public void SubLife ()
    {
        life -= 1;
        if (life == 0) {
            // Saves the score for the game-over scene, which reads the same "score" key.
            PlayerPrefs.SetInt("score", score);
            PlayerPrefs.Save();
            SceneManager.LoadScene("GameOver");
        }
    }

    public void makeInitPlayer ()
    {
        // Runs on this manager because the calling Player destroys itself right after, which would
        // cancel its own coroutine.
        StartCoroutine("initPlayer");
    }

    private IEnumerator initPlayer()
    {
        yield return new WaitForSeconds(1.0f);
        // No position is given, so the prefab's own position is used.
        Instantiate(initPlayerObject);
    }
}
