/*
 * Loads the gameplay scene, then asks for the menu scene to be unloaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerButton : MonoBehaviour
{
    public void PlayGame(){

        SceneManager.LoadScene("Scenes/SampleScene");
        SceneManager.UnloadSceneAsync("Scenes/Menu");
    }
}
