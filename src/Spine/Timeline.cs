/*
 * One method applies to a skeleton between two times, given an event list and alpha.
 */
namespace Spine {
	public interface Timeline {
		void Apply (Skeleton skeleton, float lastTime, float time, System.Collections.Generic.List<Event> events, float alpha);
	}
}
