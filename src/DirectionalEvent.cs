/*
 * Inspector-serializable event carrying an int, used to pass a swipe direction.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class DirectionalEvent : UnityEvent<int>
{
}
