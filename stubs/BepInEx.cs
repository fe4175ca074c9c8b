// Stand-in for BepInEx: the plugin base class, its attributes and a logger that writes to the console.
using System;
using UnityEngine;

namespace BepInEx
{
    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin() => Logger = new ManualLogSource(((BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin))).Name);

        protected ManualLogSource Logger { get; }
    }

    public class ManualLogSource
    {
        private readonly string source;

        public ManualLogSource(string source) => this.source = source;

        public void LogInfo(object data) => Console.WriteLine($"[Info   :{source}] {data}");

        public void LogError(object data) => Console.WriteLine($"[Error  :{source}] {data}");
    }

    public class BepInPlugin : Attribute
    {
        /// <summary>
        /// Guid and version are dropped here, while BepInEx's attribute keeps them as GUID and
        /// Version.
        /// </summary>
        public BepInPlugin(string guid, string name, string version) => Name = name;

        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        public enum DependencyFlags { SoftDependency }

        public BepInDependency(string guid, DependencyFlags flags) { }
    }
}
