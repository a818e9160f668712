// Stand-in for the prefab assets under Resources/UI, which are Unity editor files not written here: each is built
// in code, BackgroundPanel with exactly the paths the panel finds, and each tab page a blank placeholder.
using System;
using UnityEngine;

static class Prefabs
{
    private static readonly string[] s_pages = { "UI/SignPanel", "UI/RankingsPanel", "UI/SkinPanel", "UI/HelpPanel", "UI/SettingPanel" };

    internal static Func<GameObject> Find(string path)
    {
        switch (path)
        {
            case "UI/BackgroundPanel": return BackgroundPanel;
            case "UI/CameraMask": return () => Root<CameraMask>("CameraMask");
            case "UI/LoadingPanel": return () => Root<LoadingPanel>("LoadingPanel");
        }
        return Array.IndexOf(s_pages, path) >= 0 ? () => Root(path.Substring(3)) : null;
    }

    // Built inactive, so that no Awake runs before Instantiate activates the whole prefab.
    private static GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    private static GameObject Root<T>(string name) where T : Component, new()
    {
        GameObject root = Root(name);
        root.AddComponent<T>();
        return root;
    }

    private static GameObject Node(GameObject root, string path)
    {
        Transform node = root.transform;
        foreach (string part in path.Split('/'))
        {
            Transform child = node.Find(part);
            if (child == null)
            {
                child = new GameObject(part).transform;
                child.parent = node;
            }
            node = child;
        }
        return node.gameObject;
    }

    private static GameObject Button(GameObject root, string path)
    {
        GameObject button = Node(root, path);
        button.AddComponent<UIButton>();
        return button;
    }

    private static GameObject BackgroundPanel()
    {
        GameObject root = Root("BackgroundPanel");
        BackgroundPanel panel = root.AddComponent<BackgroundPanel>();
        panel.Title_Lable = Node(root, "Title_Lable");
        panel.Title_QQTYT = Node(root, "Title_QQTYT");
        panel.Title_QQTYT.SetActive(false);
        for (int i = 0; i < 2; i++)
        {
            GameObject promo = Button(root, "StartPanel/promoButton_" + i);
            promo.AddComponent<UITexture>();
            promo.SetActive(false);
        }
        Button(root, "StartPanel/videoShareBtn").AddComponent<UITexture>();
        Button(root, "StartPanel/startrollButton");
        Button(root, "StartPanel/startjumpButton");
        Button(root, "StartPanel/video");
        Node(root, "StartPanel/Masonry/Num").AddComponent<UILabel>();
        Node(root, "mask").AddComponent<UISprite>();
        Node(root, "TabList/tabbgline/fore").AddComponent<UISprite>();
        foreach (string tab in new[] { "sign", "ranking", "skin", "help", "set" })
        {
            GameObject icon = Button(root, "TabList/tabButtonList/" + tab + "Button/icon");
            icon.AddComponent<UISprite>().spriteName = tab;
            CustomToggle toggle = icon.AddComponent<CustomToggle>();
            toggle.normalSprite = tab;
            toggle.selectedSprite = tab + "_selected";
        }
        for (int i = 1; i <= 5; i++)
        {
            Node(root, "TabList/lineList/" + i + "line");
        }
        return root;
    }
}
