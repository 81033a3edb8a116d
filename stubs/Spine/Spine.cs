// Stand-in for the Spine runtime (Spine, Spine.Unity): no skeleton is drawn. Each animation plays for
// the duration that its rig's data gives, fires the data's events at their times, then Complete.
using System;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

namespace Spine
{
    public class Event
    {
        readonly string name;
        internal readonly float time;

        public Event(string name, float time)
        {
            this.name = name;
            this.time = time;
        }

        public override string ToString() => name;
    }

    public class AnimationState
    {
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Spine.Event e);

        public event CompleteDelegate Complete;
        public event EventDelegate Event;

        readonly SkeletonDataAsset data;
        internal string current;
        bool loop;
        bool done;
        float time;
        int loopCount;
        int version;

        internal AnimationState(SkeletonDataAsset data) { this.data = data; }

        /// <summary>
        /// Any name is accepted here. An unknown name becomes current, but it has no duration, so
        /// it never advances, fires events or completes. The Spine runtime throws on an animation
        /// it cannot find. This stub also returns nothing where Spine returns a track entry.
        /// </summary>
        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            current = animationName;
            this.loop = loop;
            done = false;
            time = 0;
            loopCount = 0;
            version++;
        }

        internal void Update(float delta)
        {
            if (current == null || done || delta <= 0 || data == null || !data.durations.TryGetValue(current, out float duration)) return;
            int v = version;
            float from = time;
            time += delta;
            while (true)
            {
                if (!Fire(from, Math.Min(time, duration), v)) return;
                if (time < duration) return;
                loopCount++;
                Complete?.Invoke(this, 0, loopCount);
                if (v != version) return;
                if (!loop || duration <= 0)
                {
                    done = true;
                    return;
                }
                time -= duration;
                from = 0;
            }
        }

        bool Fire(float from, float to, int v)
        {
            if (data == null || !data.events.TryGetValue(current, out List<Spine.Event> list)) return true;
            foreach (Spine.Event e in list)
                if (e.time >= from && e.time < to)
                {
                    Event?.Invoke(this, 0, e);
                    if (v != version) return false;
                }
            return true;
        }

        public override string ToString() => current ?? "<none>";
    }

    public class Skin
    {
    }

    public class Attachment
    {
        public string Name;

        public override string ToString() => Name;
    }

    public class RegionAttachment : Attachment
    {
    }

    public class Slot
    {
        public readonly string name;
        public Attachment Attachment;

        public Slot(string name) { this.name = name; }
    }

    public class Skeleton
    {
        public bool FlipX;
        public float A = 1;
        public readonly List<Slot> slots = new List<Slot>();

        public Slot FindSlot(string slotName) => slots.Find(s => s.name == slotName);
    }
}

namespace Spine.Unity
{
    /// <summary>A rig's placeholder data: animation durations and events, and slot names.</summary>
    public class SkeletonDataAsset : UnityEngine.Object
    {
        public readonly Dictionary<string, float> durations = new Dictionary<string, float>();
        public readonly Dictionary<string, List<Spine.Event>> events = new Dictionary<string, List<Spine.Event>>();
        public readonly List<string> slots = new List<string>();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineSlot : Attribute
    {
    }

    public class SpriteAttachmentLoader
    {
        public SpriteAttachmentLoader(Sprite sprite, Shader shader)
        {
        }

        public RegionAttachment NewRegionAttachment(Skin skin, string name, string path) => new RegionAttachment { Name = name };
    }

    public static class SkeletonExtensions
    {
        /// <summary>
        /// The shader name is ignored and the attachment only takes the sprite's name; nothing is
        /// built from the sprite or a material as in Spine.
        /// </summary>
        public static Attachment AttachUnitySprite(this Skeleton skeleton, string slot, Sprite sprite, string shaderName)
        {
            RegionAttachment attachment = new RegionAttachment { Name = sprite.name };
            skeleton.FindSlot(slot).Attachment = attachment;
            return attachment;
        }
    }

    /// <summary>Ragdoll: Apply hands the body to one root rigidbody on a child object.</summary>
    public class SkeletonRagdoll2D : MonoBehaviour
    {
        public Rigidbody2D RootRigidbody { get; private set; }

        public float gravityScale
        {
            set
            {
                if (RootRigidbody != null) RootRigidbody.gravityScale = value;
            }
        }

        public void Apply()
        {
            GameObject root = new GameObject("RagdollRoot");
            root.transform.parent = transform;
            root.transform.position = transform.position;
            RootRigidbody = root.AddComponent<Rigidbody2D>();
        }
    }
}

public class SkeletonRenderer : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;
    Skeleton built;

    public Skeleton skeleton
    {
        get
        {
            if (built != null) return built;
            built = new Skeleton();
            if (skeletonDataAsset != null)
                foreach (string slot in skeletonDataAsset.slots) built.slots.Add(new Slot(slot));
            return built;
        }
    }
}

public class SkeletonAnimation : SkeletonRenderer
{
    public bool loop;
    Spine.AnimationState made;

    public Spine.AnimationState state => made ??= new Spine.AnimationState(skeletonDataAsset);

    public string AnimationName
    {
        get => state.current;
        set
        {
            if (value != state.current) state.SetAnimation(0, value, loop);
        }
    }

    void Update() => state.Update(Time.deltaTime);
}

public class SkeletonGhost : MonoBehaviour
{
    public bool ghostingEnabled;
}
