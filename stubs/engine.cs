/*
 * Stand-in for Unity's player loop and scene loading, which the host drives: scenes registered by
 * name and built in code, one frame at a time (1/60 s of game time, one FixedUpdate a frame), and
 * a new game torn down and started in the same process. Unity's own names stay on the classes
 * that the game calls; this one is the host's.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene_name;
        internal static string next_scene;
        internal static readonly List<GameObject> to_destroy = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Func<bool> condition, Action next)> waits = new List<(Func<bool>, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly console_context context = new console_context();
        static bool building;
        static int frame;

        // Exceptions that an async void method throws after an await are posted here and printed.
        class console_context : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => guard(() => d(state));
        }

        public static void new_game(string first_scene)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            remove_roots(false);
            to_destroy.Clear();
            coroutines.Clear();
            waits.Clear();
            next_scene = null;
            frame = 0;
            build(first_scene);
        }

        // One frame: Start where it is due, FixedUpdate, Update, the host's event, coroutines and
        // awaits, then what is destroyed or loaded at the end of the frame.
        public static void run_frame(bool mouse_down = false, string input = "", Action on_event = null)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            Input.mouse_down = mouse_down;
            Input.inputString = input;
            frame++;
            foreach (var behaviour in live())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    call(behaviour, "Start");
                }
            }
            foreach (var behaviour in live()) call(behaviour, "FixedUpdate");
            foreach (var behaviour in live()) call(behaviour, "Update");
            if (on_event != null) guard(on_event);

            foreach (var c in coroutines.ToList())
            {
                if (c.owner == null)
                {
                    coroutines.Remove(c);
                }
                else if (frame >= c.resume_frame && coroutines.Contains(c))
                {
                    guard(() => step(c));
                }
            }
            foreach (var wait in waits.ToList())
            {
                guard(() =>
                {
                    if (wait.condition())
                    {
                        waits.Remove(wait);
                        wait.next();
                    }
                });
            }

            foreach (var obj in to_destroy.ToList()) remove(obj);
            to_destroy.Clear();
            if (next_scene != null)
            {
                remove_roots(true);
                string name = next_scene;
                next_scene = null;
                build(name);
            }
        }

        static IEnumerable<MonoBehaviour> live() => objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>());

        static void build(string name)
        {
            scene_name = name;
            int first = objects.Count;
            building = true;
            scenes[name]();
            building = false;
            foreach (var obj in objects.Skip(first).ToList()) wake(obj, false);
        }

        // Awake once, then OnEnable, for an object that comes active into a running scene.
        internal static void wake(GameObject obj, bool with_children)
        {
            if (building || !obj.activeInHierarchy) return;
            foreach (var behaviour in obj.GetComponents<MonoBehaviour>())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    call(behaviour, "Awake");
                }
                call(behaviour, "OnEnable");
            }
            if (with_children)
            {
                foreach (Transform child in obj.transform) wake(child.gameObject, true);
            }
        }

        // Every root object, but for those kept by DontDestroyOnLoad where a scene load asks for it.
        static void remove_roots(bool spare_kept)
        {
            foreach (var root in objects.Where(o => o.transform.parent == null && !(spare_kept && o.kept)).ToList()) remove(root);
        }

        static void remove(GameObject obj)
        {
            obj.transform.SetParent(null);
            foreach (Transform child in obj.transform) remove(child.gameObject);
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
            objects.Remove(obj);
        }

        internal static GameObject clone(GameObject original, bool root)
        {
            var copy = new GameObject(root ? original.name + "(Clone)" : original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Where(c => !(c is Transform))) component.copy_to(copy);
            foreach (Transform child in original.transform) clone(child.gameObject, false).transform.SetParent(copy.transform);
            if (root) wake(copy, true);
            return copy;
        }

        internal static Coroutine start_coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            step(c);
            return c;
        }

        static void step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            // WaitForSeconds counts game time; null and anything else wait one frame.
            c.resume_frame = frame + (c.routine.Current is WaitForSeconds wait ? (int)Math.Ceiling(wait.seconds * 60 - 0.001) : 1);
        }

        // The condition is first checked on the next frame, then once a frame.
        internal static void wait_until(Func<bool> condition, Action next) => waits.Add((condition, next));

        public static MethodInfo method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var found))
            {
                methods[(type, name)] = found = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return found;
        }

        // Calls a message by name, private ones too; an exception is printed and the frame goes on.
        public static void call(object target, string name)
        {
            var found = method(target.GetType(), name);
            if (found != null) guard(() => found.Invoke(target, null));
        }

        static void guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.WriteLine(e is TargetInvocationException ? e.InnerException : e);
            }
        }
    }
}
