/*
 * Handles scene changes: Play loads the next scene in build order, Quit exits, and holding Escape
 * in any scene but index 0 returns to it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuUI : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.Escape)){
            if(SceneManager.GetActiveScene().buildIndex != 0){
                MainMenu();
            }
        }
    }

    public void Play(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void Quit(){
        Application.Quit();
    }

    public void MainMenu(){
        SceneManager.LoadScene(0);
    }


}
