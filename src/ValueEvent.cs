/*
 * Inspector-serializable event carrying a float, used for pinch values.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class ValueEvent : UnityEvent<float>
{
}
