/*
 * Drives a paged level-select popup. Start sets page one, collects the LevelItem components under
 * levelGrid and tells each of them the current page, while Update refreshes the arrow buttons
 * every frame. The arrow clicks move curPage by one and send the new page to every item.
 * OnClickPlayGame spends a life and loads the level's scene, or opens the life shop when no life
 * remains.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PopLevelSlect : MonoBehaviour
{
    int maxPage = 2;
    int firstPage = 1;
    public Sprite[] StarSprites;
    private int curPage;
    public Transform levelGrid;
    public LevelItem[] levelItems;
    public Button leftBtn;
    public Button rightBtn;
    /// <summary>
    /// Pages run from firstPage 1 to maxPage 2. The arrow for each end is hidden there, so one-step
    /// clicks stay inside that range.
    /// </summary>
    bool isTheLastPage { get { return curPage == maxPage; } }
    bool isTheFirstPage { get { return curPage == firstPage; } }
    public void OnClickLeft()
    {
        curPage--;
        UpdateStatus();
    }
    public void OnClickRight()
    {
        curPage++;
        UpdateStatus();
    }
    public void UpdateStatus()
    {
        for (int i = 0; i < levelItems.Length; i++)
        {
            levelItems[i].OnPageChanged(curPage);
        }
    }
    public void OnClickPlayGame(int value)
    {
        print("Select Level: " + value);

        SoundManager.Instance.overridePlayOneShot(SoundType.CLICK);

        if (DataManager.Instance.isHasLife)
        {
            DataManager.Instance.useLife();
            // Scene names are the level number with an underscore in front, e.g. value 3 loads
            // "_3". The life is spent before the scene loads.
            SceneManager.LoadScene("_" + value);
        }
        else
        {
            FindObjectOfType<MainScence>().OpenLifeShop();
        }
    }
    public void getLevelItems()
    {
        levelItems = new LevelItem[10];
        for (int i = 0; i < levelGrid.childCount; i++)
        {
            levelItems[i] = levelGrid.GetChild(i).GetComponent<LevelItem>();
        }
    }
    public void popHide()
    {
        gameObject.SetActive(false);
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 2, "");
    }

    void Start()
    {
        curPage = firstPage;
        getLevelItems();
        UpdateStatus();
        UpdateArrow();
    }
    public void UpdateArrow()
    {
        if (isTheFirstPage)
        {
            leftBtn.gameObject.SetActive(false);
        }
        else
        {
            leftBtn.gameObject.SetActive(true);
        }
        if (isTheLastPage)
        {
            rightBtn.gameObject.SetActive(false);
        }
        else
        {
            rightBtn.gameObject.SetActive(true);
        }
    }
    void Update()
    {
        // The click handlers do not refresh the arrows, so this per-frame call is what picks up a
        // page change.
        UpdateArrow();
    }

}
