// Stand-in for the Unity engine: not the real engine, only what BanditEncore and its host call.
// The host plays the engine's part (it adds components and starts and destroys bodies).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// A copy with every setting of the original.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)original.MemberwiseClone();
        }

        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null);
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public static ResourceManagement.AsyncOperations.AsyncOperationHandle<T> LoadAssetAsync<T>(object key)
        {
            return new ResourceManagement.AsyncOperations.AsyncOperationHandle<T>((T)RoR2.GameContent.assets[key]);
        }
    }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public struct AsyncOperationHandle<T>
    {
        private readonly T result;

        public AsyncOperationHandle(T result)
        {
            this.result = result;
        }

        public T WaitForCompletion()
        {
            return result;
        }
    }
}

namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        /// <summary>
        /// Set by the host: true where this process is the server.
        /// </summary>
        public static bool active;
    }
}
