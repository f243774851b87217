/*
 * Shows a medicine quiz question and its four answer choices on UI Text objects. Start caches the
 * Text component of each assigned GameObject. After that, Update runs every frame and rebuilds the
 * question and option tables for the quiz size held in Global.win_rate, either 5 or 10. It then
 * picks a row from GameManager.questionIndex and writes the question and its four options into the
 * cached Text fields. What is shown depends only on those two shared static values, so a change to
 * questionIndex made elsewhere appears on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedicineQuiz : MonoBehaviour {
    /// <summary>
    /// Scene objects assigned in the Inspector. Each one needs a Text component, because Start
    /// reads one from each.
    /// </summary>
    public GameObject QuestionObject;
    public GameObject number1;
    public GameObject number2;
    public GameObject number3;
    public GameObject number4;

    /// <summary>
    /// Text components looked up once in Start and written by Update. If an assigned GameObject has
    /// no Text component, the lookup gives null and Update fails when it sets that text.
    /// </summary>
    Text txt;
    Text n1;
    Text n2;
    Text n3;
    Text n4;

    /// <summary>
    /// Text chosen for the question and each option. These fields are overwritten on every frame
    /// where win_rate is 5 or 10, and otherwise keep their last values.
    /// </summary>
    string question;
    string num1;
    string num2;
    string num3;
    string num4;

    // Use this for initialization
    void Start () {
        
        txt = QuestionObject.GetComponent<Text>();
        n1 = number1.GetComponent<Text>();
        n2 = number2.GetComponent<Text>();
        n3 = number3.GetComponent<Text>();
        n4 = number4.GetComponent<Text>();
       
    }
	
	// Update is called once per frame
	void Update () {
        // Only quiz sizes 5 and 10 are handled. For any other win_rate nothing is written, so the
        // on-screen texts keep whatever they last showed.
        if (Global.win_rate == 5)
        {
            // Column 0 holds the question's number as text and is never read here. Only column 1,
            // the question itself, is displayed.
            string[,] myString22 = new string[5, 2];
            myString22[0, 0] = "1";
            myString22[0, 1] = "陳先生被醫師診斷有高血壓，經過一段時間的藥物治療，控制在標準的範圍內，請問陳先生未來該如何服藥？";
            myString22[1, 0] = "2";
            myString22[1, 1] = "不需醫師開立處方，只須至社區藥局購買時跟藥師問清楚服用方式、頻率及相關資訊的藥品，是屬於哪一類？";
            myString22[2, 0] = "3";
            myString22[2, 1] = "許伯伯有一顆藥，需要早上 8 點及晚上 6 點要各吃一次，但今天早上太忙忘記吃，想起時已是下午 3 點，他應該要如何服藥？";
            myString22[3, 0] = "4";
            myString22[3, 1] = "發現自己出現足癬(香港腳)的症狀，下列如何處理較恰當？";
            myString22[4, 0] = "5";
            myString22[4, 1] = "下列行為，何者不正確?";

            // questionIndex n shows row n-1, so index 3 shows row 2. Index 0 is mapped to row 0,
            // so 0 and 1 show the same question. In this branch the index has to stay within 0 to
            // 5, or the array access throws IndexOutOfRangeException.
            if (GameManager.questionIndex == 0)
            {
                question = myString22[GameManager.questionIndex, 1];
            }
            else
            {
                question = myString22[GameManager.questionIndex - 1, 1];
            }

            // print writes to the Unity console on every frame this branch runs, so the same
            // question is logged over and over.
            print(question);

            txt.text = question;

            // Row r holds the four options for question row r, in the order they are written to
            // number1 through number4.
            string[,] myString = new string[5, 4];

            myString[0, 0] = "改成兩天吃一次";
            myString[0, 1] = "平常停吃，等血壓高再吃";
            myString[0, 2] = "繼續按時服用";
            myString[0, 3] = "吃一半的量";

            myString[1, 0] = "處方藥";
            myString[1, 1] = "指定藥";
            myString[1, 2] = "管制藥品";
            myString[1, 3] = "指示藥或成藥";

            myString[2, 0] = "下午 3 點想起來馬上吃，晚上 6 點也照常吃";
            myString[2, 1] = "今天晚上 6 點一次吃 2 顆藥";
            myString[2, 2] = "今天只要吃晚上 6 點的那顆藥就好";
            myString[2, 3] = "乾脆今天都不吃藥";

            myString[3, 0] = "買鄰居推薦的藥膏來擦";
            myString[3, 1] = "到藥局諮詢藥師後再使用藥品";
            myString[3, 2] = "購買據說很有效的天然青草膏";
            myString[3, 3] = "使用冰醋酸泡腳殺菌";

            myString[4, 0] = "指示藥及成藥可以於社區藥局購買";
            myString[4, 1] = "過度神奇療效的藥品不隨意相信";
            myString[4, 2] = "網路上賣的壯陽藥，立即下單購買";
            myString[4, 3] = "不分享醫師開的處方藥給別人用";

            // Uses the same index-to-row mapping as the question lookup, so the options always
            // belong to the question on screen.
            if (GameManager.questionIndex == 0)
            {
                num1 = myString[(GameManager.questionIndex), 0].ToString();
                num2 = myString[(GameManager.questionIndex), 1].ToString();
                num3 = myString[(GameManager.questionIndex), 2].ToString();
                num4 = myString[(GameManager.questionIndex), 3].ToString();
            }
            else
            {
                num1 = myString[(GameManager.questionIndex - 1), 0].ToString();
                num2 = myString[(GameManager.questionIndex - 1), 1].ToString();
                num3 = myString[(GameManager.questionIndex - 1), 2].ToString();
                num4 = myString[(GameManager.questionIndex - 1), 3].ToString();
            }

            print(num1);
            print(num2);
            print(num3);
            print(num4);

            // Column 0 goes to number1, column 1 to number2, and so on. Any answer checking
            // elsewhere has to rely on this on-screen order.
            n1.text = num1;
            n2.text = num2;
            n3.text = num3;
            n4.text = num4;
        }
        else if (Global.win_rate == 10)
        {
            // Ten-question set with the same layout as the five-question set. Here questionIndex
            // is valid from 0 to 10, with 0 and 1 both giving row 0; for example, index 10 shows
            // row 9.
            string[,] myString22 = new string[10, 2];
            myString22[0, 0] = "1";
            myString22[0, 1] = "目前我國藥品分級分為幾級?";
            myString22[1, 0] = "2";
            myString22[1, 1] = "從醫院拿回藥品後，應該";
            myString22[2, 0] = "3";
            myString22[2, 1] = "如果想確認自己使用的藥物是否真是合法藥物，可上哪裡的網站查詢 ?";
            myString22[3, 0] = "4";
            myString22[3, 1] = "「處方藥」是經醫師診斷，確定病因後開立處方箋，才能至藥局拿到藥品使用，以下哪個藥品是處方藥？";
            myString22[4, 0] = "5";
            myString22[4, 1] = "下列用藥態度何者較正確?";
            myString22[5, 0] = "6";
            myString22[5, 1] = "網路不得販售藥品，其存在 的安全性問題為何?";
            myString22[6, 0] = "7";
            myString22[6, 1] = "下列用藥觀念何者最正確?";
            myString22[7, 0] = "8";
            myString22[7, 1] = "關於維他命的敘述，下列何者最正確?";
            myString22[8, 0] = "9";
            myString22[8, 1] = "過期的藥丸應該如何處理最好?";
            myString22[9, 0] = "10";
            myString22[9, 1] = "合法的藥物廣告內容有哪些?";
            // Same row mapping as in the five-question branch.
            if (GameManager.questionIndex == 0)
            {
                question = myString22[GameManager.questionIndex, 1];
            }
            else
            {
                question = myString22[GameManager.questionIndex - 1, 1];
            }

            print(question);

            txt.text = question;

            // Ten rows of four options. Row r pairs with question row r in the table above.
            string[,] myString = new string[10, 4];
            myString[0, 0] = "2級";
            myString[0, 1] = "3級";
            myString[0, 2] = "4級";
            myString[0, 3] = "5級";
            myString[1, 0] = "將藥袋丟棄";
            myString[1, 1] = "將藥品存放在原包裝藥袋中";
            myString[1, 2] = "將所有的藥收集放到同一藥袋內";
            myString[1, 3] = "與不吃的藥都放在一堆";
            myString[2, 0] = "消費者文教基金會";
            myString[2, 1] = "行政院衛生福利部";
            myString[2, 2] = "環保署";
            myString[2, 3] = "區公所";
            myString[3, 0] = "綠油精";
            myString[3, 1] = "降血糖藥";
            myString[3, 2] = "面速力達母";
            myString[3, 3] = "萬金油";
            myString[4, 0] = "依照醫藥人員及藥袋指示服藥";
            myString[4, 1] = "不管大小毛病都應先吃藥解決";
            myString[4, 2] = "任何疾病只要病情好轉即可自行停用或減少藥物用量";
            myString[4, 3] = "為避免浪費，家人吃剩的藥可留著下次吃";
            myString[5, 0] = "未領有藥商許可執照";
            myString[5, 1] = "無法確認藥品的安全";
            myString[5, 2] = "無藥事人員提供專業用藥諮詢服務";
            myString[5, 3] = "以上皆是";
            myString[6, 0] = "打針藥效一定比口服好";
            myString[6, 1] = "打針較易出現注射感染問題，所以能口服使用就不要打針";
            myString[6, 2] = "看完病都應該要吃藥";
            myString[6, 3] = "菜市場賣的藥只要是有口皆碑一定沒有問題且藥效好";
            myString[7, 0] = "人體對維他命的需求量很大，所以需天天服用";
            myString[7, 1] = "脂溶性維他命很容易排除體外需服用高單位";
            myString[7, 2] = "維他命是一種人體代謝所需要的輔助酵素，需求量不大，但卻不可缺少";
            myString[7, 3] = "維他命可殺死感冒病毒";
            myString[8, 0] = "只過期沒多久，應該還可以吃";
            myString[8, 1] = "丟到馬桶內沖掉";
            myString[8, 2] = "可將藥丸混合茶葉 或咖啡渣密封裝在夾鏈袋中丟到垃圾車運走";
            myString[8, 3] = "埋到土裡分解";
            myString[9, 0] = "須標示藥物許可證字號";
            myString[9, 1] = "須標示廣告核准字號";
            myString[9, 2] = "不可以擅自竄改文字內容，扭曲、誇大效能";
            myString[9, 3] = "以上皆是";
            // Mirrors the question lookup so the options match the displayed question. An index
            // above 10 throws here as well.
            if (GameManager.questionIndex == 0)
            {
                num1 = myString[(GameManager.questionIndex), 0].ToString();
                num2 = myString[(GameManager.questionIndex), 1].ToString();
                num3 = myString[(GameManager.questionIndex), 2].ToString();
                num4 = myString[(GameManager.questionIndex), 3].ToString();
            }
            else
            {
                num1 = myString[(GameManager.questionIndex - 1), 0].ToString();
                num2 = myString[(GameManager.questionIndex - 1), 1].ToString();
                num3 = myString[(GameManager.questionIndex - 1), 2].ToString();
                num4 = myString[(GameManager.questionIndex - 1), 3].ToString();
            }

            print(num1);
            print(num2);
            print(num3);
            print(num4);

            // These assignments repeat every frame with the same values until questionIndex or
            // win_rate changes.
            n1.text = num1;
            n2.text = num2;
            n3.text = num3;
            n4.text = num4;
        }
    }
}
