// Stand-in for the engine's physics queries (UnityEngine is a host that is not rebuilt here):
// lines against the axis-aligned boxes of the scene's colliders.
namespace UnityEngine {

	public static class Physics {
		// Every layer but 2 (Ignore Raycast).
		private const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers){
			hitInfo = new RaycastHit();
			Vector3 d = end - start;
			float nearest = float.MaxValue;
			foreach (Collider collider in Object.FindObjectsOfType(typeof(Collider))) {
				if ((layerMask & (1 << collider.gameObject.layer)) == 0)
					continue;
				Vector3 min = collider.transform.position - collider.size * 0.5f, max = collider.transform.position + collider.size * 0.5f;
				float enter = float.MinValue, exit = float.MaxValue;
				for (int i = 0; i < 3; i++) {
					float s = Axis(start, i), v = Axis(d, i), lo = Axis(min, i), hi = Axis(max, i);
					if (v == 0) {
						if (s < lo || s > hi) exit = float.MinValue;
						continue;
					}
					float a = (lo - s) / v, b = (hi - s) / v;
					enter = System.Math.Max(enter, System.Math.Min(a, b));
					exit = System.Math.Min(exit, System.Math.Max(a, b));
				}
				// A line that starts inside a box, or on its surface, does not hit it.
				if (enter > 0 && enter <= exit && enter <= 1 && enter < nearest)
					nearest = enter;
			}
			if (nearest == float.MaxValue)
				return false;
			hitInfo.point = start + d * nearest;
			return true;
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask){
			return Linecast(origin, origin + direction.normalized * maxDistance, out hitInfo, layerMask);
		}

		private static float Axis (Vector3 v, int i){
			return i == 0 ? v.x : i == 1 ? v.y : v.z;
		}
	}
}
