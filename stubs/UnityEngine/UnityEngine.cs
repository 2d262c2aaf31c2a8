// Unity 引擎的替身（stand-in for the Unity engine）：不是 Unity 本身，只有脚本用到的成员，
// 加上宿主的帧循环 Engine.Frame，让脚本可以在 .NET 上运行。
using System;
using System.Collections.Generic;
using System.Reflection;
using Quaternion = System.Numerics.Quaternion;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public enum Space { World, Self }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// deltaTime is fixed at 1/60 second in this stub, unlike Unity, where it is the measured
    /// length of the last frame.
    /// </summary>
    public static class Time
    {
        // 一帧的时长
        public static float deltaTime = 1f / 60;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        // 零向量保持为零
        public Vector3 normalized => magnitude > 0 ? new Vector3(x / magnitude, y / magnitude, z / magnitude) : this;
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public class Transform
    {
        public Quaternion rotation = Quaternion.Identity;

        /// <summary>
        /// 绕 axis 转 angle 度：World 在当前旋转之前，Self 在之后
        /// </summary>
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            var turn = Quaternion.CreateFromAxisAngle(new System.Numerics.Vector3(axis.x, axis.y, axis.z), angle * MathF.PI / 180);
            rotation = relativeTo == Space.World ? turn * rotation : rotation * turn;
        }
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf = true;
        public Transform transform = new Transform();

        public GameObject(string name) { this.name = name; }

        /// <summary>
        /// SetActive only sets the flag in this stub, whereas Unity also calls OnEnable or
        /// OnDisable on the object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            if (component is MonoBehaviour behaviour) Engine.m_behaviours.Add(behaviour);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        internal bool m_started;
    }

    public class Animation : Component
    {
        // 正在播放的片段（模型的动画不在这里）
        public string clip;
        public void Play(string animation) => clip = animation;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        // 宿主设置的鼠标左键状态
        public static bool mousePressed;
        static bool m_lastPressed;

        /// <summary>
        /// The button argument is ignored in this stub, so every index reads the one pressed flag,
        /// unlike Unity, which reports the state of the button asked for.
        /// </summary>
        public static bool GetMouseButton(int button) => mousePressed;
        public static bool GetMouseButtonDown(int button) => mousePressed && !m_lastPressed;
        public static bool GetMouseButtonUp(int button) => !mousePressed && m_lastPressed;
        internal static void EndFrame() => m_lastPressed = mousePressed;
    }

    /// <summary>
    /// 引擎的帧循环
    /// </summary>
    public static class Engine
    {
        internal static List<MonoBehaviour> m_behaviours = new List<MonoBehaviour>();

        public static void Frame()
        {
            foreach (var behaviour in m_behaviours.ToArray())
            {
                if (behaviour.gameObject.activeSelf && !behaviour.m_started)
                {
                    behaviour.m_started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (var behaviour in m_behaviours.ToArray())
            {
                if (behaviour.gameObject.activeSelf) Call(behaviour, "Update");
            }
            Input.EndFrame();
        }

        static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(behaviour, null);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text; }

    public class Button : MonoBehaviour { public bool interactable = true; }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}
