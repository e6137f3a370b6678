// Stand-in for the engine's value types and maths (UnityEngine is a host that is not rebuilt
// here): only the members that src/, example/ and tests/ call. y is up, z forward, x right.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 forward = new Vector3(0, 0, 1);

		public Vector3 (float x, float y, float z){ this.x = x; this.y = y; this.z = z; }

		public Vector3 normalized {
			get { float m = MathF.Sqrt(x * x + y * y + z * z); return m > 0 ? this * (1 / m) : zero; }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a){ return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString (){ return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})"); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w){ this.x = x; this.y = y; this.z = z; this.w = w; }

		// Turns by z, then x, then y (degrees); yaw 90 turns forward to +x, a positive pitch looks down.
		public static Quaternion Euler (float x, float y, float z){
			float h = Mathf.Deg2Rad / 2;
			Quaternion qx = new Quaternion(MathF.Sin(x * h), 0, 0, MathF.Cos(x * h));
			Quaternion qy = new Quaternion(0, MathF.Sin(y * h), 0, MathF.Cos(y * h));
			Quaternion qz = new Quaternion(0, 0, MathF.Sin(z * h), MathF.Cos(z * h));
			return Multiply(Multiply(qy, qx), qz);
		}

		public Vector3 eulerAngles {
			get {
				float pitch = MathF.Asin(Math.Clamp(-2 * (y * z - w * x), -1, 1));
				float yaw = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float roll = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
			}
		}

		private static float Degrees (float radians){
			return (radians * Mathf.Rad2Deg % 360 + 360) % 360;
		}

		private static Quaternion Multiply (Quaternion a, Quaternion b){
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v){
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}

		private static Vector3 Cross (Vector3 a, Vector3 b){
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public static class Mathf {
		internal const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;

		public static float Clamp (float value, float min, float max){
			return value < min ? min : value > max ? max : value;
		}

		// A critically damped spring stepped by Time.deltaTime; it settles on target in about smoothTime.
		public static float SmoothDamp (float current, float target, ref float currentVelocity, float smoothTime){
			// Unlike Unity, whose SmoothDamp caps the speed by maxSpeed, snaps to target when a
			// step overshoots and raises smoothTime to a small minimum, this stub does none of
			// these.
			float omega = 2 / smoothTime;
			float step = omega * Time.deltaTime;
			float decay = 1 / (1 + step + 0.48f * step * step + 0.235f * step * step * step);
			float change = current - target;
			float temp = (currentVelocity + omega * change) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			return target + (change + temp) * decay;
		}

		// SmoothDamp the short way round the circle.
		public static float SmoothDampAngle (float current, float target, ref float currentVelocity, float smoothTime){
			float delta = ((target - current) % 360 + 540) % 360 - 180;
			return SmoothDamp(current, current + delta, ref currentVelocity, smoothTime);
		}
	}

	public struct LayerMask {
		public int value;
		public static implicit operator LayerMask (int value){ return new LayerMask { value = value }; }
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height){ this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString (){ return FormattableString.Invariant($"({x:F2}, {y:F2}, {width:F2}, {height:F2})"); }
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color red = new Color { r = 1, a = 1 };
		/// <summary>
		/// Unity prints each channel with three decimals, as in RGBA(1.000, 0.000, 0.000, 1.000);
		/// this stub prints plain numbers such as RGBA(1, 0, 0, 1).
		/// </summary>
		public override string ToString (){ return FormattableString.Invariant($"RGBA({r}, {g}, {b}, {a})"); }
	}
}
