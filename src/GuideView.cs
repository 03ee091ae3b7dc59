/*
 * Pages through four guide images with left and right buttons, showing one image of itemList at a
 * time. InitOnce looks up the buttons and wires three click handlers: return pops the context,
 * right advances a page, and left steps back. The two arrow handlers share counters instead of a
 * single page index. rightClickNum tracks the page reached by right clicks, rclicknum remembers
 * the furthest page of the latest right run, and leftClickNum counts steps back from it; each
 * handler lowers the other's counter. itemList needs at least four entries, since the handlers
 * index 0 to 3.
 */
using UnityEngine;
using ZendaRa;
using UnityEngine.UI;

public class GuideView : BaseView
{
    #region 字段
     Button returnBtn;
    Button leftBtn;
    Button rightBtn;
    Transform praentTran;
    /// <summary>
    /// Pages 0 to 3; each handled case sets the state of all four.
    /// </summary>
    public Transform[] itemList;
    /// <summary>
    /// Steps taken back from the furthest page, wrapped at 4 and lowered by each right click.
    /// </summary>
    int leftClickNum;
    /// <summary>
    /// Page reached by right clicks, wrapped at 4 and lowered by each left click.
    /// </summary>
    int rightClickNum;
    /// <summary>
    /// rightClickNum as it stood just after the latest right click, before wrapping; the left
    /// handler branches on it.
    /// </summary>
    int rclicknum = 0;
    int lclicknum = 0;
    int k = 0;
    #endregion

    #region 方法
    //入栈后被调用，初始化显示界面
    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        //初始化
        returnBtn = transform.Find("return").GetComponent<Button>();
        praentTran = transform.Find("imgParent").GetComponent<Transform>();
        leftBtn = transform.Find("left").GetComponent<Button>();
        rightBtn = transform.Find("right").GetComponent<Button>();
        //为返回按钮添加点击回调事件 返回上一界面
        returnBtn.onClick.AddListener(() =>
        {
            // 点击音效
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            // Pops this view's context, returning to the previous screen.
            Singleton<ContextManager>.Instance.Pop();
        });
        
        // Clearing the arrow listeners means each arrow ends up with only the handler added below.
        leftBtn.onClick.RemoveAllListeners();


