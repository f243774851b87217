/*
 * Runs one level of a jump-and-answer game. Update spawns obstacle and question prefabs on two
 * separate timers. The player scripts call GameOver when they hit an obstacle and call question
 * when they touch a question pickup. question advances the shared static questionIndex and freezes
 * time with the question panel shown. Each answer-button method records its choice, looks up the
 * correct choice for that index in a table picked by Global.win_rate, and then calls CheckAnswer.
 * pauseState tells the Esc menu and keep_going whether a question or a death screen sits behind
 * the pause, and button.selectedIndex picks both the button layout and the scene to reload.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public GameObject cactus;
    public GameObject cactusSpawnPosition;
    public float spawnTime;
    /// <summary>
    /// Built from Time.deltaTime, so it stops growing while timeScale is 0 and no obstacles spawn
    /// during a pause, question or death screen.
    /// </summary>
    float timer = 0;//定時器
    public GameObject GameOverScene;

    public GameObject conis;
    public GameObject conisPosition;
    public float QuestionshowTime;
    /// <summary>
    /// Works like timer but for question pickups, with its own interval QuestionshowTime, so the
    /// two spawns do not line up.
    /// </summary>
    float Qtime = 0;//定時器
    public GameObject QuestionScene;
    string answer;
    /// <summary>
    /// Counts correct answers in this scene. Start sets it to 0 and a win resets it; CheckAnswer
    /// compares it against Global.win_rate.
    /// </summary>
    int answer_rate = 0;  
    /// <summary>
    /// Kept as a string ("0" to "4" from the tables) so CheckAnswer can compare it directly with
    /// answer, which the buttons also set as a string.
    /// </summary>
    string correctAnswer;//正確解答
    public GameObject Win_Scene;
    public GameObject Escmain;//暫停選單
    public GameObject Lv1botton1;
    public GameObject Lv1botton2;

    public GameObject Lv2botton1;
    public GameObject Lv2botton2;
    public GameObject Lv2botton3;
    public GameObject Lv2botton4;

    public int level;

    //對應死掉後的按鈕動作
    int pauseState = 0;//===1 問題介面暫停  ==2死亡介面暫停
    /// <summary>
    /// Static, so it survives scene loads and QuizTextView can read it to pick the text shown. It
    /// starts at 0, question moves it into 1..win_rate, and a win sets it back to 0.
    /// </summary>
    public static int questionIndex;
    string qq;//暫時存sql變數

    /// <summary>
    /// Runs on each scene load. Setting timeScale back to 1 is required because Time.timeScale
    /// persists across scene loads, and GameOver, question and the pause menu all leave it at 0
    /// before Restart, Win or Next reload a scene.
    /// </summary>
    void Start()
    {
        //設定遊戲速度

        Time.timeScale = 1f;
        //遊戲初始的答對題數
        answer_rate = 0;


    }

    void Update()
    {
        // Esc always opens the pause menu and freezes time. If a question is open (pauseState 1),
        // its panel is hidden first so it does not overlap the menu; keep_going later reopens it.
        if (Input.GetKeyDown(KeyCode.Escape))//按Esc
        {
            if (pauseState == 1)//按Esc暫停
            {
                QuestionScene.SetActive(false);
            }
            Escmain.SetActive(true);
            Time.timeScale = 0f;
        }

        //時間
        Qtime += Time.deltaTime;
        timer += Time.deltaTime;

        //定時生成障礙物
        if (timer >= spawnTime)
        {
            // The prefab is created as a child of the spawn point's transform, so it is placed
            // relative to that point.
            Instantiate(cactus, cactusSpawnPosition.transform);
            // Reset to 0 rather than reduced by spawnTime, so any overshoot from a long frame is
            // dropped.
            timer = 0;
        }

        //定時生成問題
        if (Qtime >= QuestionshowTime)
        {
            Instantiate(conis, conisPosition.transform);
            Qtime = 0;

        }

    }

    /// <summary>
    /// Resume button of the pause menu. With a question pending, it reopens the panel and leaves
    /// time frozen until CheckAnswer resumes it. After death (pauseState 2), resuming reloads the
    /// level instead. Otherwise it just unfreezes.
    /// </summary>
    public void keep_going()
    {
        if (pauseState == 1)
        {
            QuestionScene.SetActive(true);
            Escmain.SetActive(false);
        }
        else
        {
            if (pauseState == 2)
            {
                Restart();
            }
            else
            {
                Escmain.SetActive(false);
                Time.timeScale = 1f;
            }
        }


    }

    /// <summary>
    /// pauseState 2 makes a later keep_going restart the level instead of resuming. The question
    /// panel is not hidden here, so after a wrong answer the highlighted correct button stays
    /// visible behind the death screen.
    /// </summary>
    public void GameOver()
    {
        pauseState = 2;
        Time.timeScale = 0f;
        GameOverScene.SetActive(true);

    }

    /// <summary>
    /// selectedIndex 1 means the player is on the second level, so that scene is reloaded; any
    /// other value reloads the first level.
    /// </summary>
    public void Restart()
    {
        if (button.selectedIndex == 1)
        {
            SceneManager.LoadScene("lv2");
        }
        else
        {
            //重啟遊戲
            SceneManager.LoadScene("lv1");
        }

    }

    public void Win()
    {

        // Clearing the static index sends the next Restart back to "lv1" and brings back the
        // two-button answer layout in CheckAnswer.
        button.selectedIndex = 0;
        SceneManager.LoadScene("Menu");

    }

    public void Next()
    {
        // Setting the index to 1 before loading makes Restart reload "lv2" and makes CheckAnswer
        // use the four Lv2 buttons.
        button.selectedIndex = 1;
        SceneManager.LoadScene("lv2");

    }

    /// <summary>
    /// Advances questionIndex through 1..win_rate and wraps around. For example, with win_rate 5,
    /// index 0 becomes 1, index 3 becomes 4, and index 5 becomes 1. For any other win_rate the
    /// index is left unchanged.
    /// </summary>
    public void question()
    {

        if (Global.win_rate == 5)
        {
            if (questionIndex == 5)
            {
                questionIndex = 1;
            }
            else
            {
                questionIndex += 1;
            }
        }
        else
        {
            if (Global.win_rate == 10)
            {
                if (questionIndex == 10)
                {
                    questionIndex = 1;
                }
                else
                {
                    questionIndex += 1;
                }



            }
        }

        // The index is advanced before the panel is shown, so QuizTextView's per-frame lookup and
        // the answer methods both see the new question.
        pauseState = 1;
        Time.timeScale = 0f;
        QuestionScene.SetActive(true);

    }

    /// <summary>
    /// True button of the two-choice layout; its answer is "1". The lookup expects questionIndex
    /// between 1 and win_rate, as set by question.
    /// </summary>
    public void Questiontrue()
    {
        answer = "1";

        if (Global.win_rate == 5)
        {

            int[,] ans = new int[5, 2] { { 1, 1 }, { 2, 0 }, { 3, 1 }, { 4, 1 }, { 5, 0 } };

            // Column 1 holds the correct choice for row questionIndex - 1. For example, with
            // win_rate 5 and questionIndex 2, row 1 gives 0, so correctAnswer becomes "0" and this
            // button's "1" is judged wrong.
            qq = ans[questionIndex - 1, 1].ToString();
            print(qq);
            correctAnswer = qq;
        }
        else
        {
            //十題所有題號答案
            if (Global.win_rate == 10)
            {
                int[,] ans = new int[10, 2] { { 1, 1 }, { 2, 0 }, { 3, 0 }, { 4, 0 }, { 5, 1 }, { 6, 1 }, { 7, 1 }, { 8, 1 }, { 9, 0 }, { 10, 0 } };

                qq = ans[questionIndex - 1, 1].ToString();
                print(qq);
                correctAnswer = qq;

            }
        }

        CheckAnswer();
    }

    /// <summary>
    /// False button of the two-choice layout. It uses the same tables as Questiontrue, with answer
    /// "0", so it is correct exactly where the table holds 0.
    /// </summary>
    public void Questionfales()
    {
        answer = "0";
        if (Global.win_rate == 5)
        {


            int[,] ans = new int[5, 2] { { 1, 1 }, { 2, 0 }, { 3, 1 }, { 4, 1 }, { 5, 0 } };

            qq = ans[questionIndex - 1, 1].ToString();
            print(qq);
            correctAnswer = qq;

        }
        else
        {
            //十題所有題號答案
            if (Global.win_rate == 10)
            {
                int[,] ans = new int[10, 2] { { 1, 1 }, { 2, 0 }, { 3, 0 }, { 4, 0 }, { 5, 1 }, { 6, 1 }, { 7, 1 }, { 8, 1 }, { 9, 0 }, { 10, 0 } };

                qq = ans[questionIndex - 1, 1].ToString();
                print(qq);
                correctAnswer = qq;
            }
        }




        CheckAnswer();
    }

    /// <summary>
    /// First of four buttons in the four-choice layout. Each of these buttons sets its own number
    /// as answer and looks up the four-choice table. For example, with win_rate 10 and
    /// questionIndex 5, row 4 gives 1, so only this button matches.
    /// </summary>
    public void QuestionN1()
    {
        answer = "1";



        if (Global.win_rate == 5)
        {
            int[,] ans = new int[5, 2] { { 1, 3 }, { 2, 4 }, { 3, 3 }, { 4, 2 }, { 5, 3 } };

            qq = ans[questionIndex - 1, 1].ToString();
            print(qq);
            correctAnswer = qq;
        }
        else
        {
            //十題所有題號答案
            if (Global.win_rate == 10)
            {
                int[,] ans = new int[10, 2]
                {
                 { 1, 2 }, { 2, 2 }, { 3, 2 }, { 4, 2}, { 5, 1 },
                 { 6, 4 }, { 7, 2 }, { 8, 3 }, {  9, 3 }, {10, 4}
                };

                qq = ans[questionIndex - 1, 1].ToString();
                print(qq);
                correctAnswer = qq;
            }
        }


        CheckAnswer();
    }
    /// <summary>
    /// Same lookup as QuestionN1, with answer "2".
    /// </summary>
    public void QuestionN2()
    {
        answer = "2";
        if (Global.win_rate == 5)
        {
            int[,] ans = new int[5, 2] { { 1, 3 }, { 2, 4 }, { 3, 3 }, { 4, 2 }, { 5, 3 } };

            qq = ans[questionIndex - 1, 1].ToString();
            print(qq);
            correctAnswer = qq;

        }
        else if (Global.win_rate == 10)
        {
            int[,] ans = new int[10, 2]
                {
                 { 1, 2 }, { 2, 2 }, { 3, 2 }, { 4, 2}, { 5, 1 },
                 { 6, 4 }, { 7, 2 }, { 8, 3 }, {  9, 3 }, {10, 4}
                };

            qq = ans[questionIndex - 1, 1].ToString();
            print(qq);
            correctAnswer = qq;
        }

        CheckAnswer();
    }
    /// <summary>
    /// Same lookup as QuestionN1, with answer "3".
    /// </summary>
    public void QuestionN3()
    {
        answer = "3";

        if (Global.win_rate == 5)
        {
            int[,] ans = new int[5, 2] { { 1, 3 }, { 2, 4 }, { 3, 3 }, { 4, 2 }, { 5, 3 } };

            qq = ans[questionIndex - 1, 1].ToString();
            print(qq);
            correctAnswer = qq;
        }
        else
        {
            if (Global.win_rate == 10)
            {
                int[,] ans = new int[10, 2]
                {
                 { 1, 2 }, { 2, 2 }, { 3, 2 }, { 4, 2}, { 5, 1 },
                 { 6, 4 }, { 7, 2 }, { 8, 3 }, {  9, 3 }, {10, 4}
                };

                qq = ans[questionIndex - 1, 1].ToString();
                print(qq);
                correctAnswer = qq;
            }
        }

        CheckAnswer();

    }
    /// <summary>
    /// Same lookup as QuestionN1, with answer "4".
    /// </summary>
    public void QuestionN4()
    {
        answer = "4";


        if (Global.win_rate == 5)
        {
            //五題所有題號答案
            int[,] ans = new int[5, 2] { { 1, 3 }, { 2, 4 }, { 3, 3 }, { 4, 2 }, { 5, 3 } };

            qq = ans[questionIndex - 1, 1].ToString();
            print(qq);
            correctAnswer = qq;

        }
        else
        {
            if (Global.win_rate == 10)
            {
                int[,] ans = new int[10, 2]
                {
                 { 1, 2 }, { 2, 2 }, { 3, 2 }, { 4, 2}, { 5, 1 },
                 { 6, 4 }, { 7, 2 }, { 8, 3 }, {  9, 3 }, {10, 4}
                };

                qq = ans[questionIndex - 1, 1].ToString();
                print(qq);
                correctAnswer = qq;
            }
        }


        CheckAnswer();

    }

    /// <summary>
    /// Compares the chosen answer with the looked-up one as strings, then either resumes play or
    /// ends the run.
    /// </summary>
    public void CheckAnswer()
    {
        Debug.Log(correctAnswer);
        if (correctAnswer == answer)
        {

            // On a correct answer, time restarts and pauseState returns to 0 so Esc and keep_going
            // act as plain gameplay pauses again.
            Time.timeScale = 1f;
            QuestionScene.SetActive(false);

            pauseState = 0;
            answer_rate += 1;

            // Reaching win_rate correct answers (5 or 10) freezes the game on the win screen.
            // questionIndex is reset to 0 here because it is static and would otherwise carry into
            // the next scene.
            if (answer_rate >= Global.win_rate)
            {
                Time.timeScale = 0f;
                answer_rate = 0;
                questionIndex = 0;
                Win_Scene.SetActive(true);

            }

        }
        else
        {
            // On a wrong answer, the correct button is turned green and every answer button's
            // Button component is disabled, so the player can only see the answer and cannot click
            // again.
            if (button.selectedIndex == 1)
            {
                // correctAnswer holds "1" to "4" in this layout, so exactly one case matches.
                switch (Convert.ToInt32(correctAnswer))
                {

                    case 1:
                        Lv2botton1.GetComponent<Image>().color = Color.green;

                        Lv2botton1.GetComponent<Button>().enabled = false;
                        Lv2botton2.GetComponent<Button>().enabled = false;
                        Lv2botton3.GetComponent<Button>().enabled = false;
                        Lv2botton4.GetComponent<Button>().enabled = false;
                        break;
                    case 2:
                        Lv2botton2.GetComponent<Image>().color = Color.green;

                        Lv2botton1.GetComponent<Button>().enabled = false;
                        Lv2botton2.GetComponent<Button>().enabled = false;
                        Lv2botton3.GetComponent<Button>().enabled = false;
                        Lv2botton4.GetComponent<Button>().enabled = false;
                        break;
                    case 3:
                        Lv2botton3.GetComponent<Image>().color = Color.green;

                        Lv2botton1.GetComponent<Button>().enabled = false;
                        Lv2botton2.GetComponent<Button>().enabled = false;
                        Lv2botton3.GetComponent<Button>().enabled = false;
                        Lv2botton4.GetComponent<Button>().enabled = false;
                        break;
                    case 4:
                        Lv2botton4.GetComponent<Image>().color = Color.green;
                        Lv2botton1.GetComponent<Button>().enabled = false;
                        Lv2botton2.GetComponent<Button>().enabled = false;
                        Lv2botton3.GetComponent<Button>().enabled = false;
                        Lv2botton4.GetComponent<Button>().enabled = false;
                        break;
                }

            }
            else
            {
                // In the two-button layout, correctAnswer "0" maps to Lv1botton2 and "1" maps to
                // Lv1botton1.
                switch (Convert.ToInt32(correctAnswer))
                {
                    case 0:
                        Lv1botton2.GetComponent<Image>().color = Color.green;
                        Lv1botton1.GetComponent<Button>().enabled = false;
                        Lv1botton2.GetComponent<Button>().enabled = false;
                        break;
                    case 1:
                        Lv1botton1.GetComponent<Image>().color = Color.green;
                        Lv1botton1.GetComponent<Button>().enabled = false;
                        Lv1botton2.GetComponent<Button>().enabled = false;
                        break;
                }

            }
            // Called after the highlight, so the death screen appears over the marked answer.
            GameOver();
        }

    }


}
