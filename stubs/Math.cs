// Stand-in for the game engine's math types (UnityEngine.Vector3, Quaternion, Color), in degrees
// and with the engine's conventions; System.Numerics does the arithmetic.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }

        internal Num.Vector3 N { get { return new Num.Vector3(x, y, z); } }

        internal static Vector3 From(Num.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return From(a.N + b.N); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return From(a.N - b.N); }
        public static Vector3 operator -(Vector3 a) { return From(-a.N); }
        public static Vector3 operator *(Vector3 a, float d) { return From(a.N * d); }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return Num.Vector3.Distance(a.N, b.N);
        }

        /// <summary>Turns current toward target by at most maxRadiansDelta and changes its length by at most maxMagnitudeDelta.</summary>
        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
        {
            float from = current.N.Length(), to = target.N.Length();
            if (from == 0 || to == 0)
            {
                return target;
            }
            var a = current.N / from;
            var b = target.N / to;
            float angle = MathF.Acos(Math.Clamp(Num.Vector3.Dot(a, b), -1f, 1f));
            var dir = b;
            if (angle > maxRadiansDelta)
            {
                var axis = Num.Vector3.Cross(a, b);
                if (axis.LengthSquared() < 1e-12f)
                {
                    axis = Num.Vector3.Cross(a, MathF.Abs(a.X) < 0.9f ? Num.Vector3.UnitX : Num.Vector3.UnitY);
                }
                dir = Num.Vector3.Transform(a, Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis), maxRadiansDelta));
            }
            return From(dir * (from + Math.Clamp(to - from, -maxMagnitudeDelta, maxMagnitudeDelta)));
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        /// <summary>
        /// The constructor is internal here, unlike Unity, where new Quaternion(x, y, z, w) is
        /// public.
        /// </summary>
        internal Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        Num.Quaternion N { get { return new Num.Quaternion(x, y, z, w); } }

        static Quaternion From(Num.Quaternion q)
        {
            return new Quaternion(q.X, q.Y, q.Z, q.W);
        }

        /// <summary>Turns about z, then x, then y, in degrees.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            const float rad = MathF.PI / 180f;
            return From(Num.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad));
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            return LookRotation(forward, Vector3.up);
        }

        /// <summary>Points +z along forward, with +y as close to upwards as it can be.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            if (forward.N.LengthSquared() < 1e-12f)
            {
                return identity;
            }
            var f = Num.Vector3.Normalize(forward.N);
            var r = Num.Vector3.Cross(upwards.N, f);
            if (r.LengthSquared() < 1e-12f)
            {
                r = Num.Vector3.Cross(MathF.Abs(f.X) < 0.9f ? Num.Vector3.UnitX : Num.Vector3.UnitZ, f);
            }
            r = Num.Vector3.Normalize(r);
            var u = Num.Vector3.Cross(f, r);
            var m = new Num.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
            return From(Num.Quaternion.Normalize(Num.Quaternion.CreateFromRotationMatrix(m)));
        }

        /// <summary>
        /// Inverse is internal here, unlike Unity, where Quaternion.Inverse is public.
        /// </summary>
        internal static Quaternion Inverse(Quaternion q)
        {
            return From(Num.Quaternion.Inverse(q.N));
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            return Vector3.From(Num.Vector3.Transform(v.N, q.N));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return From(a.N * b.N);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        /// <summary>
        /// The constructor is internal here, unlike Unity, where Color(r, g, b) and Color(r, g, b,
        /// a) are public.
        /// </summary>
        internal Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0); } }
    }
}
