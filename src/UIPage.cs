/*
 * Empty marker component that lets UIManager find page objects.
 */
using UnityEngine;

public class UIPage : MonoBehaviour
{

}
