// Stand-in for the Unity engine, which can't be had here: the host's side of it, which Unity runs by
// itself and which the example and the tests drive here, one frame a call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// World x,y under the mouse pointer.
        /// </summary>
        public static Vector2 pointer;
        static HashSet<int> buttonsUp = new HashSet<int>();
        static GameObject hovered;

        public static void PressKey(string name) {
            Input.keysDown.Add(name);
        }

        public static void PressButton(int button) {
            Input.buttonsDown.Add(button);
        }

        public static void ReleaseButton(int button) {
            buttonsUp.Add(button);
        }

        /// <summary>
        /// Runs one frame in Unity's order: Start of each script that has not started, the mouse
        /// messages for the object under the pointer, then Update of every started script.
        /// </summary>
        public static void Frame() {
            MonoBehaviour[] waiting;
            // A Start may make new scripts, and they start in the same frame.
            while ((waiting = Scripts().Where(s => !s.started).ToArray()).Length > 0) {
                foreach (MonoBehaviour script in waiting) {
                    script.started = true;
                    Send(script, "Start");
                }
            }

            GameObject hit = HitAt(pointer);
            if (hit != hovered) {
                Send(hovered, "OnMouseExit");
                Send(hit, "OnMouseEnter");
                hovered = hit;
            }
            Send(hit, "OnMouseOver");
            if (Input.buttonsDown.Contains(0)) Send(hit, "OnMouseDown");
            if (buttonsUp.Contains(0)) Send(hit, "OnMouseUp");

            foreach (MonoBehaviour script in Scripts()) {
                if (script.started) Send(script, "Update");
            }
            ClearInput();
        }

        /// <summary>
        /// The front-most object (lowest z) whose box holds the point, or null.
        /// </summary>
        public static GameObject HitAt(Vector2 point) {
            GameObject front = null;
            foreach (GameObject o in GameObject.live) {
                Vector3 at = o.transform.position, size = o.transform.localScale;
                if (o.GetComponent<BoxCollider>() != null
                && Math.Abs(point.x - at.x) <= size.x / 2 && Math.Abs(point.y - at.y) <= size.y / 2
                && (front == null || at.z < front.transform.position.z)) {
                    front = o;
                }
            }
            return front;
        }

        /// <summary>
        /// Empties the scene and resets the engine's state, before a scene is loaded.
        /// </summary>
        public static void Clear() {
            GameObject.live.Clear();
            hovered = null;
            ClearInput();
            Cursor.lockState = CursorLockMode.None;
            Application.levelAsked = null;
            Application.quitAsked = false;
        }

        // Presses and releases last one frame.
        static void ClearInput() {
            Input.keysDown.Clear();
            Input.buttonsDown.Clear();
            buttonsUp.Clear();
        }

        static IEnumerable<MonoBehaviour> Scripts() {
            return GameObject.live.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());
        }

        static void Send(GameObject target, string message) {
            if (target == null) return;
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToArray()) Send(script, message);
        }

        // The scripts' message methods are private, so they are found by name.
        static void Send(MonoBehaviour script, string message) {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && GameObject.live.Contains(script.gameObject)) {
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }
}
