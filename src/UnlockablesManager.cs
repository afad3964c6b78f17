/*
 * Cycles through knife types in response to swipes or direct calls, and picks the selected type
 * when TotalScore meets its unlock cost. The selected ID is the type being browsed, while the
 * picked ID is the one in use and saved. Each change raises KnifeSelected with the type, the
 * direction and whether it was picked.
 */
using UnityEngine;

public class UnlockablesManager : Singleton<UnlockablesManager>
{
    public KnifeType_SO[] knifeTypes;
    /// <summary>
    /// Requires PickedKnifeTypeID to be within the range of knifeTypes.
    /// </summary>
    public KnifeType_SO CurrentKnife { get { return knifeTypes[PickedKnifeTypeID]; } }

    public int SelectedKnifeTypeID { get; set; }

    public int PickedKnifeTypeID { get; set; }

    public delegate void UnlockableSelection(KnifeType_SO knifeType, bool next, bool picked);

    public event UnlockableSelection KnifeSelected;

    void Awake()
    {
        Singleton<SaveManager>.instance.DatasLoaded += () =>
        {
            // Reads the key that Load used for PickedKnifeTypeID, so browsing starts on the saved
            // knife.
            SelectedKnifeTypeID = PlayerPrefs.GetInt(Singleton<SaveManager>.instance.saveSettings.PickedKnifeIDKey);
        };
    }

    public void ChangeSelection(InputManager.Directions swipeDirection)
    {
        // Swiping left moves to the next type and swiping right to the previous one; up and down
        // do nothing.
        if (swipeDirection == InputManager.Directions.Left)
        {
            ChangeSelection(true);
        }
        else if(swipeDirection == InputManager.Directions.Right)
        {
            ChangeSelection(false);
        }
    }

    public void ChangeSelection(bool next)
    {
        if (next)
        {
            SelectedKnifeTypeID++;
        }
        else
        {
            SelectedKnifeTypeID--;
        }
        PickKnife(next);
    }

    private void PickKnife(bool next)
    {
        // Wraps around; with 3 types, ID −1 becomes 2 and ID 3 becomes 0.
        if (SelectedKnifeTypeID < 0)
        {
            SelectedKnifeTypeID = knifeTypes.Length - 1;
        }
        else if (SelectedKnifeTypeID >= knifeTypes.Length)
        {
            SelectedKnifeTypeID = 0;
        }

        if (knifeTypes[SelectedKnifeTypeID].totalScoreNeededToUnlock <= Singleton<GameManager>.instance.TotalScore)
        {
            PickedKnifeTypeID = SelectedKnifeTypeID;
            KnifeSelected?.Invoke(knifeTypes[SelectedKnifeTypeID], next, true);
        }
        else
        {
            // Locked types are still shown, but PickedKnifeTypeID keeps the last unlocked choice.
            KnifeSelected?.Invoke(knifeTypes[SelectedKnifeTypeID], next, false);
        }
    }
}
