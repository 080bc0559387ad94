// Stand-in for the Unity engine: only the members the plug-in calls. An asset bundle here is a
// text file that lists the names of the assets it holds, one a line.
namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class MonoBehaviour
    {
    }

    public class GameObject
    {
    }

    public class AssetBundle
    {
        private string[] assetNames;

        public static AssetBundle LoadFromFile(string path) {
            return File.Exists(path) ? new AssetBundle { assetNames = File.ReadAllLines(path) } : null;
        }

        public T LoadAsset<T>(string name) where T : Object, new() {
            return assetNames.Contains(name) ? new T { name = name } : null;
        }
    }
}
