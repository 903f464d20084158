// Stand-in for the parts of the Spine runtime (namespace Spine) that src/ uses beside src/Spine.
// There is no skeleton data here: an animation is just a name that plays for a fixed length
// (AnimationState.StandInLength seconds of game time) and then raises the data event "end";
// every other data event is raised only by a test through AnimationState.RaiseEvent(name).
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

	/// <summary>One animation playing on a track.</summary>
	public class TrackEntry {
		public string animationName;
		public bool loop;
		public float time;
		public float endTime;
		public override string ToString () { return animationName; }
	}

	public class AnimationState {
		/// <summary>Length of every animation, in seconds of game time.</summary>
		const float StandInLength = 1f;

		public delegate void EventDelegate (AnimationState state, int trackIndex, Spine.Event e);
		public event EventDelegate Event;

		readonly List<TrackEntry> tracks = new List<TrackEntry>();

		public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop) {
			while (tracks.Count <= trackIndex) tracks.Add(null);
			TrackEntry entry = new TrackEntry { animationName = animationName, loop = loop, endTime = StandInLength };
			tracks[trackIndex] = entry;
			return entry;
		}

		public TrackEntry GetCurrent (int trackIndex) {
			return trackIndex < tracks.Count ? tracks[trackIndex] : null;
		}

		public void ClearTracks () { tracks.Clear(); }

		/// <summary>Advances every track; a track reaching its end raises "end" (a looping one starts over).</summary>
		public void Update (float delta) {
			for (int i = 0; i < tracks.Count; i++) {
				TrackEntry entry = tracks[i];
				if (entry == null || (!entry.loop && entry.time >= entry.endTime)) continue;
				entry.time += delta;
				if (entry.time < entry.endTime) continue;
				entry.time = entry.loop && entry.endTime > 0 ? entry.time % entry.endTime : entry.endTime;
				RaiseEvent("end", i);
			}
		}

		/// <summary>Raises the data event of that name, as the skeleton data would at its key frame.</summary>
		public void RaiseEvent (string name, int trackIndex = 0) {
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

	/// <summary>
	/// The skeleton's bones. Without skeleton data the skeleton has only its root bone, and a
	/// search for a bone that the data would hold answers the root (at the skeleton's origin).
	/// </summary>
	public class BoneList : List<Bone> {
		public new Bone Find (Predicate<Bone> match) {
			Bone bone = base.Find(match);
			return bone != null || Count == 0 ? bone : this[0];
		}
	}

	public class Skeleton {
		public BoneList bones = new BoneList { new Bone(new BoneData("root")) };
	}

	// Named only by src/Spine's AttachmentLoader and TextureLoader interfaces, which nothing implements.
	public class Skin { }
	public class RegionAttachment { }
	public class MeshAttachment { }
	public class SkinnedMeshAttachment { }
	public class BoundingBoxAttachment { }
	public class AtlasPage { }
}
