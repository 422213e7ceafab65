/*
 * Starts a fresh game scene for each test class instance, and on disposal stops it and resets the
 * shared static state: the log listener, the platform setting and the current culture. Test
 * parallelization is disabled because this state is shared.
 */
using System;
using System.Globalization;
using System.Linq;
using TeltaTix;
using UnityEngine;
using Xunit;
using UGF = UnityGameFramework.Runtime;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeltaTix.Tests
{
    // Builds the scene as the player does, with the game server stand-in on a free loopback port.
    public abstract class SceneTest : IDisposable
    {
        protected readonly GameScene Scene = GameScene.Start();
        /// <summary>
        /// Captured at construction so Dispose can put the culture back.
        /// </summary>
        readonly CultureInfo culture = CultureInfo.CurrentCulture;

        public void Dispose()
        {
            Scene.Stop();
            Debug.Listener = null;
            GameConfig.plantform = PlantForm.ios;
            CultureInfo.CurrentCulture = culture;
        }

        /// <summary>
        /// Returns null when no loaded form of type T is active in the hierarchy.
        /// </summary>
        protected static T Form<T>() where T : UGuiForm =>
            UGF.GameEntry.GetComponent<UGF.UIComponent>().GetAllLoadedUIForms().Select(f => f.Logic).OfType<T>().FirstOrDefault(f => f.gameObject.activeInHierarchy);

        protected string Screen() => Program.Screen();
    }
}
