/*
 * ShowUI builds a panel on its first request and reuses it afterwards, handing the caller's
 * parameter and callback to the panel's Show each time. GetUI only looks a panel up. DestroyAll
 * tears down every built panel and empties the cache.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads each panel from Resources/UI once, keeps it under itself by name and shows it.
/// </summary>
public class UIManager : MonoSingleton<UIManager>
{
    private Dictionary<UINameEnum, GameObject> m_uiDict = new Dictionary<UINameEnum, GameObject>();

    public GameObject ShowUI(UINameEnum uiName, bool isResident, ShowCB showCB = null, object param = null)
    {
        GameObject ui;
        if (!m_uiDict.TryGetValue(uiName, out ui))
        {
            // Resources.Load gives null for a name with no prefab, such as None, and Instantiate
            // then fails before anything is cached.
            ui = Instantiate(Resources.Load<GameObject>("UI/" + uiName), transform);
            m_uiDict.Add(uiName, ui);
        }
        // Blank tab pages have no UIBase.
        UIBase uiBase = ui.GetComponent<UIBase>();
        if (uiBase != null)
        {
            // Set before Show because LoadingPanel's Show reads it; a call without a parameter
            // resets it to null.
            uiBase.m_param = param;
            uiBase.Show(isResident, showCB);
        }
        return ui;
    }

    public GameObject GetUI(UINameEnum uiName)
    {
        GameObject ui;
        m_uiDict.TryGetValue(uiName, out ui);
        return ui;
    }

    public void DestroyAll()
    {
        foreach (GameObject ui in m_uiDict.Values)
        {
            UIBase uiBase = ui.GetComponent<UIBase>();
            if (uiBase != null)
            {
                uiBase.UnRegistEvent();
                uiBase.UnInitialize();
            }
            Destroy(ui);
        }
        m_uiDict.Clear();
    }
}
