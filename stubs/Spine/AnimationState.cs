// Stand-in for the Spine runtime's AnimationState: plays nothing; keeps each track's current animation, its looping, and the queue after it.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        private class Entry
        {
            public string Name;
            public bool Loop;
            public float Delay;
        }

        private readonly Dictionary<int, Entry> current = new Dictionary<int, Entry>();
        private readonly Dictionary<int, List<Entry>> queued = new Dictionary<int, List<Entry>>();

        // Replaces the track's current animation and clears what was queued after it.
        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            current[trackIndex] = new Entry { Name = animationName, Loop = loop };
            queued.Remove(trackIndex);
        }

        // Queues an animation after the track's current one (it becomes current if the track is empty).
        public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            Entry entry = new Entry { Name = animationName, Loop = loop, Delay = delay };
            if (!current.ContainsKey(trackIndex))
            {
                current[trackIndex] = entry;
                return;
            }
            List<Entry> list;
            if (!queued.TryGetValue(trackIndex, out list))
            {
                list = new List<Entry>();
                queued[trackIndex] = list;
            }
            list.Add(entry);
        }

        // The track's current animation name, or null.
        public string GetCurrentName(int trackIndex)
        {
            Entry entry;
            return current.TryGetValue(trackIndex, out entry) ? entry.Name : null;
        }

        public bool GetCurrentLoop(int trackIndex)
        {
            Entry entry;
            return current.TryGetValue(trackIndex, out entry) && entry.Loop;
        }

        // The names queued after the track's current animation, in order.
        public List<string> GetQueuedNames(int trackIndex)
        {
            List<string> names = new List<string>();
            List<Entry> list;
            if (queued.TryGetValue(trackIndex, out list))
            {
                foreach (Entry entry in list)
                {
                    names.Add(entry.Name);
                }
            }
            return names;
        }
    }
}
