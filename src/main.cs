using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class main : MonoBehaviour
{
    public GameObject Apply;
    // Update is called once per frame
    void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so Apply is clicked once for each
        // press of Return.
        if(Input.GetKeyDown(KeyCode.Return)){
            Apply.GetComponent<Button>().onClick.Invoke();
        }
        if(Input.GetKey(KeyCode.Escape)){
            // Escape here goes back to scene 0 rather than quitting.
            SceneManager.LoadScene(0);
        }
    }
}