        rightBtn.onClick.RemoveAllListeners();
        rightBtn.onClick.AddListener(()=>{
            // 点击音效
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            rightClickNum++;
            rclicknum = rightClickNum;
            // A right step undoes one left step, so leftClickNum stays the number of steps back
            // from the furthest page.
            if (leftClickNum > 0)
            {
                leftClickNum--;
            }
            // Wrapping at 4 would send a fifth step to the empty default; the right button hides
            // on page 3, so the value stops at 3 there.
            rightClickNum = rightClickNum % 4;
            switch (rightClickNum)
            {
                case 1:
                    leftBtn.gameObject.SetActive(true);
                    itemList[0].gameObject.SetActive(false);
                    itemList[1].gameObject.SetActive(true);
                    itemList[2].gameObject.SetActive(false);
                    itemList[3].gameObject.SetActive(false);
                    break;
                case 2:
                    leftBtn.gameObject.SetActive(true);
                    itemList[1].gameObject.SetActive(false);
                    itemList[2].gameObject.SetActive(true);
                    itemList[0].gameObject.SetActive(false);
                    itemList[3].gameObject.SetActive(false);  
                    break;
                case 3:
                    // Page 3 is the last, so the right button hides.
                    rightBtn.gameObject.SetActive(false);
                    itemList[1].gameObject.SetActive(false);
                    itemList[2].gameObject.SetActive(false);
                    itemList[0].gameObject.SetActive(false);
                    itemList[3].gameObject.SetActive(true);    
                    break;
                default:
                    break;
            }
        });
        leftBtn.onClick.AddListener(()=>{
            // 点击音效
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            leftClickNum++;
            leftClickNum = leftClickNum % 4;
            // The page shown works out to rclicknum minus leftClickNum. After one right click, any
            // left step shows page 0 and hides the left arrow.
            switch (rclicknum)
            {
                case 1:
                    switch (leftClickNum)
                    {
                        case 1:
                            rightBtn.gameObject.SetActive(true);
                            leftBtn.gameObject.SetActive(false);
                            itemList[0].gameObject.SetActive(true);
                            itemList[1].gameObject.SetActive(false);
                            itemList[2].gameObject.SetActive(false);
                            itemList[3].gameObject.SetActive(false);

                            break;
                        case 2:
                            rightBtn.gameObject.SetActive(true);
                            leftBtn.gameObject.SetActive(false);
                            itemList[0].gameObject.SetActive(true);
                            itemList[1].gameObject.SetActive(false);
                            itemList[2].gameObject.SetActive(false);
                            itemList[3].gameObject.SetActive(false);
                            break;
                        case 3:
                            rightBtn.gameObject.SetActive(true);
                            leftBtn.gameObject.SetActive(false);
                            itemList[0].gameObject.SetActive(true);
                            itemList[1].gameObject.SetActive(false);
                            itemList[2].gameObject.SetActive(false);
                            itemList[3].gameObject.SetActive(false);
                            break;
                    }
                    break;
                // Trace: right, right shows page 2; the first left has leftClickNum 1 and shows
                // page 1, lowering rightClickNum to 1; the second left has leftClickNum 2 against
                // 1 and takes the else branch to page 0.
                case 2:
                    switch (leftClickNum)
                    {
                        case 1:

                            rightBtn.gameObject.SetActive(true);
                            itemList[0].gameObject.SetActive(false);
                            itemList[1].gameObject.SetActive(true);
                            itemList[2].gameObject.SetActive(false);
                            itemList[3].gameObject.SetActive(false);
                            break;
                        case 2:
                            if (leftClickNum == rightClickNum)
                            {
                                rightBtn.gameObject.SetActive(true);
                                itemList[0].gameObject.SetActive(false);
                                itemList[1].gameObject.SetActive(true);
                                itemList[2].gameObject.SetActive(false);
                                itemList[3].gameObject.SetActive(false);
                            }
                            else
                            {
                                rightBtn.gameObject.SetActive(true);
                                leftBtn.gameObject.SetActive(false);
                                itemList[0].gameObject.SetActive(true);
                                itemList[1].gameObject.SetActive(false);
                                itemList[2].gameObject.SetActive(false);
                                itemList[3].gameObject.SetActive(false);
                            }
                            break;
                        case 3:

                            rightBtn.gameObject.SetActive(true);
                            leftBtn.gameObject.SetActive(false);
                            itemList[0].gameObject.SetActive(true);
                            itemList[1].gameObject.SetActive(false);
                            itemList[2].gameObject.SetActive(false);
                            itemList[3].gameObject.SetActive(false);
                            break;
                    }
                    break;
                case 3:
                    // Trace after three right clicks: the first left has 1 against 3 and shows
                    // page 2; the second finds both at 2 and shows page 1 through the equality
                    // branch; the third has 3 against 1 and shows page 0 with the left arrow
                    // hidden.
                    if (leftClickNum < rightClickNum)
                    {
                        switch (leftClickNum)
                        {
                            case 1:
                                rightBtn.gameObject.SetActive(true);
                                itemList[0].gameObject.SetActive(false);
                                itemList[1].gameObject.SetActive(false);
                                itemList[2].gameObject.SetActive(true);
                                itemList[3].gameObject.SetActive(false);
                                break;
                            case 2:
                                rightBtn.gameObject.SetActive(true);
                                itemList[0].gameObject.SetActive(false);
                                itemList[1].gameObject.SetActive(true);
                                itemList[2].gameObject.SetActive(false);
                                itemList[3].gameObject.SetActive(false);
                                break;
                            case 3:
                                rightBtn.gameObject.SetActive(true);
                                leftBtn.gameObject.SetActive(false);
                                itemList[0].gameObject.SetActive(true);
                                itemList[1].gameObject.SetActive(false);
                                itemList[2].gameObject.SetActive(false);
                                itemList[3].gameObject.SetActive(false);
                                break;
                        }
                    }
                    else
                    {
                        if (leftClickNum == rightClickNum)
                        {
                            rightBtn.gameObject.SetActive(true);
                            itemList[0].gameObject.SetActive(false);
                            itemList[1].gameObject.SetActive(true);
                            itemList[2].gameObject.SetActive(false);
                            itemList[3].gameObject.SetActive(false);
                        }
                        else
                        {
                            switch (leftClickNum)
                            {
                                case 1:
                                    rightBtn.gameObject.SetActive(true);
                                    itemList[0].gameObject.SetActive(false);
                                itemList[1].gameObject.SetActive(false);
                                itemList[2].gameObject.SetActive(true);
                                itemList[3].gameObject.SetActive(false);
                                break;
                                case 2:
                                    rightBtn.gameObject.SetActive(true);
                                    itemList[0].gameObject.SetActive(false);
                                itemList[1].gameObject.SetActive(true);
                                itemList[2].gameObject.SetActive(false);
                                itemList[3].gameObject.SetActive(false);
                                break;
                                case 3:
                                    rightBtn.gameObject.SetActive(true);
                                    leftBtn.gameObject.SetActive(false);
                                    itemList[0].gameObject.SetActive(true);
                                    itemList[1].gameObject.SetActive(false);
                                    itemList[2].gameObject.SetActive(false);
                                    itemList[3].gameObject.SetActive(false);
                                    break;
                            }
                        }                   
                    }
                    break;
                default:
                    break;
            }

            // Lowering rightClickNum lets a later right click resume from the page now shown: page
            // 3, one left, then right brings rightClickNum back to 3.
            if (rightClickNum > 0)
            {
                rightClickNum--;
                    
            }

        });

    }
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // OnEnter and OnExit only show and hide the object; page and counters keep their values
        // between visits.
        gameObject.SetActive(true);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        gameObject.SetActive(false);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }


    #endregion
}
