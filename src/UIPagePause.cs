/*
 * Pause page with no behaviour beyond what it inherits from UIPage.
 */
using UnityEngine;

public class UIPagePause : UIPage
{

}
