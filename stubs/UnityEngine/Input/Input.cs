// Stands in for UnityEngine.Input, Touch, TouchPhase and KeyCode: touches, mouse and keys read from a queue the host fills (InputQueue).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    // Unity's numbers for the keys the game reads.
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        C = 99,
        E = 101,
        P = 112,
        Q = 113,
        V = 118,
        W = 119
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Where the host puts input: each call queues whole frames, played one a frame in order.
    /// A tap is a touch that begins on one frame and ends on the next (with mouse button 0 down,
    /// then up, at the same place); a swipe begins at from, moves over a few frames and ends at to.
    /// </summary>
    public static class InputQueue
    {
        internal sealed class Frame
        {
            internal bool touching;
            internal TouchPhase phase;
            internal Vector2 position;
            internal KeyCode key;
        }

        /// <summary>Frames a swipe spends moving between its first and last frame.</summary>
        const int SwipeMoveFrames = 8;

        internal static readonly Queue<Frame> frames = new Queue<Frame>();

        public static void Tap(Vector2 screenPos)
        {
            frames.Enqueue(new Frame { touching = true, phase = TouchPhase.Began, position = screenPos });
            frames.Enqueue(new Frame { touching = true, phase = TouchPhase.Ended, position = screenPos });
        }

        public static void Swipe(Vector2 from, Vector2 to)
        {
            frames.Enqueue(new Frame { touching = true, phase = TouchPhase.Began, position = from });
            for (int i = 1; i <= SwipeMoveFrames; i++)
                frames.Enqueue(new Frame { touching = true, phase = TouchPhase.Moved, position = Vector2.Lerp(from, to, i / (float)SwipeMoveFrames) });
            frames.Enqueue(new Frame { touching = true, phase = TouchPhase.Ended, position = to });
        }

        public static void Key(KeyCode key) => frames.Enqueue(new Frame { key = key });
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        static bool buttonHeld, buttonDown, buttonUp;
        static Vector2 pointer;
        static KeyCode keyDown;

        /// <summary>The host has a mouse, so the game reads the pointer through mousePosition.</summary>
        public static bool mousePresent => true;

        public static Vector3 mousePosition => pointer;

        public static int touchCount => current.Length;

        public static Touch[] touches => (Touch[])current.Clone();

        public static bool anyKeyDown => keyDown != KeyCode.None || buttonDown;

        /// <summary>The device's tilt; the host lies still, so none.</summary>
        public static Vector3 acceleration => Vector3.zero;

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= current.Length) throw new ArgumentException("Index out of bounds.");
            return current[index];
        }

        public static bool GetMouseButton(int button) => button == 0 && buttonHeld;

        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;

        public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;

        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == keyDown;

        /// <summary>Called by the frame loop at the start of each frame: plays the next queued frame, or no input.</summary>
        internal static void NextFrame()
        {
            InputQueue.Frame f = InputQueue.frames.Count > 0 ? InputQueue.frames.Dequeue() : new InputQueue.Frame();
            keyDown = f.key;
            bool wasHeld = buttonHeld;
            if (f.touching)
            {
                Vector2 delta = f.phase == TouchPhase.Began ? Vector2.zero : f.position - pointer;
                current = new[] { new Touch { fingerId = 0, position = f.position, deltaPosition = delta, phase = f.phase } };
                pointer = f.position;
                buttonHeld = f.phase != TouchPhase.Ended;
            }
            else
            {
                current = new Touch[0];
                buttonHeld = false;
            }
            buttonDown = buttonHeld && !wasHeld;
            buttonUp = wasHeld && !buttonHeld;
        }
    }
}
