/*
 * Closes the application and logs Quit when QuitGame runs.
 */
using UnityEngine;


public class QuitButton : MonoBehaviour
{
   

    public void QuitGame() {
        Application.Quit();
        Debug.Log("Quit");
    }
}
