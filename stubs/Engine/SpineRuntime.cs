// Stand-in for the parts of the Spine runtime (namespace Spine) that src/ uses beside src/Spine.
// The skeleton data is what the prefab's data file names (Resources/, see CorePrefabData.cs): its animations, the
// data events of each, and its bones. An animation plays for a fixed length (AnimationState.StandInLength seconds
// of game time), raises its data events spread evenly over it, and ends with the data event "end".
using System;
using System.Collections.Generic;

namespace Spine {
	public class EventData {
		public string Name;
		public EventData (string name) { Name = name; }
	}

	public class Event {
		public EventData Data;
		public Event (EventData data) { Data = data; }
		public override string ToString () { return Data.Name; }
	}

	/// <summary>The animations (in the data's order, each with its data events) and the bone names of a skeleton.</summary>
	public class SkeletonData {
		internal List<KeyValuePair<string, string[]>> animations;
		internal List<string> bones;
		public SkeletonData (List<KeyValuePair<string, string[]>> animations, List<string> bones) { this.animations = animations; this.bones = bones; }
		internal string[] Events (string animation) { return animations.Find(a => a.Key == animation).Value ?? new string[0]; }
	}

	/// <summary>One animation playing on a track.</summary>
	public class TrackEntry {
		public string animationName;
		public bool loop;
		public float time;
		public float endTime;
		internal string[] events;
		public override string ToString () { return animationName; }
	}

	public class AnimationState {
		/// <summary>Length of every animation, in seconds of game time.</summary>
		const float StandInLength = 1f;

		public delegate void EventDelegate (AnimationState state, int trackIndex, Spine.Event e);
		public event EventDelegate Event;

		readonly List<TrackEntry> tracks = new List<TrackEntry>();
		readonly SkeletonData data;
		public AnimationState (SkeletonData data) { this.data = data; }

		public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop) {
			while (tracks.Count <= trackIndex) tracks.Add(null);
			TrackEntry entry = new TrackEntry { animationName = animationName, loop = loop, endTime = StandInLength, events = data == null ? new string[0] : data.Events(animationName) };
			tracks[trackIndex] = entry;
			return entry;
		}

		public TrackEntry GetCurrent (int trackIndex) {
			return trackIndex < tracks.Count ? tracks[trackIndex] : null;
		}

		public void ClearTracks () { tracks.Clear(); }

		/// <summary>Advances every track: the data events whose key frames it passes, then "end" when it reaches its
		/// end (a looping one starts over). A handler that starts another animation on the track stops the rest.</summary>
		public void Update (float delta) {
			for (int i = 0; i < tracks.Count; i++) {
				TrackEntry entry = tracks[i];
				if (entry == null || (!entry.loop && entry.time >= entry.endTime)) continue;
				float last = entry.time;
				entry.time += delta;
				for (int k = 0; k < entry.events.Length && Playing(i, entry); k++) {
					float key = entry.endTime * (k + 1) / (entry.events.Length + 1);
					if (last < key && entry.time >= key) RaiseEvent(entry.events[k], i);
				}
				if (entry.time < entry.endTime || !Playing(i, entry)) continue;
				entry.time = entry.loop && entry.endTime > 0 ? entry.time % entry.endTime : entry.endTime;
				RaiseEvent("end", i);
			}
		}

		bool Playing (int trackIndex, TrackEntry entry) { return trackIndex < tracks.Count && tracks[trackIndex] == entry; }

		void RaiseEvent (string name, int trackIndex) {
			if (Event != null) Event(this, trackIndex, new Spine.Event(new EventData(name)));
		}

		/// <summary>The names of the animations playing, e.g. "adle".</summary>
		public override string ToString () {
			List<string> names = new List<string>();
			foreach (TrackEntry entry in tracks) if (entry != null) names.Add(entry.animationName);
			return string.Join(", ", names);
		}
	}

	public class BoneData {
		public string name;
		public BoneData (string name) { this.name = name; }
	}

	public class Bone {
		public BoneData data;
		public float worldX, worldY, worldRotation;
		public Bone (BoneData data) { this.data = data; }
	}

	/// <summary>The skeleton's bones that its data names, at the skeleton's origin.</summary>
	public class Skeleton {
		public List<Bone> bones = new List<Bone>();
		public Skeleton (SkeletonData data) { if (data != null) bones = data.bones.ConvertAll(b => new Bone(new BoneData(b))); }
	}

	// Named only by src/Spine's AttachmentLoader and TextureLoader interfaces, which nothing implements.
	public class Skin { }
	public class RegionAttachment { }
	public class MeshAttachment { }
	public class SkinnedMeshAttachment { }
	public class BoundingBoxAttachment { }
	public class AtlasPage { }
}
