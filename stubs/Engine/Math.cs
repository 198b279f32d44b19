// Stand-in for the Unity engine (UnityEngine): math types (Vector2, Vector3, Quaternion, Mathf, Color, Random). Written for this project; not Unity's code.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>A 2D vector.</summary>
    public struct Vector2 : IEquatable<Vector2>
    {
        public float x;
        public float y;

        public Vector2(float aX, float aY)
        {
            x = aX;
            y = aY;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);

        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public float sqrMagnitude => x * x + y * y;

        /// <summary>This vector scaled to length 1, or zero when it is too short.</summary>
        public Vector2 normalized
        {
            get
            {
                float tempLength = magnitude;
                return tempLength > 1e-5f ? this / tempLength : zero;
            }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public bool Equals(Vector2 aOther) => x.Equals(aOther.x) && y.Equals(aOther.y);
        public override bool Equals(object aOther) => aOther is Vector2 tempOther && Equals(tempOther);
        public override int GetHashCode() => HashCode.Combine(x, y);

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    /// <summary>A 3D vector with Unity's operations; == is approximate, as in Unity.</summary>
    public struct Vector3 : IEquatable<Vector3>
    {
        public const float kEpsilon = 1e-5f;

        public float x;
        public float y;
        public float z;

        public Vector3(float aX, float aY, float aZ)
        {
            x = aX;
            y = aY;
            z = aZ;
        }

        public Vector3(float aX, float aY)
        {
            x = aX;
            y = aY;
            z = 0;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);

        /// <summary>Component by index: 0 = x, 1 = y, 2 = z.</summary>
        public float this[int aIndex]
        {
            get
            {
                switch (aIndex)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
                }
            }
            set
            {
                switch (aIndex)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    case 2: z = value; break;
                    default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
                }
            }
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public float sqrMagnitude => x * x + y * y + z * z;

        /// <summary>This vector scaled to length 1, or zero when it is too short.</summary>
        public Vector3 normalized => Normalize(this);

        public static Vector3 Normalize(Vector3 aValue)
        {
            float tempLength = aValue.magnitude;
            return tempLength > kEpsilon ? aValue / tempLength : zero;
        }

        /// <summary>Linear interpolation with t clamped to [0, 1].</summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
        public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));

        /// <summary>The unsigned angle in degrees between two vectors.</summary>
        public static float Angle(Vector3 aFrom, Vector3 aTo)
        {
            double tempDenominator = Math.Sqrt((double)aFrom.sqrMagnitude * aTo.sqrMagnitude);
            if (tempDenominator < 1e-15)
            {
                return 0;
            }

            double tempCos = Math.Clamp(Dot(aFrom, aTo) / tempDenominator, -1.0, 1.0);
            return (float)(Math.Acos(tempCos) * (180.0 / Math.PI));
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public bool Equals(Vector3 aOther) => x.Equals(aOther.x) && y.Equals(aOther.y) && z.Equals(aOther.z);
        public override bool Equals(object aOther) => aOther is Vector3 tempOther && Equals(tempOther);
        public override int GetHashCode() => HashCode.Combine(x, y, z);

        public override string ToString() => ToString("F2");

        public string ToString(string aFormat)
        {
            return "(" + x.ToString(aFormat, CultureInfo.InvariantCulture) + ", "
                + y.ToString(aFormat, CultureInfo.InvariantCulture) + ", "
                + z.ToString(aFormat, CultureInfo.InvariantCulture) + ")";
        }
    }

    /// <summary>A rotation. Euler angles follow Unity's convention: Z, then X, then Y (Euler(x, y, z) = Qy * Qx * Qz).</summary>
    public struct Quaternion : IEquatable<Quaternion>
    {
        public const float kEpsilon = 0.000001f;

        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float aX, float aY, float aZ, float aW)
        {
            x = aX;
            y = aY;
            z = aZ;
            w = aW;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>The rotation as Euler angles in degrees, each in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 tempSigned = ToSignedEuler(this);
                return new Vector3(Wrap360(tempSigned.x), Wrap360(tempSigned.y), Wrap360(tempSigned.z));
            }
            set
            {
                this = Euler(value);
            }
        }

        /// <summary>The rotation of aZ degrees about z, then aX about x, then aY about y.</summary>
        public static Quaternion Euler(float aX, float aY, float aZ)
        {
            return AngleAxis(aY, Vector3.up) * AngleAxis(aX, Vector3.right) * AngleAxis(aZ, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 aEuler) => Euler(aEuler.x, aEuler.y, aEuler.z);

        /// <summary>The rotation of aAngle degrees about aAxis.</summary>
        public static Quaternion AngleAxis(float aAngle, Vector3 aAxis)
        {
            Vector3 tempAxis = aAxis.normalized;
            if (tempAxis.sqrMagnitude == 0)
            {
                return identity;
            }

            double tempHalf = aAngle * Math.PI / 360.0;
            float tempSin = (float)Math.Sin(tempHalf);
            return new Quaternion(tempAxis.x * tempSin, tempAxis.y * tempSin, tempAxis.z * tempSin, (float)Math.Cos(tempHalf));
        }

        /// <summary>The rotation whose z axis points along aForward and whose y axis is as close to aUp as possible.</summary>
        public static Quaternion LookRotation(Vector3 aForward, Vector3 aUp)
        {
            Vector3 tempForward = aForward.normalized;
            // A zero forward returns identity here without any message. Unity also returns
            // identity, but it logs that the look rotation viewing vector is zero.
            if (tempForward.sqrMagnitude == 0)
            {
                return identity;
            }

            Vector3 tempRight = Vector3.Cross(aUp, tempForward);
            if (tempRight.sqrMagnitude < 1e-12f)
            {
                // aUp is parallel to aForward: the shortest turn from the z axis instead.
                return FromToRotation(Vector3.forward, tempForward);
            }

            tempRight = tempRight.normalized;
            Vector3 tempUp = Vector3.Cross(tempForward, tempRight);
            return FromBasis(tempRight, tempUp, tempForward);
        }

        public static Quaternion LookRotation(Vector3 aForward) => LookRotation(aForward, Vector3.up);

        /// <summary>Interpolates with t clamped to [0, 1] along the shorter way and normalizes the result.</summary>
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float tempSign = Dot(a, b) < 0 ? -1 : 1;
            Quaternion tempResult = new Quaternion(
                a.x + (b.x * tempSign - a.x) * t,
                a.y + (b.y * tempSign - a.y) * t,
                a.z + (b.z * tempSign - a.z) * t,
                a.w + (b.w * tempSign - a.w) * t);
            return Normalize(tempResult);
        }

        /// <summary>Spherical interpolation with t clamped to [0, 1].</summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            double tempDot = Dot(a, b);
            if (tempDot < 0)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                tempDot = -tempDot;
            }

            if (tempDot > 0.9995)
            {
                return Lerp(a, b, t);
            }

            double tempTheta = Math.Acos(tempDot);
            double tempSin = Math.Sin(tempTheta);
            float tempWa = (float)(Math.Sin((1 - t) * tempTheta) / tempSin);
            float tempWb = (float)(Math.Sin(t * tempTheta) / tempSin);
            return Normalize(new Quaternion(
                a.x * tempWa + b.x * tempWb,
                a.y * tempWa + b.y * tempWb,
                a.z * tempWa + b.z * tempWb,
                a.w * tempWa + b.w * tempWb));
        }

        public static Quaternion Inverse(Quaternion aRotation)
        {
            float tempSqr = Dot(aRotation, aRotation);
            if (tempSqr < kEpsilon)
            {
                return identity;
            }

            return new Quaternion(-aRotation.x / tempSqr, -aRotation.y / tempSqr, -aRotation.z / tempSqr, aRotation.w / tempSqr);
        }

        /// <summary>The angle in degrees between two rotations.</summary>
        public static float Angle(Quaternion a, Quaternion b)
        {
            float tempDot = Math.Min(Math.Abs(Dot(a, b)), 1.0f);
            return tempDot > 1.0f - kEpsilon ? 0.0f : (float)(Math.Acos(tempDot) * 2.0 * (180.0 / Math.PI));
        }

        public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

        public static Quaternion Normalize(Quaternion aRotation)
        {
            float tempLength = (float)Math.Sqrt(Dot(aRotation, aRotation));
            if (tempLength < Mathf.Epsilon)
            {
                return identity;
            }

            return new Quaternion(aRotation.x / tempLength, aRotation.y / tempLength, aRotation.z / tempLength, aRotation.w / tempLength);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        /// <summary>Rotates the point by the rotation.</summary>
        public static Vector3 operator *(Quaternion aRotation, Vector3 aPoint)
        {
            // v' = v + 2w (q x v) + 2 q x (q x v), with q the vector part.
            Vector3 tempQ = new Vector3(aRotation.x, aRotation.y, aRotation.z);
            Vector3 tempT = Vector3.Cross(tempQ, aPoint) * 2;
            return aPoint + tempT * aRotation.w + Vector3.Cross(tempQ, tempT);
        }

        public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 1.0f - kEpsilon;
        public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

        public bool Equals(Quaternion aOther) => x.Equals(aOther.x) && y.Equals(aOther.y) && z.Equals(aOther.z) && w.Equals(aOther.w);
        public override bool Equals(object aOther) => aOther is Quaternion tempOther && Equals(tempOther);
        public override int GetHashCode() => HashCode.Combine(x, y, z, w);

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
        }

        /// <summary>Euler angles (ZXY convention) each in (-180, 180]; the transform's signed reading uses it.</summary>
        internal static Vector3 ToSignedEuler(Quaternion aRotation)
        {
            Quaternion tempQ = Normalize(aRotation);
            // The rotation matrix entries the ZXY decomposition needs (R = Ry * Rx * Rz).
            double tempM01 = 2.0 * (tempQ.x * tempQ.y - tempQ.w * tempQ.z);
            double tempM00 = 1.0 - 2.0 * (tempQ.y * tempQ.y + tempQ.z * tempQ.z);
            double tempM02 = 2.0 * (tempQ.x * tempQ.z + tempQ.w * tempQ.y);
            double tempM10 = 2.0 * (tempQ.x * tempQ.y + tempQ.w * tempQ.z);
            double tempM11 = 1.0 - 2.0 * (tempQ.x * tempQ.x + tempQ.z * tempQ.z);
            double tempM12 = 2.0 * (tempQ.y * tempQ.z - tempQ.w * tempQ.x);
            double tempM22 = 1.0 - 2.0 * (tempQ.x * tempQ.x + tempQ.y * tempQ.y);

            double tempSinX = Math.Clamp(-tempM12, -1.0, 1.0);
            double tempX = Math.Asin(tempSinX);
            double tempY;
            double tempZ;
            if (Math.Abs(tempSinX) < 0.999999)
            {
                tempY = Math.Atan2(tempM02, tempM22);
                tempZ = Math.Atan2(tempM10, tempM11);
            }
            else
            {
                // Looking straight up or down: y and z turn about the same axis; z is taken as 0.
                tempY = Math.Atan2(tempSinX * tempM01, tempM00);
                tempZ = 0;
            }

            const double tempToDeg = 180.0 / Math.PI;
            return new Vector3(Signed180(tempX * tempToDeg), Signed180(tempY * tempToDeg), Signed180(tempZ * tempToDeg));
        }

        /// <summary>The angle moved into (-180, 180].</summary>
        internal static float Signed180(double aAngle)
        {
            double tempAngle = aAngle % 360.0;
            if (tempAngle > 180.0)
            {
                tempAngle -= 360.0;
            }
            else if (tempAngle <= -180.0)
            {
                tempAngle += 360.0;
            }

            return (float)tempAngle;
        }

        private static float Wrap360(float aAngle)
        {
            float tempAngle = aAngle % 360f;
            if (tempAngle < 0)
            {
                tempAngle += 360f;
            }

            return tempAngle >= 360f ? 0f : tempAngle;
        }

        /// <summary>The shortest rotation that turns aFrom onto aTo.</summary>
        private static Quaternion FromToRotation(Vector3 aFrom, Vector3 aTo)
        {
            Vector3 tempFrom = aFrom.normalized;
            Vector3 tempTo = aTo.normalized;
            float tempDot = Vector3.Dot(tempFrom, tempTo);
            if (tempDot < -0.999999f)
            {
                Vector3 tempAxis = Vector3.Cross(Vector3.right, tempFrom);
                if (tempAxis.sqrMagnitude < 1e-6f)
                {
                    tempAxis = Vector3.Cross(Vector3.up, tempFrom);
                }

                return AngleAxis(180, tempAxis);
            }

            Vector3 tempCross = Vector3.Cross(tempFrom, tempTo);
            return Normalize(new Quaternion(tempCross.x, tempCross.y, tempCross.z, 1 + tempDot));
        }

        /// <summary>The rotation whose axes are the given orthonormal right, up and forward.</summary>
        private static Quaternion FromBasis(Vector3 aRight, Vector3 aUp, Vector3 aForward)
        {
            float tempM00 = aRight.x, tempM10 = aRight.y, tempM20 = aRight.z;
            float tempM01 = aUp.x, tempM11 = aUp.y, tempM21 = aUp.z;
            float tempM02 = aForward.x, tempM12 = aForward.y, tempM22 = aForward.z;
            float tempTrace = tempM00 + tempM11 + tempM22;
            Quaternion tempResult;
            if (tempTrace > 0)
            {
                float tempS = (float)Math.Sqrt(tempTrace + 1.0) * 2;
                tempResult = new Quaternion((tempM21 - tempM12) / tempS, (tempM02 - tempM20) / tempS, (tempM10 - tempM01) / tempS, 0.25f * tempS);
            }
            else if (tempM00 > tempM11 && tempM00 > tempM22)
            {
                float tempS = (float)Math.Sqrt(1.0 + tempM00 - tempM11 - tempM22) * 2;
                tempResult = new Quaternion(0.25f * tempS, (tempM01 + tempM10) / tempS, (tempM02 + tempM20) / tempS, (tempM21 - tempM12) / tempS);
            }
            else if (tempM11 > tempM22)
            {
                float tempS = (float)Math.Sqrt(1.0 + tempM11 - tempM00 - tempM22) * 2;
                tempResult = new Quaternion((tempM01 + tempM10) / tempS, 0.25f * tempS, (tempM12 + tempM21) / tempS, (tempM02 - tempM20) / tempS);
            }
            else
            {
                float tempS = (float)Math.Sqrt(1.0 + tempM22 - tempM00 - tempM11) * 2;
                tempResult = new Quaternion((tempM02 + tempM20) / tempS, (tempM12 + tempM21) / tempS, 0.25f * tempS, (tempM10 - tempM01) / tempS);
            }

            return Normalize(tempResult);
        }
    }

    /// <summary>Float math helpers.</summary>
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float NegativeInfinity = float.NegativeInfinity;
        public static readonly float Epsilon = float.Epsilon;

        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int f) => Math.Abs(f);
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static int Max(int a, int b) => a > b ? a : b;
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Tan(float f) => (float)Math.Tan(f);
        public static float Asin(float f) => (float)Math.Asin(f);
        public static float Acos(float f) => (float)Math.Acos(f);
        public static float Atan(float f) => (float)Math.Atan(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static float Round(float f) => (float)Math.Round(f);

        public static float Clamp(float aValue, float aMin, float aMax) => aValue < aMin ? aMin : (aValue > aMax ? aMax : aValue);
        public static int Clamp(int aValue, int aMin, int aMax) => aValue < aMin ? aMin : (aValue > aMax ? aMax : aValue);
        public static float Clamp01(float aValue) => aValue < 0 ? 0 : (aValue > 1 ? 1 : aValue);

        /// <summary>Linear interpolation with t clamped to [0, 1].</summary>
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    /// <summary>An RGBA colour with components in [0, 1].</summary>
    public struct Color : IEquatable<Color>
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float aR, float aG, float aB, float aA)
        {
            r = aR;
            g = aG;
            b = aB;
            a = aA;
        }

        public Color(float aR, float aG, float aB) : this(aR, aG, aB, 1f)
        {
        }

        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color blue => new Color(0, 0, 1, 1);
        public static Color clear => new Color(0, 0, 0, 0);

        public static Color operator +(Color a, Color b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
        public static Color operator -(Color a, Color b) => new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a);
        public static Color operator *(Color a, Color b) => new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a);
        public static Color operator *(Color a, float d) => new Color(a.r * d, a.g * d, a.b * d, a.a * d);
        public static Color operator *(float d, Color a) => a * d;
        /// <summary>
        /// Each channel is compared on its own, within 1e-5. Unity compares the two colours as
        /// Vector4s and needs the summed squared difference below 1e-10. Four channels each off by
        /// 0.000009 are equal here, since each is under 1e-5, but not in Unity, since 4 × 8.1e-11 =
        /// 3.24e-10.
        /// </summary>
        public static bool operator ==(Color a, Color b) => Math.Abs(a.r - b.r) < 1e-5f && Math.Abs(a.g - b.g) < 1e-5f && Math.Abs(a.b - b.b) < 1e-5f && Math.Abs(a.a - b.a) < 1e-5f;
        public static bool operator !=(Color a, Color b) => !(a == b);

        public bool Equals(Color aOther) => r.Equals(aOther.r) && g.Equals(aOther.g) && b.Equals(aOther.b) && a.Equals(aOther.a);
        public override bool Equals(object aOther) => aOther is Color tempOther && Equals(tempOther);
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    /// <summary>Seeded random numbers; the player loop seeds it at start so runs repeat.</summary>
    public static class Random
    {
        /// <summary>
        /// The generator starts from seed 0, so every run draws the same numbers until InitState is
        /// called. Unity seeds its generator differently each time the player starts.
        /// </summary>
        private static System.Random sRandom = new System.Random(0);

        /// <summary>Restarts the sequence from aSeed.</summary>
        public static void InitState(int aSeed)
        {
            sRandom = new System.Random(aSeed);
        }

        /// <summary>A float in [0, 1].</summary>
        public static float value => (float)sRandom.NextDouble();

        /// <summary>A float in [aMin, aMax] (both ends may occur).</summary>
        public static float Range(float aMin, float aMax)
        {
            // NextDouble stays below 1, so aMax comes out only when the float arithmetic rounds
            // up. Unity's float Range includes its maximum.
            return aMin + (float)sRandom.NextDouble() * (aMax - aMin);
        }

        /// <summary>An int in [aMin, aMax): aMax is excluded; aMin when the range is empty.</summary>
        public static int Range(int aMin, int aMax)
        {
            return aMax > aMin ? aMin + sRandom.Next(aMax - aMin) : aMin;
        }
    }
}
