// Stand-in for the Spine runtime (Spine): tracks of named entries with a fixed placeholder length, and named bones.
using System.Collections.Generic;

namespace Spine {
	public class TrackEntry {
		public string Animation;
		public bool Loop;
		public float Time;
		internal float Delay;
	}

	public class AnimationState {
		/// <summary>
		/// Every animation lasts this one second here, while Spine takes each animation's length
		/// from its data.
		/// </summary>
		public const float ANIMATION_SECONDS = 1f;

		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
		public event CompleteDelegate Complete;

		Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
		Dictionary<int, List<TrackEntry>> queues = new Dictionary<int, List<TrackEntry>>();

		public TrackEntry GetCurrent(int trackIndex) {
			TrackEntry entry;
			current.TryGetValue(trackIndex, out entry);
			return entry;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) {
			Queue(trackIndex).Clear();
			current[trackIndex] = NewEntry(animationName, loop, 0f);
			return current[trackIndex];
		}

		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay) {
			TrackEntry entry = NewEntry(animationName, loop, delay);
			if (GetCurrent(trackIndex) == null) {
				current[trackIndex] = entry;
			} else {
				Queue(trackIndex).Add(entry);
			}
			return entry;
		}

		public void Update(float delta) {
			foreach (int track in new List<int>(current.Keys)) {
				TrackEntry entry = current[track];
				float last = entry.Time;
				entry.Time += delta;
				int loops = (int)(entry.Time / ANIMATION_SECONDS);
				if (loops > (int)(last / ANIMATION_SECONDS) && (entry.Loop || last < ANIMATION_SECONDS) && Complete != null) {
					Complete(this, track, loops);
				}
				List<TrackEntry> queue = Queue(track);
				entry = current[track];
				if (queue.Count > 0) {
					float start = queue[0].Delay > 0f ? queue[0].Delay : ANIMATION_SECONDS;
					if (entry.Time >= start) {
						current[track] = queue[0];
						queue.RemoveAt(0);
					}
				}
			}
		}

		TrackEntry NewEntry(string animationName, bool loop, float delay) {
			TrackEntry entry = new TrackEntry();
			entry.Animation = animationName;
			entry.Loop = loop;
			entry.Delay = delay;
			return entry;
		}

		List<TrackEntry> Queue(int trackIndex) {
			if (!queues.ContainsKey(trackIndex)) {
				queues[trackIndex] = new List<TrackEntry>();
			}
			return queues[trackIndex];
		}
	}

	public class Bone {
		public string name;
		/// <summary>
		/// These stay zero here unless set; Spine fills them when it updates world transforms.
		/// </summary>
		public float worldX, worldY, worldRotation;

		public Bone(string name) { this.name = name; }
	}

	public class Skeleton {
		public List<Bone> Bones = new List<Bone>();

		public Bone FindBone(string boneName) {
			return Bones.Find(delegate(Bone b) { return b.name == boneName; });
		}
	}
}
