/*
 * Shows the current question's text on a UI Text component. Every frame it picks a five- or
 * ten-entry table based on Global.win_rate and reads the row for the static
 * GameManager.questionIndex, so the display follows question advancing the index with no call
 * between the two classes. If win_rate is neither 5 nor 10, the text is left as it was.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QuizTextView : MonoBehaviour
{
    public GameObject textObject;

    Text txt;
    string question;//暫時存sql變數
             

    // Start is called before the first frame update
    void Start()
    {
        
        // The Text is fetched once here; Update writes to it every frame and expects textObject to
        // carry a Text component.
        txt = textObject.GetComponent<Text>();


    }

    // Update is called once per frame
    void Update()
    {

            if (Global.win_rate == 5)
            {
        
                string[,] questions = new string[5, 2]
                    {
                     { "1" , "前往醫療院所看病或至社區藥局購買非醫師處方用藥時，除要向醫師或藥師說明是誰要使用這個藥品外，也要說清楚身體狀況，也要告知目前使用的藥品以及藥物過敏歷史。" },
                     { "2" , "綜合感冒藥，可以搭配茶或咖啡一起服用。" },
                     { "3" , "想知道藥品是否合法時，可以至衛生福利部食品藥物管理署網站查詢。" },
                     { "4" , "有任何用藥的問題，可以至鄰近的醫療院所或社區藥局找藥師諮詢。" },
                     { "5" , "親朋好友用Line傳的醫療訊息，不用諮詢醫師、藥師意見，可以全部採信。" }

                     };
                // Index 0 is the value before the first question and after a win. It falls back to
                // row 0 so the lookup stays in range; any other index n shows row n - 1.
                if(GameManager.questionIndex == 0)
                {
                    question = questions[GameManager.questionIndex, 1];
                }
                else
                {
                    question = questions[GameManager.questionIndex - 1, 1];
                }
            print(question);
                txt.text = question;
            }
            else
            {
        
            if (Global.win_rate == 10)
            {
                    // Same lookup over ten rows. For example, questionIndex 10 reads row 9, whose
                    // first column is "10".
                    string[,] questions = new string[10, 2]
                    {
                     { "1" , "用藥五大核心是指：看清楚、說明白、用正確、愛自己、做朋友。" },
                     { "2" , "眼藥水可以一次點很多滴，反正眼藥水很安全。"},
                     { "3" , "只要是口服藥都可以磨粉。" }, 
                     { "4" , "中草藥藥性溫和，因此可以與西藥合併使用，不需特別間隔時間服用。" }, 
                     { "5" , "使用抗生素必須遵守三不原則：不自行購買、不主動要求、不隨便停藥。" }, 
                     { "6" , "一般藥品儲存時必須符合避光、避溼、避熱的基本原則。" },
                     { "7" , "一般而言，使用眼藥水或藥膏時應先取下隱形眼鏡。" },
                     { "8" , "領藥時應該確認藥袋上的姓名與年齡，並詢問用藥注意事項。" },
                     { "9" , "有些藥品會傷胃，所以服藥時最好喝一杯胃乳，以保護胃壁。" }, 
                     {"10" , "大人吃的感冒藥給小朋友吃，只要剝一半就可以了。" }
                    };
                if(GameManager.questionIndex == 0)
                {
                    question = questions[GameManager.questionIndex, 1];
                }
                else
                {
                    question = questions[GameManager.questionIndex - 1, 1];
                }
                    print(question);
                    txt.text = question;
                }


        }

    }
}
