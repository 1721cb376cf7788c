// Stands in for the PlayFab SDK's network round trip: a component that runs queued callbacks on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlayFab
{
    /// <summary>
    /// Lives on its own GameObject, made on first use and kept across scene loads. Each Update runs
    /// the callbacks queued in an earlier frame; those they queue wait for the next frame.
    /// </summary>
    internal sealed class PlayFabCallbackRunner : MonoBehaviour
    {
        private struct Pending
        {
            public int Frame;
            public Action Call;
        }

        private static PlayFabCallbackRunner _instance;
        private static readonly List<Pending> Queue = new List<Pending>();

        public static void Later(Action call)
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("PlayFabCallbacks");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _instance = go.AddComponent<PlayFabCallbackRunner>();
            }
            Queue.Add(new Pending { Frame = Time.frameCount, Call = call });
        }

        public static void Clear()
        {
            Queue.Clear();
        }

        private void Update()
        {
            int frame = Time.frameCount;
            for (int i = 0; i < Queue.Count;)
            {
                if (Queue[i].Frame >= frame)
                {
                    i++;
                    continue;
                }
                Action call = Queue[i].Call;
                Queue.RemoveAt(i);
                call();
            }
        }
    }
}
