using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class main : MonoBehaviour
{
    public GameObject Apply;
    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held, so the button's click handlers can run
        // many times while Return stays down.
        if(Input.GetKey(KeyCode.Return)){
            Apply.GetComponent<Button>().onClick.Invoke();
        }
        if(Input.GetKey(KeyCode.Escape)){
            // Escape here goes back to scene 0 rather than quitting.
            SceneManager.LoadScene(0);
        }
    }
}
