// Stand-in for Unity's value types, assets, yield instructions and inspector attributes: only
// what the scripts use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class WaitForSeconds
    {
        internal float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal float Seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here, whereas Unity keeps it in the attribute's header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    public class SpaceAttribute : Attribute
    {
        /// <summary>
        /// The height is dropped here, whereas Unity keeps it in height.
        /// </summary>
        public SpaceAttribute(float height)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }
}
