/*
 * Builds the stage-select grid. A 4 by 5 set of buttons is created once from template objects and
 * then reused on every page by relabeling them and rewiring their click handlers. The stage count
 * comes from the level ledger, and each button's star image shows the saved result for its stage.
 * A click reports the score, clears the board and enters that stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectCanvsManager : MonoBehaviour
{

    //singleton
    protected static SelectCanvsManager instance;
    [SerializeField] RectTransform mStageBtn_Panel;
    protected Button[] stageBtns;
    protected Image[] stageStarImg;

    [SerializeField] protected Button leftPageBtn;
    [SerializeField] protected Button rightPageBtn;
    [SerializeField]protected Button continueBtn;

    protected int curPage;
    protected int length;

    /// <summary>
    /// line is the row count and room is the column count, giving 20 slots per page.
    /// </summary>
    protected int line = 4;
    protected int room = 5;


    //image for buttons
    Sprite[] star;

    //example
    [SerializeField] Button exampleBtn;
    [SerializeField] Image exampleImg;

    //property
    public static SelectCanvsManager Get { get { return instance; } }
    public Button[] GetStageBtns { get { return stageBtns; } }

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    void Start()
    {

        length = LvInfoManager.LedgerReader.CountSectionHasKey("LvList");
        curPage = 0;

        // Sprite 리소스 불러오기
        star = new Sprite[3];
        star[0] = Resources.Load("Star1", typeof(Sprite)) as Sprite;
        star[1] = Resources.Load("Star2", typeof(Sprite)) as Sprite;
        star[2] = Resources.Load("Star3", typeof(Sprite)) as Sprite;

        CreateButtons();
        ControllButtons();

        if (!SuperScene.IsThereSavedGame())
        {
            continueBtn.gameObject.SetActive(false);
        }
    }

    void CreateButtons()
    {
        //make buttons
        stageBtns = new Button[line * room];
        stageStarImg = new Image[line * room];

        //버튼 올바른 크기 만들기
        Vector2 cellSize = new Vector2(1f / room, 1f / line);
        bool breaking = false;

        // This runs here so the level data is ready before ControllButtons looks up stage names.
        LvInfoManager.Init();

        for (int y = 0; y < line; y++)
        {
            if (breaking)
                break;

            for (int x = 0; x < room; x++)
            {
                //현재 누를 버튼의 숫자
                int number = x + y * room;

                // Stops at the last stage, so with 12 stages only slots 0 to 11 get buttons and
                // the rest of the array stays null.
                if (number == length)
                {
                    breaking = true;
                    break;
                }

                Button button = Instantiate(exampleBtn);

                RectTransform buttonRectTr = button.transform as RectTransform;
                buttonRectTr.SetParent(mStageBtn_Panel);

                buttonRectTr.anchorMin = new Vector2(cellSize.x * x, 1 - (cellSize.y + cellSize.y * y));
                buttonRectTr.anchorMax = new Vector2(cellSize.x + cellSize.x * x, 1 - cellSize.y * y);
                buttonRectTr.offsetMin = new Vector2(0, 0);
                buttonRectTr.offsetMax = new Vector2(1, 1);

                stageBtns[x + y * room] = button;

                GameObject starObj = Instantiate(exampleImg.gameObject);
                starObj.transform.SetParent(buttonRectTr);

                RectTransform starObjRt = starObj.transform as RectTransform;
                // The star sits in the lower half of the button, between 10% and 90% of its width.
                starObjRt.anchorMin = new Vector2(0.1f, 0);
                starObjRt.anchorMax = new Vector2(0.9f, 0.5f);
                starObjRt.offsetMin = new Vector2(0, 0);
                starObjRt.offsetMax = new Vector2(1, 1);

                Image starImg = starObj.GetComponent<Image>();

                stageStarImg[x + y * room] = starImg;
                starImg.color = Color.white;
                starImg.preserveAspect = true;
            }
        }

        // The template button is destroyed once all copies exist, while exampleImg is left in
        // place.
        Destroy(exampleBtn.gameObject);
    }

    void ControllButtons()
    {
        for (int y = 0; y < line; y++)
        {
            for (int x = 0; x < room; x++)
            {
                //현재 누를 버튼의 숫자
                int number = x + y * room + curPage * line * room;

                Button button = stageBtns[x + y * room];

                //버튼을 조정
                if (number >= length)
                {
                    // Slots past the last stage are hidden (with fewer than 20 stages they were never
                    // created), and nothing else about them is set up.
                    if (button != null)
                        button.gameObject.SetActive(false);
                    continue;
                }
                else
                {
                    button.gameObject.SetActive(true);

                    //이전에 추가된 button.onClick.AddListener를 지운다.
                    button.onClick.RemoveAllListeners();
                    // number is declared inside the loop body, so each lambda captures its own
                    // stage index rather than the last one.
                    button.onClick.AddListener(() => { StageButton(number); });
                }

                //버튼의 글자를 세팅
                string stageName = LvInfoManager.GetStageNameByIndex(number);

                //버튼의 별 세팅
                SuperScene.STAGE_RESULT result = SuperScene.LoadStageResult(stageName);
                Text text = button.GetComponentInChildren<Text>();

                // The label shows page and slot, both counted from 1, so page 1 slot 3 reads "2 -
                // 4".
                text.text = (curPage + 1).ToString() + " - " + (x + y * room + 1).ToString();

                // NONE hides the star image and clears its sprite, and each clear result shows the
                // matching star sprite loaded in Start.
                switch (result)
                {
                    case SuperScene.STAGE_RESULT.NONE:
                        stageStarImg[x + y * room].enabled = false;
                        stageStarImg[x + y * room].sprite = null;
                        break;
                    case SuperScene.STAGE_RESULT.CLEAR_1:
                        stageStarImg[x + y * room].enabled = true;
                        stageStarImg[x + y * room].sprite = star[0];
                        break;
                    case SuperScene.STAGE_RESULT.CLEAR_2:
                        stageStarImg[x + y * room].enabled = true;
                        stageStarImg[x + y * room].sprite = star[1];
                        break;
                    case SuperScene.STAGE_RESULT.CLEAR_3:
                        stageStarImg[x + y * room].enabled = true;
                        stageStarImg[x + y * room].sprite = star[2];
                        break;
                }
            }
        }
    }

    void StageButton(int _number)
    {
        GPGS_Centriss.Get.ReportBestScore(SuperScene.LoadPlayInfo_Score());
        SuperScene.InitBlockInBoard(9);
        SuperScene.EnterGameScene(_number);
    }

    public void SetPage(bool _isNext)
    {
        int num = 0;

        if (_isNext)
        {
            // Comparing against the fractional page count lets a partly filled page count. With 25
            // stages, page 0 may advance (1 < 1.25) but page 1 may not. With exactly 40 stages,
            // page 1 stops because 2 < 2 fails.
            if (curPage + 1 < (float)length / (line * room))
                num = 1;
        }
        else
        {
            num = -1;
            // Going back stops at page 0.
            if (curPage <= 0)
                num = 0;
        }

        if (num != 0)
        {
            curPage += num;
            // Buttons are refreshed only when the page actually changed.
            ControllButtons();
        }
    }
}
