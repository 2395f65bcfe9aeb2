// Stand-in for BepInEx, the plug-in loader: not the real library, only what BanditEncore calls.
using System;
using System.Reflection;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string Name { get; }

        /// <summary>
        /// Only the name is kept here and the guid and version are dropped, whereas BepInEx keeps
        /// all three as GUID, Name and Version.
        /// </summary>
        public BepInPlugin(string guid, string name, string version)
        {
            Name = name;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        public BepInDependency(string guid)
        {
        }
    }

    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected Logging.ManualLogSource Logger { get; }

        protected BaseUnityPlugin()
        {
            Logger = new Logging.ManualLogSource(GetType().GetCustomAttribute<BepInPlugin>().Name);
        }
    }
}

namespace BepInEx.Logging
{
    /// <summary>
    /// Writes each entry to the console as "[Level: Source] message".
    /// </summary>
    public class ManualLogSource
    {
        private readonly string sourceName;

        public ManualLogSource(string sourceName)
        {
            this.sourceName = sourceName;
        }

        private void Log(string level, object data)
        {
            Console.WriteLine($"[{level}: {sourceName}] {data}");
        }

        public void LogDebug(object data) => Log("Debug", data);

        public void LogInfo(object data) => Log("Info", data);

        public void LogMessage(object data) => Log("Message", data);

        public void LogWarning(object data) => Log("Warning", data);

        public void LogError(object data) => Log("Error", data);

        public void LogFatal(object data) => Log("Fatal", data);
    }
}
