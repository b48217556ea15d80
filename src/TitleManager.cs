using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Title screen: on Fire3 it plays the confirm sound, waits one second so the sound can be heard,
/// and then loads the game scene.
/// </summary>
public class TitleManager : MonoBehaviour
{
    private Confirm_Cancel confirm_Cancel;
    void Start()
    {
        confirm_Cancel = GetComponent<Confirm_Cancel>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire3"))
        {
            StartCoroutine("LoadScene");
        }
    }

    private IEnumerator LoadScene()
    {
        confirm_Cancel.PlaySFX();

        yield return new WaitForSeconds(1.0f);
        SceneManager.LoadScene("GameScene");
    }
}
