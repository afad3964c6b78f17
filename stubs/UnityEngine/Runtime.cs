// Stand-in for the Unity engine's player loop: holds the loaded scene's objects, builds a scene,
// runs Awake, Start, Update, Invoke and OnApplicationQuit, and copies objects for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static bool building;
        internal static float time;

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static void Load(Action build)
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            time = 0;
            Random.Reset();
            Input.Clear();

            building = true;
            build();
            building = false;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Awake(behaviour);
                }
            }
        }

        static bool Live(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Only Start and Update are called per frame; LateUpdate, FixedUpdate and OnEnable, which
        /// Unity also sends, are never called here.
        /// </summary>
        internal static void Frame()
        {
            time += Time.deltaTime;
            behaviours.RemoveAll(b => b.destroyed);
            MonoBehaviour[] frame = behaviours.ToArray();
            foreach (MonoBehaviour behaviour in frame)
            {
                if (!behaviour.started && Live(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in frame)
            {
                if (behaviour.started && Live(behaviour))
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (var invoke in invokes.ToArray())
            {
                if (invoke.due <= time + 0.0001f)
                {
                    invokes.Remove(invoke);
                    if (!invoke.target.destroyed)
                    {
                        Call(invoke.target, invoke.method);
                    }
                }
            }
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.destroyed && behaviour.awoken)
                {
                    Call(behaviour, "OnApplicationQuit");
                }
            }
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour behaviour)
                {
                    Awake(behaviour);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    AwakeTree(child.gameObject);
                }
            }
        }

        static void Call(MonoBehaviour behaviour, string name)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, Members, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    try
                    {
                        // A Start declared as IEnumerator only returns its enumerator here, so
                        // none of its body runs; Unity runs such a Start as a coroutine.
                        method.Invoke(behaviour, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogError(e.InnerException);
                    }
                    return;
                }
            }
        }

        internal static void DestroyObject(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyObject(child.gameObject);
            }
            go.transform.SetParent(null);
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            objects.Remove(go);
        }

        static bool Serialized(FieldInfo field)
        {
            // Every field of these UnityEngine classes counts, private ones too, so a MeshRenderer
            // whose material was read before cloning hands that same Material to its copy, and
            // colouring one colours both; in Unity the copy's renderer.material makes a separate
            // instance.
            return !field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly && !typeof(Delegate).IsAssignableFrom(field.FieldType)
                && (field.DeclaringType.Namespace?.StartsWith("UnityEngine") == true || field.IsPublic || field.IsDefined(typeof(SerializeField)));
        }

        static IEnumerable<FieldInfo> SerializedFields(Component c)
        {
            for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(Members))
                {
                    if (Serialized(field))
                    {
                        yield return field;
                    }
                }
            }
        }

        /// <summary>
        /// Gives a new component the empty events and lists that Unity's serializer would give it.
        /// </summary>
        internal static void InitSerialized(Component c)
        {
            foreach (FieldInfo field in SerializedFields(c))
            {
                bool list = field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>);
                if (field.GetValue(c) == null && (list || typeof(UnityEventBase).IsAssignableFrom(field.FieldType)))
                {
                    field.SetValue(c, Activator.CreateInstance(field.FieldType));
                }
            }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    foreach (FieldInfo field in SerializedFields(c))
                    {
                        field.SetValue(pair.Value, CopyValue(field.GetValue(c), map));
                    }
                }
            }
            copy.transform.SetParent(parent);
            building = wasBuilding;
            if (!building && copy.activeInHierarchy)
            {
                AwakeTree(copy);
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                if (!(c is Transform))
                {
                    Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(made);
                    map[c] = made;
                }
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (map.TryGetValue(value, out object mapped))
            {
                return mapped;
            }
            if (value is UnityEventBase unityEvent)
            {
                return unityEvent.CopyFor(map);
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            // Any other object, such as an instance of a [Serializable] class, is shared between
            // original and copy; Unity's Instantiate gives the copy its own instance.
            return value;
        }
    }
}
