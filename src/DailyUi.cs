using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily task tab: one item per task with progress, awards and a claim button; child index
/// equals task index.
/// </summary>
public class DailyUi : MonoBehaviour
{
    public GameObject dailyContent;
    public TopUiManager topUiManager;
    public Image imgReceive;
    public BottomManager bottomManager;

    public void ReLoad()
    {
        ClearItemContents();
        for (int i = 0; i < DailyDataManager.GetDailyCount(); i++)
        {
            GameObject item = ResourceManager.CreateUiObj("dailyItem");
            item.transform.SetParent(dailyContent.transform, false);
            int index = i;
            item.transform.Find("btnReceive").GetComponent<Button>().onClick.AddListener(() => ClickBtnReceive(index));
            SetItemShow(DailyDataManager.GetDailyData(i), item.transform);
        }
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so the loop sees every child.
    /// </summary>
    public void ClearItemContents()
    {
        for (int i = 0; i < dailyContent.transform.childCount; i++)
        {
            Destroy(dailyContent.transform.GetChild(i).gameObject);
        }
    }

    void SetItemShow(DailyData data, Transform item)
    {
        item.Find("txtDesc").GetComponent<Text>().text = DescManager.ParseDescString(data.desc, data.passdata, data.conddata);
        int percentData = DailyDataManager.GetCompPercetCount(data.taskType);
        Transform percent = item.Find("percent");
        percent.Find("sldPercent").GetComponent<Slider>().value = (float)percentData / data.passdata;
        percent.Find("txtPercent").GetComponent<Text>().text = percentData + "/" + data.passdata;
        // At most two awards are shown; the slots the task does not use are hidden.
        for (int i = 0; i < 2; i++)
        {
            Transform award = item.Find("award" + (i + 1));
            award.gameObject.SetActive(i < data.awtype.Count);
            if (i >= data.awtype.Count)
            {
                continue;
            }
            Image imgAward = award.Find("imgAward").GetComponent<Image>();
            UIBaseManager.SetAwardTypeSprite(data.awtype[i], ref imgAward);
            award.Find("txtAward").GetComponent<Text>().text = data.award[i].ToString();
        }
        AchieveStatus status = DailyDataManager.GetDailyStatus(data.taskType);
        item.Find("btnReceive").gameObject.SetActive(status == AchieveStatus.completed);
        item.Find("btmCompleted").gameObject.SetActive(status == AchieveStatus.notComplete);
        item.Find("imgComplete").gameObject.SetActive(status == AchieveStatus.received);
    }

    /// <summary>
    /// DailyDataManager grants a task's awards once; the item, the badges and the top bar follow.
    /// </summary>
    public void ClickBtnReceive(int index)
    {
        DailyData data = DailyDataManager.GetDailyData(index);
        DailyDataManager.ReceiveProc(data.taskType);
        SetItemShow(data, dailyContent.transform.GetChild(index));
        RefreshCanReceiveCount();
        bottomManager.RefreshReceiveData();
        topUiManager.ReflushGold();
        topUiManager.ReflushDiamond();
    }

    public void HideSelf()
    {
        gameObject.SetActive(false);
    }

    public void RefreshCanReceiveCount()
    {
        int count = DailyDataManager.GetCanReceiveCount();
        imgReceive.gameObject.SetActive(count > 0);
        imgReceive.transform.Find("txtCount").GetComponent<Text>().text = count.ToString();
    }
}
