// A stand-in for the Unity engine: time, input, saved settings, materials and the Range attribute.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s here; Unity's changes from frame to frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static readonly HashSet<string> s_ButtonsDown = new HashSet<string>();

        public static float GetAxisRaw(string axisName)
        {
            // Any name reads 0 until set here; Unity throws for an axis that is not set up.
            return s_Axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return s_ButtonsDown.Contains(buttonName);
        }

        // The host's calls: an axis keeps its value until set again; a press is down for the next frame only.
        public static void SetAxisRaw(string axisName, float value)
        {
            s_Axes[axisName] = value;
        }

        public static void PressButton(string buttonName)
        {
            s_ButtonsDown.Add(buttonName);
        }

        internal static void EndFrame()
        {
            s_ButtonsDown.Clear();
        }
    }

    // Kept for the run of the process.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> s_Ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            s_Ints[key] = value;
        }

        public static int GetInt(string key)
        {
            return s_Ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static void Save()
        {
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
        Material m_Material;

        // Each renderer's own copy of its shared material.
        public Material material => m_Material ??= new Material { color = sharedMaterial.color };
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
