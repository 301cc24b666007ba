// Stand-in for Unity: the math the scripts use.
using System.Globalization;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 forward { get { return new Vector3(0.0f, 0.0f, 1.0f); } }
		
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		
		//Degrees between two directions
		public static float Angle(Vector3 from, Vector3 to) {
			// Vectors of zero length give NaN here, where Unity's Angle returns 0.
			return (float)(System.Math.Acos(Mathf.Clamp(Dot(from, to) / (float)System.Math.Sqrt(Dot(from, from) * Dot(to, to)), -1.0f, 1.0f)) * 180.0 / System.Math.PI);
		}
		
		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
		
		static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		
		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}
	
	//Holds Euler angles; a vector is turned about y alone, the only turn the scripts make
	public struct Quaternion {
		Vector3 angles;
		
		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion { angles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
		}
		
		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }
		
		public Vector3 eulerAngles { get { return angles; } }
		
		/// <summary>
		/// Only the y angle turns the vector, where Unity applies all three Euler angles.
		/// </summary>
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			double yaw = q.angles.y * System.Math.PI / 180.0;
			float cos = (float)System.Math.Cos(yaw), sin = (float)System.Math.Sin(yaw);
			return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
		}
		
		static float Wrap(float degrees) {
			float wrapped = degrees % 360.0f;
			return wrapped < 0.0f ? wrapped + 360.0f : wrapped;
		}
	}
	
	public static class Mathf {
		public static float Clamp(float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}
	}
	
	public static class Random {
		static System.Random generator = new System.Random();
		
		public static int seed { set { generator = new System.Random(value); } }
		
		public static float Range(float min, float max) {
			return min + (float)generator.NextDouble() * (max - min);
		}
		
		//The max is left out for whole numbers
		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}
}
