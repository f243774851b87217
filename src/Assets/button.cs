using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class button : MonoBehaviour
{
    public static int selectedIndex;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void select()
    {
        // Static, so every button instance shares this value and other scripts can read it without
        // a reference.
        selectedIndex = 1;
    }
}
