/*
 * Keeps one lazily created instance on its own object that survives scene loads, and routes store,
 * sharing and device calls through it. CreateBindService connects to the store only once and has
 * DataManager build its buy list. BuyItem passes BuyResult as the store callback, and BuyResult
 * files the purchase in DataManager.m_BuyList under its product id, saves the list through
 * ServerManager, then applies the auto-research or speed-booster setting when the id matches.
 * Share fills the SHARE text with the alliance name, and RootingCheck quits on a rooted phone.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class AndroidManager : MonoBehaviour
{
    private static AndroidManager _instance;

    private bool m_isBind;

    public static AndroidManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("AndroidManager").AddComponent<AndroidManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    public void CreateBindService()
    {
        if (m_isBind)
            return;

        m_isBind = true;
        Store.Connect();
        DataManager.instance.setBuyList();
    }

    public void BuyItem(string sku)
    {
        Store.Purchase(sku, BuyResult);
    }

    public bool checkPurchase(string productId)
    {
        return Store.IsOwned(productId);
    }

    public void BuyResult(Dictionary<string, object> purchase)
    {
        string productId = purchase[Defines.PRODUCT_ID].ToString();
        DataManager.instance.m_BuyList[productId] = purchase;
        ServerManager.instance.saveIABList();

        if (productId.Equals(Defines.IAB_AUTO_RESEARCH))
        {
            DataManager.instance.AutoSetting();
        }
        else if (productId.Equals(Defines.IAB_SPEED_BOOSTER))
        {
            DataManager.instance.SpeedSetting();
        }
    }

    public void CopyDB(string from, string to)
    {
        File.Copy(from, to, true);
    }

    public void Share(bool isTwitter)
    {
        string text = string.Format(DataManager.instance.m_GameDataList["SHARE"], DataManager.instance.m_AllianceName);
        Phone.Share(isTwitter ? "twitter" : "default", text);
    }

    public void playVibe()
    {
        Handheld.Vibrate();
    }

    public void RootingCheck()
    {
        if (Phone.IsRooted())
        {
            Application.Quit();
        }
    }
}
