/*
 * Loads scene sceneid when the button is clicked. In Start, it turns a stored highscore of 0,
 * which GetFloat returns for a missing key, into 999.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SceneSelect : MonoBehaviour
{
    public Button yourButton;
    public int sceneid;
    void Start()
    {
        if(PlayerPrefs.GetFloat("highscore") == 0){
            PlayerPrefs.SetFloat("highscore",999.0f);
        }
        yourButton.GetComponent<Button>().onClick.AddListener(TaskOnClick);
    }

    void TaskOnClick(){
        SceneManager.LoadScene(sceneid);
    }
}
