// Stand-in for the Spine runtime (spine-csharp) and its XNA renderer (spine-xna): placeholder skeleton files, animation tracks run in time, nothing drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; }
        public float Duration { get; }
    }

    public class SkeletonData
    {
        public List<Animation> Animations { get; } = new List<Animation>();

        public Animation FindAnimation(string animationName) => Animations.Find(a => a.Name == animationName);
    }

    /// <summary>The skeleton has no bones or slots here: the art is blank.</summary>
    public class Skeleton
    {
        public Skeleton(SkeletonData data)
        {
            Data = data;
        }

        public SkeletonData Data { get; }
        public float X { get; set; }
        public float Y { get; set; }
        public bool FlipX { get; set; }

        public void UpdateWorldTransform() { }
    }

    public class AnimationStateData
    {
        public AnimationStateData(SkeletonData skeletonData)
        {
            SkeletonData = skeletonData;
        }

        public SkeletonData SkeletonData { get; }
    }

    public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

    /// <summary>
    /// Plays one animation per track. Update moves the tracks' time on; Apply raises Complete
    /// for every track that passed the end of its animation since the last Apply: for a looping
    /// one at each loop (the count of loops done so far), for a one-shot once, after which it
    /// holds its last frame.
    /// </summary>
    public class AnimationState
    {
        class TrackEntry
        {
            public Animation Animation;
            public bool Loop;
            public float Time, LastTime;
        }

        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(AnimationStateData data)
        {
            Data = data;
        }

        public AnimationStateData Data { get; }

        public event CompleteDelegate Complete;

        public void SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            while (tracks.Count <= trackIndex)
                tracks.Add(null);
            tracks[trackIndex] = new TrackEntry { Animation = animation, Loop = loop };
        }

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var animation = Data.SkeletonData.FindAnimation(animationName);
            if (animation == null)
                throw new ArgumentException("Animation not found: " + animationName);
            SetAnimation(trackIndex, animation, loop);
        }

        public void ClearTracks() => tracks.Clear();

        public void Update(float delta)
        {
            foreach (var entry in tracks)
                if (entry != null)
                    entry.Time += delta;
        }

        public void Apply(Skeleton skeleton)
        {
            // Handlers may clear or set tracks, so the entries are taken first and one replaced
            // meanwhile is left alone.
            var entries = tracks.ToArray();
            for (int i = 0; i < entries.Length; i++)
            {
                var entry = entries[i];
                if (entry == null || i >= tracks.Count || tracks[i] != entry)
                    continue;
                float end = entry.Animation.Duration, last = entry.LastTime;
                entry.LastTime = entry.Time;
                if (entry.Loop ? (int)(entry.Time / end) > (int)(last / end) : last < end && entry.Time >= end)
                    Complete?.Invoke(this, i, (int)(entry.Time / end));
            }
        }
    }

    /// <summary>Draws nothing: the skeletons have no art here.</summary>
    public class SkeletonMeshRenderer
    {
        /// <summary>The size of the canvas the skeletons are placed on.</summary>
        public static int virtual_width, virtual_height;

        public SkeletonMeshRenderer(GraphicsDevice device) { }

        public void Begin() { }
        public void Draw(Skeleton skeleton) { }
        public void End() { }
    }

    public class XnaTextureLoader
    {
        public XnaTextureLoader(GraphicsDevice device) { }
    }

    /// <summary>The atlas file must exist; it names no pages here, so nothing is loaded from it.</summary>
    public class Atlas
    {
        public Atlas(string path, XnaTextureLoader textureLoader)
        {
            Open(path).Dispose();
        }

        /// <summary>
        /// Opens a path under the game's Content folder, whatever the working directory
        /// ("animation//x.json" is Content/animation/x.json).
        /// </summary>
        internal static Stream Open(string path) => TitleContainer.OpenStream(Path.Combine("Content", string.Join("/", path.Split('/', '\\', StringSplitOptions.RemoveEmptyEntries))));
    }

    /// <summary>
    /// Reads skeleton data from a placeholder file naming the animations and their durations:
    /// {"animations":[{"name":"idle","duration":1.0},...]}, in index order.
    /// </summary>
    public class SkeletonJson
    {
        public SkeletonJson(Atlas atlas) { }

        /// <summary>Scales bone lengths and positions; the placeholder data has none.</summary>
        public float Scale { get; set; } = 1;

        public SkeletonData ReadSkeletonData(string path)
        {
            var data = new SkeletonData();
            using (var stream = Atlas.Open(path))
            using (var json = JsonDocument.Parse(stream))
                foreach (var a in json.RootElement.GetProperty("animations").EnumerateArray())
                    data.Animations.Add(new Animation(a.GetProperty("name").GetString(), a.GetProperty("duration").GetSingle()));
            return data;
        }
    }
}

// Imported by PetRun.cs; the renderer's types are in Spine itself.
namespace Spine.XNA
{
}
