/*
 * Shows pages by Unity tag: SetPage activates the pages with the tag and hides all others, while
 * AddPage activates matching pages without hiding anything. Awake collects the UIPage components
 * under this object and maps each game state event to its set of pages, layering the settings page
 * over the menu and pause pages.
 */
using UnityEngine;

public class UIManager : Singleton<UIManager>
{
    private UIPage[] pages;

    void Awake()
    {
        // GetComponentsInChildren skips inactive children by default, so pages must be active when
        // Awake runs.
        pages = GetComponentsInChildren<UIPage>();

        Singleton<GameManager>.instance.GameStarted += () =>
        {
            SetPage("MenuPage");
            AddPage("SettingsPage");
        };
        Singleton<GameManager>.instance.GamePlayed += () =>
        {
            SetPage("PlayPage");
        };
        Singleton<GameManager>.instance.GamePaused += () =>
        {
            SetPage("PausePage");
            AddPage("SettingsPage");
        };
        Singleton<GameManager>.instance.GameResumed += () =>
        {
            SetPage("PlayPage");
        };
        Singleton<GameManager>.instance.GameEnded += () =>
        {
            SetPage("EndPage");
        };
    }

    #region Menu Pages
    public void SetPage(string tag)
    {
        for (int i = 0; i < pages.Length; i++)
        {
            // The tag match is exact and case-sensitive.
            if (pages[i].tag.Equals(tag))
            {
                pages[i].gameObject.SetActive(true);
            }
            else
            {
                pages[i].gameObject.SetActive(false);
            }
        }
    }

    public void AddPage(string tag)
    {
        for (int i = 0; i < pages.Length; i++)
        {
            if (pages[i].tag.Equals(tag))
            {
                pages[i].gameObject.SetActive(true);
            }
        }
    }
    #endregion
}
