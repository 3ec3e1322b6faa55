/*
 * Makes the assigned UI button quit the application when clicked, by adding a listener in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Exit : MonoBehaviour
{
    public Button yourButton;
    void Start()
    {
        yourButton.GetComponent<Button>().onClick.AddListener(TaskOnClick);
    }

    void TaskOnClick(){
        Application.Quit();
    }
}
