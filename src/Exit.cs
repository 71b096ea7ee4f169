/*
 * Quit loads the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Exit : MonoBehaviour {
public void Quit(){
   SceneManager.LoadScene(0);
}
}
