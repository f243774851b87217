using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Global : MonoBehaviour
{
    /// <summary>
    /// Static, so the value survives LoadScene; QuizTextView shows text only for 5 or 10.
    /// </summary>
    public static int win_rate;//=5選5題  =10選10題
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetFiveRounds()
    {
        win_rate = 5;
        SceneManager.LoadScene("lv1");
    }

    public void SetTenRounds()
    {
        win_rate = 10;
        SceneManager.LoadScene("lv1");
    }



}
