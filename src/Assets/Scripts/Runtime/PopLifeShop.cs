/*
 * Runs the life shop popup. Its button goes through SDKManager.OnADClick, and the callback grants
 * 60 life, closes the popup and sends an image ad request.
 */
using UnityEngine;
using UnityEngine.UI;
public class PopLifeShop : MonoBehaviour
{
    //获取体力
    public Button getlifeByAD;
    private void Start()
    {
        getlifeByAD.onClick.AddListener(() => { SDKManager.Instance.OnADClick(getlifeByAD_CallBack); });
    }

    private void getlifeByAD_CallBack()
    {
        DataManager.Instance.addLife(60);
        popHide();
    }

    /// <summary>
    /// 关闭弹窗
    /// </summary>
    public void popHide()
    {
        gameObject.SetActive(false);
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 2, "");
    }


}
