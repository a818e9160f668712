// Stand-in for the publisher SDK welvabex (ads, analytics, goods store, sign-in, cross-promotion, share, toast,
// exit dialog), which cannot be had here. It answers from SdkSettings.current, which the host or a test sets;
// goods are kept in memory per key and id; each toast, event, ad, opened app, share and exit dialog is one log line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace welvabex
{
    public delegate void OpenAdResultCallback(bool isSuccess);
    public delegate void OnAdCloseCallback(bool isReward);

    public class SdkSettings
    {
        public static SdkSettings current = new SdkSettings();
        public bool adReady;
        public bool adOpens = true;
        public bool adRewarded = true;
        public bool needSign;
        public string shareIconPath;
        public bool shareOpens = true;
        // Per promotion slot ("1", "2"), the icon paths of its apps in turn; "" is an app with no icon.
        public Dictionary<string, List<string>> promoApps = new Dictionary<string, List<string>>();
        public bool appOpens = true;
        public bool exitConfirmed;
    }

    public interface IPromoteAppData
    {
        string getIconPath();
        bool open();
    }

    public class PromoteAppData : IPromoteAppData
    {
        private string m_slot;
        private string m_iconPath;

        internal PromoteAppData(string slot, string iconPath)
        {
            m_slot = slot;
            m_iconPath = iconPath;
        }

        public string getIconPath()
        {
            return m_iconPath;
        }

        // An opened app leaves its slot, so the next fetch gives the slot's next app.
        public bool open()
        {
            bool opened = SdkSettings.current.appOpens;
            Debug.Log("open app " + m_iconPath + " of slot " + m_slot + ": " + opened);
            if (opened)
            {
                SdkSettings.current.promoApps[m_slot].Remove(m_iconPath);
            }
            return opened;
        }
    }

    public static class LyGames
    {
        public static string getWhShareIconPath()
        {
            return SdkSettings.current.shareIconPath;
        }

        public static IPromoteAppData fetchPromotAppData(string slot)
        {
            List<string> apps;
            return SdkSettings.current.promoApps.TryGetValue(slot, out apps) && apps.Count > 0 ? new PromoteAppData(slot, apps[0]) : null;
        }

        public static bool openWhShare()
        {
            Debug.Log("share: " + SdkSettings.current.shareOpens);
            return SdkSettings.current.shareOpens;
        }

        public static void showToast(string message)
        {
            Debug.Log("toast: " + message);
        }

        public static void openExitGame(Action<bool> callback)
        {
            Debug.Log("exit dialog: " + SdkSettings.current.exitConfirmed);
            callback(SdkSettings.current.exitConfirmed);
        }
    }

    public static class LyAnalytics
    {
        public static void eventNum(string eventId, Dictionary<string, string> map = null)
        {
            Debug.Log("event " + eventId + (map == null ? "" : " " + string.Join(" ", map.Select(p => p.Key + "=" + p.Value))));
        }
    }

    public static class LyAds
    {
        public static bool isAdReady(string placement)
        {
            return SdkSettings.current.adReady;
        }

        public static void openAd(string placement, OpenAdResultCallback callback, OnAdCloseCallback closeCallback = null)
        {
            bool opened = SdkSettings.current.adOpens;
            Debug.Log("ad " + placement + ": " + opened);
            callback(opened);
            if (opened && closeCallback != null)
            {
                closeCallback(SdkSettings.current.adRewarded);
            }
        }
    }

    public static class WelvaBexRank
    {
        private static Dictionary<string, int> s_goods = new Dictionary<string, int>();

        public static void addSelfGoods(string key, int goodsId, int count, int type)
        {
            s_goods[key + "/" + goodsId] = getSelfGoods(key, goodsId, type) + count;
        }

        public static int getSelfGoods(string key, int goodsId, int type)
        {
            int count;
            s_goods.TryGetValue(key + "/" + goodsId, out count);
            return count;
        }
    }

    public static class GameSign
    {
        public static bool isNeedSign(string key)
        {
            return SdkSettings.current.needSign;
        }
    }
}
