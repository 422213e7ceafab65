/*
 * Adds a click handler to a GameObject through its Button (added when it has none). The handler
 * takes no argument, or the clicked GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    public static class ListenerExtensions
    {
        public static void AddClick(this GameObject go, Action onClick)
        {
            GetButton(go).onClick.AddListener(() => onClick());
        }

        public static void AddClick(this GameObject go, Action<GameObject> onClick)
        {
            GetButton(go).onClick.AddListener(() => onClick(go));
        }

        private static Button GetButton(GameObject go)
        {
            Button button = go.GetComponent<Button>();
            if (button == null)
            {
                button = go.AddComponent<Button>();
            }
            return button;
        }
    }
}
